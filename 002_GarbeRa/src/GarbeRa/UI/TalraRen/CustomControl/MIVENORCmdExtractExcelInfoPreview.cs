using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    /// <summary>
    /// Result tab of an "extract Excel information" run: the command, the file the information
    /// went to, and the list of workbooks and sheets found in the folder (as the extract form
    /// lists them).
    /// </summary>
    public class MIVENORCmdExtractExcelInfoPreview : UserControl
    {
        private readonly ExtractExcelInformationExecResModel _model;
        private readonly IScriptService _scriptService = ServiceProvider.GetService<IScriptService>();
        private readonly Label lblCommand;
        private readonly LinkLabel lblFilePath;
        private readonly DataGridView dataGridView;

        public MIVENORCmdExtractExcelInfoPreview(ExtractExcelInformationExecResModel model)
        {
            _model = model;
            Dock = DockStyle.Fill;
            BackColor = System.Drawing.Color.White;

            lblCommand = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 40, AutoEllipsis = true, Padding = new Padding(8, 8, 8, 0) };
            lblFilePath = new LinkLabel { Dock = DockStyle.Top, AutoSize = false, Height = 28, AutoEllipsis = true, Padding = new Padding(8, 4, 8, 0) };
            lblFilePath.LinkClicked += LblFilePath_LinkClicked;
            dataGridView = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                BackgroundColor = System.Drawing.Color.White,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            };
            // Docking lays out the last-added control first. lblCommand therefore ends up on top
            // with lblFilePath below it, and the grid, added first, fills what is left. Adding the
            // grid later would let it run under the labels.
            Controls.Add(dataGridView);
            Controls.Add(lblFilePath);
            Controls.Add(lblCommand);
            Load += MIVENORCmdExtractExcelInfoPreview_Load;
        }

        private async void MIVENORCmdExtractExcelInfoPreview_Load(object sender, EventArgs e)
        {
            if (_model == null) return;
            lblCommand.Text = _model.Cmd ?? string.Empty;
            // FullExtractFilePath takes priority over FilePath. The link opens whatever text ends
            // up here, so this text must be a file path.
            lblFilePath.Text = _model.FullExtractFilePath ?? _model.FilePath ?? string.Empty;
            // Without a folder the labels are still shown, but the grid stays empty.
            if (string.IsNullOrEmpty(_model.FolderPath)) return;
            try
            {
                List<ExcelDetailPreviewModel> files = await _scriptService.GetDataExtractExcelInfo(_model.FolderPath);
                dataGridView.DataSource = files;
                // The grid builds its columns from the public properties of
                // ExcelDetailPreviewModel, in declaration order. Headers are renamed only when
                // there are at least six columns, and the renaming assumes the order file, status,
                // sheet, header, relative path, absolute path.
                if (dataGridView.Columns.Count >= 6)
                {
                    dataGridView.Columns[0].HeaderText = Languages.Common_FileName;
                    dataGridView.Columns[1].HeaderText = Languages.Common_Status;
                    dataGridView.Columns[2].HeaderText = Languages.Common_SheetName;
                    dataGridView.Columns[3].HeaderText = Languages.Common_AppendForm_Header;
                    dataGridView.Columns[4].HeaderText = Languages.Common_PathFileRelative;
                    dataGridView.Columns[5].HeaderText = Languages.Common_PathFileAbsolute;
                }
            }
            catch (ServiceException ex)
            {
                // Only ServiceException is turned into a message here.
                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
        }

        /// <summary>Opens the extracted information file with its program.</summary>
        private void LblFilePath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string path = lblFilePath.Text;
            // An empty or missing path makes the click do nothing, and no message is shown.
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
            try
            {
                // UseShellExecute opens the file with the program registered for its type. Without
                // it, the file would be started as an executable.
                Process.Start(new ProcessStartInfo { FileName = path, UseShellExecute = true });
            }
            catch (Exception ex) when (ex is System.ComponentModel.Win32Exception || ex is InvalidOperationException)
            {
                MessageUtil.ShowErrorMessage(ex.Message);
            }
        }
    }
}
