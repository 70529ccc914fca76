using GarbeRa.Services.Models;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    /// <summary>
    /// Picks fields (or, with IsSelectTable, tables) and their order: the available entries on the
    /// left, the chosen ones on the right. Confirm hands the chosen list, in order, to
    /// SelectFieldEvent.
    /// </summary>
    public partial class FieldSelectForm : Form
    {
        public string TableName { get; set; }
        public List<TableColumnInfo> Fields { get; set; } = new List<TableColumnInfo>();
        public List<TableColumnInfo> SelectedFields { get; set; } = new List<TableColumnInfo>();
        public string FeatureForm { get; set; }
        public string JoinTableType { get; set; }
        public bool IsSelectTable { get; set; }
        public selectField SelectFieldEvent { get; set; }
        public delegate void selectField(List<TableColumnInfo> selectedFields);

        private bool _isCloseByUser = true;

        public FieldSelectForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        private void FieldSelectForm_Load(object sender, EventArgs e)
        {
            this.Text = string.IsNullOrEmpty(FeatureForm) ? Languages.Common_FieldSelect : FeatureForm;
            lblTableName.Text = string.IsNullOrEmpty(JoinTableType) ? TableName : JoinTableType + " : " + TableName;
            lstFields.DisplayMember = nameof(TableColumnInfo.FieldName);
            lstSelectedFields.DisplayMember = nameof(TableColumnInfo.FieldName);
            // A null Fields or SelectedFields list shows an empty box instead of throwing.
            foreach (var field in Fields ?? new List<TableColumnInfo>())
            {
                lstFields.Items.Add(field);
            }
            foreach (var field in SelectedFields ?? new List<TableColumnInfo>())
            {
                lstSelectedFields.Items.Add(field);
            }
        }

        private static void MoveItems(ListBox from, ListBox to)
        {
            // The selection is copied to a list first because removing items from the box changes
            // SelectedItems while the loop runs. The moved items are appended to the end of the
            // target list.
            var items = from.SelectedItems.Cast<object>().ToList();
            foreach (var item in items)
            {
                from.Items.Remove(item);
                to.Items.Add(item);
            }
        }

        private void BtnAdd_Click(object sender, EventArgs e) => MoveItems(lstFields, lstSelectedFields);

        private void BtnRemove_Click(object sender, EventArgs e) => MoveItems(lstSelectedFields, lstFields);

        private void BtnAddAll_Click(object sender, EventArgs e)
        {
            lstFields.SelectedItems.Clear();
            // Every entry is selected so that MoveItems moves all of them, in list order, after
            // any entries already chosen.
            for (int i = 0; i < lstFields.Items.Count; i++) lstFields.SetSelected(i, true);
            MoveItems(lstFields, lstSelectedFields);
        }

        private void BtnRemoveAll_Click(object sender, EventArgs e)
        {
            lstSelectedFields.SelectedItems.Clear();
            for (int i = 0; i < lstSelectedFields.Items.Count; i++) lstSelectedFields.SetSelected(i, true);
            MoveItems(lstSelectedFields, lstFields);
        }

        /// <summary>
        /// Moves the selected chosen entry one place up (-1) or down (+1).
        /// </summary>
        private void MoveSelected(int step)
        {
            int index = lstSelectedFields.SelectedIndex;
            // Nothing happens when no entry is selected, or when the entry is already at the top
            // (step -1) or at the bottom (step +1).
            if (index < 0 || index + step < 0 || index + step >= lstSelectedFields.Items.Count) return;
            var item = lstSelectedFields.Items[index];
            lstSelectedFields.Items.RemoveAt(index);
            lstSelectedFields.Items.Insert(index + step, item);
            // The selection is cleared so that only the moved entry stays selected, and the next
            // Up or Down press moves it again.
            lstSelectedFields.ClearSelected();
            lstSelectedFields.SelectedIndex = index + step;
        }

        private void BtnUp_Click(object sender, EventArgs e) => MoveSelected(-1);

        private void BtnDown_Click(object sender, EventArgs e) => MoveSelected(1);

        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            // The list is read from the right-hand box, so it keeps the order set with Up and
            // Down. The handler runs before the form closes, and it is skipped when none is set.
            SelectFieldEvent?.Invoke(lstSelectedFields.Items.Cast<TableColumnInfo>().ToList());
            // The flag first: under Mono setting DialogResult raises FormClosing at once.
            _isCloseByUser = false;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FieldSelectForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close with the flag still set asks for confirmation. Answering No keeps
            // the form open. Confirm clears the flag, so it closes without asking.
            if (e.CloseReason == CloseReason.UserClosing && _isCloseByUser)
            {
                e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
            }
        }
    }
}
