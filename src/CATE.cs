/// <summary>
/// Values of itemdata.cate: 0 item, 1 weapon, 2 other.
/// </summary>
enum CATE
{
	stock = 0,
	weapon = 1,
	key = 2,
}
