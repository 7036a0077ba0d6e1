/*
 * Runs a three-step popup for linking the user to a teacher's class: a yes/no question, a code
 * entry panel and a confirmation that names the matched teacher. Open shows only the question
 * panel, wires every button and hooks the input field, and Close removes those input hooks again.
 * Entering a code sends it over the socket, and a 200 reply stores the result in data and moves to
 * the confirmation panel. That panel's OK button sends a bind request using the stored team_id.
 * The bind reply shows each returned reward and closes the popup, after which OnCloseComplete
 * destroys the panel and removes this popup's id from the popup manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FenreLin.Language;
using FenreLin.UI;

public class PopupAddTeacher : Window
{
    public CustomUI.CustomInputField inputCode;

    /// <summary>
    /// 请求匹配老师的code
    /// </summary>
    private class CheckTeacherCodeByTeam : Cmd
    {
        public string team_code;
    }

    /// <summary>
    /// 返回匹配结果
    /// </summary>
    private class CheckTeacherCodeByTeamResult : Cmd
    {
        public string team_id;
        public string teacher_name;
        /// <summary>
        /// Only 200 advances the flow; 300 and 400 show their matching error text.
        /// </summary>
        public int code;   //200-匹配成功.300--无此code.400--该班级老师达到上限
    }

    /// <summary>
    /// 绑定请求
    /// </summary>
    private class BindTeacherByTeam : Cmd
    {
        public string team_id;
    }

    private class BindTeacherByTeamResult : Cmd
    {
        public List<BindRewards> data;

        ~BindTeacherByTeamResult()
        {
            if (data != null)
            {
                data = null;
            }
        }
    }

    private class BindRewards
    {
        public int item_id;
        public int amount;
    }

    /// <summary>
    /// Result of the last code check; its team_id is what the bind request sends, so it must come
    /// from a 200 reply before the confirmation panel is used.
    /// </summary>
    CheckTeacherCodeByTeamResult data;

    /// <summary>
    /// Id passed as the first Open argument, used after closing to remove this popup from
    /// ZenretecCreatePopUpManange.
    /// </summary>
    private string popupId;

    #region Mono
    protected override void OnDestroy()
    {
        // Announces that this popup is finished whenever it is destroyed, whether or not binding
        // happened.
        EventDispatcher.Instance.DispatchEvent(CommonEventType.LOGINED_POPUP_COMPLETE, null);

        data = null;
        inputCode = null;

        base.OnDestroy();
    }

    public override void Open(params object[] args)
    {
        base.Open(args);

        // args[0] must be a string, and Open throws when no argument is passed.
        popupId = (string)args[0];

        UIManagerEx.SetActive(UIManager.Instance, myPanelName, "ASK", true);
        UIManagerEx.SetActive(UIManager.Instance, myPanelName, "EnterTeacherCode", false);
        UIManagerEx.SetActive(UIManager.Instance, myPanelName, "ASKTeacherName", false);

        //绑定
        UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "Btn_Close", this, UIEventType.mouseClick, OnClose);
        UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "AskBtnOk", this, UIEventType.mouseClick, OnAskYes);
        UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "AskBtnNo", this, UIEventType.mouseClick, OnClose);
        UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "EnterBtnOk", this, UIEventType.mouseClick, OnEnterYes);
        UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "EnterBtnNo", this, UIEventType.mouseClick, OnBackToAsk);
        UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "AskTNBtnOk", this, UIEventType.mouseClick, OnAskTNBtnOk);
        UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "AskTNBtnNo", this, UIEventType.mouseClick, OnBackToEnter);

        // Paired with the removals in Close; both handlers are added on every Open, so Open and
        // Close are expected to alternate.
        inputCode.OnSelectEvent += ZenretecKeyBoard.OnActiveCustionInputFiled;
        inputCode.OnSelectEvent += OnSelectInput;
    }

    public override void Close(params object[] args)
    {
        inputCode.OnSelectEvent -= ZenretecKeyBoard.OnActiveCustionInputFiled;
        inputCode.OnSelectEvent -= OnSelectInput;
        base.Close(args);
    }

    protected override void OnCloseComplete()
    {
        UIManager.Instance.DestroyPlane(myPanelName, false);

        if (SingletonBehaviour<ZenretecCreatePopUpManange>.Instance != null)
        {
            SingletonBehaviour<ZenretecCreatePopUpManange>.Instance.RemoveDataByid(popupId);
        }
    }
    #endregion

    #region private method
    private void OnSelectInput(CustomUI.CustomInputField go)
    {
        // Clears any earlier error message as soon as the field is selected.
        UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_ErrorCode", "");
    }

    private void OnClose(GameObject go)
    {
        Close();
    }

    private void OnAskYes(GameObject go)
    {
        UIManagerEx.SetActive(UIManager.Instance, myPanelName, "ASK", false);
        UIManagerEx.SetActive(UIManager.Instance, myPanelName, "EnterTeacherCode", true);
    }

    private void OnEnterYes(GameObject go)
    {
        // An empty code shows the same '2.300' message as an unknown code without contacting the
        // server.
        if (inputCode.text.Length > 0)
        {
            CheckTeacherCodeByTeam post = new CheckTeacherCodeByTeam();
            post.team_code = inputCode.text;
            SocketManager.Instance.SendNetworkMessage<Cmd>(post, WcUserTeam.getTeacherByTeamCode, OnCheckTeacherCode);
        }
        else
        {
            UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_ErrorCode", LanguangeEx.Lang(this, myPanelName, "2.300"));
        }
    }

    private void OnBackToAsk(GameObject go)
    {
        UIManagerEx.SetActive(UIManager.Instance, myPanelName, "ASK", true);
        UIManagerEx.SetActive(UIManager.Instance, myPanelName, "EnterTeacherCode", false);
    }

    private void OnAskTNBtnOk(GameObject go)
    {
        // Only reachable from the confirmation panel, which is shown only after a 200 reply has
        // filled data.
        BindTeacherByTeam post = new BindTeacherByTeam();
        post.team_id = data.team_id;
        SocketManager.Instance.SendNetworkMessage<Cmd>(post, WcUserTeam.bindTeam, OnBindResult);
    }

    private void OnBackToEnter(GameObject go)
    {
        UIManagerEx.SetActive(UIManager.Instance, myPanelName, "EnterTeacherCode", true);
        UIManagerEx.SetActive(UIManager.Instance, myPanelName, "ASKTeacherName", false);
    }

    private bool OnCheckTeacherCode(MsgObject msgObj)
    {
        data = msgObj.ReadObject<CheckTeacherCodeByTeamResult>(true);

        if (data != null)
        {
            Debug.Log("[WcUserTeam.getTeacherByTeamCode] back code is " + data.code);
            // Codes other than 200, 300 and 400 leave the panels and error text unchanged, and a
            // null result does nothing; the handler returns true in every case.
            switch (data.code)
            {
                case  200://验证成功
                    UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_AskTeacherName", string.Format(LanguangeEx.Lang(this, myPanelName, "3"), data.teacher_name));
                    UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_ErrorCode", "");
                    UIManagerEx.SetActive(UIManager.Instance, myPanelName, "EnterTeacherCode", false);
                    UIManagerEx.SetActive(UIManager.Instance, myPanelName, "ASKTeacherName", true);
                break;
                case 300://验证失败
                    UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_ErrorCode", LanguangeEx.Lang(this, myPanelName, "2.300"));
                break;
                case 400://班级达到老师上限
                    UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_ErrorCode", LanguangeEx.Lang(this, myPanelName, "2.400"));
                break;
            }
        }
        return true;
    }

    private bool OnBindResult(MsgObject msgObj)
    {
        // This local data hides the field of the same name; the popup closes whether or not any
        // rewards came back.
        BindTeacherByTeamResult data = msgObj.ReadObject<BindTeacherByTeamResult>(true);

        if (data != null && data.data != null && data.data.Count > 0)
        {
            Debug.Log("coin:" + data.data.Count);
            for (int i = 0; i < data.data.Count; i++)
            {
                #region 创建掉落物动画
                // Each reward entry triggers a drop animation and a system chat message carrying
                // its item id and amount.
                Shop3DManager.Instance.Harvest
                    (data.data[i].item_id, "", data.data[i].amount);

                #endregion

                #region 右边弹出提示

                ChatManager.Instance.SystemMessage(0, data.data[i].item_id, LanguangeEx.Lang(this, myPanelName, "3.3"), data.data[i].amount);

                #endregion
            }
        }

        Close();

        return true;
    }
    #endregion
}
