/*
 * Dialog NPC that clears the inherited click events and binds "YES" to a handler with no body.
 */
using UnityEngine;
using UnityEngine.Events;

public class FarmerNPC : NPCDialogSpeakController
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
