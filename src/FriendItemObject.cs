/*
 * Fills one row with a friend's nickname and online mark, and binds the row's Button so that a tap
 * passes the friend on with Open.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CharacterSpace;

/// <summary>A friend's row: the name and whether the friend is online; a tap hands the friend on.</summary>
public class FriendItemObject : MonoBehaviour
{
    public Text nameText;
    public GameObject onlineState;
    public RoleAttribute data;
    Action<RoleAttribute, FriendList.OpreateEnum> onClick;

    public void Init(FriendDataModel friend, bool online, Action<RoleAttribute, FriendList.OpreateEnum> callback)
    {
        data = friend;
        onClick = callback;
        if (nameText != null)
        {
            nameText.text = friend.nickname;
        }
        if (onlineState != null)
        {
            onlineState.SetActive(online);
        }
        Button button = GetComponent<Button>();
        if (button != null)
        {
            // Clearing old handlers first keeps a row that is initialised again from firing once
            // for each Init.
            button.onClick.RemoveAllListeners();
            // The lambda reads data and onClick at tap time, so after a later Init the tap sends
            // the newest friend.
            button.onClick.AddListener(() => onClick(data, FriendList.OpreateEnum.Open));
        }
    }
}
