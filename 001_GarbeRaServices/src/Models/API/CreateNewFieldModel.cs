/*
 * Carries the settings for adding a new field to a table: its name, initial value, data type,
 * format, SQL name, target table path and insert position, plus a list of Computed conditions.
 */
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.API
{
    public class CreateNewFieldModel
    {
        public List<Computed> Conditions { get; set; }
        public string FieldName { get; set; }
        public string InitValue { get; set; }
        public string DataType { get; set; }
        public string Format { get; set; }
        public string PathTable { get; set; }
        public int IndexColumnInsert { get; set; }
        public bool IsEditColumn { get; set; }
        public string SqlName { get; set; }
        /// <summary>
        /// Nullable, so an unset digit count stays null rather than 0.
        /// </summary>
        public int? DecimalDigits { get; set; }
    }
}
