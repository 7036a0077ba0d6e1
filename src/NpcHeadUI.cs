using UnityEngine;
using UnityEngine.UI;

/// <summary>The name and the hit points over an NPC's head (children Txt_Name and Txt_Energy).</summary>
public class NpcHeadUI : MonoBehaviour
{
    public void SetName(string npcName)
    {
        SetText("Txt_Name", npcName);
    }

    public void SetEnergy(int hp, int maxHP)
    {
        SetText("Txt_Energy", hp + "/" + maxHP);
    }

    void SetText(string child, string text)
    {
        Transform t = transform.Find(child);
        Text label = t == null ? null : t.GetComponent<Text>();
        if (label != null)
        {
            label.text = text;
        }
    }
}
