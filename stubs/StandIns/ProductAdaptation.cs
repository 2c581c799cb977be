// Stand-in for the host's phone connection: the host connects and disconnects the phone, which
// raises StateChanged. The phone itself is the stand-in product in Product.cs.
namespace Nokia.CareSuite.ProductAdaptation
{
    using System;
    using Nokia.ProductApi.Product;

    public interface IPapi
    {
        event EventHandler<PapiStateChangedEventArgs> StateChanged;

        bool IsReady { get; }

        object GetProduct();
    }

    public class PapiState
    {
        public PapiState(bool isReady)
        {
            this.IsReady = isReady;
        }

        public bool IsReady { get; private set; }
    }

    public class PapiStateChangedEventArgs : EventArgs
    {
        public PapiStateChangedEventArgs(PapiState newState)
        {
            this.NewState = newState;
        }

        public PapiState NewState { get; private set; }
    }

    /// <summary>
    /// The phone connection. Its product is there while no phone is connected too, since reading a
    /// data package is the PC's side; only the phone's audio refuses then.
    /// </summary>
    public class Papi : IPapi
    {
        private readonly Product product;

        public Papi()
        {
            this.product = new Product(() => this.IsReady);
        }

        public event EventHandler<PapiStateChangedEventArgs> StateChanged;

        public bool IsReady { get; private set; }

        public object GetProduct()
        {
            return this.product;
        }

        /// <summary>
        /// Connects (true) or disconnects (false) the phone and raises StateChanged.
        /// </summary>
        public void SetReady(bool isReady)
        {
            this.IsReady = isReady;
            var handler = this.StateChanged;
            if (handler != null)
            {
                handler(this, new PapiStateChangedEventArgs(new PapiState(isReady)));
            }
        }
    }
}
