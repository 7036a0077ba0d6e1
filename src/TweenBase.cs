using UnityEngine;

/// <summary>
/// A UI tween that runs once each time isPlay is set: its progress goes from 0 to 1 over duration
/// seconds (OnTween), then isPlay is cleared.
/// </summary>
public class TweenBase : MonoBehaviour
{
    public bool isPlay;
    public float duration = 0.3f;
    private float elapsed = -1;

    void Update()
    {
        if (!isPlay)
        {
            elapsed = -1;
            return;
        }
        elapsed = elapsed < 0 ? 0 : elapsed + Time.deltaTime;
        float progress = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
        OnTween(progress);
        if (progress >= 1)
        {
            isPlay = false;
        }
    }

    protected virtual void OnTween(float progress)
    {
    }
}
