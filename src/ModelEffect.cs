/*
 * Each time the component is enabled, starts a flash on the required HighlightableObject that
 * pulses between the two colors at flashingFrequency.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(HighlightableObject))]
public class ModelEffect : MonoBehaviour
{
    /// <summary>
    /// Both defaults share one hue and differ only in alpha, so the flash fades the tint in and
    /// out.
    /// </summary>
    public Color flashingStartColor = new Color(0f,1f,1f,0f);
    public Color flashingEndColor = new Color(0f, 1f, 1f, 1f);
    public float flashingFrequency = 0.5f; //Frequency in Hertz. 2/sec = 2.0f; 

    private HighlightableObject highlightable;
    void OnDestroy()
    {
        highlightable = null;
    }
    void OnEnable()
    {
        if (highlightable == null)
        {
            highlightable = GetComponent<HighlightableObject>();
        }
        if (highlightable != null)
        {
            highlightable.FlashingOn(flashingStartColor, flashingEndColor, flashingFrequency);
        }
    }
}
