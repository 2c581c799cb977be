/*
 * Event data that carries the Error of a completed test run when the model raises ErrorOccured.
 */
using System;

namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    public class ErrorOccuredEventArgs : EventArgs
    {
        public ErrorOccuredEventArgs(Exception error)
        {
            this.Error = error;
        }

        public Exception Error { get; private set; }
    }
}
