namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    using System;
    using System.Resources;

    /// <summary>
    /// The system services the plug-in uses: the thread pool and resource texts.
    /// </summary>
    internal interface ISystemContext
    {
        bool QueueUserWorkItem(EventHandler callback);

        string GetString(ResourceManager resourceManager, string name);
    }
}
