/*
 * Lets any thread hand work to the engine's main thread: QueueOnMainThread adds an action and its
 * argument to a locked queue, and Update drains that queue every frame. QueueOnThreadPool runs an
 * action on a pool thread instead. On both paths an exception from the action is logged and does
 * not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs work on the main thread (drained in Update) or on the thread pool, so that threads never
/// touch the engine's objects directly.
/// </summary>
public class ThreadManager : SingletonBehaviour<ThreadManager>
{
    private readonly Queue<KeyValuePair<Action<object>, object>> mainThreadQueue = new Queue<KeyValuePair<Action<object>, object>>();

    void Awake()
    {
        Instance = this;
    }

    public void QueueOnMainThread(Action<object> action, object param)
    {
        lock (mainThreadQueue)
        {
            mainThreadQueue.Enqueue(new KeyValuePair<Action<object>, object>(action, param));
        }
    }

    public void QueueOnThreadPool(Action<object> action, object param)
    {
        ThreadPool.QueueUserWorkItem(state =>
        {
            try
            {
                action(state);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }, param);
    }

    void Update()
    {
        while (true)
        {
            KeyValuePair<Action<object>, object> item;
            // The lock covers only the dequeue, so other threads can keep enqueueing while an
            // action runs, and items added meanwhile still run in this same frame.
            lock (mainThreadQueue)
            {
                if (mainThreadQueue.Count == 0)
                {
                    return;
                }
                item = mainThreadQueue.Dequeue();
            }
            try
            {
                item.Key(item.Value);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
