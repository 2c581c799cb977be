// Stand-in for the product API's data package framework, the PC's side that needs no phone: it
// loads a data package's XML file and reads its nodes with System.Xml.
namespace Nokia.ProductApi.Framework
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Xml;

    public interface ITaConfigurationNodes : IEnumerable
    {
    }

    public class TaFramework
    {
        internal TaFramework()
        {
            this.TaDataPackageAccess = new TaDataPackageAccess();
            this.TaDataPackageControl = new TaDataPackageControl(this.TaDataPackageAccess);
        }

        public TaDataPackageControl TaDataPackageControl { get; private set; }

        public TaDataPackageAccess TaDataPackageAccess { get; private set; }
    }

    public class TaDataPackageControl
    {
        private readonly TaDataPackageAccess access;

        internal TaDataPackageControl(TaDataPackageAccess access)
        {
            this.access = access;
        }

        public void LoadVariantConfiguration(string path)
        {
            var document = new XmlDocument();
            document.Load(path);
            this.access.CurrentDataPackage = new TaDataPackage(new TaConfiguration(document.DocumentElement));
        }
    }

    public class TaDataPackageAccess
    {
        public TaDataPackage CurrentDataPackage { get; internal set; }
    }

    public class TaDataPackage
    {
        internal TaDataPackage(TaConfiguration productConfiguration)
        {
            this.ProductConfiguration = productConfiguration;
        }

        public TaConfiguration ProductConfiguration { get; private set; }
    }

    public class TaConfiguration
    {
        private readonly XmlElement element;

        internal TaConfiguration(XmlElement element)
        {
            this.element = element;
        }

        /// <summary>
        /// Returns the node at path ("A/B"); a path with no node throws COMException.
        /// </summary>
        public TaConfiguration GetNode(string path)
        {
            var node = this.element.SelectSingleNode(path) as XmlElement;
            if (node == null)
            {
                throw new COMException("No configuration node at " + path);
            }

            return new TaConfiguration(node);
        }

        /// <summary>
        /// Returns the child nodes of that name in document order.
        /// </summary>
        public ITaConfigurationNodes GetNodes(string name)
        {
            var nodes = new TaConfigurationNodes();
            foreach (XmlElement node in this.element.SelectNodes(name))
            {
                nodes.Add(new TaConfiguration(node));
            }

            return nodes;
        }

        public string GetString(string name)
        {
            return this.GetNode(name).element.InnerText;
        }
    }

    internal class TaConfigurationNodes : List<TaConfiguration>, ITaConfigurationNodes
    {
    }
}
