/*
 * Release entry for one version, read from camelCase JSON keys. It also has a local flag marking
 * the latest version.
 */
using System.Text.Json.Serialization;
using System;

namespace GarbeRa.Services.Models.API
{
    public class VersionListModel
    {
        [JsonPropertyName("versionReleaseDate")]
        public DateTime? VersionReleaseDate { get; set; }

        [JsonPropertyName("versionReleaseNote")]
        public string VersionReleaseNote { get; set; }

        /// <summary>
        /// The lowercase C# name does not change the JSON key, which stays
        /// "versionReleaseNoteEngVer".
        /// </summary>
        [JsonPropertyName("versionReleaseNoteEngVer")]
        public string versionReleaseNoteEngVer { get; set; }

        [JsonPropertyName("versionNumber")]
        public string VersionNumber { get; set; }

        [JsonPropertyName("versionId")]
        public string VersionId { get; set; }

        /// <summary>
        /// Has no JsonPropertyName, so it travels as "IsLastestVerision" if serialized.
        /// </summary>
        public bool IsLastestVerision { get; set; }

        [JsonPropertyName("titleEngVer")]
        public string TitleEngVer { get; set; }

        [JsonPropertyName("titleJaVer")]
        public string TitleJaVer { get; set; }
    }
}
