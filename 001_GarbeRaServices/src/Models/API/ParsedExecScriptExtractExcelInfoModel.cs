/*
 * Script result that adds the Excel file details for preview, read from list_excel_info, to
 * BaseExecScript.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ParsedExecScriptExtractExcelInfoModel : BaseExecScript
    {
        [JsonPropertyName("list_excel_info")]
        public List<ExcelDetailPreviewModel> ListExcelInfo { get; set; }
    }
}
