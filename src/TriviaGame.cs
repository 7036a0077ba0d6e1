/*
 * Runs a trivia challenge against the server and keeps one scene-wide instance. StartGame records
 * the challenge, registers ShowRanking for the server's ranking push and requests the questions.
 * The AnswerQuestions coroutine then shows each question, sends the answer with its time and
 * finally reports completion. ShowRanking turns the server's ranking into reward-screen data and
 * clears the challenge, so any later ranking is ignored until the next StartGame. The notice
 * helpers load and destroy the "TriviaNotice" plane through UIManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CharacterSpace;
using SocktProtocol.TrivialProtocol;
using UnityEngine;

/// <summary>The trivia game: its notice (closed when the opponent turns out to be busy) and a challenge's questions and ranking.</summary>
public class TriviaGame : MonoBehaviour
{
    public static TriviaGame instance;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        // Clears the static only if it still points here, so a newer instance that already woke is
        // not wiped.
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>Opens the trivia notice with its text; the caller sets its buttons.</summary>
    public TrivialNotice ShowTriviaNotice(string text)
    {
        // With reload false, a notice already on screen is reused and gets only its new text. Its
        // plane name is the last path segment, "TriviaNotice", which is the name CloseNotice
        // destroys.
        GameObject plane = UIManager.Instance.LoadPlane("Panel/TriviaNotice", "TipsLayer", false);
        plane.SetActive(true);
        TrivialNotice notice = plane.GetComponent<TrivialNotice>();
        notice.noticeInfor.text = text;
        return notice;
    }

    public void CloseNotice()
    {
        UIManager.Instance.DestroyPlane("TriviaNotice", false);
    }

    /// <summary>The user's nickname from the web API, to callback(name, userId).</summary>
    public void getUserName(int userId, Action<string, int> callback, int index)
    {
        PhpManager.main.GetZenretecRoleAttribute(userId, (txt) =>
        {
            List<RoleAttribute> roles = Json.DeserializeJson<List<RoleAttribute>>(txt);
            // An empty or unparsable reply falls back to the id as text, e.g. 42 gives "42".
            callback(roles != null && roles.Count > 0 ? roles[0].nickname : userId.ToString(), userId);
        });
    }

    private CurrentChallengeClass currentChallenge;

    /// <summary>Starts a challenge of questionAmount questions, eachTime seconds each: its questions
    /// one by one, each answer with its time, then the ranking the server sends.</summary>
    public void StartGame(int challengeId, TrivialChallengeType type, int questionAmount, int eachTime)
    {
        currentChallenge = new CurrentChallengeClass(0, challengeId, TimeTool.GetLocalServerTime(), type, questionAmount, eachTime, 0, 0, false);
        // The ranking handler is registered before the question request goes out.
        SocketManager.Instance.RegisterMsgCallBack(WcTrivialGame.realTimeIntegralMelee, ShowRanking);
        SocketManager.Instance.SendNetworkMessage(ChallengeMessage(), WcTrivialGame.getQuestions, (MsgObject txt) =>
        {
            // A null message or a missing question list starts no coroutine, so completeChallenge
            // is never sent for this challenge.
            GetQuestionListClass list = txt == null ? null : txt.ReadObject<GetQuestionListClass>(true);
            if (list != null && list.questions != null)
            {
                StartCoroutine(AnswerQuestions(list));
            }
            return true;
        });
    }

    private ChallengeIdAndTypeClass ChallengeMessage()
    {
        ChallengeIdAndTypeClass sendMsg = new ChallengeIdAndTypeClass();
        sendMsg.challenge_id = currentChallenge.challengeId;
        sendMsg.type = (int)currentChallenge.type;
        return sendMsg;
    }

    /// <summary>Each question with its four answers for answerTime seconds, or until one is chosen;
    /// then the challenge is complete.</summary>
    IEnumerator AnswerQuestions(GetQuestionListClass list)
    {
        GameObject plane = UIManager.Instance.LoadPlane("Panel/TriviaQuestion", "CentreLayer", false);
        plane.SetActive(true);
        AnswerItem[] items = plane.GetComponentsInChildren<AnswerItem>(true);
        // The list is read through its holder, whose finalizer clears it.
        foreach (Question question in list.questions)
        {
            int answer = 0;
            string[] options = { question.option1, question.option2, question.option3, question.option4 };
            UIManager.Instance.Txt("TriviaQuestion", "Question", question.question);
            for (int i = 0; i < items.Length; i++)
            {
                // Answer ids are 1-based, so 0 can mean "no answer yet"; items[id - 1] maps an id
                // back to its item.
                items[i].Init(i + 1, options[i], (id) =>
                {
                    // Only the first choice counts; later clicks on the same question change
                    // nothing.
                    if (answer == 0)
                    {
                        answer = id;
                        items[id - 1].SetEnabled(true);
                    }
                });
            }
            float shownTime = Time.time;
            // Waits frame by frame until a choice is made or the challenge's answerTime runs out.
            // On timeout, answer stays 0 and is sent as such.
            while (answer == 0 && Time.time - shownTime < currentChallenge.answerTime)
            {
                // Rounds the remaining time up, e.g. answerTime 10 and 3.2 s elapsed gives "7 s".
                UIManager.Instance.Txt("TriviaQuestion", "Timer", Mathf.CeilToInt(currentChallenge.answerTime - (Time.time - shownTime)) + " s");
                yield return null;
            }
            AnswerQuestionClass sendMsg = new AnswerQuestionClass();
            sendMsg.challenge_id = currentChallenge.challengeId;
            sendMsg.question_id = question.id;
            sendMsg.answer = answer;
            sendMsg.type = (int)currentChallenge.type;
            // Rounds up and caps at answerTime. For example, 3.2 s gives 4, and a timeout seen at
            // 10.01 s gives 11, capped to 10.
            sendMsg.cost_time = Mathf.Min(Mathf.CeilToInt(Time.time - shownTime), currentChallenge.answerTime);
            SocketManager.Instance.SendNetworkMessage(sendMsg, WcTrivialGame.answer);
        }
        UIManager.Instance.DestroyPlane("TriviaQuestion", false);
        // Sent only after every question has been answered or has timed out.
        SocketManager.Instance.SendNetworkMessage(ChallengeMessage(), WcTrivialGame.completeChallenge);
    }

    /// <summary>The melee's ranking on the trivia result screen; then the next melee is waited for.</summary>
    private bool ShowRanking(MsgObject txt)
    {
        UnityEngine.Debug.Log("Show melee ranking[" + txt + "]");
        RankingListClass ranking = txt == null ? null : txt.ReadObject<RankingListClass>(true);
        // A ranking that arrives without a running challenge is dropped.
        if (ranking == null || currentChallenge == null)
        {
            return true;
        }
        RankingListData data = new RankingListData();
        data.ranking_type = ranking.type;
        data.ranking_data = new List<RankingUserData>();
        foreach (RankingClass rank in ranking.ranking)
        {
            data.ranking_data.Add(new RankingUserData
            {
                user_id = rank.user_id, score = rank.correct, rest_time = currentChallenge.totalTime - (int)rank.spend_time,
                rank_coins = rank.coins, total_coins = rank.coins,
            });
        }
        // Clearing the challenge here makes a repeated ranking push fall into the early return
        // above.
        currentChallenge = null;
        GameObject plane = UIManager.Instance.LoadPlane("Panel/TriviaReward", "CentreLayer", true);
        plane.GetComponent<RewardRanking>().Initilize(data);
        FindObjectOfType<TrivialMeleeChallenge>().FinishChallengeAndInitilize();
        return true;
    }

    /// <summary>
    /// The text is ignored; this overload only closes the notice.
    /// </summary>
    public void CloseNotice(string text)
    {
        CloseNotice();
    }
}
