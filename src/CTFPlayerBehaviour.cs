using UnityEngine;

/// <summary>
/// A CTF player's part of the game: its HP, as the server tells it, and whether it carries the flag.
/// </summary>
public class CTFPlayerBehaviour : MonoBehaviour
{
    public int MaxHp = 100;
    public int MyHp = 100;
    public bool IsHaveFlag;
}
