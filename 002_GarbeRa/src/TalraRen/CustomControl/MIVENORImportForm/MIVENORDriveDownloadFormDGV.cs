namespace TalraRen.CustomControl.MIVENORImportForm
{
    /// <summary>
    /// data grid view プログレス カラム
    /// </summary>
    public class DataGridViewProgressColumn : DataGridViewTextBoxColumn
    {
        /// <summary>
        /// constructor: DataGridViewProgressColumn
        /// </summary>
        public DataGridViewProgressColumn()
        {
            // Every cell in this column is painted as a progress bar rather than as text.
            CellTemplate = new DataGridViewProgressCell();

            // 編集不可
            this.ReadOnly = true;
        }
    }
    
    /// <summary>
    /// data grid view プログレス
    /// </summary>
    public class DataGridViewProgressCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// constructor: DataGridViewProgressCell
        /// </summary>
        public DataGridViewProgressCell()
        {

        }

        /// <summary>
        /// ペイント
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="clipBounds"></param>
        /// <param name="cellBounds"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellState"></param>
        /// <param name="value"></param>
        /// <param name="formattedValue"></param>
        /// <param name="errorText"></param>
        /// <param name="cellStyle"></param>
        /// <param name="advancedBorderStyle"></param>
        /// <param name="paintParts"></param>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object? value, object? formattedValue, string? errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // セル背景のみ描画
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, DataGridViewPaintParts.Background);

            // A null value draws as 0%. The value is expected to be 0 to 100; anything larger
            // makes the bar wider than the cell.
            int progressVal = value == null ? 0 : Convert.ToInt32(value);
            // Converts the percent to a fraction of the bar width; with a 150 px cell, 50 gives
            // (150 - 4) * 0.5 = 73 px.
            float percentage = progressVal / 100.0f;

            // 背景 (プログレスバーの部分)
            Rectangle progressBounds = new Rectangle(
                cellBounds.X + 2,
                cellBounds.Y + 2,
                (int)((cellBounds.Width - 4) * percentage),
                cellBounds.Height - 4);

            // The fill is drawn before the outline and text so that both stay visible on top of
            // it.
            graphics.FillRectangle(Brushes.LightSkyBlue, progressBounds);

            // 枠線
            graphics.DrawRectangle(Pens.Gray, cellBounds.X + 2, cellBounds.Y + 2, cellBounds.Width - 4, cellBounds.Height - 4);

            // パーセント表示
            string text = progressVal.ToString() + "%";
            // The text is centred over the whole cell, so it stays readable at any progress value.
            TextRenderer.DrawText(graphics, text, cellStyle.Font, cellBounds, Color.Black, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
        }
    }
}
