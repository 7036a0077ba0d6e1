/*
 * Dialog NPC whose click-event table is cleared and then given only a "YES" entry bound to an
 * empty handler.
 */
using UnityEngine;
using UnityEngine.Events;

public class ExplorerNPC : NPCDialogSpeakController
{
    protected override void InitClickEvents()
    {
        events.Clear();
        events.Add("YES", Interactive);
    }

    private void Interactive(string name)
    { 
    
    }
}
