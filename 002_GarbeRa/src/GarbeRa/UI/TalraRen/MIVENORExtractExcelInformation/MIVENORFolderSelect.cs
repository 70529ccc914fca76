using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GarbeRa.Services.Utils;

namespace GarbeRa.UI.TalraRen.MIVENORExtractExcelInformation
{
    /// <summary>
    /// Picks the folder whose workbooks the extract reads: a path box and a browse button. A
    /// folder picked with the button, or a path typed and confirmed with Enter, is handed to
    /// Path. The browser starts in the folder shown, else in the project's source folder (export
    /// folder in ExportMode).
    /// </summary>
    public class MIVENORFolderSelect : UserControl
    {
        private const string SOURCE_FOLDER_IN_PROJECT = "03_source";
        private const string EXPORT_FOLDER_IN_PROJECT = "05_export";

        private readonly TextBox txtPath;
        private readonly Button btnBrowser;

        /// <summary>Called with the folder the user picked.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action<string> Path { get; set; }

        public bool ExportMode { get; set; }

        public string FilePath
        {
            get => txtPath.Text;
            set => txtPath.Text = value;
        }

        public MIVENORFolderSelect()
        {
            btnBrowser = new Button { Dock = DockStyle.Right, Width = 32, Text = "...", FlatStyle = FlatStyle.Flat, TabStop = false };
            btnBrowser.FlatAppearance.BorderSize = 0;
            txtPath = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle };
            Controls.Add(txtPath);
            Controls.Add(btnBrowser);
            Height = txtPath.PreferredHeight;
            btnBrowser.Click += BtnBrowser_Click;
            txtPath.KeyDown += TxtPath_KeyDown;
        }

        private void TxtPath_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            e.SuppressKeyPress = true;
            Path?.Invoke(txtPath.Text.Trim());
        }

        private void BtnBrowser_Click(object sender, EventArgs e)
        {
            string start = txtPath.Text;
            if (string.IsNullOrEmpty(start) || !Directory.Exists(start))
            {
                string projectPath = AppSettingUtils.LastProjectInfo?.Path ?? string.Empty;
                start = System.IO.Path.Combine(projectPath, ExportMode ? EXPORT_FOLDER_IN_PROJECT : SOURCE_FOLDER_IN_PROJECT);
            }
            using (var dialog = new FolderBrowserDialog())
            {
                if (Directory.Exists(start))
                {
                    dialog.SelectedPath = start;
                }
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtPath.Text = dialog.SelectedPath;
                    Path?.Invoke(dialog.SelectedPath);
                }
            }
        }
    }
}
