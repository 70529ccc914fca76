using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Properties;

namespace TalraRen.CustomControl.MIVENORImportForm
{
    /// <summary>
    /// First step of an Access import: the tables of the database file on the left and the
    /// first rows of the table picked on the right.
    /// </summary>
    public class MIVENORPreviewADBFile : MIVENORPreviewFileBase
    {
        private readonly IImportAdbService _importAdbService = ServiceProvider.GetService<IImportAdbService>();
        private readonly ListBox lbxTables;
        private List<string> _listOfTables = new List<string>();

        public string ADBPath { get; set; }

        public string PasswordFile { get; set; }

        /// <summary>The options of a logged import being shown again.</summary>
        public CommandOptionsImportModel CommandOptions { get; set; }

        /// <summary>True while the preview shows a logged import.</summary>
        public bool IsShowByLog { get; set; }

        public List<string> ListOfTables
        {
            get => _listOfTables;
            set
            {
                // A null list becomes an empty one, so ListOfTables and the list box are never
                // null. Setting the source to null first makes the list box rebind even when the
                // same list instance is passed again.
                _listOfTables = value ?? new List<string>();
                lbxTables.DataSource = null;
                lbxTables.DataSource = _listOfTables;
            }
        }

        /// <summary>The table picked.</summary>
        public string TableName => lbxTables.SelectedItem as string ?? string.Empty;

        public MIVENORPreviewADBFile()
        {
            var pnlTables = new Panel { Dock = DockStyle.Left, Width = 220 };
            var lblTables = new Label { Dock = DockStyle.Top, Height = 24, Text = Languages.Common_AppendForm_Header };
            lbxTables = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            pnlTables.Controls.Add(lbxTables);
            pnlTables.Controls.Add(lblTables);
            Controls.Add(pnlTables);
            pnlTables.BringToFront();
            mivenorFilePreviewTable.BringToFront();
            lbxTables.SelectedIndexChanged += async (s, e) =>
            {
                // The flag stops the selection made in GetDataForm from starting a read of its
                // own. A cleared selection (index -1) reads nothing. IsUserChangeOption is set
                // only after a pick by the user.
                if (_suppressReload || lbxTables.SelectedIndex < 0) return;
                await Read();
                IsUserChangeOption = true;
            };
        }

        /// <summary>Reads the first rows of the table picked (of a logged import, its table).</summary>
        public async Task GetDataForm()
        {
            // The selection below must not read yet, because the logged start line and title
            // option are set afterwards. The single read at the end uses them.
            _suppressReload = true;
            string table = IsShowByLog ? CommandOptions?.SheetName : null;
            // A logged table that is no longer in the list gives -1, which falls back to the first
            // table below.
            int index = string.IsNullOrEmpty(table) ? 0 : _listOfTables.IndexOf(table);
            if (_listOfTables.Count > 0)
            {
                lbxTables.SelectedIndex = index < 0 ? 0 : index;
            }
            _suppressReload = false;
            if (IsShowByLog && CommandOptions != null)
            {
                // A logged start line of 0 or less leaves the current StartLine as it is.
                if (CommandOptions.ImportStartLine > 0) StartLine = CommandOptions.ImportStartLine;
                KeepTitle = CommandOptions.IsStartLineToHeader;
            }
            await Read();
        }

        protected override Task ReloadPreview() => Read();

        private async Task Read()
        {
            // With an empty table list nothing is picked, so no read is made.
            if (string.IsNullOrEmpty(TableName)) return;
            await RunRead(async () =>
            {
                ImportADBFileResModel res = await _importAdbService.GetDataPreviewADBFile(new ImportAdbReqModel
                {
                    FilePath = ADBPath,
                    Password = PasswordFile ?? string.Empty,
                    TableName = TableName,
                    KeepTitle = KeepTitle,
                    StartLine = StartLine,
                });
                ShowPreview(res?.Body, res?.ListTypeColumn, res?.ListFormatColumn);
            });
        }
    }
}
