/*
 * Holds the selected cell, the first displayed row and column, and a freeze mode. A value of -1 in
 * any index means it is unset, and the mode starts as Cancel.
 */
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.API
{
    public class CellSelectedFreezee
    {
        public int ColumnIndex { get; set; } = -1;
        public long RowIndex { get; set; } = -1;
        public long FirstDisplayedRowIndex { get; set; } = -1;
        public int FirstDisplayedColumnIndex { get; set; } = -1;
        public FreezeTableViewType FreezeTableViewType { get; set; } = FreezeTableViewType.Cancel;
    }

}
