// Stand-in for the host's product mode service: the host sets the phone's mode.
namespace Nokia.CareSuite.ProductModeManagement
{
    using System;
    using Nokia.CareSuite.ProductAdaptation;

    public enum PapiProductMode
    {
        User,
        Test,
        TransitionToUserMode
    }

    public interface IPapiProductModeManager
    {
        PapiProductMode GetProductMode();
    }

    public class ProductModeManager : IPapiProductModeManager
    {
        private readonly IPapi papi;

        public ProductModeManager(IPapi papi)
        {
            this.papi = papi;
        }

        public PapiProductMode Mode { get; set; }

        public PapiProductMode GetProductMode()
        {
            if (!this.papi.IsReady)
            {
                throw new InvalidOperationException("No phone is connected.");
            }

            return this.Mode;
        }
    }
}
