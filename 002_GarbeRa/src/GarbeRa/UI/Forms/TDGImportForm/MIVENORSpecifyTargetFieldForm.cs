using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms.TDGImportForm
{
    /// <summary>
    /// Lets the user tick the columns of an import preview to take in. The caller passes the
    /// visibility of every grid column (RowVisiable, index 0 being the label column) and the
    /// property rows whose cells name each column (Rows). On OK, ColumnIndexList holds the grid
    /// indexes left unticked, empty when every column is ticked.
    /// </summary>
    public partial class MIVENORSpecifyTargetFieldForm : Form
    {
        public List<bool> RowVisiable { get; set; } = new List<bool>();
        public DataGridViewRow[] Rows { get; set; } = new DataGridViewRow[0];
        public List<int> ColumnIndexList { get; set; } = new List<int>();

        public MIVENORSpecifyTargetFieldForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        private void MIVENORSpecifyTargetFieldForm_Load(object sender, EventArgs e)
        {
            this.Text = Languages.Common_FieldSelect;
            // Grid column 0 holds the row labels, so the list starts at grid column 1.
            for (int i = 1; i < RowVisiable.Count; i++)
            {
                var parts = Rows.Where(row => row != null && i < row.Cells.Count)
                    .Select(row => row.Cells[i].Value?.ToString())
                    .Where(value => !string.IsNullOrEmpty(value));
                clbFields.Items.Add(new FieldItem(i, string.Join(" : ", parts)), RowVisiable[i]);
            }
        }

        private void CbAll_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < clbFields.Items.Count; i++)
            {
                clbFields.SetItemChecked(i, cbAll.Checked);
            }
        }

        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            ColumnIndexList = new List<int>();
            for (int i = 0; i < clbFields.Items.Count; i++)
            {
                if (!clbFields.GetItemChecked(i))
                {
                    ColumnIndexList.Add(((FieldItem)clbFields.Items[i]).GridIndex);
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private class FieldItem
        {
            public int GridIndex { get; }
            public string Text { get; }

            public FieldItem(int gridIndex, string text)
            {
                GridIndex = gridIndex;
                Text = text;
            }

            public override string ToString() => Text;
        }
    }
}
