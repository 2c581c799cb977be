namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// A test that runs on the phone and reports its completion.
    /// </summary>
    internal interface IAudioTest
    {
        event EventHandler<AsyncCompletedEventArgs> RunTestCompleted;

        void RunTestAsync(AudioLoopbackConfiguration configuration);

        void StopTestAsync();
    }
}
