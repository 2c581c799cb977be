// Stand-in for the desktop host program. It does the host's part and no more: it creates the
// host's services (the stand-ins), creates the plug-in and shows its control under the host's own
// controls for the phone connection, the phone's test mode, the data package and showing the
// plug-in. Reports and the phone's routes appear on standard output.
namespace StandInHost
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using Nokia.CareSuite.DataPackages;
    using Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest;
    using Nokia.CareSuite.ProductAdaptation;
    using Nokia.CareSuite.ProductModeManagement;
    using Nokia.CareSuite.Reporting.ActionReporting;

    internal static class Program
    {
        /// <summary>
        /// The data packages offered are the sample packages, or the files in the folder given as
        /// the first argument.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            var papi = new Papi();
            var productModeManager = new ProductModeManager(papi);
            var dataPackage = new DataPackageSelection();
            var plugIn = new PapiAudioLoopbackTestPlugIn(papi, dataPackage, new ConsoleActionReporting(), productModeManager);
            string folder = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "packages");

            var phone = new CheckBox { Text = "Phone connected", AutoSize = true };
            var testMode = new CheckBox { Text = "Test mode", AutoSize = true };
            var packages = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
            var shown = new CheckBox { Text = "Show plug-in", AutoSize = true, Checked = true };
            packages.Items.Add("(no data package)");
            packages.Items.AddRange(Directory.GetFiles(folder));
            packages.SelectedIndex = 0;

            phone.CheckedChanged += delegate { papi.SetReady(phone.Checked); };
            testMode.CheckedChanged += delegate
            {
                // A phone that changes its mode restarts, which the host sees as a state change.
                productModeManager.Mode = testMode.Checked ? PapiProductMode.Test : PapiProductMode.User;
                papi.SetReady(phone.Checked);
            };
            packages.SelectedIndexChanged += delegate { dataPackage.Select(packages.SelectedIndex == 0 ? null : (string)packages.SelectedItem); };
            shown.CheckedChanged += delegate
            {
                plugIn.Control.Visible = shown.Checked;
                if (shown.Checked)
                {
                    plugIn.Activate();
                }
                else
                {
                    plugIn.Deactivate();
                }
            };

            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            bar.Controls.AddRange(new Control[] { phone, testMode, packages, shown });
            plugIn.Control.Dock = DockStyle.Fill;
            var form = new Form { Text = "Host", Width = 760, Height = 420 };
            form.Controls.Add(plugIn.Control);
            form.Controls.Add(bar);
            form.FormClosing += delegate
            {
                if (shown.Checked)
                {
                    plugIn.Deactivate();
                }
            };

            plugIn.Activate();
            Application.Run(form);
        }
    }
}
