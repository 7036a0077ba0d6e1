/*
 * Runs worker threads and funnels work back to Unity's main thread. Start creates a ThreadProcess,
 * records it in threaPool and starts it. Worker code queues delegates with CallMainThreadExcute,
 * and Update drains that queue each frame, running at most excuteCount entries. Both lists are
 * static and guarded by lockObj, so they outlive any single ThreadControl object; OnDestroy clears
 * them through KillAll. ThreadNotify and ThreadNotify1 wrap a queued delegate together with its
 * argument.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace ThreadFactory
{
    public class ThreadControl : SingletonBehaviour<ThreadControl>
    {
        /// <summary>
        /// Per-frame cap on queued main-thread calls; with 25 queued and a cap of 10, Excute runs
        /// 10, then 10, then 5 over three frames.
        /// </summary>
        public int excuteCount = 10;
        private float lastTime;
        public int threadCount;
        public static List<IThreadNotify> funList = new List<IThreadNotify>();
        public static object lockObj = new object();
        public static List<ThreadProcess> threaPool = new List<ThreadProcess>();

        private void Awake()
        {
            gameObject.name = "ThreadControl";
        }

        /// <summary>
        /// Returns null and creates nothing when Instance is falsy. The started thread receives the
        /// ThreadProcess itself as its argument, not data; data is reached through its data field.
        /// </summary>
        public static ThreadProcess Start(object data, ParameterizedThreadStart start, Action OnCallBack, int delay = 30)
        {
            if (Instance)
            {
                var threadProcess = new ThreadProcess(start, OnCallBack);
                lock (lockObj)
                    threaPool.Add(threadProcess);
                threadProcess.Start(delay, data);
                return threadProcess;
            }
            return null;
        }

        public static ThreadProcess Start(Action OnCallBack, int delay = 30)
        {
            if (Instance)
            {
                var threadProcess = new ThreadProcess(OnCallBack);
                lock (lockObj)
                    threaPool.Add(threadProcess);
                threadProcess.Start(delay);
                return threadProcess;
            }
            return null;
        }

        public static void CallMainThreadExcute<T>(Action<T> fun, T data)
        {
            lock (lockObj)
            {
                if (fun != null)
                    funList.Add(new ThreadNotify1<T>(fun, data));
            }
        }

        public static void CallMainThreadExcute(Action fun)
        {
            lock (lockObj)
            {
                if (fun != null)
                    funList.Add(new ThreadNotify(fun));
            }
        }

        /// <summary>
        /// Close is only queued here, so the end callback runs on the main thread during a later
        /// Update, while the pool entry is removed at once.
        /// </summary>
        public static void CallMainThreadClose(ThreadProcess threadPack)
        {
            if (threadPack != null)
            {
                CallMainThreadExcute(threadPack.Close);
                lock (lockObj)
                {
                    if (threaPool.Contains(threadPack))
                        threaPool.Remove(threadPack);
                }
            }
        }

        public static void KillAll()
        {
            funList.Clear();
            foreach (var thread in threaPool)
            {
                thread.Dispose();
            }
            threaPool.Clear();
            Debug.Log("kill all thread.");
        }

        protected override void OnDestroy()
        {
            KillAll();
            base.OnDestroy();
        }

        private void Update()
        {
            Excute();
        }

        private void Excute()
        {
            lock (lockObj)
            {
                if (funList.Count > 0)
                {
                    var index = excuteCount;
                    while (index > 0)
                    {
                        index--;
                        if (funList.Count <= 0)
                            break;
                        var notify = funList[0];
                        funList.RemoveAt(0);
                        // Calls run while lockObj is held. The lock is reentrant, so a call that
                        // queues more work does not deadlock, and that new work may run in the
                        // same frame if the cap allows.
                        notify.Call();
                    }
                }
            }
        }
    }

    public class ThreadNotify : IThreadNotify
    {
        private Action fun;

        public ThreadNotify(Action fun)
        {
            this.fun = fun;
        }

        public void Call()
        {
            if (fun != null)
                fun();
        }
    }

    public class ThreadNotify1<T> : IThreadNotify
    {
        private Action<T> fun;

        private T data;

        public ThreadNotify1(Action<T> fun, T data)
        {
            this.fun = fun;
            this.data = data;
        }

        public void Call()
        {
            if (fun != null)
                fun(data);
        }
    }
}
