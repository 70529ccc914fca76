/*
 * Persistence and JSON model for one data table. It holds the table's name and file path, its
 * column schemas, grid view state such as freeze and scroll positions, and an application version
 * value. Several flags and paths describe reference or backup tables and travel only in JSON.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;

namespace GarbeRa.Services.Database.Models
{
    public class Table : BaseModel
    {
        [Key]
        [Column("id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [Column("name")]
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [Column("file_full_path")]
        [JsonPropertyName("file_full_path")]
        public string FileFullPath { get; set; }

        /// <summary>
        /// Lists the Schema rows whose TableId points at this table.
        /// </summary>
        [JsonPropertyName("schema_list")]
        public ICollection<Schema> Schemas { get; set; }

        /// <summary>
        /// Has no Column attribute, so it maps to a column named after the property.
        /// </summary>
        [JsonPropertyName("keeptitle")]
        public bool KeepTitle { get; set; }

        /// <summary>
        /// Freeze and first-displayed indexes are nullable, so a table without saved view state
        /// stores null.
        /// </summary>
        [Column("freeze_column_index")]
        public int? FreezeColumnIndex { get; set; }

        [Column("freeze_row_index")]
        public int? FreezeRowIndex { get; set; }

        [Column("first_displayed_column_index")]
        public int? FirstDisplayedColumnIndex { get; set; }

        [Column("first_displayed_row_index")]
        public int? FirstDisplayedRowIndex { get; set; }
        
        /// <summary>
        /// New instances default to TableVersion.MatchArgOrder unless another value is set or
        /// loaded.
        /// </summary>
        [Column("version_app")]
        [JsonPropertyName("version_app")]
        public TableVersion VersionApp { get; set; } = TableVersion.MatchArgOrder;

        /// <summary>
        /// The NotMapped properties from here down are never stored. The string ones default to
        /// empty so they are not null.
        /// </summary>
        [NotMapped]
        [JsonPropertyName("is_reference_table")]
        public bool IsReferenceTable { get; set; }

        [NotMapped]
        [JsonPropertyName("mivenor_path")]
        public string MivenorPath { get; set; } = string.Empty;

        [NotMapped]
        [JsonPropertyName("reference_project_name")]
        public string ReferenceProjectName { get; set; } = string.Empty;

        [NotMapped]
        [JsonPropertyName("is_backup")]
        public bool IsBackup { get; set; }
    }
}
