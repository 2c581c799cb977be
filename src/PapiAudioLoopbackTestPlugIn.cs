namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    using System.Windows.Forms;
    using Nokia.CareSuite.DataPackages;
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.CareSuite.ProductModeManagement;
    using Nokia.CareSuite.Reporting.ActionReporting;

    /// <summary>
    /// The plug-in as the host creates it: joins the model, the view and the presenter, hands out
    /// the view and passes the host's activation on.
    /// </summary>
    public sealed class PapiAudioLoopbackTestPlugIn : IActivatable
    {
        private readonly PapiAudioLoopbackTestPresenter presenter;

        public PapiAudioLoopbackTestPlugIn(IPapi papi, IDataPackage dataPackage, IActionReporting actionReporting, IPapiProductModeManager productModeManager)
        {
            var view = new PapiAudioLoopbackTestView();
            this.presenter = new PapiAudioLoopbackTestPresenter(view, new PapiAudioLoopbackTestModel(papi, dataPackage, actionReporting, productModeManager));
            view.Presenter = this.presenter;
            this.Control = view;
        }

        public Control Control { get; private set; }

        public void Activate()
        {
            this.presenter.Activate();
        }

        public void Deactivate()
        {
            this.presenter.Deactivate();
        }
    }
}
