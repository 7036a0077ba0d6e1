/*
 * Friend search result: role attributes plus online flag and time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CharacterSpace;
using FenreLin.Language;

[Serializable]
public class FriendDataModel : RoleAttribute
{
    public bool online;
    public double time;
}
