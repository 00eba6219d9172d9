/// <summary>
/// Values of buggy.mode named by the callers: 居ない is the frozen state set for a scene change
/// (4), 精算待ち the roll toward noppo that waits for the hand-over (3).
/// </summary>
enum BUGGYMODE
{
	精算待ち = 3,
	居ない = 4,
}
