/// <summary>
/// Indexes into MainSoundScript.audioClip for the area music; 0 (title), 10 (ending) and the
/// commands 91, 92 and 99 are used elsewhere.
/// </summary>
enum BGM
{
	洞窟 = 1,
	DangerEast = 2,
	DangerNorth = 3,
	DangerWest = 4,
}
