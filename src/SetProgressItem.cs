using UnityEngine;
using UnityEngine.UI;

/// <summary>A video's question progress bar: the answers given at this level over those the next level needs.</summary>
public class SetProgressItem : MonoBehaviour
{
    public Image progress;

    public void SetProgressBar(VideoData data)
    {
        if (data != null && progress != null)
        {
            progress.fillAmount = data.rolling_value > 0 ? Mathf.Clamp01((float)data.answered_amount / data.rolling_value) : 0;
        }
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }
}
