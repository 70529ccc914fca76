/*
 * Central table of endpoint addresses. Remote license and logging endpoints are built from the
 * fixed host in GetUrl. Local backend endpoints are built from GetHost, which joins the loopback
 * address with the configured API port. The static strings are computed once when the type
 * initializes, so the local ones keep whatever port AppSettingUtils.PortApi held at that moment.
 * UpdateStaticVarible must run after that port changes to rebuild them. Constants, the Nova
 * address and the bucket name are resolved once and are never refreshed.
 */
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Constants
{
    public class APIUrl
    {
        /// <summary>
        /// Environment choices; the only use shown here is the compile-time IsProduction constant.
        /// </summary>
        public enum ENVIRONMENT
        {
            DEVELOPMENT = 0,
            PRODUCTION = 1,
            STAGING = 2,
            DEVELOPMENT_CPP = 3,
            STAGING_CPP = 4,
            PRODUCTION_CPP = 5,

        }

        public static string AUTHENCATION_URL = $"https://api.{GetUrl()}/device/check";
        public static string CHECK_ALLOWED_NOVA_URL = $"https://api.{GetUrl()}/user/checkUseAI";
        public static string LICENSE_MANAGEMENT_URL = $"https://{GetUrl()}/";
        public static string USERINFO_READ_MESSAGE_LIST_URL = $"https://api.{GetUrl()}/userinfo/get";
        public static string VERSION_LIST_URL = $"https://api.{GetUrl()}/version/get";
        public static string SEND_USER_LOG_VERSION = $"https://api.{GetUrl()}/userinfo/sendinfo";
        public static string SEND_LOG_URL = $"https://api.{GetUrl()}/userlog/v2";
        public static string DOWNLOAD_URL = $"https://api.{GetUrl()}/userlog/download";
        public static string GET_GROUP_NAME_INFO_LOG_URL = $"https://api.{GetUrl()}/user/get_group_name";
        public static string GET_NEW_ACCESS_TOKEN = $"https://api.{GetUrl()}/device/refresh_token";
        public static string USERINFO_READ_MESSAGE_LIST_URL_V2 = $"https://api.{GetUrl()}/userinfo/v2/get";
        public static string VERSION_LIST_URL_V2 = $"https://api.{GetUrl()}/version/v2/get";
        public static string SEND_USER_LOG_VERSION_V2 = $"https://api.{GetUrl()}/userinfo/v2/sendinfo";
        public static string GET_GROUP_NAME_INFO_LOG_URL_V2 = $"https://api.{GetUrl()}/user/v2/get_group_name";
        /// <summary>
        /// Read from configuration once at type initialization, so later changes to the setting or
        /// the environment variable are not picked up by this field.
        /// </summary>
        public static string NOVA_AI_URL = GetUrlNova();
        /// <summary>
        /// Always true, because GetNovaAgentMode returns a fixed value.
        /// </summary>
        public static bool NOVA_AGENT_MODE = GetNovaAgentMode();
        public static string SEND_EMAIL_BATCH = $"https://api.{GetUrl()}/api/batch-mail/send";
        public static string GET_DATA_EXCEL_BYSHEETNAME = $"{GetHost()}/import/excel/preview";
        public static string GET_DATA_TEXT_FILE = $"{GetHost()}/import/csv/preview";
        public static string START_PROJECT = $"{GetHost()}/project/start";
        public static string MOVE_DIRECTORY = $"{GetHost()}/project/move_object";
        public static string CREATE_DIRECTORY = $"{GetHost()}/project/mkdir";
        public static string PARSE_SCRIPT = $"{GetHost()}/script/parse";
        public static string EXECUTE_SCRIPT = $"{GetHost()}/script/execute";
        public static string GET_TABLE_DATA = $"{GetHost()}/table/detail";
        public static string CREATE_SCRIPT = $"{GetHost()}/script";
        public static string GET_DATA_COLUMN_AFTER_CHANGE_FORMAT = $"{GetHost()}/import/format";
        public static string RENAME_DIR = $"{GetHost()}/project/rename_object";
        public static string REMOVE_DIR = $"{GetHost()}/project/remove_object";
        public static string COPY_PASTE = $"{GetHost()}/project/copy_paste";
        public static string VALIDATE_FORMULA = $"{GetHost()}/validate/formula";
        public static string VALIDATE_DELETE_FIELD = $"{GetHost()}/validate/delete_field";
        /// <summary>
        /// A const, so its value is compiled into every caller and changing it needs a rebuild of
        /// those callers.
        /// </summary>
        public const ENVIRONMENT IsProduction = ENVIRONMENT.PRODUCTION_CPP;
        public const string APP_DOWNLOAD_URL = "https://www.product-download.example/latest-download/";
        public const string FEATURE_DESCRIPTION_URL = "https://vendor.example/files/manual/manual_index.htm";
        public const string SUMMARY_HELP_URL = "https://manage-staging.vendor.example/";
        public const string EXTRACT_HELP_URL = "https://manage-staging.vendor.example/";
        public const string EXPORT_HELP_URL = "https://manage-staging.vendor.example/";
        public static string UPDATE_PROJECT = $"{GetHost()}/project/update";
        public static string VALIDATE_FORMULA_CONDITION = $"{GetHost()}/validate/formula-condition";
        public static string VALIDATE_DEPENDENT_COLUMN = $"{GetHost()}/validate/dependent-column";
        public static string KEEP_ALIVE = $"{GetHost()}/keepalive";
        /// <summary>
        /// Fixed bucket name, captured once from GetBucketName.
        /// </summary>
        public static string BUCKET_NAME = GetBucketName();
        public const string SEND_LOG_API_KEY = "SEND_LOG_API_KEY_PLACEHOLDER";
        public const string SEND_LOG_ERROR_API_KEY = "SEND_LOG_API_KEY_PLACEHOLDER_BE";
        public const string GROUP_USER_API_KEY = "GROUP_USER_API_KEY_PLACEHOLDER";
        public const int API_HEAD = 100;

        static string GetBucketName()
        {
            return "prod-mivenor-userlog";
        }

        /// <summary>
        /// Plain HTTP on the loopback address. The port is read from AppSettingUtils.PortApi at
        /// call time, so each call reflects the current setting even though the static fields do
        /// not.
        /// </summary>
        public static string GetHost()
        {
            return "http://127.0.0.1:" + AppSettingUtils.PortApi;
        }

        public static string GetUrl()
        {
            return "license-manage.vendor.example";
        }
        /// <summary>
        /// The setting NovaAiUrl (appSettings of the running program's .config) or the environment
        /// variable GARBERA_NOVA_AI_URL points Nova at another server (e.g. stubs/NovaServer).
        /// </summary>
        public static string GetUrlNova()
        {
            // The appSettings entry wins over the environment variable, which wins over the
            // built-in address; only a null result falls through to the next source.
            return System.Configuration.ConfigurationManager.AppSettings["NovaAiUrl"] ?? Environment.GetEnvironmentVariable("GARBERA_NOVA_AI_URL") ?? "https://prodtrain.ai-partner.example/v2";
        }
        public static bool GetNovaAgentMode()
        {
            return true;

        }

        /// <summary>
        /// Rebuilds all 19 GetHost-based URLs from the current port, covering every such field
        /// declared above. Remote URLs, NOVA_AI_URL, NOVA_AGENT_MODE and BUCKET_NAME stay as first
        /// initialized. Any new GetHost-based field must also be reassigned here, or it keeps the
        /// startup port.
        /// </summary>
        public static void UpdateStaticVarible()
        {
            GET_DATA_EXCEL_BYSHEETNAME = $"{GetHost()}/import/excel/preview";
            GET_DATA_TEXT_FILE = $"{GetHost()}/import/csv/preview";
            START_PROJECT = $"{GetHost()}/project/start";
            MOVE_DIRECTORY = $"{GetHost()}/project/move_object";
            CREATE_DIRECTORY = $"{GetHost()}/project/mkdir";
            PARSE_SCRIPT = $"{GetHost()}/script/parse";
            EXECUTE_SCRIPT = $"{GetHost()}/script/execute";
            GET_TABLE_DATA = $"{GetHost()}/table/detail";
            CREATE_SCRIPT = $"{GetHost()}/script";
            GET_DATA_COLUMN_AFTER_CHANGE_FORMAT = $"{GetHost()}/import/format";
            RENAME_DIR = $"{GetHost()}/project/rename_object";
            REMOVE_DIR = $"{GetHost()}/project/remove_object";
            COPY_PASTE = $"{GetHost()}/project/copy_paste";
            VALIDATE_FORMULA = $"{GetHost()}/validate/formula";
            UPDATE_PROJECT = $"{GetHost()}/project/update";
            VALIDATE_FORMULA_CONDITION = $"{GetHost()}/validate/formula-condition"; ;
            VALIDATE_DEPENDENT_COLUMN = $"{GetHost()}/validate/dependent-column";
            KEEP_ALIVE = $"{GetHost()}/keepalive";
            VALIDATE_DELETE_FIELD = $"{GetHost()}/validate/delete_field";
        }
    }
}
