using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Counts a number up on a text, from one value to another, a step each frame after a delay (seconds).</summary>
public class ScrollNumber : MonoBehaviour
{
    public void StartScroll(Text text, int from, int to, int step, int delay, string prefix)
    {
        StopAllCoroutines();
        StartCoroutine(Scroll(text, from, to, Mathf.Max(1, step), delay, prefix));
    }

    IEnumerator Scroll(Text text, int from, int to, int step, int delay, string prefix)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        for (int value = from; value < to; value += step)
        {
            text.text = prefix + value;
            yield return null;
        }
        text.text = prefix + to;
    }
}
