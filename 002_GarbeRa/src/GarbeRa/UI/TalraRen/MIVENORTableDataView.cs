/*
 * Hosts a MIVENORTableView under a filter combo box and passes the combo's text to the table
 * view's DoFilter. The filter history for the current table path comes from ITableService and
 * becomes the combo's DataSource. Before it changes the combo's text or data source in code, the
 * control detaches TxtFilter_SelectedIndexChanged, so that change does not start a second filter.
 * The table view can push a condition back through its SetCondition event, which writes the text
 * into the combo and runs BtnSearch_Click. The parameterless constructor creates no table view, so
 * the path constructor or ReloadTableDataView must run before any member that uses _tableView.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.TalraRen.Treeview;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen
{
    public partial class MIVENORTableDataView : UserControl
    {
        /// <summary>
        /// Stays -1 until a path is supplied; it is recomputed with MIVENOREncryption.GetHashCode
        /// whenever the path changes.
        /// </summary>
        private int _id = -1;
        private string _tablePath;
        public int Id => _id;
        public string Filter
        {
            get => txtFilter.Text;
            set => txtFilter.Text = value;
        }

        /// <summary>
        /// Condition the view opened with; on Load it is put at the front of the history list and
        /// shown as the combo's text.
        /// </summary>
        private string _condition;
        readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        public MIVENORTableView _tableView;

        // ツールチップコンポネント
        private ToolTip _helperToolTip = new ToolTip();

        /// <summary>
        /// While true, TxtFilter_SelectedIndexChanged returns without filtering; it is set only
        /// during the OK branch of BtnCal_Click.
        /// </summary>
        private bool _isFilterFromCalForm = false;
        /// <summary>
        /// Set only by ClearFilterUI; once true, BtnSearch_Click returns right after DoFilter and
        /// skips reloading the history list.
        /// </summary>
        private bool _isCancelClick = false;

        public MIVENORTableDataView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent must run before the table view is added. BringToFront moves the view
        /// to the front of the z-order, so its Fill docking is laid out last and takes only the
        /// space left below the top-docked filter panel.
        /// </summary>
        public MIVENORTableDataView(string path, List<int> columnsHidden, TableSourceInfo tableSourceInfo, string condition = null)
        {
            _tablePath = path;
            _id = MIVENOREncryption.GetHashCode(path);
            if (condition != null)
            {
                _condition = condition;
            }
            InitializeComponent();
            _tableView = new MIVENORTableView(path, columnsHidden, tableSourceInfo, condition, needSaveLog: true) { Dock = DockStyle.Fill };
            Controls.Add(_tableView);
            _tableView.BringToFront();
            _tableView.SetDoubleBuffer(true);
        }

        /// <summary>
        /// Replaces the hosted table view with a new one for another path. An empty path leaves
        /// everything unchanged. The path goes through Path.GetFullPath before hashing, so relative
        /// and absolute forms of one file give the same Id.
        /// </summary>
        public async Task ReloadTableDataView(string path, MIVENORTreeNode node, bool needSaveLog, string condition = "")
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            path = Path.GetFullPath(path);
            _tablePath = path;
            _id = MIVENOREncryption.GetHashCode(path);
            // A null condition becomes empty, so the IsNullOrEmpty checks below and the new view
            // both get a non-null value.
            _condition = condition ?? string.Empty;

            // Remove _tableView from this control.
            Controls.Remove(_tableView);
            _tableView?.Dispose();
            // Detached so that clearing or setting the text below cannot start a filter through a
            // selection change; it is re-attached at the end of the method.
            txtFilter.SelectedIndexChanged -= TxtFilter_SelectedIndexChanged;
            if (string.IsNullOrEmpty(condition))
            {
                txtFilter.Text = string.Empty;
            }
            // The new view's source information comes from the tree node, while hidden columns
            // always start as an empty list.
            TableSourceInfo tableSourceInfo = new TableSourceInfo()
            {
                IsReferenceTable = node.NodeType.IsReference,
                ProjectName = node.NodeType.ProjectName,
                TablePath = node.NodeType.Url
            };
            _tableView = new MIVENORTableView(path, new List<int>(), tableSourceInfo, _condition, needSaveLog: needSaveLog) { Dock = DockStyle.Fill };
            Controls.Add(_tableView);
            _tableView.BringToFront();
            _tableView.SetDoubleBuffer(true);
            if (!string.IsNullOrEmpty(_condition))
            {
                txtFilter.SelectedIndexChanged -= TxtFilter_SelectedIndexChanged;
                txtFilter.Text = _condition;
            }
            // Subscribed on the new view because the old one was disposed. Invoke runs the
            // callback on the UI thread. The handler is detached first so that only
            // BtnSearch_Click filters, and BtnSearch_Click re-attaches it once it has reloaded the
            // history.
            _tableView.SetCondition += (value) =>
            {
                txtFilter.Invoke(new Action(() =>
                {
                    txtFilter.SelectedIndexChanged -= TxtFilter_SelectedIndexChanged;
                    txtFilter.Text = value;
                    BtnSearch_Click(new object(), EventArgs.Empty);
                }));
            };
            txtFilter.SelectedIndexChanged += TxtFilter_SelectedIndexChanged;
            Invalidate();
        }
        /// <summary>
        /// Get Selected columns.
        /// </summary>
        /// <returns>Selected columns</returns>
        public List<int> GetSelectedColumns()
        {
            return _tableView.GetSelectedColumns();
        }

        /// <summary>
        /// Get Count columns.
        /// </summary>
        /// <returns>Count columns</returns>
        public int GetCountColumn()
        {
            return _tableView.GetCountColumn();
        }

        /// <summary>
        /// Set PathTableDataView
        /// </summary>
        /// <param name="path"></param>
        public void SetPathTableDataView(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            _tablePath = path;
            _id = MIVENOREncryption.GetHashCode(path);
            // Unlike ReloadTableDataView, this updates the path and Id without normalizing the
            // path or rebuilding the view; the existing view is only told the new path.
            _tableView.SetPathTable(path);
        }

        /// <summary>
        /// MIVENORTableDataView_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void MIVENORTableDataView_Load(object sender, EventArgs e)
        {
            // Loads the history for this table. If a non-empty condition is missing from it, any
            // entry equal to its trimmed form is removed and the raw condition is inserted first.
            // For example, condition "A = 1 " with history ["A = 1", "B"] becomes ["A = 1 ", "B"].
            var filterHistoryList = await _tableService.GetFilterHistories(_tablePath);
            if (!string.IsNullOrEmpty(_condition) && !filterHistoryList.Contains(_condition))
            {
                var index = filterHistoryList.IndexOf(_condition.Trim());
                if (index != -1)
                {
                    filterHistoryList.RemoveAt(index);
                }
                filterHistoryList.Insert(0, _condition);
            }
            txtFilter.DataSource = filterHistoryList;
            // Binding a DataSource can select its first item, so the index is reset and no history
            // entry appears selected.
            txtFilter.SelectedIndex = -1;
            if (!string.IsNullOrEmpty(_condition))
            {
                txtFilter.SelectedIndexChanged -= TxtFilter_SelectedIndexChanged;
                txtFilter.Text = _condition;
            }
            // Lets the table view hand a condition back; it is applied on the UI thread as a
            // search, with the selection handler detached while the text is written.
            _tableView.SetCondition += (value) =>
            {
                txtFilter.Invoke(new Action(() =>
                {
                    txtFilter.SelectedIndexChanged -= TxtFilter_SelectedIndexChanged;
                    txtFilter.Text = value;
                    BtnSearch_Click(new object(), EventArgs.Empty);
                }));
            };
            txtFilter.SelectedIndexChanged += TxtFilter_SelectedIndexChanged;

            // ツールチップのヘルプ
            _helperToolTip.SetToolTip(btnSearch, Languages.ToolTip_Apply);
            _helperToolTip.SetToolTip(btnClear, Languages.ToolTip_Clear);
            _helperToolTip.SetToolTip(btnCal, Languages.ToolTip_CalculatorBuilder);
        }

        /// <summary>
        /// KeyDown event by txtFilter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                txtFilter.SelectedIndexChanged -= TxtFilter_SelectedIndexChanged;
                BtnSearch_Click(new object(), EventArgs.Empty);
                txtFilter.SelectedIndexChanged += TxtFilter_SelectedIndexChanged;
            }
            // F2 opens the field picker for the available table tab pages; if there are none,
            // nothing happens.
            if (e.KeyCode == Keys.F2)
            {
                var tabItems = FieldSelectFilterForm.GetTableTabPages();
                if (tabItems.Count == 0)
                {
                    return;
                }
                var fieldSelectFilterForm = new FieldSelectFilterForm(tabItems);
                // Caret and selection are read before the modal dialog opens, so the inserted
                // field names replace what was selected when F2 was pressed.
                var selectionLength = this.txtFilter.SelectionLength;
                var selectionStart = this.txtFilter.SelectionStart;
                if (fieldSelectFilterForm.ShowDialog(this) == DialogResult.OK)
                {
                    // The selected field names are joined with spaces. The returned Text replaces
                    // the filter, and the caret moves to the returned IndexColumn with nothing
                    // selected.
                    var replaceTextModel = FunctionUtils.ReplaceTextInFilter(
                                                                        string.Join(" ", fieldSelectFilterForm.SelectedFieldName),
                                                                        txtFilter.Text,
                                                                        selectionLength,
                                                                        selectionStart);

                    txtFilter.Text = replaceTextModel.Text;
                    txtFilter.Select();
                    txtFilter.SelectionStart = replaceTextModel.IndexColumn;
                    txtFilter.SelectionLength = 0;
                }
            }
        }

        /// <summary>
        /// Btn Calculate click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BtnCal_Click(object sender, EventArgs e)
        {
            // TAB選択イベントチェック
            FunctionUtils.CheckEventClickControlInTabPage((Panel)Parent);
            ITableService tableService = ServiceProvider.GetService<ITableService>();
            // Turns the absolute table path into one relative to the project's 04_table folder.
            // For example, project "C:\p\a.proj" and table "C:\p\04_table\t1.csv" give "t1.csv".
            var projectWorkingFolder = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            var tableInfo = await tableService.GetTableInfoByPath(_tablePath.Replace(projectWorkingFolder + "\\", ""), true, true);
            // A table that cannot be resolved ends the handler with an exception before the
            // calculator opens.
            if (tableInfo == null)
            {
                throw new Exception();
            }
            var calculateForm = new CalculateForm
            {
                Formula = txtFilter.Text,
                TableParam = tableInfo,
                IsConditionalExpresstion = true,
                ValidateForFilter = true
            };
            // On OK, the formula becomes the filter text and is applied through SetCondition. The
            // flag keeps the selection handler from filtering a second time while this happens.
            if (calculateForm.ShowDialog(this) == DialogResult.OK)
            {
                _isFilterFromCalForm = true;
                txtFilter.SelectedIndexChanged -= TxtFilter_SelectedIndexChanged;
                txtFilter.Text = calculateForm.Formula;
                await SetCondition(txtFilter.Text);
                txtFilter.SelectedIndexChanged -= TxtFilter_SelectedIndexChanged;
                txtFilter.SelectedIndexChanged += TxtFilter_SelectedIndexChanged;
            }
            // Reset whatever the dialog returned, so later selection changes filter as normal.
            _isFilterFromCalForm = false;
        }

        /// <summary>
        /// Set condition
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        private async Task SetCondition(string condition)
        {
            // An empty condition does nothing. Otherwise the table is filtered, the history is
            // reloaded (it may now hold the condition), and the first entry is selected while the
            // handler is detached.
            if (!string.IsNullOrEmpty(condition))
            {
                txtFilter.SelectedIndexChanged -= TxtFilter_SelectedIndexChanged;
                await _tableView.DoFilter(condition, true);
                var filterHistoryList = await _tableService.GetFilterHistories(_tablePath);
                txtFilter.DataSource = filterHistoryList;
                if (filterHistoryList != null && filterHistoryList.Any())
                {
                    txtFilter.SelectedIndex = 0;
                }
                txtFilter.SelectedIndexChanged += TxtFilter_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// Btn Clear click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BtnClear_Click(object sender, EventArgs e)
        {
            // TAB選択イベントチェック
            FunctionUtils.CheckEventClickControlInTabPage((Panel)Parent);
            // Filtering with an empty string drops any active filter; the selection is cleared
            // first.
            txtFilter.Text = string.Empty;
            _tableView.ClearSelection();
            await _tableView.DoFilter(txtFilter.Text.Trim(), true);
        }

        /// <summary>
        /// Btn Search click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BtnSearch_Click(object sender, EventArgs e)
        {
            // Parent must be a Panel because of the cast in the tab check. Blank text or an empty
            // table only calls SetFirstLoad and does not filter.
            _tableView.ClearSelection();
            // TAB選択イベントチェック
            FunctionUtils.CheckEventClickControlInTabPage((Panel)Parent);
            if (string.IsNullOrWhiteSpace(txtFilter.Text) || _tableView.IsEmptyTable)
            {
                _tableView.SetFirstLoad();
                return;
            }
            // Text longer than 1052 characters, for example 1053, is cleared and an error message
            // is shown instead of filtering.
            if (txtFilter.Text.Length > 1052)
            {
                txtFilter.Text = string.Empty;
                MessageUtil.ShowErrorMessage(Languages._020020_119);
            }
            else
            {
                var filterCondition = txtFilter.Text.Trim();
                // The trimmed condition is checked against the table first; an invalid condition
                // resets the view with SetFirstLoad.
                var isValid = await _tableView.ValidateFilterCondition(_tablePath, filterCondition);
                if (!isValid)
                {
                    _tableView.SetFirstLoad();
                    return;
                }
                await _tableView.DoFilter(filterCondition, false);

                if (_isCancelClick)
                {
                    return;
                }

                var _ = ServiceProvider.GetService<IHardwareService>();
                // After a successful filter the history is rebound, and its first entry is
                // selected while the handler is detached, so the rebind does not filter again.
                var historyFilter = await _tableService.GetFilterHistories(_tablePath);
                txtFilter.SelectedIndexChanged -= TxtFilter_SelectedIndexChanged;
                txtFilter.DataSource = historyFilter;
                if (historyFilter?.Count > 0)
                {
                    txtFilter.SelectedIndex = 0;
                }
                txtFilter.SelectedIndexChanged += TxtFilter_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// TextFilter SelectedIndex Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void TxtFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a history entry filters right away with its trimmed text and applies the
            // same 1052-character limit as BtnSearch_Click; empty text is ignored.
            if (_isFilterFromCalForm)
            {
                return;
            }
            if (!string.IsNullOrEmpty(txtFilter.Text))
            {
                if (txtFilter.Text.Length > 1052)
                {
                    txtFilter.Text = string.Empty;
                    MessageUtil.ShowErrorMessage(Languages._020020_119);
                }
                else
                {
                    await _tableView.DoFilter(txtFilter.Text.Trim(), true);
                }
            }
        }

        /// <summary>
        /// txtFilter_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtFilter_Click(object sender, EventArgs e)
        {
            // TAB選択イベントチェック
            FunctionUtils.CheckEventClickControlInTabPage((Panel)Parent);
        }

        /// <summary>
        /// Clear filter UI
        /// </summary>
        public void ClearFilterUI()
        {
            // TAB選択イベントチェック
            FunctionUtils.CheckEventClickControlInTabPage((Panel)Parent);
            // Clears the text and selection without calling DoFilter, unlike BtnClear_Click. The
            // flag it sets makes later searches skip the history reload.
            this._isCancelClick = true;
            txtFilter.Text = string.Empty;
            _tableView.ClearSelection();
        }
    }
}
