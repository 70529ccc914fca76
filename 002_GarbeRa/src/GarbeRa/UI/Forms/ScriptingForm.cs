/*
 * Shows the current project's command log in a checkable log view and passes the checked entries
 * to ExportLogScriptForm.
 */
using GarbeRa.Services.Impl;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms;

public partial class ScriptingForm : Form
{
    public string _logPath;
    private MIVENORLogView logView;

    public ScriptingForm()
    {
        InitializeComponent();
        LoadData();
        this.AddCloseWhenPressESC();
    }

    private void LoadData()
    {
        if (string.IsNullOrEmpty(_logPath))
        {
            // An unset path is built from the last project's folder, the key of the second entry
            // in ProjectDirectoryService._mappingObjectType, and the project name plus ".log". For
            // example, a project named Demo gives a file named Demo.log in that folder.
            _logPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, ProjectDirectoryService._mappingObjectType.ElementAt(1).Key, AppSettingUtils.LastProjectInfo.NameProject + ".log");
        }
        logView = new MIVENORLogView(_logPath, true)
        {
            BorderStyle = BorderStyle.None,
            Scrollable = true,
            Dock = DockStyle.Fill
        };
        panelLogTree.Controls.Add(logView);
    }

    private void BtnCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void BtnConfirm_Click(object sender, EventArgs e)
    {
        // Item1 holds the checked command logs and Item2 their text. The export form opens only
        // when Item2 is non-empty, and this form closes once that modal form returns, whatever its
        // result.
        var checkedLogs = logView.GetListCheckedCommandLog();
        var commandLogs = checkedLogs.Item1;
        var textCommandLogs = checkedLogs.Item2;
        if (textCommandLogs.Count > 0)
        {
            var form = new ExportLogScriptForm()
            {
                TextCommandLogs = textCommandLogs,
                CommandLogs = commandLogs
            };
            form.ShowDialog();
            this.Close();
        }

        else
        {
            MessageUtil.ShowErrorMessage(Languages.Please_select_log_scripting);
        }
    }
}
