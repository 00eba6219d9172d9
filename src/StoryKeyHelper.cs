using System;

//========================================================================
//ストーリー用データキー
internal static class StoryKeyHelper{

	/// <summary>
	/// The order of values must match the STORYKEY enum order, because the enum value is used as
	/// the index.
	/// </summary>
	public static string getKey(this STORYKEY key){
		string[] str = {
			"STORYKEY_OPENINGAFTER","STORYKEY_FIRSTITAI","STORYKEY_SECONDITAI","STORYKEY_MAPCOMP",
			"STORYKEY_FIRSTKILLENEMY","STORYKEY_FIRSTCOLDAREA","STORYKEY_FIRSTHOTAREA","STORYKEY_FIRSTISEKIAREA",
			"STORYKEY_FIRSTLOOKIBM","STORYKEY_FIRSTNOPPODAMAGE","STORYKEY_FIRSTLOOKBUGGY","STORYKEY_FIRSTRELEASEWARP",
			"STORYKEY_ITAIGIVENOPPO","STORYKEY_ITAIBACKSHIP","STORYKEY_FIRSTGETBLUEJELLY","STORYKEY_FIRSTGETREDJELLY",
			"STORYKEY_SECONDITAISELECT","STORYKEY_MAPCOMPSELECT"
		};

		return str[(int)key];
	}

	public static void keyInitialize(){
		foreach (STORYKEY key in Enum.GetValues(typeof(STORYKEY)))
		{
			SaveData.Remove(key.getKey());
		}
		SaveData.Save ();
	}
}
