/*
 * Holds an error response that System.Text.Json deserializes; each property is filled from the
 * JSON key named in its JsonPropertyName attribute. The keys mix camelCase, PascalCase and
 * snake_case, so each attribute must match the sender's key exactly. Members cover license status,
 * the position of a formula error and script-run flags. Missing keys leave nullable members null,
 * bools false and ints 0.
 */
using System.Text.Json.Serialization;
namespace GarbeRa.Services.Utils;

/// <summary>
/// 共通のエラーメッセージ用クラス
/// </summary>
public class MIVENORResError
{
    /// <summary>
    /// エラーコード
    /// </summary>
    [JsonPropertyName("errorCode")]
    public string? ErrorCode { get; set; }

    /// <summary>
    /// 詳細メッセージ
    /// </summary>
    [JsonPropertyName("detail")]
    public string? Detail { get; set; }

    /// <summary>
    /// パラメーター
    /// </summary>
    [JsonPropertyName("parameter")]
    public List<string>? ErrorParam { get; set; }

    /// <summary>
    /// エラーメッセージ
    /// </summary>
    [JsonPropertyName("messageError")]
    public string? MessageError { get; set; }

    /// <summary>
    /// ライセンス終了日
    /// </summary>
    [JsonPropertyName("expDate")]
    public DateTime? EndDate { get; set; }

    /// <summary>
    /// ライセンス開始日
    /// </summary>
    [JsonPropertyName("startDate")]
    public DateTime? StartDate { get; set; }

    /// <summary>
    /// ユーザー BD無効
    /// </summary>
    [JsonPropertyName("IsUserDisaled")]
    public bool IsUserDisaled { get; set; }

    /// <summary>
    /// ライセンス BD無効
    /// </summary>
    [JsonPropertyName("IsLicenseDisaled")]
    public bool IsLicenseDisaled { get; set; }

    /// <summary>
    /// ライセンス 有効
    /// </summary>
    [JsonPropertyName("IsLicenseValid")]
    public bool IsLicenseValid { get; set; }

    /// <summary>
    /// The key is spelled exactly like the property, in PascalCase.
    /// </summary>
    [JsonPropertyName("IsTerminalIdNotExistOrCancel")]
    public bool IsTerminalIdNotExistOrCancel { get; set; }

    [JsonPropertyName("formula")]
    public string? Formula { get; set; }

    /// <summary>
    /// An absent key leaves 0, which cannot be told apart from an error at index 0.
    /// </summary>
    [JsonPropertyName("error_index")]
    public int ErrorIndex { get; set; }

    [JsonPropertyName("selection_length")]
    public int SelectionLength { get; set; }

    [JsonPropertyName("index_line_error")]
    public int IndexLineError { get; set; }

    [JsonPropertyName("error_line")]
    public int ErrorLine { get; set; }

    [JsonPropertyName("is_need_send_file_to_AWS")]
    public bool IsNeedSendFileToAWS { get; set; }

    [JsonPropertyName("missing_keyword")]
    public string? MissingKeyword { get; set; }

    [JsonPropertyName("invalid_keyword")]
    public string? InvalidKeyword { get; set; }

    [JsonPropertyName("file_name")]
    public string? FileName { get; set; }

    /// <summary>
    /// The initializer equals the bool default, so a missing key still reads false.
    /// </summary>
    [JsonPropertyName("is_run_script")]
    public bool IsRunScript { get; set; } = false;

    /// <summary>
    /// Without an attribute, the JSON key is the property name Command itself, matched
    /// case-sensitively under default options.
    /// </summary>
    public string? Command { get; set; }

    [JsonPropertyName("is_incorrect_structure")]
    public bool IsIncorrectStructure { get; set; }
}
