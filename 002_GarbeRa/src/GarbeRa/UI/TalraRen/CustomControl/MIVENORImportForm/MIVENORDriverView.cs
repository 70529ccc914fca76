/*
 * Shows one folder level of a drive listing in a grid with a checkbox column, and a breadcrumb
 * trail above it for moving between folder levels. Callers assign DriveFiles to fill the grid; on
 * a root load the leading folder item becomes the first breadcrumb. Double-clicking a folder row
 * or clicking an earlier breadcrumb updates the trail and raises an event carrying the chosen
 * item, but the grid itself changes only when DriveFiles is set again. The checked rows are read
 * back through SelectedDriveFiles, which maps each row to its file by the hidden id column. A
 * header checkbox and the row checkboxes keep each other in step through a shared re-entry flag.
 */
using GarbeRa.Services.Models.API;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.UI.Properties;

namespace GarbeRa.UI.TalraRen.CustomControl.MIVENORImportForm
{
    public partial class MIVENORDriverView : UserControl
    {
        /// <summary>
        /// Both events pass the chosen item to subscribers: the double-click event only for folder
        /// rows, and the breadcrumb event for the clicked ancestor.
        /// </summary>
        public delegate void MIVENORDriveGridViewEventHandle(MIVENORDriveFileInfo file);
        public delegate void TGDdBreadcrumbEventHandle(MIVENORDriveFileInfo file);
        public event MIVENORDriveGridViewEventHandle? OnDoubleClickRow;
        public event TGDdBreadcrumbEventHandle? OnClickBreadcrumb;

