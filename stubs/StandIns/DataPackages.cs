// Stand-in for the host's data package selection: the host selects a package file, or none.
namespace Nokia.CareSuite.DataPackages
{
    using System;

    public interface IDataPackage
    {
        event EventHandler<DataPackageEventArgs> CurrentDataPackageChanged;

        DataPackageInfo CurrentDataPackage { get; }
    }

    public class DataPackageInfo
    {
        public DataPackageInfo(string vplPath)
        {
            this.VplPath = vplPath;
        }

        public string VplPath { get; private set; }
    }

    public class DataPackageEventArgs : EventArgs
    {
        public DataPackageEventArgs(DataPackageInfo dataPackageInfo)
        {
            this.DataPackageInfo = dataPackageInfo;
        }

        public DataPackageInfo DataPackageInfo { get; private set; }
    }

    public class DataPackageSelection : IDataPackage
    {
        public event EventHandler<DataPackageEventArgs> CurrentDataPackageChanged;

        public DataPackageInfo CurrentDataPackage { get; private set; }

        /// <summary>
        /// Selects the package file at vplPath, or none when it is null, and raises
        /// CurrentDataPackageChanged.
        /// </summary>
        public void Select(string vplPath)
        {
            this.CurrentDataPackage = vplPath == null ? null : new DataPackageInfo(vplPath);
            var handler = this.CurrentDataPackageChanged;
            if (handler != null)
            {
                handler(this, new DataPackageEventArgs(this.CurrentDataPackage));
            }
        }
    }
}
