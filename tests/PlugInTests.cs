namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;
    using Nokia.CareSuite.DataPackages;
    using Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest.Properties;
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.CareSuite.ProductModeManagement;
    using Nokia.CareSuite.Reporting.ActionReporting;
    using Nokia.ProductApi.AudioVisual;
    using Xunit;

    /// <summary>
    /// Joins the plug-in to the stand-ins as the host does; the phone's routes and the reports are
    /// read from standard output.
    /// </summary>
    public sealed class PlugInTests : IDisposable
    {
        /// <summary>
        /// Relative paths, found under the folder the tests run from.
        /// </summary>
        private static readonly string Loops = Path.Combine("packages", "AudioLoops.xml");
        private static readonly string NoLoops = Path.Combine("packages", "NoAudioLoops.xml");
        private readonly TextWriter console = Console.Out;
        private readonly StringWriter output = new StringWriter();
        private readonly Papi papi = new Papi();
        private readonly DataPackageSelection dataPackage = new DataPackageSelection();
        private readonly ProductModeManager productModeManager;
        private readonly PapiAudioLoopbackTestPlugIn plugIn;

        public PlugInTests()
        {
            // Synchronized because the phone and reporting lines are written from worker threads
            // while the test thread reads the text.
            Console.SetOut(TextWriter.Synchronized(this.output));
            this.productModeManager = new ProductModeManager(this.papi);
            // Not activated here; each test activates the plug-in at the point it needs.
            this.plugIn = new PapiAudioLoopbackTestPlugIn(this.papi, this.dataPackage, new ConsoleActionReporting(), this.productModeManager);
        }

        public void Dispose()
        {
            Console.SetOut(this.console);
        }

        [Fact]
        public void ViewShowsTheStateOfPhoneDataPackageAndMode()
        {
            this.plugIn.Activate();
            // With no phone, the warning shows alone and the lists are hidden.
            this.AssertWarning(Resources.NoProductConnectedText, false);
            this.papi.SetReady(true);
            this.AssertWarning(Resources.NoDatapackageSelectedText, false);
            this.dataPackage.Select(NoLoops);
            this.AssertWarning(Resources.ConfigurationNotAvailableMessage, false);
            this.dataPackage.Select(Loops);
            // Loops are read while the phone is in user mode, so a mode warning shows above the
            // lists, which already hold the three loops.
            this.AssertWarning(Resources.ChangeProductModeMessage, true);
            Assert.Equal(3, this.List("loops").Items.Count);
            this.productModeManager.Mode = PapiProductMode.Test;
            // Setting Mode raises nothing, so a repeated SetReady(true) raises StateChanged and
            // the plug-in reads the mode again.
            this.papi.SetReady(true);
            // Null means the label is hidden, the Normal state.
            this.AssertWarning(null, true);
            this.dataPackage.Select(NoLoops);
            this.AssertWarning(Resources.ConfigurationNotAvailableMessage, false);
            this.dataPackage.Select(null);
            this.AssertWarning(Resources.NoDatapackageSelectedText, false);
        }

        [Fact]
        public void ChoosingALoopSetsItsInputAndOutputAmongEveryValueWithEveryMode()
        {
            this.StartInTestModeWithLoops();

            // Every value with every mode: three inputs (NA, Microphone, Headset) times two modes
            // gives 6, and four outputs times two modes gives 8.
            Assert.Equal(6, this.List("inputs").Items.Count);
            Assert.Equal(8, this.List("outputs").Items.Count);
            this.List("loops").SelectedIndex = 1;
            // Loop 1 is "Microphone to loudspeaker", whose input and output are both SingleEnded.
            Assert.Equal("Microphone single-ended", this.List("inputs").Text);
            Assert.Equal("Loudspeaker single-ended", this.List("outputs").Text);
        }

        [Fact]
        public void StartPlaysTheChosenRouteAndStopReportsTheStop()
        {
            this.StartInTestModeWithLoops();
            // Loop 2, "Headset", routes Headset Balanced to Headset SingleEnded.
            this.List("loops").SelectedIndex = 2;

            this.Find<Button>("start").PerformClick();
            this.WaitFor("Phone: loopback from Headset Balanced to Headset SingleEnded");
            Assert.Contains("| Starting | " + Resources.AudioTestStarted, this.output.ToString());
            this.Find<Button>("stop").PerformClick();
            this.WaitFor(Resources.AudioLoopbackTestStoppedByUser);
            // Gives a late failure time to be printed before the output is checked for "Failed".
            Thread.Sleep(300);
            Assert.DoesNotContain("Failed", this.output.ToString());
        }

        [Fact]
        public void ARefusedRunRaisesOneErrorWithThePhonesExceptionAndTheNextRunPlays()
        {
            // A separate model with no view or presenter, so its ErrorOccured event can be watched
            // directly.
            var model = new PapiAudioLoopbackTestModel(this.papi, this.dataPackage, new ConsoleActionReporting(), this.productModeManager);
            var errors = new List<Exception>();
            model.ErrorOccured += (sender, e) => { lock (errors) { errors.Add(e.Error); } };
            this.papi.SetReady(true);

            model.RunTestAsync();
            this.WaitFor(Resources.AudioLoopbackTestEndedWithError);
            Thread.Sleep(300);
            // Exactly one error is raised, and it is the phone's own COMException.
            Assert.Equal("The route needs an input and an output other than NA.", Assert.IsType<COMException>(Assert.Single(errors)).Message);
            Assert.Single(Regex.Matches(this.output.ToString(), "Failed"));
            model.SetInputType(new AudioInputWithMode(EnumAudioLoopbackInput.Microphone, EnumAudioLoopbackMode.Balanced));
            model.SetOutputType(new AudioOutputWithMode(EnumAudioLoopbackOutput.Earpiece, EnumAudioLoopbackMode.Balanced));
            // The same model plays the next run, so a refused run does not block later ones.
            model.RunTestAsync();
            this.WaitFor("Phone: loopback from Microphone Balanced to Earpiece Balanced");
        }

        [Fact]
        public void AfterDeactivateAPhoneChangeNoLongerReachesTheView()
        {
            this.plugIn.Activate();
            this.plugIn.Deactivate();
            // Without Deactivate, this state change would replace the no-phone warning.
            this.papi.SetReady(true);

            this.AssertWarning(Resources.NoProductConnectedText, false);
        }

        private void StartInTestModeWithLoops()
        {
            this.productModeManager.Mode = PapiProductMode.Test;
            this.papi.SetReady(true);
            this.dataPackage.Select(Loops);
            this.plugIn.Activate();
        }

        private void AssertWarning(string message, bool listsShown)
        {
            var warning = this.Find<Label>("warning");
            // A hidden label counts as null, whatever text it still holds.
            Assert.Equal(message, warning.Visible ? warning.Text : null);
            Assert.Equal(listsShown, this.Find<Control>("properties").Visible);
        }

        private void WaitFor(string text)
        {
            var watch = Stopwatch.StartNew();
            while (!this.output.ToString().Contains(text) && watch.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(20);
            }

            Assert.Contains(text, this.output.ToString());
        }

        private ComboBox List(string name)
        {
            return this.Find<ComboBox>(name);
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches every nested control; a name that is not found throws
            // IndexOutOfRangeException.
            return (T)this.plugIn.Control.Controls.Find(name, true)[0];
        }
    }
}