        /// <summary>
        /// Holds the items currently shown as rows; SelectedDriveFiles and CellDoubleClick look
        /// rows up here by id.
        /// </summary>
        private List<MIVENORDriveFileInfo> _driveOriginFiles;
        public List<MIVENORDriveFileInfo> DriveFiles
        {
            get => _driveOriginFiles;
            // A null value is ignored, and an empty list clears the grid and the header box but
            // leaves the stored list and the breadcrumb as they were.
            set
            {
                if (value != null)
                {
                    dgvView.Rows.Clear();
                    _headerCheckBox.Checked = false;
                    if (value.Count == 0) return;
                    // An empty breadcrumb marks a root load: if there are at least two items and
                    // the first is a folder, that first item is treated as the root and left out
                    // of the rows. For example, [Root(folder), a.pdf, b] shows rows a.pdf and b,
                    // with "Root" as the breadcrumb.
                    _driveOriginFiles = fpnlBreadcrumb.Controls.Count == 0 && value.Count() > 1 && value[0].IsFolder ? value.Skip(1).ToList() : value;
                    AddRows(_driveOriginFiles!);
                    if(fpnlBreadcrumb.Controls.Count == 0)
                    {
                        // On a root load value[0] is pushed whether or not it was skipped, so a
                        // single-item list shows that item both as a row and as the breadcrumb.
                        _breadcrumbFiles.Add(value[0]);
                        RenderBreadcrumb();
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new list on each read: rows whose checkbox cell is true are matched to stored
        /// items by the id in column 6, and rows with no matching id are dropped.
        /// </summary>
        public List<MIVENORDriveFileInfo> SelectedDriveFiles
        {
            get
            {
                List<MIVENORDriveFileInfo> driveFiles = new List<MIVENORDriveFileInfo>();
                foreach (DataGridViewRow row in dgvView.Rows)
                    if (Convert.ToBoolean(row.Cells[0].Value))
                    {
                        string fileId = row.Cells[6].Value.ToString();
                        var newItem = _driveOriginFiles?.Where(s => s.Id == fileId).FirstOrDefault();

                        if (newItem != null) driveFiles.Add(newItem);
                    }

                return driveFiles;
            }
        }

        private ImageList _iconList;
        /// <summary>
        /// Ordered path from the root to the current folder; the last entry is the folder now
        /// shown.
        /// </summary>
        private List<MIVENORDriveFileInfo> _breadcrumbFiles = new List<MIVENORDriveFileInfo>();

        private CheckBox _headerCheckBox = new CheckBox();
        /// <summary>
        /// Set while one checkbox handler is writing checkbox values, so the other handler does not
        /// react and cascade back.
        /// </summary>
        private bool _isAnotherCheckedEventRunning = false;

        public MIVENORDriverView()
        {
            // The icons must exist before any rows are added, because AddRows reads them from
            // _iconList.
            InitializeComponent();
            InitListViewIcons();
            fpnlBreadcrumb.Controls.Clear();
            fpnlBreadcrumb.Padding = new Padding(6, 4, 0, 4);
            InitDataGridView();
            BackColor = Color.White;
        }
        /// <summary>
        /// Clears only the breadcrumb, not the grid, so the next DriveFiles assignment is handled
        /// as a root load again.
        /// </summary>
        public void Reset()
        {
            fpnlBreadcrumb.Controls.Clear();
            _breadcrumbFiles.Clear();
            fpnlBreadcrumb.Padding = new Padding(6, 4, 0, 4);
        }

        /// <summary>
        /// Only checks rows and never unchecks them. Each write raises CellValueChanged, which
        /// recomputes the header box, and the header is then checked here when every row matched.
        /// </summary>
        public void SetSelectedItem(List<MIVENORDriveFileInfo> selectedItems)
        {
            int count = 0;
            foreach (DataGridViewRow row in dgvView.Rows)
            {
                var fileId = row.Cells[6].Value.ToString();
                if (selectedItems.Any(m => m.Id == fileId))
                {
                    row.Cells[0].Value = true;
                    count++;
                }
            }
            if (count == dgvView.Rows.Count)
                _headerCheckBox.Checked = true;
        }

        /// <summary>
        /// Runs on Load rather than in the constructor, so the header cell rectangle comes from the
        /// grid after its columns are created and laid out.
        /// </summary>
        private void MIVENORDriverView_Load(object sender, EventArgs e)
        {
            AddHeaderCheckBox();
        }

        private void InitDataGridView()
        {
            dgvView.Dock = DockStyle.Fill;
            dgvView.RowTemplate.Height = 32;
            dgvView.AllowUserToAddRows = false;
            dgvView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvView.MultiSelect = false;
            dgvView.ReadOnly = false;
            dgvView.EditMode = DataGridViewEditMode.EditOnEnter;
            dgvView.RowHeadersVisible = false;
            dgvView.CellBorderStyle = DataGridViewCellBorderStyle.None;
            dgvView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dgvView.AutoGenerateColumns = false;
            dgvView.ScrollBars = ScrollBars.Both;
            //ColumnHeaders
            dgvView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dgvView.EnableHeadersVisualStyles = false; //used to set background color
            dgvView.ColumnHeadersDefaultCellStyle.BackColor = Color.White;
            dgvView.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
            dgvView.ColumnHeadersDefaultCellStyle.SelectionBackColor = Color.White;
            dgvView.ColumnHeadersDefaultCellStyle.SelectionForeColor = Color.Black;
            dgvView.BackgroundColor = Color.White;
            //Styles
            dgvView.ColumnHeadersDefaultCellStyle.BackColor = Color.WhiteSmoke;
            dgvView.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
            dgvView.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 10, FontStyle.Bold);

            dgvView.EnableHeadersVisualStyles = false;
            dgvView.DefaultCellStyle.SelectionBackColor = Color.LightGray;
            dgvView.DefaultCellStyle.SelectionForeColor = Color.Black;
            dgvView.AllowUserToResizeRows = false;

            // Column order is fixed and other methods read cells by index: 0 checkbox, 1 icon, 2
            // name, 3 size, 4 type, 5 modified, 6 id.
            DataGridViewCheckBoxColumn cbColumn = new DataGridViewCheckBoxColumn()
            {
                Width = 40,
                HeaderText = "",
            };

            dgvView.Columns.Add(cbColumn);
            dgvView.Columns[0].ReadOnly = false;


            DataGridViewImageColumn img = new DataGridViewImageColumn()
            {
                Width = 40,
                HeaderText = "",
            };

            dgvView.Columns.Add(img);
            dgvView.Columns[1].ReadOnly = true;

            DataGridViewTextBoxColumn textColumnName = new DataGridViewTextBoxColumn()
            {
                HeaderText = Languages.Column_Name_Driver,
                Width = 400,
            };

            dgvView.Columns.Add(textColumnName);
            dgvView.Columns[2].ReadOnly = true;


            DataGridViewTextBoxColumn textColumnSize = new DataGridViewTextBoxColumn()
            {
                HeaderText = Languages.Column_Size_Driver,
                Width = 100,
            };

            dgvView.Columns.Add(textColumnSize);
            dgvView.Columns[3].ReadOnly = true;

            DataGridViewTextBoxColumn textColumnType = new DataGridViewTextBoxColumn()
            {
                HeaderText = Languages.Column_Type_Driver,
                Width = 100,
            };

            dgvView.Columns.Add(textColumnType);
            dgvView.Columns[4].ReadOnly = true;

            DataGridViewTextBoxColumn textColumnModified = new DataGridViewTextBoxColumn()
            {
                HeaderText = Languages.Column_Last_Modified,
                Width = 180,
            };

            dgvView.Columns.Add(textColumnModified);
            dgvView.Columns[5].ReadOnly = true;

            DataGridViewTextBoxColumn textColumnId = new DataGridViewTextBoxColumn()
            {
                HeaderText = Languages.Column_Id_Driver,
                Width = 180,
            };

            dgvView.Columns.Add(textColumnId);
            dgvView.Columns[6].ReadOnly = true;
            // Kept hidden but still read by SelectedDriveFiles, SetSelectedItem and
            // CellDoubleClick to map a row back to its file.
            dgvView.Columns[6].Visible = false;

            dgvView.Columns[0].Width = 40;
            dgvView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvView.Columns[1].Width = 40;
            dgvView.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            // Only the name column stretches to take the remaining width; the other columns keep
            // fixed widths.
            dgvView.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvView.Columns[3].Width = 100;
            dgvView.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvView.Columns[4].Width = 120;
            dgvView.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvView.Columns[5].Width = 180;
            dgvView.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

            dgvView.CellDoubleClick += CellDoubleClick;
            dgvView.CellValueChanged += dgvView_CellValueChanged;
            // Commits a checkbox edit as soon as it is clicked, so CellValueChanged fires
            // immediately instead of when the cell loses focus.
            dgvView.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (dgvView.IsCurrentCellDirty)
                {
                    dgvView.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            };
        }
        private void dgvView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skipped while the header handler is setting every row; otherwise this recount would
            // run once for each row.
            if (e.ColumnIndex == 0 && e.RowIndex >= 0 && !_isAnotherCheckedEventRunning)
            {
                int countChecked = dgvView.Rows.Cast<DataGridViewRow>()
                    .Count(row => Convert.ToBoolean(row.Cells[0].Value));

                _isAnotherCheckedEventRunning = true;
                // The flag stops the header handler from rechecking or clearing all rows in
                // response. For example, 3 rows with 2 checked sets the header to false without
                // touching the rows.
                _headerCheckBox.Checked = (countChecked == dgvView.Rows.Count);
                _isAnotherCheckedEventRunning = false;
            }
        }

        private void AddHeaderCheckBox()
        {
            _headerCheckBox.Size = new Size(15, 15);
            // Row index -1 asks for the header cell. With a header cell at X=0 and Width=40, the
            // box is placed at X = 0 + (40 - 15) / 2 + 1 = 13.
            Rectangle headerCellRect = dgvView.GetCellDisplayRectangle(0, -1, true);
            _headerCheckBox.Location = new Point(
                headerCellRect.X + (headerCellRect.Width - _headerCheckBox.Width) / 2 + 1,
                headerCellRect.Y + (headerCellRect.Height - _headerCheckBox.Height) / 2
            );
            _headerCheckBox.CheckedChanged += HeaderCheckBox_CheckedChanged;
            dgvView.Controls.Add(_headerCheckBox);
        }

        private void HeaderCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_isAnotherCheckedEventRunning) return;

            _isAnotherCheckedEventRunning = true;
            foreach (DataGridViewRow row in dgvView.Rows)
                row.Cells[0].Value = _headerCheckBox.Checked;
            _isAnotherCheckedEventRunning = false;

            // With EditOnEnter a cell can stay in edit mode, and this makes the edited cell show
            // the value just written.
            dgvView.RefreshEdit(); 
        }

