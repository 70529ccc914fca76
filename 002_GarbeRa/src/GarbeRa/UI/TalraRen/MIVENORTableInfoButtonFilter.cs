using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Models;
using GarbeRa.UI.Extensions;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen
{
    public partial class MIVENORTableInfoButtonFilter : UserControl
    {
        private List<TableColumnInfo> _dataOrigin = new List<TableColumnInfo>();
        private bool _isFilterAllType = true;
        private bool _hasFilter = true;
        private readonly Debouncer _debouncer = new Debouncer();
        public AppConstant.TypeColumn TypeCL = AppConstant.TypeColumn.Random;
        #region [ Properties ]
        /// <summary>
        /// Gán nguồn dữ liệu ban đầu.
        /// </summary>
        public List<TableColumnInfo> DataSource
        {
            set
            {
                // A null source becomes an empty list, so filtering shows no columns instead of
                // throwing.
                _dataOrigin = value ?? new List<TableColumnInfo>();
                // Before the handle exists, ApplyFilter returns early. The data is kept and Load
                // runs the filter again.
                ApplyFilter();
            }
        }
        /// <summary>
        /// Bật/Tắt hiển thị toàn bộ kiểu dữ liệu.
        /// </summary>
        public bool IsFilterAllType
        {
            get => _isFilterAllType;
            set
            {
                _isFilterAllType = value;
                ApplyFilter();
            }
        }

        /// <summary>
        /// Danh sách các cột đã được chọn.
        /// </summary>
        public List<TableColumnInfo> SelectedColumns => mivenorTableInfoButton.GetSelectedColumn();

        /// <summary>
        /// Ẩn/Hiện phần header chứa ô tìm kiếm.
        /// </summary>
        public bool HasFilter
        {
            get => _hasFilter;
            set
            {
                _hasFilter = value;
                // This only hides the header. Text already typed still filters the list.
                pnlHeader.Visible = value;
            }
        }
        #endregion
        public MIVENORTableInfoButtonFilter()
        {
            InitializeComponent();
        }

        private void MIVENORTableInfoButtonFilter_Load(object sender, EventArgs e)
        {
            textBoxSearch.TextChanged += Debounce;
            ApplyFilter();
        }

        private void Debounce(object sender, EventArgs e)
        {
            _debouncer?.Debounce(() =>
            {
                if (IsHandleCreated)
                {
                    // The debounced callback touches controls, so the filter is posted to the UI
                    // thread. BeginInvoke throws without a window handle, hence the
                    // IsHandleCreated check.
                    BeginInvoke(new Action(ApplyFilter));
                }
            }, delay: 300);
        }

        /// <summary>
        /// Áp dụng lọc danh sách theo keyword, kiểu dữ liệu và gán lại cho button info.
        /// </summary>
        private void ApplyFilter()
        {
            //  CHẶN controll chưa sẵn sàng
            if (!IsHandleCreated || IsDisposed) return;
            // This re-posts calls made off the UI thread, for example a DataSource set from a
            // worker, so that the query and control updates always run on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ApplyFilter));
                return;
            }
            // 1. Tạo query cơ bản
            IEnumerable<TableColumnInfo> query = _dataOrigin.Where(s => s != null);

            // 2. Lọc theo TypeCL nếu không filter all type
            if (!IsFilterAllType)
            {
                // Random and any other value apply no type filter. Changing TypeCL has no effect
                // until the next filter run.
                switch (TypeCL)
                {
                    case AppConstant.TypeColumn.String:
                        // This is a case-sensitive substring match of DataType against the enum
                        // name.
                        query = query.Where(s => !string.IsNullOrEmpty(s.DataType) && s.DataType.Contains(DataTypeToScriptInBackend.C.ToString()));
                        break;
                    case AppConstant.TypeColumn.Float:
                        query = query.Where(s => !string.IsNullOrEmpty(s.DataType) && s.DataType.Contains(DataTypeToScriptInBackend.F.ToString()));
                        break;
                    case AppConstant.TypeColumn.Int:
                        query = query.Where(s => !string.IsNullOrEmpty(s.DataType) && s.DataType.Contains(DataTypeToScriptInBackend.N.ToString()));
                        break;
                    case AppConstant.TypeColumn.Datetime:
                        query = query.Where(s => !string.IsNullOrEmpty(s.DataType) && s.DataType.Contains(DataTypeToScriptInBackend.D.ToString()));
                        break;
                }
            }

            // 3. Lọc theo keyword
            string keyword = textBoxSearch.Text?.Trim();
            if (!string.IsNullOrEmpty(keyword))
            {
                // The keyword is trimmed and matched case-insensitively. An empty box keeps every
                // column.
                query = query.Where(s => !string.IsNullOrEmpty(s.FieldName) && s.FieldName.Contains(keyword, StringComparison.OrdinalIgnoreCase));
            }

            // 4. Gán lại cho button info
            mivenorTableInfoButton.Columnlist = query.ToList();
            mivenorTableInfoButton.ClearAllField();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _debouncer?.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
