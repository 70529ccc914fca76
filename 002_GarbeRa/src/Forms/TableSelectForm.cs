#nullable disable
using GarbeRa.Services.Models;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace Forms
{
    /// <summary>
    /// Picks tables for the batch notification: the available tables on the left, the chosen
    /// ones on the right. Confirm hands the chosen list to SelectTableEvent.
    /// </summary>
    public partial class TableSelectForm : Form
    {
        public List<TableSelectColumnInfo> Tables { get; set; } = new List<TableSelectColumnInfo>();
        public List<TableSelectColumnInfo> SelectedTables { get; set; } = new List<TableSelectColumnInfo>();
        public selectTable SelectTableEvent { get; set; }
        public delegate void selectTable(List<TableSelectColumnInfo> selectedTables);

        public TableSelectForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        private void TableSelectForm_Load(object sender, EventArgs e)
        {
            lstTables.DisplayMember = nameof(TableSelectColumnInfo.TableName);
            lstSelectedTables.DisplayMember = nameof(TableSelectColumnInfo.TableName);
            // A null Tables or SelectedTables loads as an empty list instead of throwing.
            foreach (var table in Tables ?? new List<TableSelectColumnInfo>())
            {
                lstTables.Items.Add(table);
            }
            foreach (var table in SelectedTables ?? new List<TableSelectColumnInfo>())
            {
                lstSelectedTables.Items.Add(table);
            }
        }

        private static void MoveItems(ListBox from, ListBox to)
        {
            // Selected items are copied first, because removing from Items changes SelectedItems
            // while the loop runs.
            var items = from.SelectedItems.Cast<object>().ToList();
            foreach (var item in items)
            {
                from.Items.Remove(item);
                to.Items.Add(item);
            }
        }

        private void BtnAdd_Click(object sender, EventArgs e) => MoveItems(lstTables, lstSelectedTables);

        private void BtnRemove_Click(object sender, EventArgs e) => MoveItems(lstSelectedTables, lstTables);

        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            // The handler gets the right-hand list in its current order, including items preloaded
            // from SelectedTables. With no handler the form still closes with OK.
            SelectTableEvent?.Invoke(lstSelectedTables.Items.Cast<TableSelectColumnInfo>().ToList());
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes without calling SelectTableEvent, so the caller's selection stays
            // unchanged.
            Close();
        }
    }
}
