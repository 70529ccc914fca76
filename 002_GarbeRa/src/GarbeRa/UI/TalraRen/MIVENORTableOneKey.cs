/*
 * A header with a label, plus an optional search box and data-type filter, sits above a read-only
 * grid of TableColumnInfo rows. Load snapshots the caller's Columnlist as the unfiltered source.
 * Typing in the search box, or confirming the filter dialog, rebuilds the shown list from that
 * snapshot through ApplySearchFilter, which keeps the selected row when it survives. Mouse-downs
 * on grid cells are re-raised as CellMouseDownEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.UI.Forms.MIVENORImportForm;
using GarbeRa.UI.Utils;
using GarbeRa.Services.Models;

namespace GarbeRa.UI.TalraRen
{
    public partial class MIVENORTableOneKey : UserControl
    {
        /// <summary>
        /// Setting either value also shows the outer strip, which the designer hides. The getter
        /// reads the box's effective visibility, which WinForms reports as false while any parent
        /// is hidden.
        /// </summary>
        public bool UseSearch
        {
            get => pnlSearchBox.Visible;
            set
            {
                pnlSearchFilter.Show();
                pnlSearchBox.Visible = value;
                pBSearch.Visible = value;
            }
        }

        /// <summary>
        /// The getter reads the button rather than the box the setter changes, so it returns true
        /// only while the button, its box and the outer strip are all shown.
        /// </summary>
        public bool UseFilter
        {
            get => btnFilterType.Visible;
            set
            {
                pnlSearchFilter.Show();
                pnlFilterBox.Visible = value;
            }
        }
        public string TableName { get; set; }

        public string LabelName { get; set; }

        public event DataGridViewCellMouseEventHandler CellMouseDownEvent;

        private List<string> _lastChosenFilter { get; set; }

        /// <summary>
        /// This is the grid's DataSource cast back to a list. After filtering it holds the filtered
        /// list, not the full one.
        /// </summary>
        public List<TableColumnInfo> Columnlist
        {
            get => (List<TableColumnInfo>)mivenorTableInfo.DataSource;
            set => mivenorTableInfo.DataSource = value;
        }

        public int IndexSelected { get; set; } = -1;

        private List<TableColumnInfo> _originalColumnList { get; set; } = new List<TableColumnInfo>();
        public List<TableColumnInfo> SelectColumns = new List<TableColumnInfo>();
        /// <summary>
        /// Row and header heights start from the designer's 25 and are recomputed through
        /// FunctionUtils.GetPixel.
        /// </summary>
        public MIVENORTableOneKey()
        {
            InitializeComponent();
            this.mivenorTableInfo.RowTemplate.Height = FunctionUtils.GetPixel(25, mivenorTableInfo, true,null, true);
            this.mivenorTableInfo.ColumnHeadersHeight = FunctionUtils.GetPixel(25, mivenorTableInfo, true, null, true);
            mivenorTableInfo.CellMouseDownEvent += TableOneKey_CellMouseDownEvent;

        }

        /// <summary>
        /// Returns null instead of throwing when SelectedIndex is -1 or past the end.
        /// </summary>
        public TableColumnInfo GetSelectedItem()
        {
            return Columnlist.ElementAtOrDefault(mivenorTableInfo.SelectedIndex);
        }

        public void TableOneKey_CellMouseDownEvent(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (sender == null || e == null)
            {
                return;
            }
            
            CellMouseDownEvent?.Invoke(sender, e);
        }

        private void MIVENORTableOneKey_Load(object sender, EventArgs e)
        {
            // This list becomes the fixed base for every later search and filter, so Columnlist
            // must be set before Load.
            _originalColumnList = Columnlist;
            this.mivenorTableInfo.DataSource = Columnlist;
            this.txtTableName.Text = this.LabelName;
            var pSize = System.Windows.Forms.TextRenderer.MeasureText(txtTableName.Text, txtTableName.Font);
            txtTableName.Width += FunctionUtils.GetPixel(pSize.Width, mivenorTableInfo, true, null, true);

            if (IndexSelected >= 0)
            {
                mivenorTableInfo.SelectedIndex = IndexSelected;
                mivenorTableInfo.setBackColorTableInfo();
            }
        }

        /// <summary>
        /// Starts from the Load snapshot, so search and type filter combine instead of narrowing
        /// what is shown. Empty search text keeps every row with a non-null FieldName, and an empty
        /// type choice leaves no rows. A null or empty snapshot does nothing.
        /// </summary>
        private void ApplySearchFilter()
        {
            if (_originalColumnList != null && _originalColumnList.Count > 0)
            {
                var filteredData = _originalColumnList;
                if (UseSearch)
                {
                    filteredData = filteredData.Where(m => m.FieldName?.Contains(inputSearchField.Text, StringComparison.OrdinalIgnoreCase) == true).ToList();
                }
                if (_lastChosenFilter != null && UseFilter)
                {
                    filteredData = filteredData.Where(file => _lastChosenFilter.Contains(file.DataType, StringComparer.OrdinalIgnoreCase)).ToList();
                }

                // The selection is read from the list still bound, before it is replaced. For
                // example, C at index 2 of [A, B, C] becomes index 1 when the search leaves [A,
                // C].
                var selected = Columnlist.ElementAtOrDefault(mivenorTableInfo.SelectedIndex);
                if (selected != null)
                {
                    int oldIndex = filteredData.IndexOf(selected);
                    if (filteredData.IndexOf(selected) >= 0)
                    {
                        Columnlist = filteredData;

                        mivenorTableInfo.SelectedIndex = oldIndex;
                    }
                    else
                    {
                        Columnlist = filteredData;
                    }
                }
                else {
                    Columnlist = filteredData;
                }
            }
        }

        private void BtnFilterType_Click(object sender, EventArgs e)
        {
            // Offers the data types of all rows kept at load, so types excluded by an earlier filter
            // can be chosen again.
            using (var filterForm = new MIVENORFilterForm(_originalColumnList.Select(m => m.DataType).ToList(), _lastChosenFilter))
            {
                if (filterForm.ShowDialog(this) == DialogResult.OK)
                {
                    // Kept so the next dialog opens with this choice and later searches still
                    // apply it.
                    _lastChosenFilter = filterForm.ChosenFilter;

                    ApplySearchFilter();
                }
            }
        }

        private void InputSearchField_TextChanged(object sender, EventArgs e)
        {
            ApplySearchFilter();
        }
    }
}
