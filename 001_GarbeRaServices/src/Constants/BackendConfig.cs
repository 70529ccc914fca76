/*
 * JSON shape holding an optional backend port under the "port" key.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Constants
{
	public class BackendConfig
	{
		[JsonPropertyName("port")]
		public int? Port { get; set; }
	}
}
