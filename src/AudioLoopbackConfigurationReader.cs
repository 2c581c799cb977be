/*
 * Reads the named audio loops from the product's variant configuration. Read loads the
 * configuration from the current data package's path into the product, fetches the loop
 * configuration node, and hands it to ReadDataPackageConfiguration. That method turns each Loop
 * child into an AudioLoopbackConfiguration, matching its text fields to enum values through
 * EnumHelper.GetEnum. The result comes back read-only, or null when the node could not be read.
 */
namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using Nokia.CareSuite.DataPackages;
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.ProductApi.AudioVisual;
    using Nokia.ProductApi.Framework;
    using Nokia.ProductApi.Product;

    public class AudioLoopbackConfigurationReader
    {
        private readonly IDataPackage dataPackage;
        private readonly IPapi papi;

        public AudioLoopbackConfigurationReader(IPapi papi, IDataPackage dataPackage)
        {
            this.papi = papi;
            this.dataPackage = dataPackage;
        }

        public ReadOnlyCollection<AudioLoopbackConfiguration> Read()
        {
            var product = (IProduct6)this.papi.GetProduct();
            // The load has to come before CurrentDataPackage is read, so that the node lookup
            // works on this package's variant.
            product.TaFramework.TaDataPackageControl.LoadVariantConfiguration(this.dataPackage.CurrentDataPackage.VplPath);
            var taDataPackage = product.TaFramework.TaDataPackageAccess.CurrentDataPackage;

            TaConfiguration audioLoopbackConfig;
            try
            {
                audioLoopbackConfig = taDataPackage.ProductConfiguration.GetNode("AudioControlConfiguration/AudioLoopConfiguration");
            }
            catch (COMException)
            {
                // A COMException from the lookup is taken to mean the package has no loop
                // configuration, and the caller gets null rather than an empty list.
                return null;
            }

            return ReadDataPackageConfiguration(audioLoopbackConfig).AsReadOnly();
        }

        private static List<AudioLoopbackConfiguration> ReadDataPackageConfiguration(TaConfiguration taConfiguration)
        {
            ITaConfigurationNodes loops = taConfiguration.GetNodes("Loop");
            var loopConfigurations = new List<AudioLoopbackConfiguration>();
            foreach (TaConfiguration loop in loops)
            {
                string name = loop.GetString("Name");
                // GetEnum throws ArgumentException when no enum name ends with the text, and
                // nothing here catches it, so one unmatched entry ends the whole read.
                var input = EnumHelper.GetEnum<EnumAudioLoopbackInput>(loop.GetString("Input"));
                var inputMode = EnumHelper.GetEnum<EnumAudioLoopbackMode>(loop.GetString("InputMode"));
                var output = EnumHelper.GetEnum<EnumAudioLoopbackOutput>(loop.GetString("Output"));
                var outputMode = EnumHelper.GetEnum<EnumAudioLoopbackMode>(loop.GetString("OutputMode"));
                var loopConfiguration = new AudioLoopbackConfiguration(name, input, inputMode, output, outputMode);
                loopConfigurations.Add(loopConfiguration);
            }

            return loopConfigurations;
        }
    }
}
