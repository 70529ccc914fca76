/*
 * Hosts a MIVENORChartDefaultSettings editor, filling a panel that fills the form, and makes
 * closing depend on the editor's saved-changes check. While IsNeedToCheckSavedChangesStatus is
 * true, every close is cancelled and handed to the editor; the editor's
 * NeedToCheckSavedChangesStatusChanged event is the only shown way to turn that flag off and let a
 * later close go through.
 */
using GarbeRa.Services.Models.API;
using GarbeRa.UI.TalraRen.ChartDefaultSettings;
using GarbeRa.UI.Utils;

namespace Forms
{
    public partial class ChartDefaultSettingsForm : Form
    {
        public bool IsNeedToCheckSavedChangesStatus { get; set; } = true;

        MIVENORChartDefaultSettings editor;

        public ChartDefaultSettingsForm()
        {
            InitializeComponent();

            // Initialize editor and custom to panel
            editor = new MIVENORChartDefaultSettings()
            {
                Dock = DockStyle.Fill
            };

            editor.NeedToCheckSavedChangesStatusChanged += Editor_NeedToCheckSavedChangesStatusChanged;

            // Add panel shadow
            Panel panelHasShadow = new()
            {
                Dock = DockStyle.Fill
            };

            // Add graph component to UI
            panelHasShadow.Controls.Add(editor);

            // Add panel shadow to base form
            Controls.Add(panelHasShadow);

            // Change startup location
            StartPosition = FormStartPosition.CenterScreen;
        }

        private async void ChartDefaultSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (IsNeedToCheckSavedChangesStatus)
            {
                // Cancel must be set before the await, because the handler returns to the closing
                // logic at its first await and a later assignment would come too late.
                e.Cancel = true;
                await editor.HandleCheckSavedChangesStatusWhenCloseForm();
            }
        }

        private void Editor_NeedToCheckSavedChangesStatusChanged(bool value) => IsNeedToCheckSavedChangesStatus = value;
    }
}
