// Stand-in for the phone's product API: the connected phone as a product with its audio and its
// data package framework.
namespace Nokia.ProductApi.Product
{
    using System;
    using Nokia.ProductApi.AudioVisual;
    using Nokia.ProductApi.Framework;

    public interface IProduct5
    {
        ProductAudioVisual AudioVisual { get; }
    }

    public interface IProduct6
    {
        TaFramework TaFramework { get; }
    }

    public class Product : IProduct5, IProduct6
    {
        public Product(Func<bool> isConnected)
        {
            this.AudioVisual = new ProductAudioVisual(new AudioControl(isConnected));
            this.TaFramework = new TaFramework();
        }

        public ProductAudioVisual AudioVisual { get; private set; }

        public TaFramework TaFramework { get; private set; }
    }
}
