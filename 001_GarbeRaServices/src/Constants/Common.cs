using System.Threading.Tasks;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Constants
{
    public class Common
    {
        private static readonly IProjectService _projectService = ServiceProvider.GetService<IProjectService>();
        /// <summary>
        /// Contains multi-character tokens such as "!=" and "&gt;=", so callers matching by
        /// substring will also hit the single-character entries "!", "&gt;" and "=".
        /// </summary>
        public static readonly string[] SPECIAL_CHARACTERS = new string[] { "*", "&", "#", "\\", "/", "\"", "'", ".", ",", ";", ":", "?", "$", "@", "+", "-", "`", "<", ">", "%", "^", "{", "}", "~", "[", "]", "|", "!", "=", "!=", ">=", "<=", "\n", ",", "＿" };
        /// <summary>
        /// Includes ASCII space, several Unicode space widths, zero-width space and full-width
        /// punctuation, so field names with any of them can be caught.
        /// </summary>
        public static readonly string[] SPECIAL_CHARACTERS_DEFINE_FIELD = new string[] { "=", "`", "+", ">", "<", ",", "-", "!=", ">=", "<=", ".", "/", "!", "@", "#", "$", "%", "^", "&", "*", "'", "\\", ";", "{", "}", ":", "|", "[", "]", "\"", "?", "~", " ", "(", ")",
        "\u3000", " ", "\u00A0", "\u202F", "\u200B", "\u2002", "\u2003", "\u2004", "\u2005", "\u2006", "\u2007", "\u2008", "\u2009", "\u200A",
        "＿", "％", "！", "＂", "｀", "＃", "＄", "＆", "＇", "＊", "＋", "－", "，", "／", "＼", "：", "；", "＜", "＞", "＝", "？", "＠", "［", "］", "｛", "｝", "＾", "｜", "～", "。" };
        public static System.Collections.Generic.List<string> TIME_FORMATS = new System.Collections.Generic.List<string> { "hh:mm:ss", "Σhh:mm:ss", "Σhh:mm", "Σhhmm", "Thh:mm:ss", "hh:mm", "Thh:mm" };
        /// <summary>
        /// Ordered by numeric prefix; the prefixes keep the folders sorted the same way in a file
        /// listing.
        /// </summary>
        public static System.Collections.Generic.List<string> ROOT_FOLDERS_NAMES = new System.Collections.Generic.List<string> { "01_script", "02_log", "03_source", "04_table", "05_export", "06_chart" };
        public static string DBCOLLATION_IGNORE_CASE = "SQL_Latin1_General_CP1_CI_AS";
        // The table folder of a project (ROOT_FOLDERS_NAMES[3]).
        public const string Table_folder_name = "04_table";
        // Command names of the preview runs that the log detail starts (SUMMARIZE, CROSSTAB).
        public const string SUMMARIZE = "SUMMARIZE";
        public const string CROSSTAB = "CROSSTAB";
        // A folder import reports each file as "<file>$$<status>[$$<detail>…]"; the status is OK or
        // one of the codes below (the engine stand-in writes the same separator).
        public const string SEPARATOR = "$$";
        public const string NO_SHEET = "NO_SHEET";
        public const string FILE_STATUS_ERROR = "FILE_STATUS_ERROR";
        public const string START_LINE_EXCEEDED = "START_LINE_EXCEEDED";
        public const string MIVENOR_EXCEPTION = "MIVENOR_EXCEPTION";
        public const string _999_999_100097_CODE = "999-999-100097";
        /// <summary>
        /// Splits "project:table" into its parts. Example: "Sales: Orders" gives ("Sales",
        /// "Orders", mivenorPath of Sales). If the input has no colon, more than one colon, or a second
        /// part starting with a backslash (as in "C:\path"), it comes back unchanged with empty
        /// projectName and mivenorPath.
        /// </summary>
        public static async Task<(string projectName, string resolvedTableName, string mivenorPath)> ParseAndResolveTableNameAsync(string tableName, bool isGetReferenceInfo = true)
        {
            var projectName = string.Empty;
            var mivenorPath = string.Empty;
            var tableNameParts = tableName.Split(':');
            // The backslash check stops a Windows drive path from being read as a project
            // reference.
            if (tableNameParts.Length == 2 && !tableNameParts[1].StartsWith(@"\"))
            {
                var potentialProjectName = tableNameParts[0];
                // When lookup is on, the prefix counts only if a reference project with that name
                // exists; otherwise the whole string stays as the table name.
                if (isGetReferenceInfo)
                {
                    var referenceProject = await _projectService.GetReferenceProjectByProjectName(potentialProjectName);

                    if (referenceProject != null)
                    {
                        projectName = potentialProjectName;
                        // Only leading whitespace is trimmed, so "P: T" and "P:T" resolve to the
                        // same table, while trailing spaces are kept.
                        tableName = tableNameParts[1].TrimStart();
                        mivenorPath = referenceProject.MivenorPath;
                    }
                }
                else
                {
                    projectName = potentialProjectName;
                    tableName = tableNameParts[1].TrimStart();
                }
            }

            return (projectName, tableName, mivenorPath);
        }
    }
}
