/*
 * Owns one thread and a queue of job packs. With the Action-only constructor, the thread runs
 * ThreadWork, which takes the head job through Next and sleeps for delay milliseconds whenever the
 * queue is empty. AddFun can be called from any thread, since every access to threadFunList takes
 * its lock. With a ParameterizedThreadStart, the caller's method runs instead, and the queue is
 * drained only if that method calls Next. end is the completion callback run by Stop or Close.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace ThreadFactory
{
    public class ThreadProcess
    {
        public Thread thread;

        public object data;

        private Action end;

        private List<IPack> threadFunList = new List<IPack>();

        private int delay = 30;

        public ThreadProcess(ParameterizedThreadStart start, Action end)
        {
            thread = new Thread(start);
            this.end = end;
        }

        public ThreadProcess(Action end)
        {
            thread = new Thread(ThreadWork);
            this.end = end;
        }

        public void Start(int delay = 30, object data = null)
        {
            // Delays below 30 ms are raised to 30: Start(10) sleeps 30 ms between empty polls,
            // while Start(50) sleeps 50 ms.
            if (delay <= 30)
                this.delay = 30;
            else
                this.delay = delay;
            this.data = data;
            // The thread is handed this instance, which ThreadWork casts back.
            if (thread != null)
                thread.Start(this);
        }

        private void ThreadWork(object obj)
        {
            var threadProcess = (ThreadProcess) obj;
            while (true)
            {
                if (threadProcess == null)
                    break;
                // A true result means a job was taken, so the next one is tried without sleeping.
                if (!threadProcess.Next())
                    Thread.Sleep(delay);
            }
            ThreadControl.CallMainThreadClose(threadProcess);
        }


        public void Stop()
        {
            if (thread != null)
                thread.Abort();
            if (end != null)
                end();
        }

        public void Dispose()
        {
            lock (threadFunList)
                threadFunList.Clear();
            // end is cleared before Stop, so disposal aborts the thread without running the
            // completion callback.
            end = null;
            Stop();
            if (thread != null)
            {
                thread.Abort();
                thread = null;
            }
        }

        public ThreadState ThreadState
        {
            get { return thread.ThreadState; }
        }

        /// <summary>
        /// Runs end without touching the thread; ThreadControl queues this call for the main
        /// thread.
        /// </summary>
        public void Close()
        {
            if (end != null)
                end();
        }

        public void AddFun(Action fun)
        {
            lock (threadFunList)
                threadFunList.Add(new Pack(fun));
        }

        public void AddFun<T>(T data, Action<T> fun)
        {
            lock (threadFunList)
                threadFunList.Add(new Pack1<T>(data, fun));
        }

        public void AddFun(Action<Action> fun, Action callback)
        {
            lock (threadFunList)
                threadFunList.Add(new Pack2(fun, callback));
        }

        public void AddFun<T>(Action<Action<T>> fun, Action<T> callback)
        {
            lock (threadFunList)
                threadFunList.Add(new Pack3<T>(fun, callback));
        }

        public void AddFun<T1>(T1 data, Action<T1, Action> fun, Action callback)
        {
            lock (threadFunList)
                threadFunList.Add(new Pack4<T1>(data, fun, callback));
        }

        public void AddFun<T1, T2>(T1 data, Action<T1, Action<T2>> fun, Action<T2> callback)
        {
            lock (threadFunList)
                threadFunList.Add(new Pack5<T1, T2>(data, fun, callback));
        }

        /// <summary>
        /// Removes and runs the head job. It returns true whenever an entry was taken, including a
        /// null one, and false when the queue is empty.
        /// </summary>
        public bool Next()
        {
            IPack pack;
            lock (threadFunList)
            {
                if (threadFunList.Count == 0)
                    return false;
                pack = threadFunList[0];
                // Removed before it runs, so one failing job never blocks the jobs behind
                // it.
                threadFunList.RemoveAt(0);
            }
            try
            {
                if (pack != null)
                    pack.Call();
            }
            catch (Exception exception)
            {
                // An exception from the job is logged with the pack's name and swallowed, so the
                // polling loop keeps going.
                Debug.LogError("thread error: " + (pack == null
                                   ? " fun is null. "
                                   : pack.GetName() + ", ") + exception.Message);
            }
            return true;
        }
    }
}
