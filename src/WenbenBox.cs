using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One label of the age dial: it shows its value in its Text and keeps the index of that value.
/// </summary>
public class WenbenBox : MonoBehaviour
{
    public int node;

    public void SetText(int value, int node)
    {
        this.node = node;
        GetComponentInChildren<Text>().text = value.ToString();
    }
}
