using System.Collections.Generic;
using UnityEngine;

namespace GuideQuestSystem
{
    /// <summary>
    /// The guide quests (the ninja quest lines), Lua scripts known by their md5: the strings each
    /// shares with the C# panels, and the start of a line.
    /// </summary>
    public class GuideQuestManager : SingletonBehaviour<GuideQuestManager>
    {
        /// <summary>The md5 of each guide quest line's first script, by line.</summary>
        public List<string> questLines = new List<string>();

        /// <summary>The strings the quest md5 shares with C#, or null when it has not started.</summary>
        public Dictionary<string, string> GetShareData(string md5)
        {
            Dictionary<string, string> data;
            return md5 != null && GuideQuestInterface.shareData.TryGetValue(md5, out data) ? data : null;
        }

        /// <summary>Starts the guide quest line of this index (its first script).</summary>
        public void GetGuideQuestData(int index)
        {
            if (index < 0 || index >= questLines.Count)
            {
                Debug.LogWarning("[GuideQuestManager] no guide quest line " + index);
                return;
            }
            GuideQuestInterface.InitLua(questLines[index]);
        }
    }

    /// <summary>The commands C# panels send a guide quest: the panel and its button ("VideoPlayerPanel.yesBtn").</summary>
    public static class GuideQuestCMDManager
    {
        public static string GetQuestCmd(FirstCmdType first, secondCmdType second)
        {
            return first + "." + second;
        }
    }
}
