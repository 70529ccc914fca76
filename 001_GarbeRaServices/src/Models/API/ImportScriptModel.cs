/*
 * Collects every setting one import needs, whether the source is a local file or an online
 * location: source and save paths, text parsing options, header handling, per-column rules and
 * renames, and download details. It has no JSON key mapping, so a serializer would use the
 * property names as written.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ImportScriptModel
    {
        // All settings
        public string SubFolder { get; set; }
        public string BaseFile { get; set; }
        public string ImportFilePath { get; set; }
        public string SheetName { get; set; }
        public string Encode { get; set; }
        public string Quotechar { get; set; }
        public string Delimited { get; set; }
        public bool KeepTitle { get; set; }
        /// <summary>
        /// StartLineNumber is a long here but an int in ImportEmailReqFormatColumnModel.
        /// </summary>
        public long StartLineNumber { get; set; }
        public string SaveFilePath { get; set; }
        /// <summary>
        /// Each FieldInfor pairs a source FieldName with FieldNameNew, plus a type and a display
        /// format.
        /// </summary>
        public List<FieldInfor> ListFieldInfor { get; set; }
        public List<int> IgnoreIndexField { get; set; }
        public List<string> AllHeaderColumn { get; set; }
        public bool IsMore65ChanracterFieldName { get; set; }
        /// <summary>
        /// This property keeps its snake_case name exactly as written.
        /// </summary>
        public List<string> list_rule_column { get; set; }
        public string Password { get; set; }
        public string TableName { get; set; }
        // Import data the FTP OR SFTP OR BOX OD GOOGLE DRIVE
        public bool IsImportOnline { get; set; }

        public bool IsDownloadOnline { get; set; }
        public string URL { get; set; }
        public string Email { get; set; }
        public string TypeImportDrive { get; set; } //Type to import FTP OR SFTP
        public string PathDownloadOnline { get; set; }
        
        public string PathDownloadSave { get; set; }
        public List<string> AllHeaderColumnNew { get; set; }
        
        public bool KeepSourceColumn { get; set; }
        public bool AllChar { get; set; }
    }


    public class FieldInfor
    {
        public string FieldName { get; set; }
        public string FieldNameNew { get; set; }
        public string FieldType { get; set; }
        /// <summary>
        /// Nullable, so a field with no decimal digit count stays null rather than 0.
        /// </summary>
        public int? DecimalPointDigit { get; set; }
        public string DisplayFormat { get; set; }
    }
}
