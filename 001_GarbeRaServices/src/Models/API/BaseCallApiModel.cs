/*
 * Shared base for API request bodies: its three properties serialize under snake_case keys, and
 * two take their defaults from AppSettingUtils when the object is constructed.
 */
using System.Text.Json.Serialization;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Models.API;

public class BaseCallApiModel
{
    [JsonPropertyName("language_setting")]
    public string Language { get; set; } = "ja";

    [JsonPropertyName("decimal_bit_precision")]
    public int DecimalBitPrecision { get; set; } = AppSettingUtils.DecimalBitPrecision;

    [JsonPropertyName("is_display_blank_date")]
    public bool IsDisplayBlankDate { get; set; } = AppSettingUtils.IsDisplayBlankDate;
}
