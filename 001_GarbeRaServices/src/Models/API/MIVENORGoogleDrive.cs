/*
 * Describes drive file entries and download jobs, and implements the Google API IDataStore. The
 * store keeps all GoogleUserModel tokens as one JSON dictionary, encrypted through
 * MIVENOREncryption and held in AppSettingUtils.GoogleToken. StoreAsync decrypts that setting,
 * deserializes it, sets one entry, then reserializes, encrypts and writes the whole dictionary
 * back. GetAsync reads one entry the same way. GoogleUserModel reads the name and email claims
 * from its ID token and converts itself into a TokenResponse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.IdentityModel.Tokens.Jwt;
using Google.Apis.Auth.OAuth2.Responses;
using Newtonsoft.Json;
using Google.Apis.Util.Store;
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using System.IO;
using GarbeRa.Services.Utils;
using GarbeRa.Services.Impl;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class MIVENORDriveFileInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public long? Size { get; set; }
        /// <summary>
        /// Private backing property for Type. It holds either an assigned value or Name, which the
        /// getter below replaces.
        /// </summary>
        private string _Type { get; set; }
        public string Type
        {
            get
            {
                // Recomputes only when the stored type equals Name. For example, Name
                // "report.xlsx" with _Type "report.xlsx" becomes ".XLSX" for a file, because
                // GetExtension keeps the dot. For a folder it becomes "Folder". The result is
                // stored, so later reads return it directly.
                if (_Type == Name)
                {
                    _Type = IsFolder ? "Folder" : System.IO.Path.GetExtension(Name).ToUpper();
                }
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }
        /// <summary>
        /// Defaults to true, so an entry counts as a folder until set otherwise.
        /// </summary>
        public bool IsFolder { get; set; } = true;
        public DateTime? Modified { get; set; }
        public string Status { get; set; } = "Waiting";
        public string DriveId { get; set; }
        public int Progress { get; set; }
        public DriveServiceEnum DriveType { get; set; }
        public MIVENORDriveFileInfo Clone()
        {
            // MemberwiseClone copies each field, and every field is a string, number, flag, date
            // or enum. Changing a property on the copy therefore does not affect the original.
            return (MIVENORDriveFileInfo)this.MemberwiseClone();
        }
    }

    public class ImportDriveScriptDownload
    {
        public int CommandLineInEditor { get; set; }
        public int CommandLine { get; set; }
        public string DownloadLocalPath { get; set; } = string.Empty;
        public string DeleteLocalPath { get; set; } = string.Empty;
        public List<MIVENORDriveFileInfo> DriverDownloadFiles { get; set; }
    }

    /// <summary>
    /// One encrypted setting holds every user. Each write rewrites the whole dictionary, so two
    /// writes that overlap can each read the same old value.
    /// </summary>
    public class MIVENORGoogleDataStore : IDataStore
    {
        public MIVENORGoogleDataStore()
        {
        }

        /// <summary>
        /// Acts only when the value is a GoogleUserModel; any other type is ignored. The entry key
        /// is the email claim from the ID token, or the passed key when that claim is null.
        /// </summary>
        public async Task StoreAsync<T>(string key, T value)
        {
            if (value is GoogleUserModel mivenorUserProfile)
            {
                var key1 = mivenorUserProfile.IdTokenJwtEmail;
                if (key1 == null)
                {
                    key1 = key;
                }

                var googleTokenDecrypt = MIVENOREncryption.DPApiDecryptString(AppSettingUtils.GoogleToken);
                // An empty or blank decrypted setting is treated as "{}", so deserialization
                // yields an empty dictionary instead of failing.
                if (string.IsNullOrWhiteSpace(googleTokenDecrypt))
                    googleTokenDecrypt = "{}";

                var data = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(googleTokenDecrypt);

                // The indexer overwrites any entry with the same key. Each value is itself a JSON
                // string inside the dictionary's JSON. System.Text.Json ignores the Newtonsoft
                // attributes, so keys inside use C# names such as AccessToken. The getter-only
                // IdTokenJwtName and IdTokenJwtEmail are also written, which parses the ID token.
                data[key1] = System.Text.Json.JsonSerializer.Serialize(mivenorUserProfile);
                AppSettingUtils.GoogleToken = MIVENOREncryption.DPApiEncryptString(System.Text.Json.JsonSerializer.Serialize(data));
                // No real asynchronous work happens; the method completes synchronously.
                await Task.CompletedTask;
            }
        }

        /// <summary>
        /// Returns default(T) for a blank key, an empty setting or a missing entry. Entries saved
        /// under an email claim are found only when the caller passes that email as the key.
        /// </summary>
        public async Task<T> GetAsync<T>(string key)
        {
            if (!string.IsNullOrWhiteSpace(key))
            {
                var googleTokenDecrypt = MIVENOREncryption.DPApiDecryptString(AppSettingUtils.GoogleToken);
                if (!string.IsNullOrWhiteSpace(googleTokenDecrypt) &&
                    System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(googleTokenDecrypt).TryGetValue(key, out var json))
                {
                    // Deserializes with System.Text.Json, matching the serializer StoreAsync used,
                    // so the property names line up.
                    return System.Text.Json.JsonSerializer.Deserialize<T>(json);
                }
            }

            return default(T);
        }

        /// <summary>
        /// Returns without touching the stored dictionary, so the entry for this key stays in the
        /// setting.
        /// </summary>
        public Task DeleteAsync<T>(string key)
        {
            return Task.CompletedTask;
        }

        public Task ClearAsync()
        {
            // Replaces the whole setting with an encrypted empty dictionary, which removes every
            // stored user at once.
            AppSettingUtils.GoogleToken = MIVENOREncryption.DPApiEncryptString("{}");
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// The Newtonsoft names follow OAuth token response fields such as "access_token". They apply
    /// only when this type passes through Newtonsoft.Json.
    /// </summary>
    public class GoogleUserModel
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; } = string.Empty;

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; } = string.Empty;

        [JsonProperty("token_type")]
        public string TokenType { get; set; } = string.Empty;

        [JsonProperty("expires_in")]
        public int ExpiresInSeconds { get; set; }

        [JsonProperty("scope")]
        public string Scope { get; set; } = string.Empty;

        [JsonProperty("id_token")]
        public string IdToken { get; set; }

        [JsonProperty("IssuedUtc")]
        public DateTime IssuedUtc { get; set; }

        /// <summary>
        /// Json web token name
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string IdTokenJwtName
        {
            get
            {
                // Returns null when there is no ID token, before any parsing happens.
                if (string.IsNullOrWhiteSpace(IdToken))
                    return null;

                // https://developers.google.com/identity/protocols/OpenIDConnect

                var jwt = new JwtSecurityTokenHandler().ReadJwtToken(IdToken);
                // Prefers the "name" claim and falls back to "given_name". It returns null when
                // neither claim is present.
                var fullnameClaim = jwt.Claims.FirstOrDefault(_ => _.Type == "name")?.Value;

                if (fullnameClaim == null)
                {
                    fullnameClaim = jwt.Claims.FirstOrDefault(_ => _.Type == "given_name")?.Value;
                    if (fullnameClaim == null)
                        return null;
                }

                return fullnameClaim;
            }
        }

        /// <summary>
        /// Json web token email
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string IdTokenJwtEmail
        {
            get
            {
                if (string.IsNullOrWhiteSpace(IdToken))
                    return null;

                var jwt = new JwtSecurityTokenHandler().ReadJwtToken(IdToken);
                // Returns the "email" claim or null. StoreAsync uses this value as the dictionary
                // key.
                return jwt.Claims.FirstOrDefault(_ => _.Type == "email")?.Value;
            }
        }

        /// <summary>
        /// Returns token response
        /// </summary>
        /// <returns>The token response</returns>
        public TokenResponse AsTokenResponse()
        {
            // Copies each token field one-to-one; the JWT-derived name and email are not part of
            // the result.
            return new TokenResponse
            {
                AccessToken = AccessToken,
                RefreshToken = RefreshToken,
                TokenType = TokenType,
                ExpiresInSeconds = ExpiresInSeconds,
                Scope = Scope,
                IdToken = IdToken,
                IssuedUtc = IssuedUtc,
            };
        }
    }

    public class ComboboxDriveUsers
    {
        public string Name { get; set; }
        public string Email { get; set; }
    }

    public class ImportDriveInfo
    {
        [JsonPropertyName("is_online_import")]
        public bool IsOnlineImport { get; set; }

        [JsonPropertyName("is_import_folder")]
        public bool IsImportFolder { get; set; }

        [JsonPropertyName("online_path")]
        public string OnlinePath { get; set; } = string.Empty;

        [JsonPropertyName("download_path")]
        public string DownloadPath { get; set; } = string.Empty;

        [JsonPropertyName("email_oauth")]
        public string Email { get; set; } = string.Empty;

        /// <summary>
        /// Fully qualified because Newtonsoft.Json is also imported. This hides ParsedCmd from
        /// System.Text.Json only.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public ParsedCmd ParsedCmd { get; set; }

        [JsonPropertyName("url_import_drive")]
        public string UrlImport { get; set; } = string.Empty;

        [JsonPropertyName("type_drive")]
        public string TypeDrive { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to false, so a body without is_download means no download.
        /// </summary>
        [JsonPropertyName("is_download")]
        public bool IsDownload { get; set; } = false;
    }

    public class UserInfoReadMessageListModel
    {
        /// <summary>
        /// Uses a camelCase key, unlike the snake_case keys of ImportDriveInfo.
        /// </summary>
        [JsonPropertyName("versionId")]
        public string VersionId { get; set; }
    }
}
