/*
 * Base for audio tests that runs Start and Stop on thread-pool threads and reports back through
 * events. RunTestAsync queues Start under a lock, then raises RunTestStarted, or raises
 * RunTestCompleted with the error if Start throws a COMException. StopTestAsync queues Stop under
 * the same lock and uses testCompleted so that only the first stop after a start calls Stop and
 * raises completion. Events are raised on pool threads, not on the caller's thread.
 */
namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using Nokia.CareSuite.ProductAdaptation;

    internal abstract class AudioTest : IAudioTest
    {
        private readonly IPapi papi;
        private readonly object syncObject = new object();
        /// <summary>
        /// Cleared after each successful Start and set by the first stop; later stops return early
        /// without raising any event.
        /// </summary>
        private bool testCompleted;

        internal AudioTest(IPapi papi)
        {
            if (papi == null)
            {
                throw new ArgumentNullException("papi");
            }

            this.papi = papi;
        }

        public event EventHandler RunTestStarted;

        public event EventHandler<AsyncCompletedEventArgs> RunTestCompleted;

        public event EventHandler<ErrorOccuredEventArgs> ErrorOccured;

        protected IPapi Papi
        {
            get
            {
                return this.papi;
            }
        }

        public void RunTestAsync(AudioLoopbackConfiguration configuration)
        {
            SystemContext.Instance.QueueUserWorkItem(
                delegate
                {
                    try
                    {
                        lock (this.syncObject)
                        {
                            // Start runs inside the lock, so a queued stop waits until Start
                            // returns, which for AudioLoopbackTest is after the whole test has
                            // executed.
                            Start(configuration);

                            this.testCompleted = false;
                        }

                        this.OnTestStarted();
                    }
                    catch (COMException ex)
                    {
                        // On failure testCompleted is not cleared and RunTestStarted is not
                        // raised; the completion args carry the exception, with cancelled false
                        // and no user state.
                        this.OnTestCompleted(new AsyncCompletedEventArgs(ex, false, null));
                    }
                });
        }

        public void StopTestAsync()
        {
            SystemContext.Instance.QueueUserWorkItem(
                delegate
                {
                    Exception exception = null;

                    try
                    {
                        lock (this.syncObject)
                        {
                            if (this.testCompleted)
                            {
                                // Returning here also skips the OnTestCompleted call below, so a
                                // repeated stop raises nothing.
                                return;
                            }

                            // This is set before Stop runs, so if Stop throws a COMException the
                            // test still counts as completed and the exception goes out in the
                            // completion args.
                            this.testCompleted = true;
                            Stop();
                        }
                    }
                    catch (COMException ex)
                    {
                        exception = ex;
                    }

                    this.OnTestCompleted(new AsyncCompletedEventArgs(exception, false, null));
                });
        }

        protected abstract void Start(AudioLoopbackConfiguration configuration);

        protected abstract void Stop();

        /// <summary>
        /// No method in this class calls this; subclasses raise ErrorOccured through it.
        /// </summary>
        protected virtual void OnErrorOccured(Exception error)
        {
            var handler = this.ErrorOccured;
            if (handler != null)
            {
                handler(this, new ErrorOccuredEventArgs(error));
            }
        }

        private void OnTestCompleted(AsyncCompletedEventArgs args)
        {
            var localHandler = this.RunTestCompleted;
            if (localHandler != null)
            {
                localHandler(this, args);
            }
        }

        private void OnTestStarted()
        {
            var handler = this.RunTestStarted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
