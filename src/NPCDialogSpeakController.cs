using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the dialog NPCs: a dialog choice's name bound to its handler.
/// </summary>
public class NPCDialogSpeakController : MonoBehaviour
{
    protected Dictionary<string, Action<string>> events = new Dictionary<string, Action<string>>();

    protected virtual void Start()
    {
        InitClickEvents();
    }

    protected virtual void InitClickEvents()
    {
    }
}