        private void AddRows(List<MIVENORDriveFileInfo> files)
        {
            // Rows are built first and then added in a single AddRange call.
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (var item in files)
            {
                string iconKey = GetIconKey(item.Name, item.IsFolder);
                Image icon = _iconList.Images[iconKey];
                DataGridViewRow rowItem = new DataGridViewRow();
                // Values must follow the column order set in InitDataGridView. Items with no size
                // show "-", and a type of "Folder" is shown as the localized label that
                // CellDoubleClick tests for.
                rowItem.CreateCells(dgvView, new object[]
                {
                    false,
                    icon,
                    item.Name,
                    !item.Size.HasValue ? "-" : FormatSize(item.Size!.Value),
                    item.Type == "Folder" ? Languages.Folder_Label : item.Type,
                    item.Modified,
                    item.Id
                });
                rows.Add(rowItem);
            }
            dgvView.Rows.AddRange(rows.ToArray());
        }

        private void CellDoubleClick(object? sender, DataGridViewCellEventArgs e)
        {

            // Header double-clicks arrive with row index -1.
            if (e.RowIndex < 0) return;
            var fileId = dgvView.Rows[e.RowIndex].Cells[6].Value.ToString();
            // A folder is recognised by the text in the type column, so this depends on AddRows
            // writing Folder_Label for folder items.
            if (dgvView.Rows[e.RowIndex].Cells[4].Value.ToString() == Languages.Folder_Label)
            {
                var findedItem = _driveOriginFiles?.Where(s => s.Id == fileId).FirstOrDefault();

                if(findedItem != null)
                {
                    // The pushed folder becomes the bold, non-clickable last breadcrumb.
                    _breadcrumbFiles.Add(findedItem);
                    RenderBreadcrumb();
                    OnDoubleClickRow?.Invoke(findedItem);
                }
            }
        }

