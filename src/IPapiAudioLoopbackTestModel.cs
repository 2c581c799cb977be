/*
 * The presenter's side of the model: the events it raises about errors, the connected product and
 * the data package, the loop configurations it offers, queries on the phone's state, and the calls
 * that choose a route and start or stop the test.
 */
namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// What the presenter uses of the model.
    /// </summary>
    internal interface IPapiAudioLoopbackTestModel : IActivatable
    {
        event EventHandler<ErrorOccuredEventArgs> ErrorOccured;

        event EventHandler<ProductChangedEventArgs> ProductChanged;

        event EventHandler<DataPackageChangedEventArgs> DataPackageChanged;

        List<AudioLoopbackConfiguration> AudioLoopConfigurations { get; }

        void Update();

        bool IsProductInTestMode();

        bool IsProductConnected();

        void RunTestAsync();

        void StopTestAsync();

        void SetInputType(AudioInputWithMode input);

        void SetOutputType(AudioOutputWithMode output);
    }
}
