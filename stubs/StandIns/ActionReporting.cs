// Stand-in for the host's action reporting: each report is printed on one line to standard output.
namespace Nokia.CareSuite.Reporting.ActionReporting
{
    using System;

    public enum ActionStatus
    {
        Starting,
        Failed
    }

    public interface IActionReporting
    {
        void Send(ActionReport report);
    }

    public class ActionReport
    {
        public ActionReport(string source, string action, ActionStatus status, string text)
        {
            this.Source = source;
            this.Action = action;
            this.Status = status;
            this.Text = text;
        }

        public string Source { get; private set; }

        public string Action { get; private set; }

        public ActionStatus Status { get; private set; }

        public string Text { get; private set; }
    }

    public class ConsoleActionReporting : IActionReporting
    {
        public void Send(ActionReport report)
        {
            Console.WriteLine("Report: {0} | {1} | {2} | {3}", report.Source, report.Action, report.Status, report.Text);
        }
    }
}
