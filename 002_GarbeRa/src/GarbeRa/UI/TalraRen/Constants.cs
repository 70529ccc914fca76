/*
 * Collects the enum and string constants the UI shares: progress bar modes, a language code, JSON
 * property names, a resource key, a URL scheme, room modes, error texts and message type tags. The
 * classes only hold values and have no behavior. Because these are const, their values are
 * compiled into every place that uses them, so changing one means rebuilding those users as well.
 */
namespace GarbeRa.UI.TalraRen
{
    /// <summary>
    /// Progress bar display mode.
    /// </summary>
    public enum ProgressBarDisplayMode
    {
        /// <summary>
        /// Only NoText is pinned to 0 and the rest follow as 1 to 5, so inserting or reordering
        /// members changes any stored or compared numeric value.
        /// </summary>
        NoText = 0,
        Percentage,
        CurrProgress,
        CustomText,
        TextAndPercentage,
        TextAndCurrProgress,
    }

    /// <summary>
    /// Languages code
    /// </summary>
    public static class LanguageCodes
    {
        public const string Japanese = "ja";
    }

    /// <summary>
    /// JSON property names
    /// </summary>
    public static class JsonPropertyNames
    {
        /// <summary>
        /// MessageTypes.Error has the same text, so the two can't be told apart by value alone.
        /// </summary>
        public const string Error = "error";
        public const string Detail = "detail";
        public const string Limit = "limit";
    }

    /// <summary>
    /// Resource keys
    /// </summary>
    public static class ResourceKeys
    {
        public const string NovaMessageDeleteHistory = "Nova_Message_Delete_History";
    }

    /// <summary>
    /// Url schemes
    /// </summary>
    public static class UrlSchemes
    {
        public const string About = "about:";
    }

    /// <summary>
    /// Room modes
    /// </summary>
    public static class RoomModes
    {
        public const string Manual = "manual";
        public const string Default = "default";
        public const string Help = "help";
    }

    /// <summary>
    /// Error codes
    /// </summary>
    public static class ErrorCodes
    {
        /// <summary>
        /// The two values differ in form, a plain phrase and an uppercase code, so no single naming
        /// rule yields both.
        /// </summary>
        public const string AccessDenied = "Access denied";
        public const string TableLimitExceeded = "NOVA_ERROR_TABLE_LIMIT_EXCEEDED";
    }

    /// <summary>
    /// Message types
    /// </summary>
    public static class MessageTypes
    {
        /// <summary>
        /// The tags up to GetTableInfo come before the response tags, and all of these use
        /// lowercase words joined by underscores.
        /// </summary>
        public const string SwitchModeRoom = "switch_mode_room";
        public const string TabControl = "tab_control";
        public const string GetListModels = "get_list_models";
        public const string GetListRooms = "get_list_rooms";
        public const string GetTableDirectory = "get_table_directory";
        public const string RenameRoom = "rename_room";
        public const string DeleteRoom = "delete_room";
        public const string GetHistory = "get_history";
        public const string NewRoom = "new_room";
        public const string SendMessage = "send_message";
        public const string SendQuickly = "send_quickly";
        public const string ExecuteScript = "execute_script";
        public const string UserReaction = "user_reaction";
        public const string MessageCustom = "message_custom";
        public const string DeleteMessageCustom = "delete_message_custom";
        public const string EditMessageCustom = "edit_message_custom";
        public const string AuthTokenExpired = "auth_token_expired";
        public const string GetTableInfo = "get_table_info";
        // Response types
        public const string Error = "error";
        public const string ErrorDenied = "error_denied";
        public const string AuthError = "auth_error";
        public const string AuthToken = "auth_token";
        public const string NoTableInfo = "no_table_info";
        public const string Chat = "chat";
        public const string Retry = "retry";
        public const string SendTablesFromApp = "send_tables_from_app";
        public const string SkipSuggestions = "skip_suggestions";
        public const string TableActive = "table_active";
        
        // Message type
        public const string UserScenario = "USER_SCENARIO";
        /// <summary>
        /// Unlike the tags above, this value is a readable phrase, and USER_SCENARIO just before it
        /// is uppercase.
        /// </summary>
        public const string UnknownMessageType = "Unknown message type";
    }
}
