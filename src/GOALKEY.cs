/// <summary>
/// Keys naming goal conditions: enemies killed, items created and warp points released.
/// </summary>
enum GOALKEY
{
	killEnemyNum,
	createItemNum,
	releaseWarpPointTag,
}
