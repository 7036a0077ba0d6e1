using System;
using SocktProtocol.TrivialProtocol;
using UnityEngine;

/// <summary>
/// The trivia melee's tip on the game screen: its state (not joined, joined) and the countdown to
/// the start, whose end calls back.
/// </summary>
public class GamePlayTrivialMelee : SingletonBehaviour<GamePlayTrivialMelee>
{
    public TrivialChallengeState state;
    public double startTime;
    private Action countdownEnd;

    public void SetMeleeTip(TrivialChallengeState tipState, double timeStart, Action onCountdownEnd)
    {
        state = tipState;
        startTime = timeStart;
        countdownEnd = onCountdownEnd;
    }

    public void ChangeMeleeTipState(TrivialChallengeState tipState)
    {
        state = tipState;
    }

    void Update()
    {
        if (countdownEnd != null && TimeTool.GetLocalServerTime() >= startTime)
        {
            Action end = countdownEnd;
            countdownEnd = null;
            end();
        }
    }
}
