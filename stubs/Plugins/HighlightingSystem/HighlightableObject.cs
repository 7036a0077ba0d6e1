// Stands in for the Highlighting System plug-in's HighlightableObject: it holds whether the object
// flashes, between which colours and how often. Nothing is drawn.
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
    public bool flashing { get; private set; }
    public Color flashingStart { get; private set; }
    public Color flashingEnd { get; private set; }
    public float flashingFrequency { get; private set; }

    public void FlashingOn(Color color1, Color color2, float freq)
    {
        flashingStart = color1;
        flashingEnd = color2;
        flashingFrequency = freq;
        flashing = true;
    }
}
