/*
 * Defines a value/display string pair and a static, process-wide replacing flag.
 */
using GarbeRa.Services.Utils;

namespace GarbeRa.UI.Utils
{
    public class OptionsCombobox
    {
        public string Value { get; set; }
        public string Display { get; set; }
    }
    public class CheckSpecialReplaced
    {
        /// <summary>
        /// Static, so every caller reads and writes one shared value.
        /// </summary>
        public static bool IsReplacing { get; set; }
    }
}
