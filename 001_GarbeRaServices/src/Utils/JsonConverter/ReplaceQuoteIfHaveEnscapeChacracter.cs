/*
 * Converts string properties. Reading returns any JSON value as text, and writing replaces each
 * single quote with the literal sequence &$&$ before emitting a JSON string.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Utils.JsonConverter
{
    internal class ReplaceQuoteIfHaveEnscapeChacracter : JsonConverter<string>
    {
        public override string? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            using (JsonDocument document = JsonDocument.ParseValue(ref reader))
            {
                var root = document.RootElement;
                return root.ToString();
            }
        }

        public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
        {
            // For example, it's is written as it&$&$s. Read does not restore the quote.
            var strValue = value.Replace("'", "&$&$");
            JsonSerializer.Serialize(writer, strValue, value.GetType(), options);
        }
    }
}
