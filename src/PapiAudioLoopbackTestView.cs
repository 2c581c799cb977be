/*
 * A WinForms control that implements the view for the presenter. The presenter fills and selects
 * the lists and sets the warning state. The control passes loop choices and Start and Stop clicks
 * back to the presenter held in Presenter. Presenter must be set before a loop is selected or a
 * button is clicked, because the handlers call it with no null check. Start and Stop swap which
 * button is enabled, and a warning dialog enables Start again.
 */
namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The plug-in's view: a warning text above the loop, input and output lists and the Start and
    /// Stop buttons.
    /// </summary>
    internal sealed class PapiAudioLoopbackTestView : UserControl, IPapiAudioLoopbackTestView
    {
        /// <summary>
        /// Hidden until SetViewState gets a state other than Normal.
        /// </summary>
        private readonly Label warning = new Label { Name = "warning", Dock = DockStyle.Top, AutoSize = true, ForeColor = Color.DarkRed, Visible = false };
        /// <summary>
        /// Holds the lists and buttons; only WarningWithoutProperties hides it.
        /// </summary>
        private readonly FlowLayoutPanel properties = new FlowLayoutPanel { Name = "properties", Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
        private readonly ComboBox loops = CreateList("loops");
        private readonly ComboBox inputs = CreateList("inputs");
        private readonly ComboBox outputs = CreateList("outputs");
        private readonly Button start = new Button { Name = "start", Text = "Start" };
        /// <summary>
        /// Disabled at first, so before a run only Start can be used.
        /// </summary>
        private readonly Button stop = new Button { Name = "stop", Text = "Stop", Enabled = false };

        public PapiAudioLoopbackTestView()
        {
            this.properties.Controls.AddRange(new Control[]
            {
                new Label { Text = "Loop", AutoSize = true }, this.loops,
                new Label { Text = "Input", AutoSize = true }, this.inputs,
                new Label { Text = "Output", AutoSize = true }, this.outputs,
                this.start, this.stop
            });
            this.Controls.Add(this.properties);
            // The warning is added after the panel, so WinForms docks it first at the top and the
            // Fill panel takes the space that is left.
            this.Controls.Add(this.warning);

            this.loops.SelectedIndexChanged += delegate
            {
                // Refilling the list clears the selection, which names no loop.
                if (this.loops.SelectedItem != null)
                {
                    this.Presenter.ChangeLoop((string)this.loops.SelectedItem);
                }
            };
            this.start.Click += delegate
            {
                this.Presenter.StartAudioLoopbackTest();
                // The buttons swap only after the presenter call returns, so if that call throws,
                // the button states stay as they were.
                this.SetRunning(true);
            };
            this.stop.Click += delegate
            {
                this.Presenter.StopAudioLoopbackTest();
                this.SetRunning(false);
            };
        }

        internal PapiAudioLoopbackTestPresenter Presenter { get; set; }

        public void SetViewState(ViewState state)
        {
            this.SetViewState(state, string.Empty);
        }

        public void SetViewState(ViewState state, string message)
        {
            // Example: Warning shows the message above the lists, WarningWithoutProperties shows
            // the message alone, and Normal hides the label, whatever its text.
            this.warning.Text = message;
            this.warning.Visible = state != ViewState.Normal;
            this.properties.Visible = state != ViewState.WarningWithoutProperties;
        }

        public void SetLoopItems(IList<string> loopNames)
        {
            Fill(this.loops, loopNames);
        }

        public void SetInputItems(IList<AudioInputWithMode> inputs)
        {
            Fill(this.inputs, inputs);
            // Selects the first entry; an empty list makes this assignment throw
            // ArgumentOutOfRangeException.
            this.inputs.SelectedIndex = 0;
        }

        public void SetOutputItems(IList<AudioOutputWithMode> outputs)
        {
            Fill(this.outputs, outputs);
            this.outputs.SelectedIndex = 0;
        }

        /// <summary>
        /// Selects the entry with the same input and mode, found by its display text.
        /// </summary>
        public void SetInput(AudioInputWithMode input)
        {
            // FindStringExact compares each entry's displayed text without regard to case and
            // returns -1 when nothing matches, so no entry is selected and GetInput then returns
            // null.
            this.inputs.SelectedIndex = this.inputs.FindStringExact(input.Name);
        }

        public void SetOutput(AudioOutputWithMode output)
        {
            this.outputs.SelectedIndex = this.outputs.FindStringExact(output.Name);
        }

        public AudioInputWithMode GetInput()
        {
            // Null when no entry is selected.
            return (AudioInputWithMode)this.inputs.SelectedItem;
        }

        public AudioOutputWithMode GetOutput()
        {
            return (AudioOutputWithMode)this.outputs.SelectedItem;
        }

        /// <summary>
        /// A failure is reported from a worker thread, so the dialog is shown on the control's own
        /// thread; it ends the run, and Start can be used again.
        /// </summary>
        public void ShowWarningDialog(string message)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the call and returns at once, so the worker thread is not
                // held while the dialog is open.
                this.BeginInvoke(new Action<string>(this.ShowWarningDialog), message);
                return;
            }

            // Comes before MessageBox.Show, which blocks until the dialog is closed.
            this.SetRunning(false);
            MessageBox.Show(this, message, "Audio loopback test", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private static ComboBox CreateList(string name)
        {
            // DropDownList allows no typed text, so SelectedItem is either one of the filled items
            // or null.
            return new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        }

        private static void Fill<T>(ComboBox list, IEnumerable<T> items)
        {
            list.Items.Clear();
            foreach (T item in items)
            {
                list.Items.Add(item);
            }
        }

        private void SetRunning(bool running)
        {
            this.start.Enabled = !running;
            this.stop.Enabled = running;
        }
    }
}
