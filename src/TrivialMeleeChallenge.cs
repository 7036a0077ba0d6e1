/*
 * Tracks the next trivia melee challenge for the local player. It fetches the latest melee from
 * the server and keeps retrying until one with a future start time arrives, then shows a tip once
 * the start is within ten minutes. The tip icon opens a join or quit dialog, and the answers to
 * those requests update isJoin and the tip state. A server push on meleeStart launches the game.
 * currentMeleeChallenge and isJoin are shared by every callback, and each error dialog and each
 * reset sends getLastMelee again, so the fetch cycle restarts from GetLastMeleeOver.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using FenreLin;
using FenreLin.Language;
using SocktProtocol.TrivialProtocol;
using FenreLin.UI;

public class TrivialMeleeChallenge : MonoBehaviour
{
    /// <summary>
    /// Latest melee accepted by GetLastMeleeOver; the join, quit and polling code read its id and
    /// time_start, so it must be set before they run.
    /// </summary>
    private MeleeChallengeClass currentMeleeChallenge = null;
    /// <summary>
    /// Whether the player is in the current melee's queue; it decides which dialog the tip icon
    /// opens and which state the tip shows.
    /// </summary>
    private bool isJoin;

    private void OnDestroy()
    {
        currentMeleeChallenge = null;
    }
	void Start () 
    {
        // Clicks on the melee tip icon open the join or quit dialog.
        UIManagerLuaEx.AddMEvt(UIManager.Instance, "GameTipsPlane", "meleeTipIcon", this, UIEventType.mouseClick, OpenMeleeJoinTips);
        isJoin = false;
        // Requests the latest melee, then registers the push that begins the question round when
        // the server starts the melee.
        SocketManager.Instance.SendNetworkMessage(new Cmd(), WcTrivialGame.getLastMelee, GetLastMeleeOver);   
        SocketManager.Instance.RegisterMsgCallBack(WcTrivialGame.meleeStart, StartAnswerMeleeChallengeQuestion);
	}
    /// <summary>
    /// Clears the join state and fetches the next melee, restarting the same cycle Start begins;
    /// unlike Start it registers no handlers.
    /// </summary>
    public void FinishChallengeAndInitilize()
    {
        currentMeleeChallenge = null;
        isJoin = false;
        SocketManager.Instance.SendNetworkMessage(new Cmd(), WcTrivialGame.getLastMelee, GetLastMeleeOver);
    }
    #region last melee
    /// <summary>
    /// Get last trivial melee 
    /// </summary>
    /// <param name="txt">Melee challenge</param>
    private bool GetLastMeleeOver(MsgObject txt)
    {
        if (txt != null)
        {
            MeleeChallengeClass meleeBack = txt.ReadObject<MeleeChallengeClass>(true);

            // Only a melee that has not started yet is kept; a missing or expired one is retried
            // every 3 seconds until a future one arrives. Example: time_start 1000 at server time
            // 1005 takes the retry branch.
            if (meleeBack != null && meleeBack.time_start > TimeTool.GetLocalServerTime())
            {
                currentMeleeChallenge = meleeBack;   
                // already_join is 0 when not joined; any other value counts as joined.
                if (currentMeleeChallenge.already_join == 0)
                {
                    isJoin = false;
                }
                else
                {
                    isJoin = true;
                }
                WaiteAcceptMeleeChallenge();
            }
            else
            {
                UnityEngine.Debug.Log("Get last trivial melee game fail! time out! try again!");
                StartCoroutine(WaitGetLastMeleeChallengeAgain());
            }
        }
        else
        {
            UnityEngine.Debug.Log("ERROR:Trivial melee game server callback data is null!callback data=>\n [" + txt + "]");
            // A null response ends the cycle with an error dialog and schedules no retry.
            TriviaGame.instance.ShowTriviaNotice(LanguangeEx.Lang(this,"TRIVIA_MELEE_GETLASTMELEE_ERROR")).TipsOneBtn(LanguangeEx.Lang(this, "TRIVIA_MELEE_GETLASTMELEE_ERROR"), LanguangeEx.Lang(this, "TRIVIA_OK"), TrivialNotice.NoticeBtnColor.Green, (bool isOK) => { TriviaGame.instance.CloseNotice(); }, 0, false, true);
        }
        // Every branch returns true.
        return true;
    }
    IEnumerator WaitGetLastMeleeChallengeAgain()
    {
        yield return new WaitForSeconds(3.0f);
        SocketManager.Instance.SendNetworkMessage(new Cmd(), WcTrivialGame.getLastMelee, GetLastMeleeOver);
    }
    /// <summary>
    /// waite accept melee challenge
    /// </summary>
    private void WaiteAcceptMeleeChallenge()
    {
        // Seconds left until the melee starts.
        int deltaTime = (int)(currentMeleeChallenge.time_start - TimeTool.GetLocalServerTime());
        if (deltaTime > 0)
        {
            // Example: time_start 1000 at server time 700 gives 300, inside the 600-second window,
            // so the tip is shown; at server time 300 it gives 700 and the check repeats in 10
            // seconds.
            if (deltaTime <= 600)
            {
                TrivialChallengeState currentState = TrivialChallengeState.no;
                if (isJoin)
                {
                    currentState = TrivialChallengeState.joined;
                }
                else 
                {
                    currentState = TrivialChallengeState.nomal;
                }
                // Action given to the tip: a joined player asks whether the melee's time is up,
                // while a player who did not join just fetches the latest melee again.
                SingletonBehaviour<GamePlayTrivialMelee>.Instance.SetMeleeTip(currentState, currentMeleeChallenge.time_start, () => 
                {
                    if (isJoin)
                    {
                        ChallengeIdAndTypeClass sendMsg = new ChallengeIdAndTypeClass();
                        sendMsg.challenge_id = currentMeleeChallenge.id;
                        sendMsg.type = 1;
                        SocketManager.Instance.SendNetworkMessage(sendMsg, WcTrivialGame.checkTimeIsUp, (MsgObject _txt) =>
                        {
                            if (_txt != null)
                            {
                                CheckMeleeTimeIsUpCallbackClass backMsg = _txt.ReadObject<CheckMeleeTimeIsUpCallbackClass>(true);
                                // Any value other than 1 means time is not up yet, so polling
                                // continues every 5 seconds in TimeIsUpCoroutine.
                                if (backMsg.time_is_up != 1)
                                {
                                    StartCoroutine("TimeIsUpCoroutine");
                                }
                            }
                            return true;
                        });
                    }
                    else
                    {
                        SocketManager.Instance.SendNetworkMessage(new Cmd(), WcTrivialGame.getLastMelee, GetLastMeleeOver);
                    }
                });
            }
            else
            {
                // Re-checks every 10 seconds until the start falls inside the 600-second window.
                Invoke("WaiteAcceptMeleeChallenge", 10.0f);
            }
        }
        else
        {
            // A start time already reached falls back to the 3-second refetch; stopping and then
            // starting by name leaves at most one name-started retry running.
            StopCoroutine("WaitGetLastMeleeChallengeAgain");
            StartCoroutine("WaitGetLastMeleeChallengeAgain");
            UnityEngine.Debug.Log("get melee challenge time error [" + deltaTime + "]");
        }
    }
    #endregion

    /// <summary>
    /// Polls checkTimeIsUp every 5 seconds until a reply reports time_is_up 1. The flag is set from
    /// the reply callback, so the loop ends at the first check after that reply, and requests keep
    /// going out while a reply is pending. The coroutine only stops polling and takes no other
    /// action.
    /// </summary>
    IEnumerator TimeIsUpCoroutine()
    {
        bool timeIsUp = false;
        while (!timeIsUp)
        {
            yield return new WaitForSeconds(5.0f);
            ChallengeIdAndTypeClass sendMsg = new ChallengeIdAndTypeClass();
            sendMsg.challenge_id = currentMeleeChallenge.id;
            sendMsg.type = 1;
            SocketManager.Instance.SendNetworkMessage(sendMsg, WcTrivialGame.checkTimeIsUp, (MsgObject _txt) =>
            {
                if (_txt != null)
                {
                    CheckMeleeTimeIsUpCallbackClass backMsg = _txt.ReadObject<CheckMeleeTimeIsUpCallbackClass>(true);
                    if (backMsg.time_is_up == 1)
                    {
                        timeIsUp = true;
                    }
                }
                return true;
            });
        }
    }
    /// <summary>
    /// Opens the join dialog when the player has not joined, or the wait-or-quit dialog when they
    /// have; nothing happens without a TriviaGame instance.
    /// </summary>
    private void OpenMeleeJoinTips(GameObject obj)
    {
        if (TriviaGame.instance != null && !isJoin)
        {
            // The countdown is the seconds until start, formatted through SecondToTimeModel; when
            // it runs out the callback gets false, which only closes the notice.
            TriviaGame.instance.ShowTriviaNotice(LanguangeEx.Lang(this, "TRIVIA_MELEE_DOYOUWANTJOIN")).TipsTwoBtn( LanguangeEx.Lang(this,"TRIVIA_MELEE_DOYOUWANTJOIN"), LanguangeEx.Lang(this, "TRIVIA_YES"), TrivialNotice.NoticeBtnColor.Green, LanguangeEx.Lang(this, "TRIVIA_NO"), TrivialNotice.NoticeBtnColor.Red, (bool isOK) =>
            {
                if (isOK)
                {
                    RequestJoinMeleeClass requestJoinMelee = new RequestJoinMeleeClass();
                    requestJoinMelee.challenge_id = currentMeleeChallenge.id;
                    SocketManager.Instance.SendNetworkMessage(requestJoinMelee, WcTrivialGame.joinMelee, (MsgObject txt) => 
                    {
                        if (txt != null)
                        {
                            JoinCallbackClass joinMelee = txt.ReadObject<JoinCallbackClass>(true);
                            // 200 means a join succeeded, but the joiner may be another user, in
                            // which case only a tip with their name is shown and isJoin is left as
                            // it was.
                            if (joinMelee.error == 200)
                            {
                                if (joinMelee.user_id == UserManager.current.ID)
                                {                                    
                                    PopupEx.ShowTips(this, string.Format(LanguangeEx.Lang(this, "TRIVIA_JOIN_SUCCESS"),"You"), StringType.positive);
                                    TriviaGame.instance.CloseNotice();
                                    isJoin = true;
                                }
                                else
                                {
                                    TriviaGame.instance.getUserName(joinMelee.user_id, (_name, callbackId) =>
                                        {
                                            PopupEx.ShowTips(this, string.Format(LanguangeEx.Lang(this, "TRIVIA_JOIN_SUCCESS"), _name), StringType.positive);
                                        }, 0);
                                }
                            }
                            else if (joinMelee.error == 406)
                            {
                                // 406 is treated as already joined, so the local state is marked
                                // joined before the error dialog.
                                isJoin = true;
                                OpenErrorTips(joinMelee.error);
                            }
                            else
                            {
                                OpenErrorTips(joinMelee.error);
                            }
                        }
                        else
                        {
                            // A missing response is reported as 301, the code used for bad server
                            // data.
                            OpenErrorTips(301);
                        }
                        // Runs after every outcome so the tip matches isJoin; each OpenErrorTips
                        // call above also fetches the latest melee again.
                        SingletonBehaviour<GamePlayTrivialMelee>.Instance.ChangeMeleeTipState(isJoin?TrivialChallengeState.joined:TrivialChallengeState.nomal);
                        return true;
                    });
                }
                else
                {
                    TriviaGame.instance.CloseNotice();                 
                }
            }, (int)(currentMeleeChallenge.time_start - TimeTool.GetLocalServerTime()), true, false);
        }
        else if (TriviaGame.instance != null && isJoin)
        {
            // This notice text is replaced by ShowAlreadJoinTips.
            TrivialNotice notice = TriviaGame.instance.ShowTriviaNotice(LanguangeEx.Lang(this, "TRIVIA_MELEE_DOYOUWANTJOIN"));

            ShowAlreadJoinTips(notice);
        }
    }
    private void ShowAlreadJoinTips(TrivialNotice notice)
    {
        // The accept button is labeled Quit, so isOK true leaves the queue; false, from the OK
        // button or from countdown expiry with parameter false, only closes the notice.
        notice.TipsTwoBtn(LanguangeEx.Lang(this, "TRIVIA_WAIT_MELEE_START"), LanguangeEx.Lang(this, "TRIVIA_QUIT"), TrivialNotice.NoticeBtnColor.Red, LanguangeEx.Lang(this, "TRIVIA_OK"), TrivialNotice.NoticeBtnColor.Green, (bool isOK) =>
            {
                if (isOK)
                {
                    ExitTriviaQueue();
                }
                else
                {
                    TriviaGame.instance.CloseNotice();
                }
            }, (int)(currentMeleeChallenge.time_start - TimeTool.GetLocalServerTime()), true, false);
    }
    /// <summary>
    /// Leaves the melee queue and does nothing unless joined. Success clears isJoin; a failure
    /// shows an error dialog, using 301 when the reply cannot be read, and the tip state is
    /// refreshed either way.
    /// </summary>
    public void ExitTriviaQueue()
    {
        if (TriviaGame.instance != null && isJoin)
        {
            // The cancel request reuses the join request type and carries only the challenge id.
            RequestJoinMeleeClass requestJoinMelee = new RequestJoinMeleeClass();
            requestJoinMelee.challenge_id = currentMeleeChallenge.id;
            SocketManager.Instance.SendNetworkMessage(requestJoinMelee, WcTrivialGame.cancelMelee, (MsgObject txt) =>
            {
                if (txt != null)
                {
                    ReceiveMeleeClass back = txt.ReadObject<ReceiveMeleeClass>(true);
                    if (back != null && back.error == 200)
                    {
                        PopupEx.ShowTips(this, string.Format(LanguangeEx.Lang(this, "TRIVIA_Exit_SUCCESS"), "You"), StringType.error);
                        TriviaGame.instance.CloseNotice();
                        isJoin = false;
                    }
                    else
                    {
                        OpenErrorTips(back != null ? back.error : 301);
                    }
                }
                else
                {
                    OpenErrorTips(301);
                }
                SingletonBehaviour<GamePlayTrivialMelee>.Instance.ChangeMeleeTipState(isJoin ? TrivialChallengeState.joined : TrivialChallengeState.nomal);
                return true;
            });            
        }
    }
    /// <summary>
    /// Push handler for meleeStart: starts the melee game with the challenge id, question count and
    /// per-question time from the message; missing data shows the 301 dialog.
    /// </summary>
    private bool StartAnswerMeleeChallengeQuestion(MsgObject txt)
    {
        UnityEngine.Debug.Log("Start answer melee challenge question[" + txt + "]");
        if (txt != null)
        {
            ReceiveMeleeClass back = txt.ReadObject<ReceiveMeleeClass>(true);
            if (back != null)
            {
                TriviaGame.instance.StartGame(back.challenge_id, TrivialChallengeType.melee, back.question_amount, back.each_time);
            }
            else
            {
                OpenErrorTips(301);
            }
        }
        else
        {            
            OpenErrorTips(301);
        }
        return true;
    }
    /// <summary>
    /// Maps a server error code to a one-button dialog whose button only closes the notice; an
    /// unknown code closes the notice without a dialog. Every path ends by fetching the latest
    /// melee again, so an error resets the cycle through GetLastMeleeOver.
    /// </summary>
    private void OpenErrorTips(int errorId)//301,404,405,406,407,408,409
    {
        // TipsOneBtn replaces this text in each known-code branch.
        TrivialNotice notice = TriviaGame.instance.ShowTriviaNotice("Net work error");
        if (errorId == 301)
        {
            notice.TipsOneBtn(LanguangeEx.Lang(this, "TRIVIA_SERVER_CALLBACKDATA_ERROR"), LanguangeEx.Lang(this, "TRIVIA_SERVER_CALLBACKDATA_ERROR"), TrivialNotice.NoticeBtnColor.Green, (bool __isOK3) => { TriviaGame.instance.CloseNotice(); }, 0, false, true);
        }
        else if (errorId == 404)
        {
            notice.TipsOneBtn(LanguangeEx.Lang(this, "TRIVIA_MELEE_INEXISTENCE"), LanguangeEx.Lang(this, "TRIVIA_OK"), TrivialNotice.NoticeBtnColor.Green, (bool __isOK1) => { TriviaGame.instance.CloseNotice(); }, 0, false, true);
        }
        else if (errorId == 405)
        {
            notice.TipsOneBtn(LanguangeEx.Lang(this, "TRIVIA_MELEE_DISABLE"), LanguangeEx.Lang(this, "TRIVIA_OK"), TrivialNotice.NoticeBtnColor.Green, (bool __isOK2) => { TriviaGame.instance.CloseNotice(); }, 0, false, true);
        }
        else if (errorId == 406)
        {
            notice.TipsOneBtn(LanguangeEx.Lang(this, "TRIVIA_MELEE_ALREADJOIN"), LanguangeEx.Lang(this, "TRIVIA_OK"), TrivialNotice.NoticeBtnColor.Green, (bool __isOK3) => { TriviaGame.instance.CloseNotice(); }, 0, false, true);
        }
        else if (errorId == 407)
        {
            notice.TipsOneBtn(LanguangeEx.Lang(this, "TRIVIA_MELEE_HAVENOT_JOIN"), LanguangeEx.Lang(this, "TRIVIA_OK"), TrivialNotice.NoticeBtnColor.Green, (bool __isOK3) => { TriviaGame.instance.CloseNotice(); }, 0, false, true);
        }
        else if (errorId == 408)
        {
            notice.TipsOneBtn(LanguangeEx.Lang(this, "TRIVIA_MELEE_ALREADJOIN_CANNOT_QUIT"), LanguangeEx.Lang(this, "TRIVIA_OK"), TrivialNotice.NoticeBtnColor.Green, (bool __isOK3) => { TriviaGame.instance.CloseNotice(); }, 0, false, true);
        }
        else if (errorId == 409)
        {
            notice.TipsOneBtn(LanguangeEx.Lang(this, "TRIVIA_MELEE_TIMEOUT"), LanguangeEx.Lang(this, "TRIVIA_OK"), TrivialNotice.NoticeBtnColor.Green, (bool __isOK2) => { TriviaGame.instance.CloseNotice(); }, 0, false, true);
        }
        else
        {            
            TriviaGame.instance.CloseNotice();
        }
        SocketManager.Instance.SendNetworkMessage(new Cmd(), WcTrivialGame.getLastMelee, GetLastMeleeOver);
    }
}
