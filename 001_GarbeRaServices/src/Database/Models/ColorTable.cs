/*
 * Entity holding a hex color string for one column of a named table, identified by column name, an
 * int column index and a separate long real index, plus inherited timestamps.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarbeRa.Services.Database.Models
{
    public class ColorTable : BaseModel
    {
        [Key]
        public int Id { get; set; }

        [Column("name_table")]
        public string NameTable { get; set; }

        [Column("column_name")]
        public string ColumnName { get; set; }

        [Column("column_index")]
        public int ColumnIndex { get; set; }

        [Column("color_hex")]
        public string ColorHex { get; set; }
        [Column("real_index")]
        public long RealIndex { get; set; }
    }
}
