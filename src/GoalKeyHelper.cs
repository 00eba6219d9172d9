/*
 * Maps each GOALKEY value, by its enum position, to a save-data key string, and can remove every
 * such key from SaveData before saving.
 */
using System.Collections.Generic;

[System.Serializable]
internal static class GoalKeyHelper
{
    public static string getKey(this GOALKEY key)
    {
        string[] values = {
          "KILLENEMYNUM",
          "CREATEITEMNUM",
          "RELEASEWARPPOINTTAG",
          };
        // The enum's integer value indexes this array, so entry order must follow the GOALKEY
        // declaration order.
        return values[(int)key];
    }

    public static void keyInitialize()
    {
        var names = System.Enum.GetNames(typeof(GOALKEY));
        foreach (var name in names)
        {
            SaveData.Remove(getKey((GOALKEY)System.Enum.Parse(typeof(GOALKEY), name)));
        }
        SaveData.Save();
    }
}
