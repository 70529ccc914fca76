/*
 * Declares small data holders for spreadsheet work: a column's type code with its number format, a
 * cell's text value with its Open XML cell type and style index, and a width shared by a range of
 * columns.
 */
using System;
using ExcelDataReader;
using ExcelNumberFormat;
using XstReader;

using DocumentFormat.OpenXml.Spreadsheet;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml;
using System.Data.SqlTypes;
using System.Numerics;
using System.Security.AccessControl;
using DocumentFormat.OpenXml.Math;


namespace CSRegFreeComServer
{
    public class TypeColumn
    {
        public int Type { get; set; }
        public string NumberFormat { get; set; }
    }

    public class CellData
    {
        public string Value { get; set; }
        public CellTypes Type { get; set; }
        /// <summary>
        /// Kept as the Open XML UInt32Value type, so it can be assigned straight to a cell's
        /// StyleIndex.
        /// </summary>
        public UInt32Value StyleIndex { get; set; }
    }

    public class ColumnWidthInfo
    {
        public uint Min { get; set; }
        public uint Max { get; set; }
        public double Width { get; set; }
    }
}
