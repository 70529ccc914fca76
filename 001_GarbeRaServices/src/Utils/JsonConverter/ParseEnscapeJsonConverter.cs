/*
 * Converts string properties. Reading accepts any JSON value and returns its text, and writing
 * turns single quotes into double quotes before emitting a JSON string.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Utils.JsonConverter
{
    public class ParseEnscapeJsonConverter : JsonConverter<string>
    {
        public override string? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            using (JsonDocument document = JsonDocument.ParseValue(ref reader))
            {
                var root = document.RootElement;
                // A JSON string comes back unescaped, while an object or array comes back as its
                // raw JSON text.
                return root.ToString();
            }
        }

        public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
        {
            var strValue = value.Replace("'", "\"");
            JsonSerializer.Serialize(writer, strValue, value.GetType(), options);
        }
    }
}
