/*
 * The presenter's side of the view: a view state with an optional message, the loop, input and
 * output lists to fill, the chosen input and output to set and read, and a warning dialog for
 * failures.
 */
namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    using System.Collections.Generic;

    /// <summary>
    /// What the presenter uses of the view.
    /// </summary>
    internal interface IPapiAudioLoopbackTestView
    {
        void SetViewState(ViewState state);

        void SetViewState(ViewState state, string message);

        void SetLoopItems(IList<string> loopNames);

        void SetInputItems(IList<AudioInputWithMode> inputs);

        void SetOutputItems(IList<AudioOutputWithMode> outputs);

        void SetInput(AudioInputWithMode input);

        void SetOutput(AudioOutputWithMode output);

        AudioInputWithMode GetInput();

        AudioOutputWithMode GetOutput();

        void ShowWarningDialog(string message);
    }
}
