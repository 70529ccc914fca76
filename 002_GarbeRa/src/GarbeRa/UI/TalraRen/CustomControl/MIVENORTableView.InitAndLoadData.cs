/*
 * Lays out the table control (a virtual-mode read-only grid, a pagination bar and
 * sum/count/average labels) and loads one page of table data into it. LoadData asks the table
 * service for rows matching _params, derives the range and page labels, rebuilds the grid columns,
 * then restores formatting, colours, hidden columns and any saved column freeze. It reads and
 * updates state shared with the other partial files, such as _currentPage, _dataTable,
 * _paramsTable and IsFilterDataTable. On failure it either clears the filter or asks for the tab
 * to close, and the loading indicator is always hidden at the end.
 */
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Utils;
using Models;
using Services;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    using System;

    public partial class MIVENORTableView : UserControl
    {
		/// <summary>
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MIVENORTableView));
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pbPaginationLast = new System.Windows.Forms.PictureBox();
            this.pbPaginationNext = new System.Windows.Forms.PictureBox();
            this.lblTotalPage = new System.Windows.Forms.Label();
            this.txtIndexPageCurrent = new System.Windows.Forms.TextBox();
            this.pbPaginationPre = new System.Windows.Forms.PictureBox();
            this.pbPaginationFirst = new System.Windows.Forms.PictureBox();
            this.lblPaginationTable = new System.Windows.Forms.Label();
            this.btnCalculate = new System.Windows.Forms.Button();
            this.lblAverage = new System.Windows.Forms.Label();
            this.lblCount = new System.Windows.Forms.Label();
            this.lblSum = new System.Windows.Forms.Label();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelStatus = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPaginationLast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPaginationNext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPaginationPre)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPaginationFirst)).BeginInit();
            this.panelMain.SuspendLayout();
            this.panelStatus.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            this.dataGridView.EnableHeadersVisualStyles = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowTemplate.Height = 25;
            this.dataGridView.VirtualMode = true;
            this.dataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellClick);
            this.dataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_ColumnHeaderMouseClick);
            this.dataGridView.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dataGridView_Scroll);
            this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            this.dataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DataGridView_MouseClick);
            this.dataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView_KeyDown);
            this.dataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DataGridView_MouseClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Name = "panel1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.pbPaginationLast);
            this.flowLayoutPanel1.Controls.Add(this.pbPaginationNext);
            this.flowLayoutPanel1.Controls.Add(this.lblTotalPage);
            this.flowLayoutPanel1.Controls.Add(this.txtIndexPageCurrent);
            this.flowLayoutPanel1.Controls.Add(this.pbPaginationPre);
            this.flowLayoutPanel1.Controls.Add(this.pbPaginationFirst);
            this.flowLayoutPanel1.Controls.Add(this.lblPaginationTable);
            this.flowLayoutPanel1.Controls.Add(this.btnCalculate);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // pbPaginationLast
            // 
            resources.ApplyResources(this.pbPaginationLast, "pbPaginationLast");
            this.pbPaginationLast.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbPaginationLast.Name = "pbPaginationLast";
            this.pbPaginationLast.TabStop = false;
            this.pbPaginationLast.Click += new System.EventHandler(this.ChangePage);
            // 
            // pbPaginationNext
            // 
            resources.ApplyResources(this.pbPaginationNext, "pbPaginationNext");
            this.pbPaginationNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbPaginationNext.Name = "pbPaginationNext";
            this.pbPaginationNext.TabStop = false;
            this.pbPaginationNext.Click += new System.EventHandler(this.ChangePage);
            // 
            // lblTotalPage
            // 
            resources.ApplyResources(this.lblTotalPage, "lblTotalPage");
            this.lblTotalPage.Name = "lblTotalPage";
            // 
            // txtIndexPageCurrent
            // 
            resources.ApplyResources(this.txtIndexPageCurrent, "txtIndexPageCurrent");
            this.txtIndexPageCurrent.Name = "txtIndexPageCurrent";
            // 
            // pbPaginationPre
            // 
            resources.ApplyResources(this.pbPaginationPre, "pbPaginationPre");
            this.pbPaginationPre.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbPaginationPre.Name = "pbPaginationPre";
            this.pbPaginationPre.TabStop = false;
            this.pbPaginationPre.Click += new System.EventHandler(this.ChangePage);
            // 
            // pbPaginationFirst
            // 
            resources.ApplyResources(this.pbPaginationFirst, "pbPaginationFirst");
            this.pbPaginationFirst.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbPaginationFirst.Name = "pbPaginationFirst";
            this.pbPaginationFirst.TabStop = false;
            this.pbPaginationFirst.Click += new System.EventHandler(this.ChangePage);
            // 
            // lblPaginationTable
            // 
            resources.ApplyResources(this.lblPaginationTable, "lblPaginationTable");
            this.lblPaginationTable.Name = "lblPaginationTable";
            // 
            // btnCalculate
            // 
            resources.ApplyResources(this.btnCalculate, "btnCalculate");
            this.btnCalculate.Name = "btnCalculate";
            this.btnCalculate.UseVisualStyleBackColor = true;
            this.btnCalculate.Click += new System.EventHandler(this.Calculate_Click);
            // 
            // lblAverage
            // 
            resources.ApplyResources(this.lblAverage, "lblAverage");
            this.lblAverage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblAverage.Name = "lblAverage";
            // 
            // lblCount
            // 
            resources.ApplyResources(this.lblCount, "lblCount");
            this.lblCount.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblCount.Name = "lblCount";
            // 
            // lblSum
            // 
            resources.ApplyResources(this.lblSum, "lblSum");
            this.lblSum.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSum.Name = "lblSum";
            // 
            // panelMain
            // 
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Controls.Add(this.panelStatus);
            this.panelMain.Controls.Add(this.panel1);
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Name = "panelMain";
            // 
            // panelStatus
            // 
            resources.ApplyResources(this.panelStatus, "panelStatus");
            this.panelStatus.Controls.Add(this.lblSum);
            this.panelStatus.Controls.Add(this.lblCount);
            this.panelStatus.Controls.Add(this.lblAverage);
            this.panelStatus.Name = "panelStatus";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panelMain, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.dataGridView, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Click += new System.EventHandler(this.tableLayoutPanel1_Click);
            // 
            // MIVENORTableView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "MIVENORTableView";
            this.Load += new System.EventHandler(this.MIVENORTableView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.panel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPaginationLast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPaginationNext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPaginationPre)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPaginationFirst)).EndInit();
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.panelStatus.ResumeLayout(false);
            this.panelStatus.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        public delegate void Condition(string condition);

        /// <summary>
        /// ロードデータ処理
        /// </summary>
        private static SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// ロードデータ
        /// </summary>
        public async Task LoadData()
        {
            // Only the untyped catch sets this false, which makes the finally block post
            // TriggerCloseTab.
            bool isAllowView = true;
            try
            {
                this.ParentForm.ShowLoading(IsFilterDataTable);
                GarbeRa.Services.ITableService tableService =
                    ServiceProvider.GetService<GarbeRa.Services.ITableService>();
                _params.TableSourceInfo = _tableSourceInfo;
                ListTableResModel tableData = await tableService.GetTableData(_params);
                // The column names become row 0 of Body, so a Body with one entry holds no data
                // rows.
                tableData.Body.Insert(0, tableData.DisplayColumns);
                _totalItem = tableData.Count;
                var pagination = FunctionUtils.GetPagination(_totalItem, _currentPage, AppSettingUtils.SizePage);

                _totalItemOrigin = pagination.Total;
                long currentFrom = 0;
                // Page 1 starts at 1; other pages add one to pagination.From, e.g. From 50 gives
                // 51.
                if (_currentPage == 1)
                {
                    currentFrom = 1;
                }
                else
                {
                    currentFrom = pagination.From + 1;
                }

                string paginationTable;
                // With no rows the range label is left empty rather than showing "1 - 0 / 0".
                if (_totalItemOrigin == 0)
                {
                    paginationTable = "";
                }
                else
                {
                    // N0 adds digit grouping, e.g. currentFrom 51, To 100 and total 1234 give "51
                    // - 100 / 1,234".
                    paginationTable = $"{currentFrom.ToString("N0")} - {pagination.To.ToString("N0")} / {_totalItemOrigin.ToString("N0")}";
                }
                
                string totalPageStr = "/ " + pagination.LastPage.ToString("N0");

                //画面初期化
                this.dataGridView.DataSource = null;
                this.dataGridView.RowTemplate.Height = FunctionUtils.GetPixel(25, this.dataGridView, true, null, true);
                this.dataGridView.Rows.Clear();
                this.dataGridView.Columns.Clear();

                // Layout is suspended so the panel re-flows once after both labels are resized.
                this.flowLayoutPanel1.SuspendLayout();
                AdjustLabelWidth(lblTotalPage, totalPageStr);
                AdjustLabelWidth(lblPaginationTable, paginationTable);

                // The converter takes a zero-based page index, hence the minus one.
                _dataTable = tableData.Body.ConvertDataToDataTable(
                          IsGeneralOrderColumn: true,
                          IsFirstRowToHeader: false,
                          currentPage: _currentPage - 1,
                          isImport:false);
                _paramsTable = tableData.TableObj;
                this.flowLayoutPanel1.ResumeLayout(false);
                this.flowLayoutPanel1.PerformLayout();

                // Detached while columns are rebuilt and auto-sized so programmatic widths don't
                // reach the handler; it is reattached after AutoSizeColumn.
                this.dataGridView.ColumnWidthChanged -= DataGridView_ColumnWidthChanged;
                
                this.InitDataTable();

                this.dataGridView.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
                this._isFirstLoad = false;

                // Column 0 has no header text and is centred; it is frozen further down.
                dataGridView.Columns[0].MinimumWidth = FunctionUtils.GetPixel(40, this.dataGridView, true, null, true);
                this.dataGridView.Columns[0].HeaderText = string.Empty;
                this.dataGridView.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                await AutoSizeColumn();
                this.dataGridView.ColumnWidthChanged += DataGridView_ColumnWidthChanged;
                // Removing the handler before adding it keeps exactly one subscription across
                // repeated loads.
                this.dataGridView.CellFormatting -= DataGridView_CellFormatting;
                this.dataGridView.CellFormatting += DataGridView_CellFormatting;
                this.dataGridView.Columns[0].Frozen = true;
                await LoadCellColors(_params.Table.Name);
                this.TextAlignmentByTypeData(tableData.TableObj.Schemas.ToList());

                this.LoadInvisibleColumnTable(tableData.TableObj?.Schemas?.ToList());

                // Only an unfiltered result with just the header row counts as an empty table.
                if (string.IsNullOrEmpty(_params.FilterCondition) && tableData.Body.Count == 1 && !IsFilterDataTable)
                {
                    IsEmptyTable = true;
                }
                else
                {
                    IsEmptyTable = false;
                }

                // A saved freeze is restored only when its index is positive and still inside the
                // current column count.
                if (_paramsTable.FreezeColumnIndex > 0)
                {
                    this._cellSelectedFreezee.ColumnIndex = _paramsTable.FreezeColumnIndex ?? 0;
                    this._cellSelectedFreezee.FirstDisplayedColumnIndex = _paramsTable.FirstDisplayedColumnIndex ?? 0;
                    if (_paramsTable.FreezeColumnIndex < this.dataGridView.Columns.Count)
                    {
                        this._cellSelectedFreezee.FreezeTableViewType = FreezeTableViewType.Column;
                        await this.HandleTableViewFreezeeContext(FreezeTableViewType.Column, false);
                    }
                }
                this.UpdatePaginationUI(pagination.LastPage, pagination.CurrentPage.ToString("N0"));
                this.ParentForm.HideLoading();
                tableData = null;
                pagination = null;
            }
            catch (Exception ex) when(ex.Message== "stop api cpp")
            {
                // This message clears the filter and its UI but leaves the view open.
                this._params.FilterCondition = string.Empty;
                this.IsFilterDataTable = false;
                (this.Parent as MIVENORTableDataView)?.ClearFilterUI(); 
                isAllowView = true;
            }
            catch (ServiceException ex)
            {
                if (ex.IsForValidate())
                {
                    ex.ShowFormValidate();
                }
                else
                {
                    MessageUtil.ShowErrorMessage(ex.GetMessage());

                    // For this error code the filter is dropped and LoadData runs again,
                    // recursively, without it.
                    if (ex.ErrorCode == "020020-051")
                    {
                        this._params.FilterCondition = string.Empty;
                        (this.Parent as MIVENORTableDataView).Filter = string.Empty;
                        await LoadData();
                    }
                }
            }
            catch
            {
                // Any other exception marks the view as unusable and is rethrown after the finally
                // block runs.
                isAllowView = false;
                throw;
            }
            finally
            {
                // Repeated here because the success path's HideLoading is skipped when an
                // exception is thrown.
                this.ParentForm.HideLoading();
                if (!isAllowView)
                {
                    this._eventBusService.PostEvent(_params.PathTable,"TriggerCloseTab");
                }
                // The debounce timer is stopped after every load, whether it succeeded or failed.
                StopDebounceTimer();
            }
        }
    }
}
