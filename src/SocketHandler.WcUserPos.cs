/*
 * Routes server messages about player positions to local managers. Awake registers one callback
 * per WcUserPos message id, and OnDestroy unregisters the same ten ids. Most handlers read their
 * payload with ReadObject and do nothing if it comes back null. Reset, sky reset and room entry
 * then branch on whether the message concerns the local user (UserManager.current.ID) or someone
 * else. ForceReload starts a coroutine that sends a new position, shows a tip, waits, and then
 * rebuilds characters and map.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using SocktProtocol.WcUserPos;
using FenreLin.Language;

public class SocketHandlerWcUserPos : MonoBehaviour {

    private void Awake() {
        SocketManager.Instance.RegisterMsgCallBack(WcUserPos.user_join, SomeoneJoin);
        SocketManager.Instance.RegisterMsgCallBack(WcUserPos.leave, SomeoneLeave);
        SocketManager.Instance.RegisterMsgCallBack<SocktProtocol.WcUserPos.Movement>(WcUserPos.move1, SomeoneMove);
        SocketManager.Instance.RegisterMsgCallBack(WcUserPos.resetUserPos, SomeoneReset);
        SocketManager.Instance.RegisterMsgCallBack(WcUserPos.enterRoom, SomeoneEnterRoom);
        SocketManager.Instance.RegisterMsgCallBack(WcUserPos.forceReload, ForceReload);
        SocketManager.Instance.RegisterMsgCallBack(WcUserPos.allocate, ReceiveNpcRevenue);
        // getPos and getPosForTransfer share one handler, so both payloads are read as ObjectsPos
        // and raised as the same event.
        SocketManager.Instance.RegisterMsgCallBack(WcUserPos.getPos, ReceiveObjPos);
        SocketManager.Instance.RegisterMsgCallBack(WcUserPos.getPosForTransfer, ReceiveObjPos);
        SocketManager.Instance.RegisterMsgCallBack(WcUserPos.resetUserToSky, SomeoneResetToSky);
    }

    private bool SomeoneJoin(MsgObject txt) {
        var d = txt.ReadObject<SocktProtocol.WcUserPos.MoveData>(true);
        if (d != null) CharacterManager.main.AddCharacter(d);
        return true;
    }

    private bool SomeoneLeave(MsgObject txt) {
        var d = txt.ReadObject<SocktProtocol.WcUserPos.Leave>(true);
        if (d != null) {
            ChatManager.Instance.SystemMessage(ChatTemplete.USER_EXIT, d.user_id, false);
            CharacterManager.main.DestroyCharacter(d.user_id, true);
        }
        return true;
    }

    private bool SomeoneMove(MsgObject txt) {
        var d = txt.ReadObject<SocktProtocol.WcUserPos.Movement>(true);
        if (d != null) CharacterManager.main.SomeoneMove(d.user_id, d.data);
        return true;
    }

    private bool SomeoneReset(MsgObject txt) {
        var d = txt.ReadObject<ResetPos>(true);
        if (d != null) {
            // The local player gets its action state set to move and input restored before
            // ResetResult is applied; any other user's reset just removes their character.
            if (d.user_id == UserManager.current.ID) {
                EventDispatcher.Instance.DispatchEvent(CommonEventType.WOOGIPLAYER_ACTION_STATE, DrasaTro.PlayerActionState.move);
                // Both the EventSystem and character input are re-enabled only if the object is
                // found by this path and has an EventSystem component. ResetResult still runs when
                // they are missing.
                GameObject obj = GameObject.Find("ZenretecCreate/EventSystem");
                if (obj != null) {
                    EventSystem sys = obj.GetComponent<EventSystem>();
                    if (sys != null) {
                        sys.enabled = true;
                        CharacterControl.main.inputEnable = true;
                    }
                }
                CharacterControl.main.ResetResult(d);
            } else CharacterManager.main.DestroyCharacter(d.user_id, false);
        }
        return true;
    }

    private bool SomeoneResetToSky(MsgObject txt) {
        var d = txt.ReadObject<ResetPos>(true);
        if (d != null) {
            if (d.user_id == UserManager.current.ID) {
                CharacterControl.Instance.ResetSkyResult(d);
            } else CharacterManager.main.SomeOneOnParachute(d);
        }
        return true;
    }

    private bool SomeoneEnterRoom(MsgObject txt) {
        var d = txt.ReadObject<SocktProtocol.WcUserPos.Joined>(true);
        if (d != null) {
            if (d.user_id == UserManager.current.ID) {
                RoomManager.main.RequestToEnterSuccessful(d);
            } else {
                // Builds a MoveData from the Joined payload so another user entering the room is
                // added through the same AddCharacter path as user_join.
                var data = new MoveData();
                data.user_id = d.user_id;
                data.SetCurrentPosition(d.GetUserPos());
                data.SetRotation(d.GetUserAngles());
                data.cmd = "WcUserPos.join1";
                CharacterManager.main.AddCharacter(data);
            }
        }
        return true;
    }

    private bool ForceReload(MsgObject txt) {
        var d = txt.ReadObject<NewVillage>(true);
        if (d != null) StartCoroutine(UpdateMap(d));
        return true;
    }

    IEnumerator UpdateMap(NewVillage data) {
        var pos = data.RandomResetPosition();
        // Seven slots are sent. Slots 0 and 4–6 are zero, and slots 1–3 hold the position floored
        // to three decimals. For example, x = 12.34567 gives FloorToInt(12345.67) = 12345, which
        // becomes 12.345. Flooring moves negative values down, so -1.2345 becomes -1.235.
        var move_data = new[] { default(float), Mathf.FloorToInt(pos.x * 1000) / 1000f, Mathf.FloorToInt(pos.y * 1000) / 1000f, Mathf.FloorToInt(pos.z * 1000) / 1000f, default(float), default(float), default(float) };
        SocketManager.Instance.SendNetworkMessage(new SocktProtocol.WcUserPos.Movement(move_data));
        PopupEx.ShowTips(this, LanguangeEx.Lang(this, "NEW_VILLAGE_CREATED"), StringType.positive);
        // The character clear and map rebuild happen three seconds after the movement is sent and
        // the tip is shown, not at once.
        yield return new WaitForSeconds(3);
        CharacterManager.main.Clear(true);
        MapManager.main.UpdateMap(true);
    }

    private bool ReceiveNpcRevenue(MsgObject txt) {
        return false;
    }

    private bool ReceiveObjPos(MsgObject txt) {
        // Only this handler checks txt for null. The read result d is dispatched even when it is
        // null, so listeners of NETWORK_GET_OBJECT_POS must handle a null payload.
        if (txt != null) {
            var d = txt.ReadObject<ObjectsPos>(true);
            EventDispatcher.Instance.DispatchEvent(CommonEventType.NETWORK_GET_OBJECT_POS, d);
        }
        return true;
    }

    void OnDestroy() {
        // These ids must match those registered in Awake, or a handler stays registered after this
        // component is destroyed.
        SocketManager.Instance.UnRegisterMessageHandler(WcUserPos.user_join);
        SocketManager.Instance.UnRegisterMessageHandler(WcUserPos.leave);
        SocketManager.Instance.UnRegisterMessageHandler(WcUserPos.move1);
        SocketManager.Instance.UnRegisterMessageHandler(WcUserPos.resetUserPos);
        SocketManager.Instance.UnRegisterMessageHandler(WcUserPos.enterRoom);
        SocketManager.Instance.UnRegisterMessageHandler(WcUserPos.forceReload);
        SocketManager.Instance.UnRegisterMessageHandler(WcUserPos.allocate);
        SocketManager.Instance.UnRegisterMessageHandler(WcUserPos.getPos);
        SocketManager.Instance.UnRegisterMessageHandler(WcUserPos.getPosForTransfer);
        SocketManager.Instance.UnRegisterMessageHandler(WcUserPos.resetUserToSky);
    }
}
