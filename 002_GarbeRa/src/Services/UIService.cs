/*
 * Shows the application's WinForms dialogs for services: confirmations built from language
 * resource keys, error and validation forms, proxy settings and log export. It can also bring the
 * registered main form to the front. One instance is shared through Instance, and
 * ForceShowApplicationOnScreen does nothing until SetCurrentMainForm has been called.
 */
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace Services
{
    public class UIService : IUIService, IBaseService
    {
        private static UIService _instance;
        private Form _currentMainForm { get; set; }

        private UIService() { }
        public static UIService Instance => _instance ??= new UIService();

        public DialogResult ShowConfirmMessage(string key, List<string> param)
        {
            // Looks up the resource text for key and fills its {0}, {1}… placeholders from param
            // in order; an unknown key gives a null format, which string.Format rejects.
            var message = string.Format(Languages.ResourceManager.GetString(key), param.ToArray());
            return MessageUtil.ShowConfirmMessage(message, "GARBERA");
        }

        public void ShowFormAppendIncomplete(ServiceException serviceException)
        {
            var form = new AppendIncompleteForm();
            form.ServicesException = serviceException;
            form.ShowDialog();
        }

        public void ShowFormValidate(ServiceException serviceException)
        {
            new FormulaErrorForm(serviceException).ShowDialog();
        }

        public bool ShowProxySettingForm()
        {
            ProxySettingForm proxySettingForm = new ProxySettingForm();
            proxySettingForm.ShowDialog();
            // Read after the modal dialog has closed, to tell the caller how the form was closed.
            return proxySettingForm.IsCloseByUser;
        }

        public void ShowError(string message)
        {
            MessageUtil.ShowErrorMessage(message);
        }

        public void ShowFormExportLogScript(List<string> listLogs, List<Log> logsScriptDetail)
        {
            var result = MessageUtil.ShowConfirmMessage(Languages.ExportLog_Confirm_Message, "GARBERA");
            // The export form opens only when the user answers Yes.
            if (result == DialogResult.Yes)
            {
                new ExportLogScriptForm()
                {
                    TextCommandLogs = listLogs,
                    CommandLogs = logsScriptDetail
                }.ShowDialog();
            }
        }

        public void SetCurrentMainForm(Form mainForm)
        {
            _currentMainForm = mainForm;
        }

        public void ForceShowApplicationOnScreen()
        {
            // Runs on the form's UI thread. Setting TopMost to true and then false raises the
            // window above others without leaving it pinned on top.
            _currentMainForm?.Invoke(new Action(() =>
            {
                _currentMainForm.TopMost = true;
                _currentMainForm.TopMost = false;
            }));
        }
    }
}
