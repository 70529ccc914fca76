/*
 * A WinForms user control that lets the user pick a file or folder path inside the last opened
 * project: a borderless text box sits in a bordered panel next to a browse button. The button
 * opens either a folder browser or a save dialog, and the mode flags, read at click time, choose
 * the filter and the starting folder. The chosen path is written back into the text box, shortened
 * to a path relative to a project subfolder when it lies inside one. Names are checked in the
 * dialog's FileOk handler before it closes, and callers can check typed text again through
 * ValidateSaveFilePath.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GarbeRa.UI.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.Services.Utils;

namespace GarbeRa.UI.TalraRen
{
    public class MIVENORFileSelect : UserControl
    {
        /// <summary>
        /// Subfolder names joined to the last project's path in BtnBrowser_Click; they set the
        /// dialog's starting folder and the prefixes stripped from the chosen path.
        /// </summary>
        private const string SCRIPT_FORDER_IN_PROJECT = "01_script";
        private const string EXTRACT_FORDER_IN_PROJECT = "03_source";
        private const string TABLE_FORDER_IN_PROJECT = "04_table";
        private const string EXPORT_FORDER_IN_PROJECT = "05_export";

        private IContainer components;
        private Button btnBrowser;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private Panel panel;
        private TextBox txtPath;
        private ToolTip toolTip;

        #region Enum
        public enum SelectMode
        {
            OPEN,
            SAVE
        }

        #endregion

        #region Properties

        public SelectMode Mode { get; set; }

        /// <summary>
        /// When true the button shows a folder browser; otherwise it shows a save dialog.
        /// </summary>
        public bool FolderMode { get; set; }

        public bool ExportMode { get; set; }

        /// <summary>
        /// Only affects the filter; the starting folder for the same files is chosen by SourceMode.
        /// </summary>
        public bool ExtractMode { get; set; }

        public bool ScriptMode { get; set; }

        public bool SourceMode { get; set; }

        public string TypeFile { get; set; } = string.Empty;

        /// <summary>
        /// Reads and writes the text box directly, so typed text comes back unchecked and an
        /// assigned value is shown exactly as given.
        /// </summary>
        public string FilePath { get => txtPath.Text; set => txtPath.Text = value; }
        #endregion

        private string _filePath = string.Empty;


        public MIVENORFileSelect()
        {
            InitializeComponent();
            btnBrowser.Cursor = Cursors.Default;
            panel.Click += Panel_Click;
            // Keeps the panel above the button in z-order where the two overlap.
            panel.BringToFront();
            panel.Paint += Panel_Paint;
            panel.SizeChanged += Panel_SizeChanged;
        }

        private void Panel_SizeChanged(object sender, EventArgs e)
        {
            // Repaints after a resize so the border from Panel_Paint follows the new size instead
            // of leaving stale edges.
            panel.Invalidate();
        }

        private void Panel_Click(object sender, EventArgs e)
        {
            txtPath.Focus();
        }

        private void Panel_Paint(object sender, PaintEventArgs e)
        {
            Pen p = new Pen(SystemColors.ControlDark, 1);
            // Width and height are reduced by one because a one-pixel pen draws one pixel past the
            // given size, which would push the right and bottom edges outside the panel.
            e.Graphics.DrawRectangle(p, 0, 0, panel.Width - 1, panel.Height - 1);
        }

        private void Panel_MouseMove(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.IBeam;
        }

        /// <summary>
        /// Project paths are rebuilt on every click from AppSettingUtils.LastProjectInfo, so
        /// changing project between clicks changes the folders used.
        /// </summary>
        private void BtnBrowser_Click(object sender, EventArgs e)
        {
            string exportPath = string.Empty;
            string extractPath = string.Empty;
            string tablePath = string.Empty;
            string scriptPath = string.Empty;
            string filterLang = string.Empty;

            scriptPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, SCRIPT_FORDER_IN_PROJECT);
            extractPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, EXTRACT_FORDER_IN_PROJECT);
            tablePath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, TABLE_FORDER_IN_PROJECT);
            exportPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, EXPORT_FORDER_IN_PROJECT);

            // Filter precedence is Extract, then Script, then Export (a null filter shows all
            // files), then the default filter.
            if (ExtractMode)
            {
                filterLang = Languages._020020_489 + " | " + Languages._020020_490;
            }
            else if (ScriptMode)
            {
                filterLang = Languages._020020_499 + " | " + Languages._020020_500;
            }
            else if (ExportMode)
            {
                filterLang = null;
            }
            else
            {
                filterLang = Languages._020020_002 + " | " + Languages._020020_003;
            }

            if (FolderMode)
            {
                FolderBrowserDialog _folderBrowserDialog = new FolderBrowserDialog();
                // Export mode starts at the project root; every other folder selection starts in
                // the table folder.
                _folderBrowserDialog.SelectedPath = ExportMode ? AppSettingUtils.LastProjectInfo.Path : Path.Combine(AppSettingUtils.LastProjectInfo.Path, TABLE_FORDER_IN_PROJECT);

                // Show the dialog and get result.
                if (_folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    string selectedPath = _folderBrowserDialog.SelectedPath;
                    string folderPath = "";

                    // For an export folder of C:\p\05_export, selecting C:\p\05_export\a\b stores
                    // "a\b", selecting the export folder itself stores an empty string, and
                    // anything outside it is stored as an absolute path.
                    if (selectedPath.StartsWith(exportPath))
                    {
                        if (!selectedPath.Equals(exportPath))
                        {
                            folderPath = Path.GetRelativePath(exportPath, selectedPath);
                        }
                    }
                    else
                    {
                        folderPath = selectedPath;
                    }

                    txtPath.Text = folderPath;
                }
            }
            else
            {
                //Get init dir
                string initDir = tablePath;

                // Starting folder precedence is Script, then Source, then Export, falling back to
                // the table folder.
                if (ScriptMode)
                {
                    initDir = scriptPath;
                }
                else if (SourceMode)
                {
                    initDir = extractPath;
                }
                else if (ExportMode)
                {
                    initDir = exportPath;
                }

                // A fresh dialog replaces the field on each click, so the FileOk handler below is
                // attached only to this instance.
                this.saveFileDialog = new SaveFileDialog
                {
                    Title = Languages._020020_001,
                    Filter = filterLang,
                    FilterIndex = 1,
                    InitialDirectory = initDir,
                };

                saveFileDialog.FileOk += SaveFileDialog_FileOk;

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string filePath = saveFileDialog.FileName;

                    #region 通常行
                    // If the length check fails the method returns and the text box keeps its
                    // previous value.
                    if (!FunctionUtils.ValidatePathLength(saveFileDialog.FileName, false))
                    {
                        return;
                    }                    
                    #endregion 通常行

                    string su;
                    // Export mode strips only the export prefix; other modes try extract, export,
                    // script and table in that order and the first match wins, for example
                    // C:\p\04_table\t.xlsx becomes "t.xlsx".
                    if (ExportMode == true)
                    {
                        if (filePath.StartsWith(exportPath))
                        {
                            su = Path.GetRelativePath(exportPath, filePath);
                        }
                        else
                        {
                            su = filePath;
                        }
                    }
                    else
                    {
                        if (filePath.StartsWith(extractPath))
                        {
                            su = Path.GetRelativePath(extractPath, filePath);
                        }
                        else if (filePath.StartsWith(exportPath))
                        {
                            su = Path.GetRelativePath(exportPath, filePath);
                        }
                        else if (filePath.StartsWith(scriptPath))
                        {
                            su = Path.GetRelativePath(scriptPath, filePath);
                        }
                        else if (filePath.StartsWith(tablePath))
                        {
                            su = Path.GetRelativePath(tablePath, filePath);
                        }
                        else
                        {
                            su = filePath;
                        }
                    }
                    txtPath.Text = su;
                }
            }
        }

        /// <summary>
        /// Setting e.Cancel keeps the dialog open so the user can choose another name. Checks run
        /// in order: ".." in the name without extension (so "a..b.txt" fails), a file name
        /// including extension longer than 69 characters, the path length rule, and outside export
        /// mode a target folder that does not begin with the starting folder, though subfolders of
        /// it pass.
        /// </summary>
        private void SaveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            string folderPath = Path.GetDirectoryName(saveFileDialog.FileName);

            if (Path.GetFileNameWithoutExtension(saveFileDialog.FileName).Contains(".."))
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_020, "."));
                e.Cancel = true;
                return;
            }

            if (Path.GetFileName(saveFileDialog.FileName).Length > 69)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_021, Path.GetFileName(saveFileDialog.FileName)));
                e.Cancel = true;
                return;
            }

            if (!FunctionUtils.ValidatePathLength(saveFileDialog.FileName, false))
            {
                e.Cancel = true;
                return;
            }

            if (!ExportMode)
            {
                if (!folderPath.StartsWith(saveFileDialog.InitialDirectory))
                {
                    MessageUtil.ShowErrorMessage(string.Format(Languages._02005_005, saveFileDialog.InitialDirectory, saveFileDialog.InitialDirectory));
                    e.Cancel = true;
                    return;
                }
            }

        }

        /// <summary>
        /// Returns an empty string when the text passes, otherwise a message. Unlike the FileOk
        /// check, it tests the whole text, not just the file name, for ".." and for a length over
        /// 69.
        /// </summary>
        public string ValidateSaveFilePath()
        {
            string filePath = txtPath.Text;

            if (filePath.Contains(".."))
            {
                return string.Format(Languages._020020_020, ".");
            }

            if (filePath.Length > 69)
            {
                return string.Format(Languages._020020_021, Path.GetFileName(saveFileDialog.FileName));
            }

            return string.Empty;
        }

        private void btnBrowser_MouseHover(object sender, EventArgs e)
        {
            // Shows the tooltip for the button on hover.
            this.toolTip.Show(Languages.ToolTip_TableSaveDestination, this.btnBrowser);
        }

        public void SetTextBrowser(string text)
        {
            // Null or empty text leaves the current caption unchanged.
            if (!string.IsNullOrEmpty(text))
            {
                this.btnBrowser.Text = text;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container owns the tooltip, so disposing it releases the tooltip too.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MIVENORFileSelect));
            this.btnBrowser = new Button();
            this.openFileDialog = new OpenFileDialog();
            this.saveFileDialog = new SaveFileDialog();
            this.panel = new Panel();
            this.txtPath = new TextBox();
            this.toolTip = new ToolTip(this.components);
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBrowser
            // 
            resources.ApplyResources(this.btnBrowser, "btnBrowser");
            this.btnBrowser.Name = "btnBrowser";
            this.btnBrowser.UseVisualStyleBackColor = true;
            this.btnBrowser.Click += new EventHandler(this.BtnBrowser_Click);
            this.btnBrowser.MouseHover += new EventHandler(this.btnBrowser_MouseHover);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            // 
            // panel
            // 
            this.panel.BackColor = Color.White;
            this.panel.Controls.Add(this.txtPath);
            resources.ApplyResources(this.panel, "panel");
            this.panel.ForeColor = SystemColors.ControlText;
            this.panel.Name = "panel";
            this.panel.Click += new EventHandler(this.Panel_Click);
            this.panel.MouseMove += new MouseEventHandler(this.Panel_MouseMove);
            // 
            // txtPath
            // 
            resources.ApplyResources(this.txtPath, "txtPath");
            this.txtPath.BackColor = Color.White;
            this.txtPath.BorderStyle = BorderStyle.None;
            this.txtPath.Name = "txtPath";
            // 
            // MIVENORFileSelect
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.btnBrowser);
            this.Name = "MIVENORFileSelect";
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
