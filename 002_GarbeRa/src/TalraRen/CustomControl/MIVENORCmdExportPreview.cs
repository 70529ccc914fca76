/*
 * A preview panel that summarizes a finished export, document or folder-export command and lets
 * the user reopen either its output location or its original dialog. The constructor stores the
 * passed result model in one of three fields, and every handler then branches on whichever field
 * is set. The Load handler copies that model into header labels and sizes the header row. Clicking
 * the command label looks up logs for the shown command text, checks that the sources in the
 * latest successful log still exist, and reopens the matching form with the logged options.
 */
namespace TalraRen.CustomControl
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Drawing;
    using System.Text.Json;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using System.Collections.Generic;

    using GarbeRa.Services;
    using GarbeRa.Services.Core;
    using GarbeRa.Services.Utils;
    using GarbeRa.Services.Constants;
    using GarbeRa.Services.Database.Models;
    using GarbeRa.Services.Models;
    using GarbeRa.Services.Models.API;

    using GarbeRa.UI.Forms;
    using GarbeRa.UI.Properties;
    using GarbeRa.UI.Utils;
    using GarbeRa.UI.TalraRen.CustomControl;
    using static GarbeRa.UI.Utils.FunctionUtils;

    public class MIVENORCmdExportPreview : UserControl
    {
        /// <summary>
        /// Both services are resolved from the service locator when the control is constructed,
        /// before InitializeComponent runs.
        /// </summary>
        private readonly ILogService _logService = ServiceProvider.GetService<ILogService>();
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();

        /// <summary>
        /// At most one of these three result fields is set, and that field chooses the branch taken
        /// by Load and by both click handlers.
        /// </summary>
        private readonly ExportExecResModel _export;
        private readonly DocumentExecuteModel _document;
        private readonly FolderExportExecResModel _folderExport;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private CustomPanel customPanel4;
        private Label lblOutput;
        private CustomPanel customPanel3;
        private Label lblCommand;
        private CustomPanel customPanel2;
        private Label lblTableName;
        private Label label5;
        private Label label3;
        private Label label4;
        private Label label1;
        private CustomPanel customPanel1;
        private Label lblDateTime;
        private DataGridView dataGridView;
        private TableLayoutPanel tableLayoutPanel2;
        private Label lblFilePath;
        private Label label2;
        private Label label7;
        private Button btnOpenFolder;

        public MIVENORCmdExportPreview(object obj = null)
        {
            this.InitializeComponent();

            // The match uses the exact runtime type, so a subclass of a model is not recognised. A
            // null or other object leaves all three fields null; Load then keeps the designer
            // texts and the open-folder button does nothing.
            if (obj?.GetType() == typeof(ExportExecResModel))
                this._export = (ExportExecResModel)obj;
            else if (obj?.GetType() == typeof(DocumentExecuteModel))
                this._document = (DocumentExecuteModel)obj;
            else if (obj?.GetType() == typeof(FolderExportExecResModel))
                this._folderExport = (FolderExportExecResModel)obj;
        }

        #region Events
        /// <summary>
        /// The date label shows the time this control loads, not a time taken from the result
        /// model.
        /// </summary>
        private void MIVENORTableViewPreview_Load(object sender, EventArgs e)
        {
            string filePath;
            if (this._export != null)
            {
                this.lblTableName.Text = this._export.TableName.GetDisplayTableName();
                // The row count is joined directly to a localized suffix, and an extra localized
                // line is appended only when both format flags are true.
                this.lblOutput.Text = this._export.RowCount + Languages.Common_Number;
                if (this._export.IsFormat == true && this._export.IsFormatNotExists == true)
                    this.lblOutput.Text = this.lblOutput.Text + "\n" + Languages._050005_003;

                this.lblDateTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                this.lblCommand.Text = this._export.Cmd;
                // ExportPaths must hold at least one entry, because First throws on an empty
                // sequence.
                filePath = this._export.ExportPaths.First();
                if (!Path.IsPathRooted(filePath))
                {
                    string exportFolderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "05_export");
                    string sourceFolderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "03_source");
                    // A relative path that already contains the project's "05_export" or
                    // "03_source" folder path is kept as is; any other relative path is placed
                    // under "05_export". For example, "out.csv" becomes
                    // "<projectDir>\05_export\out.csv".
                    filePath = this._export.ExportPaths.First().Contains(exportFolderPath)
                        ? this._export.ExportPaths.First()
                        : this._export.ExportPaths.First().Contains(sourceFolderPath)
                        ? this._export.ExportPaths.First()
                        : Path.Combine(exportFolderPath, this._export.ExportPaths.First());
                }

                this.lblFilePath.Text = filePath;

                // Because of the break, only the first row style (the row holding the header
                // table) becomes absolute, with 300 units scaled by GetPixel; the grid row keeps
                // its designer style.
                foreach (RowStyle rowStyle in this.tableLayoutPanel2.RowStyles)
                {
                    rowStyle.SizeType = SizeType.Absolute;
                    rowStyle.Height = 300.GetPixel(this.tableLayoutPanel2, YAxis: true);
                    break;
                }
            }
            else if (this._document != null)
            {
                // For a document, the caption above the name label is relabelled for a script name
                // instead of a table name.
                this.label4.Text = Languages.Common_ScriptName;
                this.lblTableName.Text = this._document.ScriptName;

                this.lblDateTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                this.lblCommand.Text = this._document.Cmd;
                this.lblOutput.Text = this._document.RowCount + Languages.Common_Number;

                this.lblFilePath.Text = this._document.PathDocument;

                foreach (RowStyle rowStyle in this.tableLayoutPanel2.RowStyles)
                {
                    rowStyle.SizeType = SizeType.Absolute;
                    rowStyle.Height = 300.GetPixel(this.tableLayoutPanel2, YAxis: true);
                    break;
                }
            }
            else if (this._folderExport != null)
            {
                this.label4.Text = Languages.Folder_Label;
                this.label5.Text = Languages.Output_Folder_Label;
                this.lblTableName.Text = this._folderExport.FolderName;
                this.lblOutput.Text = this._folderExport.RowCount + Languages.Common_Number;
                // The note is added only when at least one file lacks its format, and a null list
                // counts as none.
                if (this._folderExport.IsFormat == true && this._folderExport.FilesFormatNotExists != null && this._folderExport.FilesFormatNotExists.Count() > 0)
                    this.lblOutput.Text = this.lblOutput.Text + "\n" + Languages._050005_003;

                this.lblDateTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                // The project directory plus a backslash is stripped from the command. For
                // example, "<projectDir>\04_table\x" is shown as "04_table\x". The command click
                // later searches logs using this shortened text.
                this.lblCommand.Text = this._folderExport.Cmd.Replace(Path.GetDirectoryName(AppSettingUtils.LastProjectPath) + "\\", "");
                filePath = Path.Combine(this._folderExport.FullPathExport, this._folderExport.FolderName);

                this.lblFilePath.Text = filePath;

                foreach (RowStyle rowStyle in this.tableLayoutPanel2.RowStyles)
                {
                    rowStyle.SizeType = SizeType.Absolute;
                    rowStyle.Height = 300.GetPixel(this.tableLayoutPanel2, YAxis: true);
                    break;
                }
            }
        }

        /// <summary>
        /// Button to open the directory (when the execution is completed and an output directory exists)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            // The export case opens FilePath with no existence check. The document and
            // folder-export cases fall back to the project's "05_export" folder when their
            // directory is missing.
            if (this._export != null || this._document != null || this._folderExport != null)
            {
                string exportDir = this._export?.FilePath;
                if (this._document != null)
                {
                    exportDir = Path.GetDirectoryName(this._document.PathDocument);
                    if (!Directory.Exists(exportDir))
                    {
                        exportDir = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "05_export");
                    }
                }
                if (this._folderExport != null)
                {
                    exportDir = this._folderExport.FullPathExport;
                    if (!Directory.Exists(exportDir))
                    {
                        exportDir = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "05_export");
                    }
                }

                // With UseShellExecute and the "open" verb, the shell opens the directory in its
                // default handler rather than starting it as a program.
                Process.Start(new ProcessStartInfo
                {
                    FileName = exportDir,
                    UseShellExecute = true,
                    Verb = "open",
                });
            }
        }

        /// <summary>
        /// Launch the Export dialog (modify)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void LblCommand_Click(object sender, EventArgs e)
        {
            // Logs are matched on the label text exactly as shown, so they must have been recorded
            // under that same text.
            List<Log> logs = await this._logService.GetLogByCommand(this.lblCommand.Text);
            if (this._export != null)
            {
                // An export is reopened only when more than one log exists and the last log has
                // options and a successful status; otherwise the click does nothing.
                if (logs.Count > 1 && logs.Last().CommandOptions != null && logs.Last().Status)
                {
                    Table tableData = null;
                    if (logs.Count >= 2)
                    {
                        string tableForderPathProject = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                        // GetDataTable reads the last log, and the first log's SourceTable must
                        // still exist on disk.
                        tableData = await this.GetDataTable(logs);

                        if (tableData == null || !File.Exists(logs.First().SourceTable))
                        {
                            MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(logs.First().SourceTable)));
                            return;
                        }
                        // With three logs, the middle log's source is also checked, once through
                        // the table service using its path relative to "04_table" and once on
                        // disk. For example, "<projectDir>\04_table\b.csv" is looked up as
                        // "b.csv".
                        if (logs.Count == 3)
                        {
                            if (await this._tableService.GetTableInfoByPath(logs[1].SourceTable.Replace(tableForderPathProject + "\\", ""), includeSchemas: true) == null || !File.Exists(logs[1].SourceTable))
                            {
                                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(logs[1].SourceTable)));
                                return;
                            }
                        }
                    }

                    // The options come from the last log's JSON; malformed JSON makes the
                    // deserializer throw.
                    CommandOptionsExportModel commandOptionsExport = JsonSerializer.Deserialize<CommandOptionsExportModel>(logs.Last().CommandOptions);

                    ExportForm exportForm = new ExportForm()
                    {
                        TableObj = tableData,
                        CommandOptions = commandOptionsExport,
                    };

                    // The form is shown modally with this control as owner, so the handler resumes
                    // only after it closes.
                    exportForm.ShowDialog(this);
                }
            }
            else if (this._document != null)
            {
                // For documents, a missing log, missing options or a failed last log ends the
                // click without a message.
                if (logs.Count == 0)
                    return;

                if (logs.Last().CommandOptions == null || !logs.Last().Status)
                    return;

                CommandOptionsDocumentModel commandOptionsDocument = JsonSerializer.Deserialize<CommandOptionsDocumentModel>(logs.Last().CommandOptions);

                DocumentForm documentForm = new DocumentForm()
                {
                    CommandOptions = commandOptionsDocument,
                };

                documentForm.ShowDialog(this);
            }
            else if (this._folderExport != null)
            {
                // for op folderexport
                if (logs.Count >= 1 && logs.Last().CommandOptions != null && logs.Last().Status)
                {
                    CommandOptionsFolderExportModel commandOptionsFolderExport = JsonSerializer.Deserialize<CommandOptionsFolderExportModel>(logs.Last().CommandOptions);
                    (string referenceProjectName, string folderExportName, string projectFilePath) = await Common.ParseAndResolveTableNameAsync(commandOptionsFolderExport.FolderExport, true);

                    // Getting references based on referenceProjectName
                    string folderExportPath = string.Empty;
                    if (!string.IsNullOrEmpty(referenceProjectName))
                    {
                        // For a referenced project, the folder is resolved under "04_table" beside
                        // the resolved project file. Otherwise the raw FolderExport value is
                        // placed under the current project's "04_table".
                        folderExportPath = Path.Combine(Path.GetDirectoryName(projectFilePath) ?? string.Empty, "04_table", folderExportName);
                    }
                    else
                    {
                        folderExportPath = Path.Combine(Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table"), commandOptionsFolderExport.FolderExport);
                    }

                    // The dialog opens only if the resolved folder exists; otherwise the folder
                    // name is reported in an error.
                    if (!Directory.Exists(folderExportPath))
                    {
                        MessageUtil.ShowErrorMessage(string.Format(Languages._020020_231, Path.GetFileNameWithoutExtension(folderExportPath)));
                        return;
                    }

                    FolderExportForm folderexportForm = new FolderExportForm()
                    {
                        CommandOptions = commandOptionsFolderExport,
                    };

                    folderexportForm.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Getting a single table :(/Project Path\04.table\aaa.csv) from logs:(DM/PROJ:/Project Path\04.table\aaa.csv, DM/PROJ:/Project Path\04.table\aaa.csv>bbb.csv)
        /// </summary>
        /// <param name="logs"></param>
        /// <returns></returns>
        private async Task<Table> GetDataTable(List<Log> logs)
        {
            // A null list or a null last element returns null. Callers pass at least two logs, so
            // Last never sees an empty list here.
            if (logs?.Last() is not Log commandLog)
                return null;

            Table sourceTableObject = null;
            // Only an "EXPORT" log yields a source table; any other command leads to null.
            if (commandLog.Command == "EXPORT")
            {
                BaseParsedScript scriptObj = JsonSerializer.Deserialize<CommandOptionsExportModel>(commandLog.CommandOptions);
                sourceTableObject = scriptObj?.SourceTableObject;
            }

            if (sourceTableObject == null)
                return null;

            // These global reference flags are written before the name check and before the table
            // lookup, so they change even when the method returns null.
            if (sourceTableObject.IsReferenceTable)
            {
                AppSettingUtils.IsReferencePrimaryTable = true;
                AppSettingUtils.ReferenceProjectNamePrimaryTable = sourceTableObject.ReferenceProjectName ?? string.Empty;
            }
            else
            {
                AppSettingUtils.IsReferencePrimaryTable = false;
                AppSettingUtils.ReferenceProjectNamePrimaryTable = string.Empty;
            }

            string tableName = sourceTableObject.Name;
            if (string.IsNullOrEmpty(tableName))
                return null;

            // The table is fetched by name only, after the reference flags above are set.
            return await this._tableService.GetTableByTableName(tableName);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // This follows the designer pattern: the component container is released only on an
            // explicit dispose, then the base class disposes the child controls.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// tableLayoutPanel2 places the header table in row 0 and the grid in row 1. The header
        /// pairs captions in column 0 with value panels or the button in column 1. Layout is
        /// suspended during setup so all resource values apply in one pass. The command label is
        /// styled as a link and wired to its click handler, and Load is wired at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MIVENORCmdExportPreview));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label7 = new Label();
            this.lblFilePath = new Label();
            this.label2 = new Label();
            this.customPanel4 = new CustomPanel();
            this.lblOutput = new Label();
            this.customPanel3 = new CustomPanel();
            this.lblCommand = new Label();
            this.customPanel2 = new CustomPanel();
            this.lblTableName = new Label();
            this.label5 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label1 = new Label();
            this.customPanel1 = new CustomPanel();
            this.lblDateTime = new Label();
            this.btnOpenFolder = new Button();
            this.dataGridView = new DataGridView();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.customPanel4.SuspendLayout();
            this.customPanel3.SuspendLayout();
            this.customPanel2.SuspendLayout();
            this.customPanel1.SuspendLayout();
            ((ISupportInitialize)this.dataGridView).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();

            // tableLayoutPanel1
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblFilePath, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.customPanel4, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.customPanel3, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.customPanel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.customPanel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnOpenFolder, 1, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";

            // label7
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = Color.FromArgb(76, 92, 129);
            this.label7.ForeColor = Color.White;
            this.label7.Name = "label7";

            // lblFilePath
            resources.ApplyResources(this.lblFilePath, "lblFilePath");
            this.lblFilePath.BackColor = Color.Transparent;
            this.lblFilePath.ForeColor = Color.Black;
            this.lblFilePath.Name = "lblFilePath";

            // label2
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = Color.FromArgb(76, 92, 129);
            this.label2.ForeColor = Color.Transparent;
            this.label2.Name = "label2";

            // customPanel4
            resources.ApplyResources(this.customPanel4, "customPanel4");
            this.customPanel4.Controls.Add(this.lblOutput);
            this.customPanel4.Name = "customPanel4";

            // lblOutput
            resources.ApplyResources(this.lblOutput, "lblOutput");
            this.lblOutput.BackColor = Color.Transparent;
            this.lblOutput.ForeColor = Color.Black;
            this.lblOutput.Name = "lblOutput";

            // customPanel3
            resources.ApplyResources(this.customPanel3, "customPanel3");
            this.customPanel3.Controls.Add(this.lblCommand);
            this.customPanel3.Name = "customPanel3";

            // lblCommand
            resources.ApplyResources(this.lblCommand, "lblCommand");
            this.lblCommand.BackColor = Color.Transparent;
            this.lblCommand.ForeColor = Color.Blue;
            this.lblCommand.Cursor = Cursors.Hand;
            this.lblCommand.Name = "lblCommand";
            this.lblCommand.Click += new EventHandler(this.LblCommand_Click);

            // customPanel2
            resources.ApplyResources(this.customPanel2, "customPanel2");
            this.customPanel2.Controls.Add(this.lblTableName);
            this.customPanel2.Name = "customPanel2";

            // lblTableName
            resources.ApplyResources(this.lblTableName, "lblTableName");
            this.lblTableName.BackColor = Color.Transparent;
            this.lblTableName.ForeColor = Color.Black;
            this.lblTableName.Name = "lblTableName";

            // label5
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = Color.FromArgb(76, 92, 129);
            this.label5.ForeColor = Color.White;
            this.label5.Name = "label5";

            // label3
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = Color.FromArgb(76, 92, 129);
            this.label3.ForeColor = Color.White;
            this.label3.Name = "label3";

            // label4
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = Color.FromArgb(76, 92, 129);
            this.label4.ForeColor = Color.White;
            this.label4.Name = "label4";

            // label1
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = Color.FromArgb(76, 92, 129);
            this.label1.ForeColor = Color.White;
            this.label1.Name = "label1";

            // customPanel1
            resources.ApplyResources(this.customPanel1, "customPanel1");
            this.customPanel1.Controls.Add(this.lblDateTime);
            this.customPanel1.Name = "customPanel1";

            // lblDateTime
            resources.ApplyResources(this.lblDateTime, "lblDateTime");
            this.lblDateTime.BackColor = Color.Transparent;
            this.lblDateTime.ForeColor = Color.Black;
            this.lblDateTime.Name = "lblDateTime";

            // btnOpenFolder
            resources.ApplyResources(this.btnOpenFolder, "btnOpenFolder");
            this.btnOpenFolder.BackColor = Color.Transparent;
            this.btnOpenFolder.Name = "btnOpenFolder";
            this.btnOpenFolder.UseVisualStyleBackColor = false;
            this.btnOpenFolder.Click += new EventHandler(this.btnOpenFolder_Click);

            // dataGridView
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.BackgroundColor = Color.White;
            this.dataGridView.BorderStyle = BorderStyle.None;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.EnableHeadersVisualStyles = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowTemplate.Height = 25;

            // tableLayoutPanel2
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.dataGridView, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";

            // MIVENORCmdExportPreview
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "MIVENORCmdExportPreview";
            this.Load += new EventHandler(this.MIVENORTableViewPreview_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.customPanel4.ResumeLayout(false);
            this.customPanel3.ResumeLayout(false);
            this.customPanel2.ResumeLayout(false);
            this.customPanel1.ResumeLayout(false);
            ((ISupportInitialize)this.dataGridView).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
