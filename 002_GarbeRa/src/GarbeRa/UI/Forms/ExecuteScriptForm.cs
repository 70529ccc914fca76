/*
 * Hosts a borderless, rounded progress window that runs a script through the script service and
 * mirrors its progress. Execute starts the run and passes CallbackExecute as the callback; each
 * call updates the progress bar and the labels for the current script, line and command. On a
 * ServiceException the labels that callback last filled decide which .scp file is looked up, and
 * that file's path is posted on the event bus with the error details. Execute and the Cancel
 * button both close the form when they finish.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Models;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    public partial class ExecuteScriptForm : Form
    {
        #region Fields

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Fallback file name (without extension) used when no callback has reported a running
        /// script.
        /// </summary>
        private string _scriptName = "";
        /// <summary>
        /// Set to true once any callback reports a non-empty file name and never reset afterwards,
        /// so later errors are located through lblRunningScriptName instead of _scriptName.
        /// </summary>
        private bool _hasRunningScriptName = false;
        private readonly IScriptService _scriptService = ServiceProvider.GetService<IScriptService>();
        private readonly IEventBusService _eventBusService = ServiceProvider.GetService<IEventBusService>();
        /// <summary>
        /// Diameter in pixels of each corner arc drawn in OnPaint.
        /// </summary>
        private readonly int _radius = 20;
        #endregion
        public ExecuteScriptForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Awaits the whole script run; the finally block closes the form on every path, including
        /// a rethrown exception.
        /// </summary>
        public async Task Execute(ExecuteScriptReqModel Model)
        {
            try
            {              
                _scriptName = Model.ScriptName ?? "";
                lblScriptName.Text = _scriptName;
                await _scriptService.ExecuteScript(Model, new CallbackDelegate(CallbackExecute));
            }
            catch (ServiceException ex)
            {
                // The first three codes return before the error model is built, so no file is
                // opened for them; 045005-005 shows its message and still falls through to open
                // the script.
                if (ex.ErrorCode == "999999999999")
                {
                    return;
                }
                else if (ex.ErrorCode == "020020-467")
                {
                    MessageUtil.ShowErrorMessage(Languages._045005_007);
                    return;
                }
                else if (ex.ErrorCode == "020020-045")
                {
                    return;
                }
                else if (ex.ErrorCode == "045005-005")
                {
                    MessageUtil.ShowErrorMessage(Languages._045005_005);
                }
                else if (ex.IsForValidate())
                {
                    ex.ShowFormValidate();
                }
                else
                {
                    MessageUtil.ShowErrorMessage(ex.GetMessage());
                }

                // Built for every ServiceException that did not return above, whichever message
                // branch ran.
                ScriptErrorModel scriptErrorModel = new()
                {
                    LineError = ex.IndexLineError,
                    ErrorIndex = ex.ErrorIndex,
                    ErrorLength = ex.SelectionLength,
                    ErrorLine = ex.ErrorLine,
                    FileName = ex.FileName,
                    Cmd = ex.MessageError ?? "",
                    ErrorMessage = ex.GetMessage()
                };
                OpenScriptFileAndShowError(scriptErrorModel);
                return;
            }
            catch (Exception ex)
            {
                // Compares the inner exception's Source with the string "System.Net.Sockets"; on a
                // match the run ends quietly, and any other exception propagates after the form
                // closes.
                if (ex.InnerException?.Source == typeof(Socket).Namespace)
                {
                    return;
                }
                throw;
            }
            finally
            {
                Close();
            }
        }

        #region Event Handlers

        private void ExecuteScriptForm_Load(object sender, EventArgs e)
        {
            FormBorderStyle = FormBorderStyle.None;
            // Setup progress bar
            SetupProgressBar();
           
        }

        /// <summary>
        /// Called from Load, so it sizes against the final client area; for a 400 px wide client
        /// the bar becomes 368 px wide.
        /// </summary>
        private void SetupProgressBar()
        {
            int formWidth = ClientSize.Width;
            int progressBarWidth = formWidth - 32; // Chừa 16px margin mỗi bên
            textProgress.VisualMode = ProgressBarDisplayMode.CurrProgress;
            textProgress.CustomText = "";
            textProgress.Value = 0; 
            textProgress.Minimum = 0;
            // Maximum stays 0 until the first callback supplies the real total.
            textProgress.Maximum = 0;  
            textProgress.AutoSize = false;
            textProgress.Width = progressBarWidth;
            // Shrinks the bar by 4 px each time this runs.
            textProgress.Height = textProgress.Height - 4;

        }
        private Task CallbackExecute(CallbackExecuteRes? model)
        {
            // Callbacks may arrive off the UI thread, so the call is re-run on it via Invoke and
            // the caller gets a finished task at once.
            if (InvokeRequired)
            {
                this.Invoke(new MethodInvoker(async () => await CallbackExecute(model)));
                return Task.CompletedTask;
            }

            if (model is not null)
            {
                // Maximum is set before Value so a new Value is checked against the current total.
                textProgress.Maximum = model.TotalLineProgressBar;
                // A line beyond the total leaves the previous Value shown.
                if (model.LineProgressBar <= model.TotalLineProgressBar)
                {
                    textProgress.Value = model.LineProgressBar;
                }

                textProgress.CustomText = $"{textProgress.Value}";

                string filename = string.Empty;

                if (!string.IsNullOrEmpty(model.CmdProgressBar))
                {
                    // A command such as "DO sub.scp" yields "sub.scp", and the label then shows
                    // "sub"; without a command, the model's FileName is used.
                    filename = model.CmdProgressBar.StartsWith("DO ", StringComparison.OrdinalIgnoreCase)
                        ? model.CmdProgressBar.Substring(3).Trim()
                        : model.CmdProgressBar;
                }
                else
                {
                    filename = model.FileName;
                }

                lblRunningScriptName.Text = Path.GetFileNameWithoutExtension(filename);
                lblNumberOfLines.Text = model.LineNumInCurrentScript.ToString();
                lblCommandExecute.Text = model.CmdScript;

                if (!string.IsNullOrEmpty(filename))
                {
                    _hasRunningScriptName = true;
                }
            }

            return Task.CompletedTask;
        }
        /// <summary>
        /// Open script and focus line error
        /// </summary>
        /// <param name="scriptErrorModel"></param>
        private void OpenScriptFileAndShowError(ScriptErrorModel scriptErrorModel)
        {
            string fileScriptName;
            // Scripts are searched under the "01_script" folder next to the last project file,
            // including subfolders, for files matching "*.scp".
            string rootFolder = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);
            var folderPath = Path.Combine(rootFolder, "01_script");
            var searchPattern = $"*{".scp"}";
            var scriptFiles = Directory.GetFiles(folderPath, searchPattern, SearchOption.AllDirectories);

            if (_hasRunningScriptName == false)
            {
                // The + binds tighter than ??, so a non-null FileName is used as it is; only when
                // it is null does this become _scriptName followed by ".scp".
                fileScriptName = scriptErrorModel.FileName ?? _scriptName + ".scp";             
            }
            else
            {
                // Uses the running script name last written by CallbackExecute; the label holds no
                // extension, so ".scp" is appended.
                fileScriptName = lblRunningScriptName.Text + ".scp";
                var currentLineErrorInScripts = int.Parse(lblNumberOfLines.Text);
            }

            // Picks the first path whose file name matches case-insensitively; ScriptPath is null
            // when none matches.
            string? scriptPath = Array.Find(scriptFiles, file =>
               string.Equals(Path.GetFileName(file), fileScriptName, StringComparison.OrdinalIgnoreCase));

            scriptErrorModel.ScriptPath = scriptPath;
            // Subscribers listen on the "OpenScriptFileAndShowError" topic to open the file and
            // show the error.
            _eventBusService.PostEvent(scriptErrorModel, "OpenScriptFileAndShowError");
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);


            int borderWidth = 1;
            Color borderColor = Color.FromArgb(76, 92, 129);
            // Apply rounded rectangle clipping            
            using (GraphicsPath path = new GraphicsPath())
            {
                path.StartFigure();
                // Each 20x20 arc box sits in one corner; the four quarter arcs, joined by
                // CloseFigure, give the window its rounded clip region.
                path.AddArc(new Rectangle(0, 0, _radius, _radius), 180, 90);
                path.AddArc(new Rectangle(Width - _radius, 0, _radius, _radius), 270, 90);
                path.AddArc(new Rectangle(Width - _radius, Height - _radius, _radius, _radius), 0, 90);
                path.AddArc(new Rectangle(0, Height - _radius, _radius, _radius), 90, 90);
                path.CloseFigure();

                this.Region = new Region(path);
            }

            // The border path is inset by the pen width, with 19x19 arcs starting at (1,1), so the
            // 1 px outline stays inside the clipped region.
            int borderStart = borderWidth;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.StartFigure();
                path.AddArc(borderStart, borderStart, _radius - borderStart, _radius - borderStart, 180, 90);
                path.AddArc(Width - _radius, borderStart, _radius - borderStart, _radius - borderStart, 270, 90);
                path.AddArc(Width - _radius, Height - _radius, _radius - borderStart, _radius - borderStart, 0, 90);
                path.AddArc(borderStart, Height - _radius, _radius - borderStart, _radius - borderStart, 90, 90);
                path.CloseFigure();

                using (Pen pen = new Pen(borderColor, borderWidth))
                {

                    e.Graphics.DrawPath(pen, path);
                }
            }
        }
        /// <summary>
        /// Clears the run flag before asking the stop service to halt, and closes the form whether
        /// or not Stop throws.
        /// </summary>
        private async void btnCancel_Click(object sender, EventArgs e)
        {
            AppSettingUtils.IsRunScript = false;
            IStopScriptService stopScriptService = ServiceProvider.GetService<IStopScriptService>();
            try
            {
                await stopScriptService.Stop();
            }
            catch (Exception)
            {
                throw;               
            }
            finally
            {
                Close();
            }
        }   
    #endregion
}
}
