/*
 * Floating text tip that sets its label and, on PC, mirrors its frame and text to match the anchor
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class TxtFloatTips : ShowItemInfoBase
{
    public Text txt;
    public RectTransform transf;

    protected override void OnDestroy()
    {
        txt = null;
        transf = null;

        base.OnDestroy();
    }

    public void Init(string value)
    {
        // An empty string or a missing Text leaves the previous text in place.
        if (txt != null && value != "")
        {
            txt.text = value;
        }
    }

    protected override void ResetAnchorInPcPlatform(Vector2 postion)
    {
        base.ResetAnchorInPcPlatform(postion);

        // state is read after the base call has run; each case flips transf and txt with a
        // negative scale on the matching axis, e.g. Anchor.xy mirrors both horizontally and
        // vertically, while normal restores both to unit scale.
        switch (state)
        {
            case Anchor.normal:
                {
                    transf.localScale = Vector3.one;
                    txt.transform.localScale = Vector3.one;
                }
                break;
            case Anchor.x:
                {
                    transf.localScale = new Vector3(-1, 1, 1);
                    txt.transform.localScale = new Vector3(-1, 1, 1);
                }
                break;
            case Anchor.y:
                {
                    transf.localScale = new Vector3(1, -1, 1);
                    txt.transform.localScale = new Vector3(1, -1, 1);
                }
                break;
            case Anchor.xy:
                {
                    transf.localScale = new Vector3(-1, -1, 1);
                    txt.transform.localScale = new Vector3(-1, -1, 1);
                }
                break;
        }
    }
}
