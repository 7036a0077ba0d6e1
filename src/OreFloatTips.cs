/*
 * Shows a given string in an optional Text label and drops that reference on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class OreFloatTips : ShowItemInfoBase
{
    public Text txt;

	//初始化
    public void Init(string value)
    {
        if (txt) txt.text = value;
    }

    protected override void OnDestroy()
    {
        txt = null;
        base.OnDestroy();
    }
}
