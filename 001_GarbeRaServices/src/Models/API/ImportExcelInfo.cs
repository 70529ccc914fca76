/*
 * Carries the settings for importing an Excel sheet through a template and the JSON shapes
 * returned when a template file is read. TemplateImportModel is the request side.
 * TemplateImportResModel and ColumnTemplate map snake_case or short JSON keys to C# names.
 */
using System.Collections.Generic;
using Microsoft.VisualBasic;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Utils;
using GarbeRa.Services.Database.Models;
using System.Text.Json.Serialization;
using System.Linq.Expressions;

namespace GarbeRa.Services.Models.API
{
    /// <summary>
    /// StartLine defaults to 1 and TemplateImportFields starts as an empty list, so neither is null
    /// on a fresh instance. IsYes and IsNo are separate nullable flags, so both can be unset at
    /// once.
    /// </summary>
    public class TemplateImportModel
    {
        /*
         * File nguồn excel để lấy data để import
         */   
        public string TemplatePath { get; set; }
        /*
        * sheet name excel
        */
        public string SheetName { get; set; }
        /*
        * cắt đầu dòng
        */
        public bool KeepTitle { get; set; }
        /*
         * Đường dẫn xuất Mivenor
         */
        public string OutputImportPath { get; set; }
        /*
        * Template format
        */
        public List<TableColumnInfo> TemplateImportFields { get; set; } = new List<TableColumnInfo>();
        /*
         * Template format
         */
        public TemplateFileModel TemplateFormat { get; set; }
        /*
         * có dòng header
         */
        public bool? IsYes { get; set; }
        /*
         * Không có dòng header
         */
        public bool? IsNo { get; set; }
        /*
          * Nhập tất cả field
          */
        public bool IsAllText { get; set; }
        /*
         * Dòng data header
         */
        public long StartLine { get; set; } = 1;
        /*
        * Path table input
        */
        public string TableInput { get; set; }
    }

    public class TemplateImportResModel
    {
        /// <summary>
        /// Sent as "src" and held as a list, so one response can name several files.
        /// </summary>
        [JsonPropertyName("src")]
        public List<string> FilePath { get; set; }

        [JsonPropertyName("sheets")]
        public List<string> Sheets { get; set; }

        [JsonPropertyName("columns")]
        public List<string> Columns { get; set; }

        /// <summary>
        /// Nested three lists deep, so each string is reached by an outer, a middle and an inner
        /// index. Unlike sheets and columns, no level here carries a name.
        /// </summary>
        [JsonPropertyName("body")]
        public List<List<List<string>>> Body { get; set; }
    }

    public class ColumnTemplate
    {
        [JsonPropertyName("column_name")]
        public string ColumnName { get; set; }

        /// <summary>
        /// Nullable, so be_empty may be true, false, or null or absent in the JSON.
        /// </summary>
        [JsonPropertyName("be_empty")]
        public bool? BeEmpty { get; set; }
    }

    /// <summary>
    /// Adds no members to BaseExecScript.
    /// </summary>
    public class TemplateImportExecResModel : BaseExecScript
    {
    }
}
