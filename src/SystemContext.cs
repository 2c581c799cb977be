/*
 * A single shared instance that provides thread-pool queuing, resource lookup and timers behind
 * ISystemContext. QueueUserWorkItem runs the callback on a pool thread with this instance as the
 * sender and empty event args.
 */
namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    using System;
    using System.Resources;
    using System.Threading;

    internal sealed class SystemContext : ISystemContext
    {
        private static readonly SystemContext instance = new SystemContext();

        private SystemContext()
        {
        }

        public static ISystemContext Instance
        {
            get
            {
                return instance;
            }
        }

        public bool QueueUserWorkItem(EventHandler callback)
        {
            return ThreadPool.QueueUserWorkItem(_ => callback(this, EventArgs.Empty));
        }

        public string GetString(ResourceManager resourceManager, string name)
        {
            return resourceManager.GetString(name);
        }

        public IDisposable StartNewTimer(EventHandler callback, TimeSpan interval, TimeSpan period)
        {
            Timer timer = null;
            // The timer is assigned before Change starts it, so the callback's captured variable
            // holds the timer when it is passed as the sender. The caller stops the timer by
            // disposing the returned object.
            timer = new Timer(state => callback(timer, EventArgs.Empty));
            timer.Change(interval, period);
            return timer;
        }
    }
}
