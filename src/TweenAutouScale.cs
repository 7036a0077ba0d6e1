using UnityEngine;

/// <summary>A tween that grows its object from nothing to its full size.</summary>
public class TweenAutouScale : TweenBase
{
    protected override void OnTween(float progress)
    {
        transform.localScale = Vector3.one * progress;
    }
}
