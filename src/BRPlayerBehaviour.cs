using UnityEngine;

/// <summary>A player's part in the battle royale match: its match info and the match's screen.</summary>
public class BRPlayerBehaviour : MonoBehaviour
{
    public BRPlayerInfo myInfo;

    public BattleRoyalGameUI GameUI
    {
        get { return BattleRoyalGameUI.main; }
    }
}

/// <summary>A player of the match: the user, and whether a robot plays it (1).</summary>
public class BRPlayerInfo
{
    public int user_id;
    public int is_robot;
}
