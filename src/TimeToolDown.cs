/*
 * Calls each registered action once per whole second of accumulated frame time; a 2.5-second frame
 * runs them twice and keeps 0.5 for later.
 */
using System;
using System.Collections.Generic;

/// <summary>Calls each action it holds once a second.</summary>
public class TimeToolDown : SingletonBehaviour<TimeToolDown>
{
    private readonly List<Action> actions = new List<Action>();
    private float elapsed;

    public void StartAddTimeDownAaction(Action action)
    {
        actions.Add(action);
    }

    public void RemoveTimeDownAction(Action action)
    {
        actions.Remove(action);
    }

    void Update()
    {
        elapsed += UnityEngine.Time.deltaTime;
        while (elapsed >= 1f)
        {
            elapsed -= 1f;
            // Iterating a copy lets an action add or remove actions while this loop runs.
            foreach (Action action in actions.ToArray())
            {
                action();
            }
        }
    }
}
