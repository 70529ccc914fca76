/*
 * Lets the user pick one of the open table tabs, view its columns filtered by data type, and
 * confirm a set of field names. The caller passes in the tab pages, usually from GetTableTabPages.
 * Load fills the combo box with the tab titles, and a table change loads that table's schema
 * through GetDataTable into the filter control. Picking an entry in the type list reloads the
 * table and switches the control's type filter. Confirm copies the chosen columns' names into
 * SelectedFieldName, and _isCloseByUser decides whether a close first asks the user to confirm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models;
using GarbeRa.Services.Utils;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.TalraRen.Treeview;
using GarbeRa.UI.Utils;
using Properties = GarbeRa.UI.Properties;

namespace GarbeRa.UI.Forms
{
    public partial class FieldSelectFilterForm : Form
    {
        /// <summary>
        /// True means a close still needs the user to confirm it; it is cleared before each close
        /// the code makes itself (no tabs, or Confirm).
        /// </summary>
        private bool _isCloseByUser = true;
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        /// <summary>
        /// Columns of the loaded table in schema Index order, rebuilt on every load.
        /// </summary>
        private List<TableColumnInfo> _columnList = new List<TableColumnInfo>();
        private Table _tableData;
        private readonly List<TabItem> _tabPages;
        /// <summary>
        /// Filled only when Confirm finds at least one selected column.
        /// </summary>
        public List<string> SelectedFieldName { get; set; }
        public List<TableColumnInfo> SelectedFields { get; set; }
        public selectField SelectFieldEvent { get; set; }
        public delegate void selectField(List<TableColumnInfo> selectedFields);

        public FieldSelectFilterForm(List<TabItem> tableTabPages)
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
            this._tabPages = tableTabPages;
        }

        /// <summary>
        /// The event bus must return a (tab list, active tab) tuple; any other result gives an
        /// empty list. Only tabs whose tree node is a TABLE are kept, and the active tab moves to
        /// the front so it becomes the default choice. Example: tabs [A table, B view, C table
        /// active] give [C, A].
        /// </summary>
        public static List<TabItem> GetTableTabPages()
        {
            if (EventBusService.Instance.GetEvent("GetInfoTabPages", typeof(MIVENORTabControlV2)) is (List<TabItem> tabPages, TabItem activeTabPage))
            {
                var result = tabPages
                    .Where(tabPage => tabPage.Node is MIVENORTreeNode { NodeType.ObjectType: ObjectType.TABLE })
                    .ToList();
                if (result.Remove(activeTabPage))
                {
                    result.Insert(0, activeTabPage);
                }

                return result;
            }

            return new List<TabItem>();
        }

        private void FieldSelectFilterForm_Load(object sender, EventArgs e)
        {
            // This raises the type-list handler, which returns at once because the combo box has
            // no items yet (SelectedIndex is -1).
            this.lVSelectType.Items[0].Selected = true;
            // With no table tabs the form closes without the confirmation prompt.
            if (this._tabPages.Count == 0)
            {
                this._isCloseByUser = false;
                Close();
                return;
            }

            // Titles are trimmed here and GetDataTable matches the selection with the same trim,
            // so two tabs with equal trimmed titles both resolve to the first one.
            this.cbxTableOpening.DataSource = this._tabPages.Select(tabPage => tabPage.Title.Trim()).ToList();
            this.cbxTableOpening.SelectedIndex = 0;
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // _isCloseByUser is still true, so FormClosing asks for confirmation.
            Close();
        }

        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            // Cleared before DialogResult is set: under Mono that raises FormClosing at once.
            this._isCloseByUser = false;
            // With nothing selected, DialogResult stays unset and the form closes with no prompt.
            var selectedColumns = this.mivenorTableInfoButtonFilter?.SelectedColumns;
            if (selectedColumns != null && selectedColumns.Count > 0)
            {
                var listNames = new List<string>();
                foreach (var selectedColumn in selectedColumns)
                {
                    // Null columns and empty names are skipped, so the list can be shorter than
                    // the selection.
                    if (!string.IsNullOrEmpty(selectedColumn?.FieldName))
                        listNames.Add(selectedColumn.FieldName);
                }
                this.SelectedFieldName = listNames;
                DialogResult = DialogResult.OK;
            }

            Close();
        }

        private void FieldSelectFilterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Close() calls and the title-bar button both report UserClosing, so _isCloseByUser is
            // what tells the paths apart.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (this._isCloseByUser)
                {
                    // Answering No cancels the close and keeps the dialog open.
                    e.Cancel =
                        MessageUtil.ShowConfirmMessage(Properties.Languages._999_999_999, "GARBERA") ==
                        DialogResult.No;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        private void FieldSelectFilterForm_SizeChanged(object sender, EventArgs e)
        {
            // Keeps this window's state in step with its owner's after a resize.
            if (this.Owner != null)
                this.SetWindowState(this.Owner);
        }

        /// <summary>
        /// Each type change fetches the table from the service again before setting the filter
        /// mode. Item positions map to modes: 0 means all types, and 1 to 4 mean string, int, float
        /// and datetime. MultiSelect is off, so the loop acts on one item at most.
        /// </summary>
        private async void LsVSelectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ListView raises this event on deselection as well, with nothing selected; those
            // calls end here.
            if
            (
                this.cbxTableOpening.SelectedIndex == -1 || this.lVSelectType.SelectedIndices.Count == 0
            )
            {
                return;
            }

            this._tableData = await GetDataTable();
            if (this._tableData == null)
            {
                return;
            }

            // Display names become FieldName, and types go through ConvertDataType(false), ordered
            // by schema Index.
            this._columnList = this._tableData.Schemas
                .OrderBy(key => key.Index)
                .Select(s => new TableColumnInfo
                {
                    FieldName = s.DisplayName,
                    DataType = s.Type.ConvertDataType(false),
                    Index = s.Index
                }).ToList();

            foreach (ListViewItem item in lVSelectType.Items)
            {
                if (!item.Selected) continue;
                switch (lVSelectType.Items.IndexOf(item))
                {
                    case 0:
                        this.mivenorTableInfoButtonFilter.IsFilterAllType = true;
                        break;
                    case 1:
                        this.mivenorTableInfoButtonFilter.TypeCL = AppConstant.TypeColumn.String;
                        this.mivenorTableInfoButtonFilter.IsFilterAllType = false;
                        break;
                    case 2:
                        this.mivenorTableInfoButtonFilter.TypeCL = AppConstant.TypeColumn.Int;
                        this.mivenorTableInfoButtonFilter.IsFilterAllType = false;
                        break;
                    case 3:
                        this.mivenorTableInfoButtonFilter.TypeCL = AppConstant.TypeColumn.Float;
                        this.mivenorTableInfoButtonFilter.IsFilterAllType = false;
                        break;
                    case 4:
                        this.mivenorTableInfoButtonFilter.TypeCL = AppConstant.TypeColumn.Datetime;
                        this.mivenorTableInfoButtonFilter.IsFilterAllType = false;
                        break;
                }
            }
        }

        private async void CbxTableOpening_SelectedIndexChanged(object sender, EventArgs e)
        {
            this._tableData = await GetDataTable();
            if (this._tableData == null)
            {
                // An empty list clears the previous table's columns from the control.
                this.mivenorTableInfoButtonFilter.DataSource = new List<TableColumnInfo>();
                return;
            }

            this._columnList = this._tableData.Schemas
                .OrderBy(key => key.Index)
                .Select(s => new TableColumnInfo
                {
                    FieldName = s.DisplayName,
                    DataType = s.Type.ConvertDataType(false),
                    Index = s.Index
                }).ToList();
            this.mivenorTableInfoButtonFilter.DataSource = this._columnList;
        }

        /// <summary>
        /// Maps the combo selection back to its tab, then asks the table service for that table's
        /// info.
        /// </summary>
        private async Task<Table> GetDataTable()
        {
            if (this.cbxTableOpening.SelectedIndex < 0)
            {
                return null;
            }

            var selectedIdx =
                this._tabPages.FindIndex(t => t.Title.Trim() == this.cbxTableOpening.SelectedItem.ToString());

            var selectedTabPage = this._tabPages[selectedIdx];
            var tableName = selectedTabPage.Title.Trim();

            // For tree-node tabs the node's name replaces the title, and its reference flag and
            // project name are written to the shared AppSettingUtils before the lookup, replacing
            // values from any earlier selection.
            if (selectedTabPage.Node is MIVENORTreeNode mivenorTreeNode)
            {
                tableName = mivenorTreeNode.NodeType.Name;
                AppSettingUtils.IsReferencePrimaryTable = mivenorTreeNode.NodeType.IsReference;
                AppSettingUtils.ReferenceProjectNamePrimaryTable = mivenorTreeNode.NodeType.ProjectName;
            }
            var tableData = await this._tableService.GetTableInfoByPath(tableName, true, true);
            // A missing table shows error 020020-024 with the table name, and null is still
            // returned so both handlers stop.
            if (tableData == null)
            {
                var exResult = new ServiceException(new MIVENORResError { Detail = "020020-024"
                    , ErrorParam = new List<string>{ tableName } });
                MessageUtil.ShowErrorMessage(exResult.GetMessage());
            }
            return tableData;
        }
    }
}
