/*
 * Plain data types for spreadsheet contents and for field descriptions read from JSON. Workbook
 * results are grouped per sheet as rows of string cells. The lists start out empty rather than
 * null.
 */
using ExcelDataReader;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CSRegFreeComServer
{
    public class DataExcelByColumn
    {
        public bool IsCorrectFormat;
        public List<DataSheet> DataSheets = new List<DataSheet>();
        public List<string> ValidateColumnsEmpty = new List<string>();
        public List<string> SheetsNames = new List<string>();
    }

    public class DataSheet
    {
        public string SheetName { get; set; }
        /// <summary>
        /// Each inner list is one row of cell text.
        /// </summary>
        public List<List<string>> DataCells = new List<List<string>>();
    }

    public class ColumnsTemplate
    {
        public string ColumnName { get; set; }
        public bool IsEmpty = false;
        public int CountEmpty = 0;
    }

    struct Field
    {
        /// <summary>
        /// Maps to the JSON key "fields"; the other attributes map col_index, data_type and
        /// field_pic the same way.
        /// </summary>
        [JsonProperty("fields")]
        public List<FieldObj> FieldsData { get; set; }
    }
    struct FieldObj
    {
        [JsonProperty("col_index")]
        public int ColIndex { get; set; }
        [JsonProperty("data_type")]
        public string DataType { get; set; }
        [JsonProperty("field_pic")]
        public string FieldPic { get; set; }
    }
}
