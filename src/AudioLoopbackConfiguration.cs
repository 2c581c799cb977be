/*
 * Holds one named loop: the input and output to connect and the mode for each side, as read from
 * the data package. The name is fixed at construction, while the routing fields stay settable.
 */
namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    using Nokia.ProductApi.AudioVisual;

    public class AudioLoopbackConfiguration
    {
        /// <summary>
        /// Gives an empty name, NA for both ends and Balanced for both modes.
        /// </summary>
        public AudioLoopbackConfiguration()
            : this(string.Empty, EnumAudioLoopbackInput.NA, EnumAudioLoopbackMode.Balanced, EnumAudioLoopbackOutput.NA, EnumAudioLoopbackMode.Balanced)
        {
        }

        public AudioLoopbackConfiguration(string loopName, EnumAudioLoopbackInput input, EnumAudioLoopbackMode inputMode, EnumAudioLoopbackOutput output, EnumAudioLoopbackMode outputMode)
        {
            LoopName = loopName;
            Input = input;
            InputMode = inputMode;
            Output = output;
            OutputMode = outputMode;
        }

        public string LoopName { get; private set; }

        public EnumAudioLoopbackInput Input { get; set; }

        public EnumAudioLoopbackMode InputMode { get; set; }

        public EnumAudioLoopbackOutput Output { get; set; }

        public EnumAudioLoopbackMode OutputMode { get; set; }
    }
}
