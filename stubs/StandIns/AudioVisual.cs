// Stand-in for the phone's audio: the loopback enums and the audio control, which prints the route
// it plays on one line to standard output and refuses what a phone would refuse.
namespace Nokia.ProductApi.AudioVisual
{
    using System;
    using System.Runtime.InteropServices;

    public enum EnumAudioLoopbackInput
    {
        NA,
        Microphone,
        Headset
    }

    public enum EnumAudioLoopbackOutput
    {
        NA,
        Earpiece,
        Loudspeaker,
        Headset
    }

    public enum EnumAudioLoopbackMode
    {
        Balanced,
        SingleEnded
    }

    public interface IAudioControl14
    {
        void RegisterInToAudioServer();

        AudioLoopbackParams CreateLoopbackParams();

        void ExecuteLoopbackTest(AudioLoopbackParams loopbackParams);

        void RegisterOutFromAudioServer();
    }

    public class ProductAudioVisual
    {
        internal ProductAudioVisual(object audioControl)
        {
            this.AudioTests = new AudioTests(audioControl);
        }

        public AudioTests AudioTests { get; private set; }
    }

    public class AudioTests
    {
        internal AudioTests(object audioControl)
        {
            this.AudioControl = audioControl;
        }

        public object AudioControl { get; private set; }
    }

    public class AudioLoopbackParams
    {
        internal EnumAudioLoopbackInput Input { get; private set; }

        internal EnumAudioLoopbackMode InputMode { get; private set; }

        internal EnumAudioLoopbackOutput Output { get; private set; }

        internal EnumAudioLoopbackMode OutputMode { get; private set; }

        public void AddInput(EnumAudioLoopbackInput input, EnumAudioLoopbackMode mode)
        {
            this.Input = input;
            this.InputMode = mode;
        }

        public void AddOutput(EnumAudioLoopbackOutput output, EnumAudioLoopbackMode mode)
        {
            this.Output = output;
            this.OutputMode = mode;
        }
    }

    public class AudioControl : IAudioControl14
    {
        private readonly Func<bool> isConnected;
        private bool registered;

        public AudioControl(Func<bool> isConnected)
        {
            this.isConnected = isConnected;
        }

        public void RegisterInToAudioServer()
        {
            this.registered = true;
        }

        public AudioLoopbackParams CreateLoopbackParams()
        {
            return new AudioLoopbackParams();
        }

        public void ExecuteLoopbackTest(AudioLoopbackParams loopbackParams)
        {
            if (!this.isConnected())
            {
                throw new COMException("The phone is not connected.");
            }

            if (!this.registered)
            {
                throw new COMException("The phone is not signed in to the audio server.");
            }

            if (loopbackParams.Input == EnumAudioLoopbackInput.NA || loopbackParams.Output == EnumAudioLoopbackOutput.NA)
            {
                throw new COMException("The route needs an input and an output other than NA.");
            }

            Console.WriteLine("Phone: loopback from {0} {1} to {2} {3}", loopbackParams.Input, loopbackParams.InputMode, loopbackParams.Output, loopbackParams.OutputMode);
        }

        public void RegisterOutFromAudioServer()
        {
            this.registered = false;
        }
    }
}