        private void InitListViewIcons()
        {
            _iconList = new ImageList
            {
                ImageSize = new Size(16, 16),
                ColorDepth = ColorDepth.Depth32Bit
            };

            _iconList.Images.Add("folder", Resources.folder); 
            _iconList.Images.Add("pdf", Resources.pdf);
            _iconList.Images.Add("word", Resources.word);
            _iconList.Images.Add("excel", Resources.excel);
            _iconList.Images.Add("video", Resources.movie);
            _iconList.Images.Add("file", Resources.file);
            _iconList.ImageSize = new Size(24, 24);
        }

        private string GetIconKey(string filename, bool isFolder)
        {
            if (isFolder)
                return "folder";

            // Lower-casing lets ".PDF" match; a name with no extension yields an empty extension
            // and falls through to "file".
            string ext = Path.GetExtension(filename).ToLower();
            return ext switch
            {
                ".pdf" =>"pdf",
                ".doc" or ".docx" => "word",
                ".xls" or ".xlsx" => "excel",
                ".mp4" or ".avi" or ".mov" => "video",
                _ => "file",
            };
        }

        /// <summary>
        /// Uses decimal units of 1000. For example, 1,536,000 bytes becomes "1.5 MB", 2,300 becomes
        /// "2 KB", 999,999 becomes "1000 KB", and 512 becomes "512 B".
        /// </summary>
        private string FormatSize(long bytes)
        {
            if (bytes >= 1000000)
                return $"{(bytes / 1000000.0):F1} MB";
            else if (bytes >= 1000)
                return $"{(bytes / 1000.0):F0} KB";
            else
                return bytes.ToString() + " B";
        }

