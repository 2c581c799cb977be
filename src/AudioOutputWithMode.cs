/*
 * Pairs one loopback output with one signal mode so the two can be listed and chosen as a single
 * entry. ToString joins the display texts that EnumHelper gives for the output and the mode with a
 * space, and Name returns that same text. GetAll builds every output and mode pair from the two
 * enums.
 */
namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    using System.Collections.Generic;
    using Nokia.ProductApi.AudioVisual;

    public class AudioOutputWithMode
    {
        public AudioOutputWithMode(EnumAudioLoopbackOutput output, EnumAudioLoopbackMode mode)
        {
            Output = output;
            Mode = mode;
        }

        public EnumAudioLoopbackOutput Output { get; private set; }

        public EnumAudioLoopbackMode Mode { get; private set; }

        public string Name
        {
            get
            {
                return this.ToString();
            }
        }

        public override string ToString()
        {
            var displayItemForOutput = EnumHelper.GetDisplayItemForEnum(Output);
            var displayItemForMode = EnumHelper.GetDisplayItemForEnum(Mode);

            return displayItemForOutput + " " + displayItemForMode;
        }

        /// <summary>
        /// Outputs form the outer loop, so each output's modes stay together; with, say, 4 outputs
        /// and 2 modes the list holds 8 entries, ordered output by output.
        /// </summary>
        internal static IList<AudioOutputWithMode> GetAll()
        {
            IList<AudioOutputWithMode> allOutputs = new List<AudioOutputWithMode>();
            var outputs = new List<EnumAudioLoopbackOutput>((EnumAudioLoopbackOutput[])System.Enum.GetValues(typeof(EnumAudioLoopbackOutput)));
            var modes = new List<EnumAudioLoopbackMode>((EnumAudioLoopbackMode[])System.Enum.GetValues(typeof(EnumAudioLoopbackMode)));

            foreach (var output in outputs)
            {
                foreach (var mode in modes)
                {
                    allOutputs.Add(new AudioOutputWithMode(output, mode));
                }
            }

            return allOutputs;
        }
    }
}
