using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.UI.Properties;

namespace Forms.ChartForm
{
    /// <summary>
    /// Window of one chart file (or of a new chart when no path is given), hosting MIVENORChart.
    /// Closing asks the chart first: while it has unsaved changes it offers to save, and it
    /// closes the window itself once done, or reports FormClosingProcessCancelled when the user
    /// cancels.
    /// </summary>
    public partial class ChartForm : Form
    {
        private readonly bool _isNeedRefreshNav;

        /// <summary>
        /// Set by the main window when it must close the chart: a cancel in the save question
        /// still closes the window.
        /// </summary>
        public bool isCloseFormOnCancelSaveChartFile = false;

        public event EventHandler? FormClosingProcessCancelled;

        public ChartForm(string? chartConfigPath, bool isNeedRefreshNav = false)
        {
            InitializeComponent();
            _isNeedRefreshNav = isNeedRefreshNav;
            mivenorChart.ChartConfigPath = chartConfigPath;
            mivenorChart.FormClosingProcessCancelled += (s, e) => FormClosingProcessCancelled?.Invoke(this, e);
            this.Text = string.IsNullOrEmpty(chartConfigPath)
                ? Languages.Common_Chart
                : Languages.Common_Chart + " - " + Path.GetFileNameWithoutExtension(chartConfigPath);
        }

        private async void ChartForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mivenorChart.IsNeedToCheckChartFileStatus)
            {
                // The chart closes the window again once the user has answered.
                e.Cancel = true;
                await mivenorChart.HandleCheckChartStatusWhenCloseForm(isCloseFormOnCancelSaveChartFile);
            }
        }

        private void ChartForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A chart made from the ribbon is a new file of the project: the navigator shows it.
            if (_isNeedRefreshNav)
            {
                ServiceProvider.GetService<IEventBusService>().PostEvent(false, "RefreshTreeNode");
            }
        }
    }
}
