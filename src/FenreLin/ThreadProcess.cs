/*
 * Both methods start a new thread for each call rather than using a thread pool.
 */
using System.Threading;

namespace FenreLin
{
    /// <summary>
    /// Starts work on its own background thread.
    /// </summary>
    public static class ThreadProcess
    {
        /// <summary>Runs work(state), then done(doneState), on one new background thread.</summary>
        public static Thread Start(ParameterizedThreadStart work, object state, ParameterizedThreadStart done, object doneState)
        {
            Thread thread = new Thread(() =>
            {
                // The done callback runs on the same worker thread, and only after work returns.
                // If work throws, done is not called.
                work(state);
                if (done != null)
                {
                    done(doneState);
                }
            });
            // A background thread does not keep the process running once the app quits.
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }

        /// <summary>
        /// Passes state to work through Thread.Start, and has no done step.
        /// </summary>
        public static Thread StartSingle(ParameterizedThreadStart work, object state, ThreadPriority priority, bool isBackground)
        {
            Thread thread = new Thread(work);
            thread.Priority = priority;
            thread.IsBackground = isBackground;
            thread.Start(state);
            return thread;
        }
    }
}
