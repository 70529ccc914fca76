/*
 * A read-only grid of TableColumnInfoTemplate rows, with sorting and checkboxes turned off in the
 * designer. On Load it binds Columnlist, puts HeaderList's captions on columns by position and
 * sets sizing for the first six columns. Ctrl+A passes true to the grid's CheckUncheckbox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarbeRa.Services.Models.API;
using System.Windows.Forms;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;
using GarbeRa.Services.Models;

namespace GarbeRa.UI.TalraRen
{
    public partial class MIVENORTableTemplateImport : UserControl
    {
        public Action<bool> _updateControlAction;
        public string TableName { get; set; }

        public string LabelName { get; set; }

        public List<TableColumnInfoTemplate> Columnlist = new List<TableColumnInfoTemplate>();
        public List<string> HeaderList = new List<string>();
        public List<TableColumnInfoTemplate> SelectColumns = new List<TableColumnInfoTemplate>();
        public CommandOptionsCompileModel CommandOptions;

        public MIVENORTableTemplateImport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Indexes columns 0 to 5 and one column per header, so the bound type must produce at
        /// least six columns and at least as many as HeaderList holds.
        /// </summary>
        private void MIVENORTableJoin_Load(object sender, EventArgs e)
        {
            mivenorReloadColumnList();
            for (int i = 0; i < HeaderList.Count(); i++)
            {
                mivenorTableTemplateImportInfo.Columns[i].HeaderText = HeaderList[i];
            }

            mivenorTableTemplateImportInfo.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            mivenorTableTemplateImportInfo.Columns[1].FillWeight = (float)(50f);
            mivenorTableTemplateImportInfo.Columns[2].FillWeight = (float)(70f);
            mivenorTableTemplateImportInfo.Columns[3].FillWeight = (float)(50f);
            mivenorTableTemplateImportInfo.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            mivenorTableTemplateImportInfo.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        /// <summary>
        /// Copies the list into a new instance before binding, so the grid gets a different
        /// reference and rebinds. Callers edit Columnlist, then call this to show the change.
        /// </summary>
        public void mivenorReloadColumnList()
        {
            Columnlist = Columnlist.ToList();
            mivenorTableTemplateImportInfo.DataSource = Columnlist;
        }

        /// <summary>
        /// Ctrl+A acts on the grid's checkboxes instead of only selecting rows.
        /// </summary>
        private void mivenorTableTemplateImportInfo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                mivenorTableTemplateImportInfo.CheckUncheckbox(true);
            }
        }

        private void mivenorTableTemplateImportInfo_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }
    }
}
