using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The new player's guide: the guide chosen (ZenretecGuidePanel), its state (the farm guide's
/// step, the pirates' place), and the pirate net prop it gives.
/// </summary>
public class ZenretecGuideManager : SingletonBehaviour<ZenretecGuideManager>
{
    /// <summary>What ZenretecGuidePanel shows: the choice of a guide, or one of its hints.</summary>
    public enum GuideType
    {
        select,
        hint,
        failed,
        success,
        drone,
        finishDrone,
        pirateProp,
        startFarm,
        capturePirates,
        noneFarmPos,
        gotoFarm,
        gotoFarm1,
        gotoFarm3,
        gotoFarm5,
        gotoFarm8
    }

    /// <summary>The guides to choose from; non is none.</summary>
    public enum GuideIDType
    {
        non,
        startQuest,
        pirate,
        build,
        farm,
        world3d,
        worldExpo
    }

    /// <summary>The pirate net prop's event (CommonEventType.SetNetProp): given by a new guide, or taken back.</summary>
    public class GuideData
    {
        public bool isNewGuide;
        public bool newGuide;
    }

    /// <summary>A place, as the server gives it.</summary>
    [Serializable]
    public class Ve3
    {
        public float x;
        public float y;
        public float z;

        public Vector3 ToVector3()
        {
            return new Vector3(x, y, z);
        }
    }

    public GuideIDType guideType;
    public bool isNewUser = true;
    /// <summary>The world expo guide was taken from the RalteDex (its hint then is the pirates' one).</summary>
    public bool isZalvedex;
    /// <summary>The farm guide's step: 0 not at the farm yet, 2 at the seed shop, 4 seeds bought.</summary>
    public int rarmCount;
    /// <summary>The pirates' place.</summary>
    public Ve3 TempVe3 = new Ve3();
    /// <summary>The player's farm, where the guide's plant goes; null when the player has none.</summary>
    public Ve3 farmPos;
    public bool FailedToCatchPirates;
    public bool isStarted;
    public readonly List<int> completedTasks = new List<int>();

    public void ResetStart(bool start)
    {
        isStarted = start;
        FailedToCatchPirates = false;
    }

    /// <summary>Gives the pirate net prop (newGuide: for the pirate guide, not the world expo's).</summary>
    public void GetNetProp(bool newGuide)
    {
        EventDispatcher.Instance.DispatchEvent(CommonEventType.SetNetProp, new GuideData { isNewGuide = true, newGuide = newGuide });
    }

    public void GuideTaskComplete(int task)
    {
        if (!completedTasks.Contains(task))
        {
            completedTasks.Add(task);
        }
        Debug.Log("[ZenretecGuideManager] guide task " + task + " done");
    }

    /// <summary>Shows the way to the farm for the guide's plant; true when the player has no farm.</summary>
    public bool InitPlant()
    {
        if (farmPos == null)
        {
            return true;
        }
        SearchMenuManager.Instance.ShowSearchTips(new SearchInfo(0, "Farm", SearchType.Build, null) { targetPos = farmPos.ToVector3() });
        return false;
    }
}
