/*
 * Handles players using, moving and leaving shared scene objects. A use reply is routed by object
 * type. Stools are handed to whoever subscribes to the static useStoolOutput delegate, while
 * swings are looked up among the loaded models and seat or unseat the player by user ID. Position
 * updates go to the same swing. An available value of 0 means the object is taken and produces a
 * warning tip and sound instead.
 */
using SocktProtocol;
using SocktProtocol.WcControlObject;
using UnityEngine;
using UnityEngine.Events;
using FenreLin;
using FenreLin.Language;
/// <summary>
/// 版本1.0.4
/// 控制WcControlObject相关数据
/// </summary>
public class SocketHandlerWcControlObject : SocketMessageHandler
{
    /// <summary>
    /// Receives the object ID and then the user ID; as a static field it outlives any one handler
    /// instance.
    /// </summary>
    public static UnityAction<int, int> useStoolOutput;
    void Awake()
    {
        SocketManager.Instance.RegisterMsgCallBack(WcControlObject.useObject, SomeoneUseObject);
        SocketManager.Instance.RegisterMsgCallBack(WcControlObject.updateObjectPos, UpdateObject);
        SocketManager.Instance.RegisterMsgCallBack(WcControlObject.leaveObject, SomeoneLeaveObject);
    }

    private void OnDestroy()
    {
        // Clearing the static delegate on destroy drops every subscriber, so a later handler
        // instance does not call subscribers left over from this one.
        useStoolOutput = null;
    }

    /// <summary>
    /// 使用物体
    /// 版本1.0.4
    /// </summary>
    bool SomeoneUseObject(MsgObject txt)
    {
        Available json = txt.ReadObject<Available>();
        if (json != null)
        {
            // Types other than Stool and Swing are only logged.
            switch (json.type)
            {
                case "Stool":
                    if (json.available == 0)
                    {
                        PopupEx.ShowTips(this, string.Format(LanguangeEx.Lang(this, "BEING_USED"), "stool"), StringType.warning);
                        PlaySound.Play2DSound(SoundURLConfig.Instance.WARNING, false);
                    }
                    else
                    {
                        // Because of the null-conditional invoke, nothing happens when no one has
                        // subscribed.
                        useStoolOutput?.Invoke(json.object_id, json.user_id);
                    }
                    break;
                case "Swing":
                    if (json.available == 0)
                    {
                        PopupEx.ShowTips(this, string.Format(LanguangeEx.Lang(this, "BEING_USED"), "swing"), StringType.warning);
                        PlaySound.Play2DSound(SoundURLConfig.Instance.WARNING, false);
                    }
                    else
                    {
                        Swing swing = GetSwing(json.object_id);
                        if (swing != null)
                        {
                            swing.GetOn(CharacterManager.main.GetZenretecPlayer(json.user_id));
                        }
                    }
                    break;
                default:
                    Debug.Log("WcControlObject.useObject:" + json);
                    break;
            }
        }
        return true;
    }
    /// <summary>
    /// 获取秋千
    /// 2020.9.23
    /// </summary>
    Swing GetSwing(int object_id)
    {
        // Returns null when ModelManager.main is null, when the model ID is not loaded, or when
        // the model has no Swing among its children, so callers only need to check the result.
        GameObject obj = ModelManager.main?.GetModel(object_id);
        if (obj != null)
        {
            return obj.GetComponentInChildren<Swing>();
        }
        return null;
    }

    /// <summary>
    /// 数据传输
    /// 2020.9.23
    /// </summary>
    bool UpdateObject(MsgObject txt)
    {
        UpdatePos json = txt.ReadObject<UpdatePos>();
        if (json != null)
        {
            Swing swing = GetSwing(json.object_id);
            if (swing != null)
            {
                swing.UpdateMovement(json.user_id, json.data);
            }
        }
        return true;
    }

    /// <summary>
    /// 秋千角色离开秋千
    /// 版本1.0.4
    /// </summary>
    bool SomeoneLeaveObject(MsgObject txt)
    {
        LeaveObject json = txt.ReadObject<LeaveObject>();
        if (json != null)
        {
            Swing swing = GetSwing(json.object_id);
            if (swing != null)
            {
                swing.GetDown(CharacterManager.main.GetZenretecPlayer(json.user_id));
            }
        }
        return true;
    }
}
