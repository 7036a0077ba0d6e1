using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the object's graphic in: while isPlay, its alpha goes from 0 to 1 in duration seconds.
/// </summary>
public class TweenAlpha : MonoBehaviour
{
    public float duration = 0.5f;
    public bool isPlay;
    private float time;

    private void Update()
    {
        if (!isPlay)
        {
            return;
        }
        var graphic = GetComponent<Graphic>();
        time += Time.deltaTime;
        float alpha = duration > 0 ? Mathf.Clamp01(time / duration) : 1f;
        if (graphic != null)
        {
            Color color = graphic.color;
            color.a = alpha;
            graphic.color = color;
        }
        if (alpha >= 1f)
        {
            isPlay = false;
            time = 0;
        }
    }
}
