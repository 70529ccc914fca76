/*
 * Adds a hidden percentage progress bar docked to the bottom of a form and moves it forward from
 * progress callbacks. SetProgressBar must run first: it stores the host form that CallbackExecute
 * needs, attaches the bar and registers this instance with the shared event bus under the name of
 * IsShowTextProgress. CallbackExecute then moves each usable progress report onto the form's UI
 * thread, where UpdateProgress shows the bar and writes the value and its percent text.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen
{
    public class InitializeProgressBar
    {
        public TextProgressBar textProgress = new TextProgressBar();
        private System.Windows.Forms.Form? hostForm;
        public void SetProgressBar(System.Windows.Forms.Form form)
        {
            hostForm = form;
            textProgress.VisualMode = ProgressBarDisplayMode.Percentage;
            textProgress.CustomText = "";
            textProgress.Value = 0;
            textProgress.Minimum = 0;
            textProgress.Maximum = 100;
            textProgress.Dock = DockStyle.Bottom;
            textProgress .Height = textProgress.Height -4;
            textProgress.Visible = false;

            form.Controls.Add(textProgress);
            Services.Impl.EventBusService.Instance.Register(this, "IsShowTextProgress");
        }

        public void IsShowTextProgress(bool isShow)
        {
            textProgress.Visible = isShow;
        }

        public Task CallbackExecute(Services.Constants.CallbackExecuteRes model)
        {
            // Reports are dropped while no script is running, before SetProgressBar has set the
            // host form, or when the model or its percentage is null.
            if (!Services.Utils.AppSettingUtils.IsRunScript || hostForm == null || model?.Percentage == null)
                return Task.CompletedTask;

            if (hostForm.InvokeRequired)
            {
                hostForm.Invoke((System.Windows.Forms.MethodInvoker)(() => UpdateProgress(model)));
            }
            else
            {
                UpdateProgress(model);
            }
            return Task.CompletedTask;
        }

        private void UpdateProgress(Services.Constants.CallbackExecuteRes model)
        {
            textProgress.Visible = true;
            textProgress.Value = model.Percentage.GetValueOrDefault();
            textProgress.CustomText = $"{textProgress.Value}%";
        }
    }
}
