using GarbeRa.Services.Models.API;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    /// <summary>
    /// Search box of the command log. Each search hands the text and options to LogSearchEvent;
    /// the log view runs the search and reports the position of the match through
    /// SearchOrderResult and SearchTotalResult, and shows or hides the three result labels
    /// (lblSearchOrderResult, lblOf, lblSearchTotalResult) itself.
    /// </summary>
    public partial class LogSearchForm : Form
    {
        public string LogPath { get; set; }

        public delegate void logSearch(SearchLogModel model);
        public logSearch LogSearchEvent { get; set; }

        private int _searchTotalResult;
        public int SearchTotalResult
        {
            get => _searchTotalResult;
            set
            {
                _searchTotalResult = value;
                lblSearchTotalResult.Text = value.ToString();
            }
        }

        private int _searchOrderResult;
        public int SearchOrderResult
        {
            get => _searchOrderResult;
            set
            {
                _searchOrderResult = value;
                lblSearchOrderResult.Text = value.ToString();
            }
        }

        public LogSearchForm()
        {
            InitializeComponent();
            this.Text = Languages.ContextMenuSearchLog;
            this.AddCloseWhenPressESC();
        }

        /// <summary>
        /// Puts the previous search text back into the box.
        /// </summary>
        public void SetValue(string searchText)
        {
            txtSearch.Text = searchText;
            txtSearch.SelectAll();
        }

        private void BtnSearch_Click(object sender, EventArgs e)
        {
            LogSearchEvent?.Invoke(new SearchLogModel
            {
                LogPath = LogPath,
                SearchText = txtSearch.Text,
                CaseSensitive = cbCaseSensitive.Checked,
                CheckHalfwidth = cbHalfwidth.Checked,
                SearchUpMethod = rdUp.Checked
            });
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
