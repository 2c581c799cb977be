/*
 * Pairs one loopback input with one signal mode so the two can be listed and chosen as a single
 * entry. ToString joins the display texts that EnumHelper gives for the input and the mode with a
 * space, and Name returns that same text. GetAll builds every input and mode pair from the two
 * enums.
 */
namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    using System.Collections.Generic;
    using Nokia.ProductApi.AudioVisual;

    public class AudioInputWithMode
    {
        public AudioInputWithMode(EnumAudioLoopbackInput loopbackInput, EnumAudioLoopbackMode loopbackMode)
        {
            Input = loopbackInput;
            Mode = loopbackMode;
        }

        public EnumAudioLoopbackInput Input { get; private set; }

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
            var displayItemForInput = EnumHelper.GetDisplayItemForEnum(Input);
            var displayItemForMode = EnumHelper.GetDisplayItemForEnum(Mode);

            return displayItemForInput + " " + displayItemForMode;
        }

        /// <summary>
        /// Inputs form the outer loop, so each input's modes stay together; with, say, 3 inputs and
        /// 2 modes the list holds 6 entries, ordered input by input.
        /// </summary>
        internal static IList<AudioInputWithMode> GetAll()
        {
            IList<AudioInputWithMode> allInputs = new List<AudioInputWithMode>();
            var inputs = new List<EnumAudioLoopbackInput>((EnumAudioLoopbackInput[])System.Enum.GetValues(typeof(EnumAudioLoopbackInput)));
            var modes = new List<EnumAudioLoopbackMode>((EnumAudioLoopbackMode[])System.Enum.GetValues(typeof(EnumAudioLoopbackMode)));

            foreach (var input in inputs)
            {
                foreach (var mode in modes)
                {
                    allInputs.Add(new AudioInputWithMode(input, mode));
                }
            }

            return allInputs;
        }
    }
}
