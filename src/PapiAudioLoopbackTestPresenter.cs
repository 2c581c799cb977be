/*
 * Connects the loopback view to its model. On a product or data package change it checks
 * connection, data package, loop configurations and test mode in that order. It sets the view
 * state for the first check that fails and fills the view's lists once configurations exist.
 * ChangeLoop copies a named loop's routing into the view, and starting a test first passes the
 * view's chosen input and output to the model, then asks the model to run.
 */
namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    using System;
    using System.Collections.Generic;
    using Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest.Properties;

    internal sealed class PapiAudioLoopbackTestPresenter : IActivatable
    {
        private readonly IPapiAudioLoopbackTestView view;
        private readonly IPapiAudioLoopbackTestModel model;

        public PapiAudioLoopbackTestPresenter(IPapiAudioLoopbackTestView view, IPapiAudioLoopbackTestModel model)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            this.view = view;
            this.model = model;

            // These handlers are attached here and never detached in this class, so the model
            // keeps the presenter reachable for as long as it holds them.
            model.ProductChanged += this.HandleProductChanged;
            model.DataPackageChanged += this.HandleDataPackageChanged;
            model.ErrorOccured += this.HandleErrorOccured;
        }

        public void Activate()
        {
            this.model.Activate();
        }

        public void Deactivate()
        {
            this.model.Deactivate();
        }

        internal void ChangeLoop(string loopName)
        {
            // The list is copied only to use Find; the first loop whose name matches exactly, with
            // case counted, is the one taken.
            var configurations = new List<AudioLoopbackConfiguration>(model.AudioLoopConfigurations);
            AudioLoopbackConfiguration config = configurations.Find(delegate(AudioLoopbackConfiguration loop) { return loop.LoopName == loopName; });

            // An unknown name leaves the view's input and output as they were.
            if (config != null)
            {
                this.view.SetInput(new AudioInputWithMode(config.Input, config.InputMode));
                this.view.SetOutput(new AudioOutputWithMode(config.Output, config.OutputMode));
            }
        }

        internal void StartAudioLoopbackTest()
        {
            // The view's current selection reaches the model before the run is requested.
            this.ReadUserConfiguration();
            this.model.RunTestAsync();
        }

        internal void StopAudioLoopbackTest()
        {
            this.model.StopTestAsync();
        }

        private static IList<string> GetLoopNames(List<AudioLoopbackConfiguration> configurations)
        {
            IList<string> loopNames = new List<string>();
            foreach (AudioLoopbackConfiguration loopbackConfiguration in configurations)
            {
                loopNames.Add(loopbackConfiguration.LoopName);
            }

            return loopNames;
        }

        private void HandleErrorOccured(object sender, ErrorOccuredEventArgs e)
        {
            // A completion without an exception is shown with the general failure text.
            this.view.ShowWarningDialog(e.Error != null ? e.Error.Message : Resources.AudioLoopbackTestEndedWithError);
        }

        private void InvalidateView(List<AudioLoopbackConfiguration> configurations)
        {
            // Loop names come from the package, while the input and output lists offer every enum
            // pairing, whatever the package holds.
            this.view.SetLoopItems(GetLoopNames(configurations));
            this.view.SetInputItems(AudioInputWithMode.GetAll());
            this.view.SetOutputItems(AudioOutputWithMode.GetAll());
        }

        private void HandleProductChanged(object sender, ProductChangedEventArgs e)
        {
            // Each failed check shows its own message and returns, so only the first problem found
            // is reported.
            if (!e.ProductConnected)
            {
                this.view.SetViewState(ViewState.WarningWithoutProperties, Resources.NoProductConnectedText);

                return;
            }

            if (!e.DataPackageAvailable)
            {
                this.view.SetViewState(ViewState.WarningWithoutProperties, Resources.NoDatapackageSelectedText);

                return;
            }

            // The configuration check below reads AudioLoopConfigurations after this update.
            model.Update();

            if (this.model.AudioLoopConfigurations != null && this.model.AudioLoopConfigurations.Count > 0)
            {
                this.InvalidateView(this.model.AudioLoopConfigurations);
            }
            else
            {
                // A null or empty list stops here, before the test mode is checked.
                this.view.SetViewState(ViewState.WarningWithoutProperties, Resources.ConfigurationNotAvailableMessage);

                return;
            }

            // Test mode is checked only when configurations exist; outside it the view shows a
            // warning but keeps its properties.
            if (this.model.IsProductInTestMode())
            {
                this.view.SetViewState(ViewState.Normal);
            }
            else
            {
                this.view.SetViewState(ViewState.Warning, Resources.ChangeProductModeMessage);
            }
        }

        /// <summary>
        /// This follows the same steps as a product change, and takes the connection from the model.
        /// </summary>
        private void HandleDataPackageChanged(object sender, DataPackageChangedEventArgs e)
        {
            // The connection state comes from the model, because the event args carry only data
            // package availability.
            if (!this.model.IsProductConnected())
            {
                this.view.SetViewState(ViewState.WarningWithoutProperties, Resources.NoProductConnectedText);

                return;
            }

            if (!e.DataPackageAvailable)
            {
                this.view.SetViewState(ViewState.WarningWithoutProperties, Resources.NoDatapackageSelectedText);

                return;
            }

            model.Update();

            if (this.model.AudioLoopConfigurations != null && this.model.AudioLoopConfigurations.Count > 0)
            {
                this.InvalidateView(this.model.AudioLoopConfigurations);
            }
            else
            {
                this.view.SetViewState(ViewState.WarningWithoutProperties, Resources.ConfigurationNotAvailableMessage);

                return;
            }

            // As on a product change, the test mode decides between the normal state and a warning
            // that keeps the properties.
            if (this.model.IsProductInTestMode())
            {
                this.view.SetViewState(ViewState.Normal);
            }
            else
            {
                this.view.SetViewState(ViewState.Warning, Resources.ChangeProductModeMessage);
            }
        }

        private void ReadUserConfiguration()
        {
            AudioInputWithMode input = this.view.GetInput();
            AudioOutputWithMode output = this.view.GetOutput();

            // The input and output go to the model as the view returns them; no null check is made
            // here.
            model.SetInputType(input);
            model.SetOutputType(output);
        }
    }
}
