/*
 * Drives an audio loopback test on a connected product through PAPI. While activated, it turns
 * PAPI state changes and data package changes into ProductChanged and DataPackageChanged events
 * for listeners. The user's input and output choices, with their modes, go into one configuration
 * object, which RunTestAsync hands to the IAudioTest. A completion arrives through
 * HandleTestCompleted, which reports a failure and raises ErrorOccured. Update separately reads
 * the loop configurations offered for the current product and data package.
 */
using Nokia.CareSuite.DataPackages;
using Nokia.CareSuite.ProductAdaptation;
using Nokia.CareSuite.Reporting.ActionReporting;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Nokia.CareSuite.ProductModeManagement;

namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    internal sealed class PapiAudioLoopbackTestModel : IPapiAudioLoopbackTestModel, IActivatable
    {
        private readonly IPapi papi;
        private readonly IActionReporting actionReporting;
        private readonly IDataPackage dataPackage;
        private readonly IPapiProductModeManager productModeManager;
        /// <summary>
        /// Built empty in the constructor and changed only by SetInputType and SetOutputType, so a
        /// choice persists across test runs until it is overwritten.
        /// </summary>
        private AudioLoopbackConfiguration userConfiguration;
        /// <summary>
        /// Created once per model, so every run and stop goes to the same test object.
        /// </summary>
        private IAudioTest test;

        /// <summary>
        /// Stores the collaborators without subscribing to anything; event forwarding starts only
        /// in Activate.
        /// </summary>
        public PapiAudioLoopbackTestModel(
            IPapi papi,
            IDataPackage dataPackage,
            IActionReporting reportSender,
            AudioLoopbackConfigurationReader configurationReader,
            IPapiProductModeManager productModeManager)
        {
            this.papi = papi;
            this.dataPackage = dataPackage;
            this.actionReporting = reportSender;
            this.productModeManager = productModeManager;
            this.AudioLoopbackConfigurationReader = configurationReader;

            this.userConfiguration = new AudioLoopbackConfiguration();
            this.test = new AudioLoopbackTest(this.papi);
        }

        /// <summary>
        /// Builds the configuration reader from the same PAPI and data package that the model
        /// itself uses.
        /// </summary>
        public PapiAudioLoopbackTestModel(
            IPapi papi,
            IDataPackage dataPackage,
            IActionReporting reportSender,
            IPapiProductModeManager productModeManager)
            : this(papi, dataPackage, reportSender, new AudioLoopbackConfigurationReader(papi, dataPackage), productModeManager)
        {
        }

        public event EventHandler<ErrorOccuredEventArgs> ErrorOccured;

        public event EventHandler<ProductChangedEventArgs> ProductChanged;

        public event EventHandler<DataPackageChangedEventArgs> DataPackageChanged;

        /// <summary>
        /// Null until Update runs, and after an Update that found no loop configuration.
        /// </summary>
        public List<AudioLoopbackConfiguration> AudioLoopConfigurations { get; private set; }

        public AudioLoopbackConfigurationReader AudioLoopbackConfigurationReader { get; private set; }

        public void Activate()
        {
            this.papi.StateChanged += this.HandlePapiStateChanged;
            this.dataPackage.CurrentDataPackageChanged += this.HandleCurrentDataPackageChanged;
            // Raised right away so listeners get the current state without waiting for the first
            // change, e.g. a ready product with no current package gives ProductConnected true and
            // DataPackageAvailable false.
            this.OnProductChanged(new ProductChangedEventArgs(this.papi.IsReady, this.dataPackage.CurrentDataPackage != null));
        }

        public void Deactivate()
        {
            this.papi.StateChanged -= this.HandlePapiStateChanged;
            this.dataPackage.CurrentDataPackageChanged -= this.HandleCurrentDataPackageChanged;
            // After unsubscribing, listeners still get one final snapshot of the state as it is at
            // deactivation.
            this.OnProductChanged(new ProductChangedEventArgs(this.papi.IsReady, this.dataPackage.CurrentDataPackage != null));
        }

        public bool IsProductInTestMode()
        {
            // Fallback used when the manager throws InvalidOperationException: it is not Test, so
            // an unreadable mode makes the method return false. Other exception types are not
            // caught here.
            PapiProductMode productMode = PapiProductMode.TransitionToUserMode;
            try
            {
                productMode = this.productModeManager.GetProductMode();
            }
            catch (InvalidOperationException)
            {
            }

            return productMode == PapiProductMode.Test;
        }

        public bool IsProductConnected()
        {
            return this.papi.IsReady;
        }

        public void RunTestAsync()
        {
            this.actionReporting.Send(new ActionReport("AudioLoopbackTest", "Audio Input Test", ActionStatus.Starting, Properties.Resources.AudioTestStarted));
            // Subscribed before the run starts so the completion cannot be missed; StopTestAsync
            // and HandleTestCompleted remove the subscription again.
            this.test.RunTestCompleted += this.HandleTestCompleted;
            this.test.RunTestAsync(this.userConfiguration);
        }

        public void StopTestAsync()
        {
            this.actionReporting.Send(new ActionReport("AudioLoopbackTest", "Audio Loopback Test", ActionStatus.Starting, Properties.Resources.AudioLoopbackTestStoppedByUser));
            // Unsubscribed before stopping so the completion caused by the user's stop is not
            // reported as a failure.
            this.test.RunTestCompleted -= this.HandleTestCompleted;
            this.test.StopTestAsync();
        }

        /// <summary>
        /// Copies the input and its mode into the stored configuration; the change takes effect at
        /// the next RunTestAsync.
        /// </summary>
        public void SetInputType(AudioInputWithMode input) 
        {
            this.userConfiguration.Input = input.Input;
            this.userConfiguration.InputMode = input.Mode;
        }

        public void SetOutputType(AudioOutputWithMode output)
        {
            this.userConfiguration.Output = output.Output;
            this.userConfiguration.OutputMode = output.Mode;
        }

        public void Update()
        {
            IEnumerable<AudioLoopbackConfiguration> configurations = this.AudioLoopbackConfigurationReader.Read();
            // A null result (no loop configuration in the package) clears the list.
            if (configurations != null)
            {
                // The list constructor enumerates the reader's result once and keeps its own copy
                // of the items.
                this.AudioLoopConfigurations = new List<AudioLoopbackConfiguration>(configurations);
            }
            else
            {
                this.AudioLoopConfigurations = null;
            }
        }

        private void OnProductChanged(ProductChangedEventArgs args)
        {
            // The handler is copied to a local first so a listener removing itself between the
            // null check and the call cannot cause a null invocation.
            EventHandler<ProductChangedEventArgs> handler = this.ProductChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        private void OnDataPackageChanged(DataPackageChangedEventArgs args)
        {
            EventHandler<DataPackageChangedEventArgs> handler = this.DataPackageChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        private void HandleCurrentDataPackageChanged(object sender, DataPackageEventArgs e)
        {
            // True when the event carries package info, false when it carries none.
            this.OnDataPackageChanged(new DataPackageChangedEventArgs(e.DataPackageInfo != null));
        }

        /// <summary>
        /// Every completion is treated as a failure, because a run only completes here when it was
        /// not stopped by the user. The test is stopped as well so it does not keep running, after
        /// unsubscribing, so the completion of that stop is not reported as a second failure.
        /// </summary>
        private void HandleTestCompleted(object sender, AsyncCompletedEventArgs e)
        {
            this.actionReporting.Send(new ActionReport("AudioLoopbackTest", "Audio Loopback Test", ActionStatus.Failed, Properties.Resources.AudioLoopbackTestEndedWithError));
            this.test.RunTestCompleted -= this.HandleTestCompleted;
            this.test.StopTestAsync();

            if (this.ErrorOccured != null)
            {
                this.ErrorOccured(this, new ErrorOccuredEventArgs(e.Error));
            }
        }

        private void HandlePapiStateChanged(object sender, PapiStateChangedEventArgs e)
        {
            // Takes readiness from the event's new state rather than from the PAPI object, paired
            // with whether a current data package exists at that moment.
            this.OnProductChanged(new ProductChangedEventArgs(e.NewState.IsReady, this.dataPackage.CurrentDataPackage != null));
        }
    }
}
