/// <summary>
/// Values of move.movemode named by the callers (move.cs: 0 normal, 1 no walking, 2 dead, 3 on
/// the buggy).
/// </summary>
enum MOVEMODE
{
	通常 = 0,
	画面遷移 = 1,
	停止 = 2,
	跨ぎ = 3,
}
