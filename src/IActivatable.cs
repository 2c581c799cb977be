namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    /// <summary>
    /// A part that the host activates when it shows the plug-in and deactivates when it hides it.
    /// </summary>
    public interface IActivatable
    {
        void Activate();

        void Deactivate();
    }
}
