/*
 * Event data for DataPackageChanged, telling listeners whether a data package is currently
 * available.
 */
using System;

namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    public class DataPackageChangedEventArgs : EventArgs
    {
        public DataPackageChangedEventArgs(bool dataPackageAvailable) 
        {
            this.DataPackageAvailable = dataPackageAvailable;
        }

        public bool DataPackageAvailable { get; private set; }
    }
}
