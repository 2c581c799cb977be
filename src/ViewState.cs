namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    /// <summary>
    /// What the view shows: no warning, a warning beside the lists, or a warning alone.
    /// </summary>
    internal enum ViewState
    {
        Normal,
        Warning,
        WarningWithoutProperties
    }
}
