using Boo.Lang;
using DG.Tweening;
using MessagePack;
using MessagePack.Resolvers;
using UnityEngine;

[MessagePackObject(true)]
public class changeVersionInformation : Cmd
{
    public int user_id;
    public int status;
    /// <summary>
    /// The empty constructor is kept for the deserializer, which does not read UserManager.
    /// </summary>
    public changeVersionInformation()
    {
    }
    /// <summary>
    /// UserManager.current has to be set before this runs, as the id is read from it and not from
    /// the argument.
    /// </summary>
    public changeVersionInformation(int curId)
    {
        user_id = UserManager.current.ID;
        status = curId;
    }
}

[MessagePackObject(true)]
public class UserID : Cmd
{
    ///<summary>
    ///玩家的ID
    ///</summary> 
    public int user_id;
    /// <summary>
    /// Each new UserID reads UserManager.current, so it has to be set before any request or
    /// deserialization builds one.
    /// </summary>
    public UserID()
    {
        user_id = UserManager.current.ID;
    }
}
[MessagePackObject(true)]
public class FunctionPopupData
{
    /// <summary>
    /// 功能弹窗的序号或者ID
    /// </summary>
    public int id;
    /// <summary>
    /// 功能弹窗的名称
    /// </summary>
    public string name;
    /// <summary>
    /// 功能弹窗的图片
    /// </summary>
    public string picture;
    /// <summary>
    /// 功能弹窗的文本信息
    /// </summary>
    public string description;
    /// <summary>
    /// 功能弹窗的文本信息是否带有超链接</br>
    /// 处理方式：
    /// </summary>
    public string button_path;
    /// <summary>
    /// 结束倒计时的时间
    /// </summary>
    public long time; 
}