        /// <summary>
        /// Rebuilds the whole trail from _breadcrumbFiles each time. Separators go between entries,
        /// earlier entries are links, and the last entry is a plain bold label with no click
        /// handler.
        /// </summary>
        public void RenderBreadcrumb()
        {
            fpnlBreadcrumb.Controls.Clear();

            for (int i = 0; i < _breadcrumbFiles.Count; i++)
            {
                var item = _breadcrumbFiles[i];
                bool isLast = (i == _breadcrumbFiles.Count - 1);

                if (i > 0)
                    fpnlBreadcrumb.Controls.Add(CreateSeparator());

                if (isLast)
                {
                    var label = new Label()
                    {
                        Text = SliceDriveItemName(item.Name),
                        AutoSize = true,
                        Font = new Font("Segoe UI", 9, FontStyle.Bold),
                        ForeColor = Color.Black,
                        Margin = new Padding(0, 2, 10, 2),
                        Tag = item
                    };
                    fpnlBreadcrumb.Controls.Add(label);
                }
                else
                {
                    var link = new LinkLabel()
                    {
                        Text = SliceDriveItemName(item.Name),
                        AutoSize = true,
                        Font = new Font("Segoe UI", 9, FontStyle.Regular),
                        LinkColor = Color.FromArgb(0, 120, 215),
                        ActiveLinkColor = Color.FromArgb(0, 84, 153),
                        Tag = item
                    };
                    link.VisitedLinkColor = link.LinkColor;
                    link.Margin = new Padding(0, 2, 0, 2);
                    link.LinkClicked += Breadcrumb_Click;
                    fpnlBreadcrumb.Controls.Add(link);
                }
            }
            // The panel is undocked and given an explicit width taken from the control's width; at
            // a width of 851 it becomes 586.
            fpnlBreadcrumb.Dock = DockStyle.None;
            fpnlBreadcrumb.Size = new Size(this.Width - 245 - 20, fpnlBreadcrumb.Size.Height);
            // Scrolls to the far right so the deepest folder stays visible when the trail is wider
            // than the panel.
            fpnlBreadcrumb.AutoScrollPosition = new Point(fpnlBreadcrumb.DisplayRectangle.Width, 0);
        }

        private string SliceDriveItemName(string name)
        {
            // Names of 25 characters or more are cut to their first 20 characters plus "...", so a
            // 30-character name shows as 23 characters; a 24-character name is left whole.
            if (name.Length < 25)
                return name;
            else
                return name.Substring(0, 20) + "...";
        }

        private void Breadcrumb_Click(object? sender, LinkLabelLinkClickedEventArgs e)
        {
            if (sender is LinkLabel link && link.Tag is MIVENORDriveFileInfo clickedItem)
            {
                // Locates the clicked entry with IndexOf; if it is not in the current trail,
                // nothing happens.
                int index = _breadcrumbFiles.IndexOf(clickedItem);
                if (index == -1) return;

                // Slice breadcrumb up to clicked item
                _breadcrumbFiles = _breadcrumbFiles.Take(index + 1).ToList();
                RenderBreadcrumb();
                OnClickBreadcrumb?.Invoke(clickedItem);
            }
        }

        private Control CreateSeparator()
        {
            var sep = new Label()
            {
                Text = "❯",
                AutoSize = true,
                ForeColor = Color.Gray,
                Margin = new Padding(4, 2, 4, 2)
            };
            return sep;
        }
    }
}
