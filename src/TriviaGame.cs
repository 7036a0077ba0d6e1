using System;
using System.Collections.Generic;
using CharacterSpace;
using SocktProtocol.TrivialProtocol;
using UnityEngine;

/// <summary>The trivia game: its notice to the opponent closes when the opponent turns out to be busy.</summary>
public class TriviaGame : MonoBehaviour
{
    public static TriviaGame instance;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>Opens the trivia notice with its text; the caller sets its buttons.</summary>
    public TrivialNotice ShowTriviaNotice(string text)
    {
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
            callback(roles != null && roles.Count > 0 ? roles[0].nickname : userId.ToString(), userId);
        });
    }

    /// <summary>Starts a challenge of questionAmount questions, eachTime seconds each.</summary>
    public void StartGame(int challengeId, TrivialChallengeType type, int questionAmount, int eachTime)
    {
        Debug.Log("[TriviaGame.StartGame] " + type + " " + challengeId + ": " + questionAmount + " questions, " + eachTime + " s each");
    }

    public void CloseNotice(string text)
    {
        Debug.Log("[TriviaGame.CloseNotice] " + text);
        gameObject.SetActive(false);
    }
}
