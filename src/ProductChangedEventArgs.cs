/*
 * Event data for ProductChanged, pairing whether the product is connected (PAPI ready) with
 * whether a current data package exists; both are fixed at construction.
 */
using System;

namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    public class ProductChangedEventArgs : EventArgs
    {
        public ProductChangedEventArgs(bool productConnected, bool dataPackageAvailable)
        {
            this.ProductConnected = productConnected;
            this.DataPackageAvailable = dataPackageAvailable;
        }

        public bool ProductConnected { get; private set; }

        public bool DataPackageAvailable { get; private set; }
    }
}
