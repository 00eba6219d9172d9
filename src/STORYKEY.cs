/// <summary>
/// Keys identifying story events, such as first visits to areas, first item pickups and selection
/// points.
/// </summary>
public enum STORYKEY
{
	openingAfter,
	firstItai,
	secondItai,
	mapComp,
	firstKillEnemy,
	firstColdArea,
	firstHotArea,
	firstIsekiArea,
	firstLookiBM,
	firstNoppoDamage,
	firstLookBuggy,
	firstReleaseWarp,
	itaiGiveNoppo,
	itaiBackShip,
	firstGetBluejelly,
	firstGetRedjelly,
	secondItaiSelect,
	mapcompSelect,
}
