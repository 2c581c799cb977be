/*
 * Runs one loopback test on the connected product through its audio control. Start builds loopback
 * parameters from a configuration's input and output with their modes, then executes the test
 * while registered in the audio server. Stop is empty, so a stop through the base class only marks
 * the test completed and raises completion.
 */
namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.ProductApi.AudioVisual;
    using Nokia.ProductApi.Product;

    internal class AudioLoopbackTest : AudioTest
    {
        public AudioLoopbackTest(IPapi papi)
            : base(papi)
        {
        }

        protected override void Start(AudioLoopbackConfiguration configuration)
        {
            var product = (IProduct5)this.Papi.GetProduct();
            var audioControl = (IAudioControl14)product.AudioVisual.AudioTests.AudioControl;

            // The audio server registration wraps the test, and the sign-out below runs after a
            // COMException thrown partway through too.
            audioControl.RegisterInToAudioServer();
            try
            {
                AudioLoopbackParams audioLoopbackParams = audioControl.CreateLoopbackParams();

                // Exactly one input and one output, each with its own mode, go into the
                // parameters.
                audioLoopbackParams.AddInput(configuration.Input, configuration.InputMode);
                audioLoopbackParams.AddOutput(configuration.Output, configuration.OutputMode);
                audioControl.ExecuteLoopbackTest(audioLoopbackParams);
            }
            finally
            {
                audioControl.RegisterOutFromAudioServer();
            }
        }

        /// <summary>
        /// Does not do anything.
        /// </summary>
        protected override void Stop()
        {
        }
    }
}
