/*
 * Persistence model for a project's path, version, uuid and the names of its per-kind
 * subdirectories.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace GarbeRa.Services.Database.Models
{
    public class Project : BaseModel
    {

        /// <summary>
        /// By the Entity Framework convention a property named Id is the key. Properties without a
        /// Column attribute map to columns named after the property.
        /// </summary>
        public int Id { get; set; }
        public string Version { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        [Column("script_dirname")]
        public string ScriptDirname { get; set; }

        [Column("table_dirname")]
        public string TableDirName { get; set; }

        [Column("export_dirname")]
        public string ExportDirname { get; set; }

        /// <summary>
        /// LogDirname is stored in the history_dirname column.
        /// </summary>
        [Column("history_dirname")]
        public string LogDirname { get; set; }

        [Column("source_dirname")]
        public string SourceDirname { get; set; }

        [Column("chart_dirname")]
        public string ChartDirname { get; set; }

        [Column("project_uuid")]
        public string ProjectUuid { get; set; }
    }
}
