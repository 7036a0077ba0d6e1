using UnityEngine;

/// <summary>
/// A tip panel that shows beside the pointer. On the screen's right or top half it opens to the
/// other side: state says which way it is mirrored.
/// </summary>
public class ShowItemInfoBase : MonoBehaviour
{
    public enum Anchor
    {
        normal,
        x,
        y,
        xy
    }

    public bool isShow;

    protected Anchor state;

    public virtual void ShowOrHide(bool show, Vector2 pos)
    {
        isShow = show;
        gameObject.SetActive(show);
        if (show)
        {
            transform.position = pos;
            ResetAnchorInPcPlatform(pos);
        }
    }

    protected virtual void ResetAnchorInPcPlatform(Vector2 pos)
    {
        bool right = pos.x > Screen.width / 2f;
        bool top = pos.y > Screen.height / 2f;
        state = right ? (top ? Anchor.xy : Anchor.x) : (top ? Anchor.y : Anchor.normal);
    }

    protected virtual void OnDestroy()
    {
    }
}
