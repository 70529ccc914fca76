/*
 * Shows a read-only grid preview of file lines. The caller sets StartLine and IsFirstLineHeader,
 * then assigns DataSource. The setter turns the nested string lists into a DataTable and renumbers
 * column 0 so it counts from StartLine. It then rebinds the grid and makes that first column
 * narrow and frozen. The CellPainting handler removes the left border of the first column and the
 * top border of the first row.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using GarbeRa.Services.Exceptions;
using GarbeRa.UI.Utils;

namespace TalraRen;

/// <summary>
///     Class user control file preview data.
/// </summary>
public class MIVENORFilePreviewTable : UserControl
{
    #region Fields Banner2

    private IContainer components = null;
    private DataGridView dataGridView;
    private Panel panel1;

    #endregion

    #region DataMember Banner2

    /// <summary>
    ///     Temp DataTable
    /// </summary>
    public DataTable DataTablePreview => (DataTable)dataGridView.DataSource;

    /// <summary>
    ///     DataSource in control: dataGridView
    /// </summary>
    public List<List<string>> DataSource
    {
        set
        {
            try
            {
                // Row height is rescaled from 25 through GetPixel on every assignment, replacing
                // the fixed 25 that the designer sets.
                dataGridView.RowTemplate.Height = FunctionUtils.GetPixel(25, dataGridView);
                // The binding is released before columns and rows are cleared, so the new table
                // starts from an empty grid.
                dataGridView.DataSource = null;
                dataGridView.Columns.Clear();
                dataGridView.Rows.Clear();
                var dataTable = FunctionUtils.ConvertDataToDataTable(value, true, true, 0, true, IsFirstLineHeader,
                    true);
                dataGridView.DataSource = dataTable;

                // With the default StartLine of 1, column 0 is left as the conversion produced it.
                // Otherwise it is rewritten in both the grid cells and the DataTable so the two
                // agree.
                if (StartLine != 1)
                {
                    if (IsFirstLineHeader)
                    {
                        // With a header, row i shows StartLine + i. For example, StartLine 10
                        // gives 10, 11, 12, and so on.
                        for (var i = 0; i < dataGridView.Rows.Count; i++)
                        {
                            dataGridView.Rows[i].Cells[0].Value = StartLine + i;
                            dataTable.Rows[i][0] = StartLine + i;
                        }
                    }
                    else
                    {
                        // Without a header, row i gets StartLine + i - 1. Row 0's number is then
                        // blanked and its selection colour set to white. For example, StartLine 10
                        // gives blank, 10, 11, and so on. Indexing Rows[0] requires at least one
                        // row.
                        for (var i = 0; i < dataGridView.Rows.Count; i++)
                        {
                            dataGridView.Rows[i].Cells[0].Value = StartLine + i - 1;
                            dataTable.Rows[i][0] = StartLine + i - 1;
                        }

                        dataGridView.Rows[0].Cells[0].Style.SelectionBackColor = System.Drawing.Color.White;
                        dataGridView.Rows[0].Cells[0].Value = string.Empty;
                    }
                }

                // The grid is rebound to the same table before formatting, so the column and row
                // collections that FormatOrderColumn indexes come from that table.
                dataGridView.DataSource = null;
                dataGridView.DataSource = dataTable;
                FormatOrderColumn();
                dataGridView.SetWidthColumnDataGridView();
            }
            catch (ServiceException ex)
            {
                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
        }
    }

    /// <summary>
    ///     DataSource <see cref="List{T}" /> OriginType
    /// </summary>
    public List<string> OriginTypes { get; set; }

    /// <summary>
    ///     Display the start line of the file.
    /// </summary>
    public long StartLine { get; set; } = 1;

    /// <summary>
    ///     Display first list is header.
    /// </summary>
    public bool IsFirstLineHeader { get; set; } = true;

    /// <summary>
    ///     Show column data is null original.
    /// </summary>
    public bool IsKeepSourceColumn { get; set; } = true;

    #endregion

    #region Constructor Banner2

    /// <summary>
    ///     Initialize an instance of class <see cref="MIVENORFilePreviewTable" />.
    /// </summary>
    public MIVENORFilePreviewTable()
    {
        InitializeComponent();
        dataGridView.SetDoubleBuffer(true);
    }

    #endregion

    #region Push Event Banner2

    /// <summary>
    ///     Remove the left and top borders for datagridview.
    /// </summary>
    /// <param name="sender">The sender object.</param>
    /// <param name="e">The <see cref="DataGridViewCellPaintingEventArgs" /> object.</param>
    private void DataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
        // RowIndex > -2 matches the header row (-1) and every data row, so every cell in column 0
        // loses its left border. The next test does the same for the top border of row 0 across
        // all columns.
        if (e.ColumnIndex == 0 && e.RowIndex > -2)
        {
            e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
        }

        if (e.ColumnIndex > -2 && e.RowIndex == 0)
        {
            e.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
        }
    }

    #endregion

    #region private function Banner2

    /// <summary>
    /// Format column order for grid view
    /// </summary>
    private void FormatOrderColumn()
    {
        // Column 0 gets a fixed 40 px width and centred text. Freezing it together with row 0
        // keeps both in view while scrolling. Indexing Rows[0] requires at least one row.
        dataGridView.Columns[0].Width = 40;
        dataGridView.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridView.Columns[0].Frozen = true;
        dataGridView.Rows[0].Frozen = true;
    }

    #endregion

    #region Designer Banner2

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        // The designer container is disposed only on an explicit Dispose, not from a finalizer.
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.dataGridView = new System.Windows.Forms.DataGridView();
        this.panel1 = new System.Windows.Forms.Panel();
        ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
        this.panel1.SuspendLayout();
        this.SuspendLayout();

        this.dataGridView.AllowUserToAddRows = false;
        this.dataGridView.AllowUserToDeleteRows = false;
        this.dataGridView.AllowUserToResizeRows = false;
        this.dataGridView.BackgroundColor = System.Drawing.Color.White;
        this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dataGridView.ColumnHeadersVisible = false;
        this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.dataGridView.EnableHeadersVisualStyles = false;
        this.dataGridView.Location = new System.Drawing.Point(0, 0);
        this.dataGridView.Name = "dataGridView";
        this.dataGridView.ReadOnly = true;
        this.dataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
        this.dataGridView.RowHeadersVisible = false;
        this.dataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToFirstHeader;
        this.dataGridView.RowTemplate.Height = 25;
        this.dataGridView.Size = new System.Drawing.Size(929, 461);
        this.dataGridView.TabIndex = 1;
        this.dataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.DataGridView_CellPainting);

        this.panel1.Controls.Add(this.dataGridView);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panel1.Location = new System.Drawing.Point(0, 0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(929, 461);
        this.panel1.TabIndex = 4;

        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panel1);
        this.Name = "MIVENORFilePreviewTable";
        this.Size = new System.Drawing.Size(929, 461);
        ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion

    #endregion
}
