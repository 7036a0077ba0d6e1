/*
 * Shows hover tips for any GameObject. Static helpers store either a fixed string or a callback
 * that produces a string for each object, keeping them in two static dictionaries, and attach this
 * component to the object. ShowOrHide fetches the shared TxtFloatTips from the tips plane, fills
 * it from those dictionaries and then defers to the base class. Entries stay until
 * RemoveFloatTips, RemoveAllFloatTips or the component's OnDestroy removes them.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

//顯示tips方法
public class FloatStringGameObject : NeedItemInfoBase
{
    //得到顯示的字符串
    private static Dictionary<GameObject, string> floatStringTipsDic = new Dictionary<GameObject, string>();

    //得到顯示的字符串（動態形式）
    private static Dictionary<GameObject, Func<string>> floatStringTipsDynimcDic = 
        new Dictionary<GameObject, Func<string>>();

    /// <summary>
    /// The tip dictionaries are static, so destroying an instance removes only the tips of its own
    /// object.
    /// </summary>
    protected override void OnDestroy(){
        if(floatStringTipsDic!=null){
            floatStringTipsDic.Remove(this.gameObject);
        }
        if(floatStringTipsDynimcDic!=null){
            floatStringTipsDynimcDic.Remove(this.gameObject);
        }
        base.OnDestroy();
    }

    public override void ShowOrHide(bool value){
        if(showItem==null){
            // The tips object is looked up on first use and cached in showItem.
            showItem= UIManager.Instance.GetObject<TxtFloatTips>(PanelEnum.TipsPlane, "TxtFloatTips");
        }
        // The text is refreshed only when showing and when the tips object is not already visible.
        if (showItem != null && value && !showItem.isShow ){
            string str = "";
            // The fixed string is checked first and || short-circuits, so an object in both
            // dictionaries shows the fixed text and its callback is not called; if neither
            // dictionary has the object, Init is skipped.
            if (GetFloatStringValue(out str, this.gameObject)||GetFloatStringDynamicValue(out str, this.gameObject)){
                (showItem as TxtFloatTips).Init(str);
            }
        }
        base.ShowOrHide(value);
    }

    //notes:string添加开启状态isOpen
    #region Tips添加和得到String流程
    //添加方法1
    public static void AddGameObjectFloatStringTips(GameObject go, string value,bool isOpen = true)
    {
        if (go != null)
        {
            // Indexer assignment replaces any earlier string for the same object, where Add would
            // throw.
            FloatStringGameObject.floatStringTipsDic[go] = value;
            AddFloatStringGameObject(go, isOpen);
        }
    }

    //添加方法2
    public static void AddGameObjectFloatStringTips(GameObject go, Func<string> callback, bool isOpen = true)
    {
        if (go != null)
        {
            FloatStringGameObject.floatStringTipsDynimcDic[go] = callback;
            AddFloatStringGameObject(go, isOpen);
        }
    }

    //添加组件
    static void AddFloatStringGameObject(GameObject go, bool isOpen)
    {
        FloatStringGameObject floatStringGameObject = go.GetComponent<FloatStringGameObject>();
        if (floatStringGameObject == null)
        {
            floatStringGameObject = go.AddComponent<FloatStringGameObject>();
        }
        // An existing component is reused, so repeated calls only update isOpneTips to the latest
        // isOpen.
        floatStringGameObject.isOpneTips = isOpen;
    }

    //得到方式1→bool←true：有这个值;fasle：没有
    public static bool GetFloatStringValue(out string value, GameObject go)
    {
        value = "";
        if (go != null && FloatStringGameObject.floatStringTipsDic.ContainsKey(go))
        {
            value = FloatStringGameObject.floatStringTipsDic[go];
            // A stored null comes back as an empty string, and the method still returns true.
            if (string.IsNullOrEmpty(value))
                value = "";
            return true;
        }
        return false;
    }

    //得到方式2
    public static bool GetFloatStringDynamicValue(out string value, GameObject go)
    {
        value = "";
        if (go != null && FloatStringGameObject.floatStringTipsDynimcDic.ContainsKey(go))
        {
            // A null callback still counts as present: the method returns true with an empty
            // string.
            if (FloatStringGameObject.floatStringTipsDynimcDic[go] != null)
            {
                value = FloatStringGameObject.floatStringTipsDynimcDic[go]();
            }
            return true;
        }
        return false;
    }
    #endregion

    #region 移除string流程
    //移除单个tips
    public static void RemoveFloatTips(GameObject go)
    {
        // go must not be null, since dictionary lookups throw on null keys. Destroy is deferred to
        // the end of the frame, and the component's OnDestroy then removes this object's tips.
        if (floatStringTipsDynimcDic.ContainsKey(go) || floatStringTipsDic.ContainsKey(go))
        {
            if (go.GetComponent<FloatStringGameObject>() != null)
                Destroy(go.GetComponent<FloatStringGameObject>());
        }
        floatStringTipsDynimcDic.Remove(go);
        floatStringTipsDic.Remove(go);
    }

    //移除所有的tips
    public static void RemoveAllFloatTips()
    {
        // Only the dictionaries are cleared; the attached components stay and find no text
        // afterwards.
        floatStringTipsDynimcDic.Clear();
        floatStringTipsDic.Clear();
    }
    #endregion
}
