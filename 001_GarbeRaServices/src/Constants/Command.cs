namespace GarbeRa.Services.Constants
{
    /// <summary>
    /// The keywords of the command language, each spelt as it stands in a command line, so a
    /// token of a command can be compared with them (ScriptService.GetCommandType).
    /// </summary>
    public static class Command
    {
        /// <summary>
        /// Every value is upper case. An ordinal, case-sensitive comparison therefore matches only
        /// command text that is also upper case, and the casing rule has to be applied where the
        /// comparison is made.
        /// </summary>
        public const string ACCESS = "ACCESS";
        public const string AGE = "AGE";
        public const string APPEND = "APPEND";
        public const string BENFORD = "BENFORD";
        public const string CHART = "CHART";
        public const string COMPILE = "COMPILE";
        public const string COMPLEMENT = "COMPLEMENT";
        public const string COPY = "COPY";
        public const string CREATE = "CREATE";
        public const string CROSSTAB = "CROSSTAB";
        public const string DATA = "DATA";
        public const string DEFINE = "DEFINE";
        public const string DELETE = "DELETE";
        public const string DELIMITED = "DELIMITED";
        public const string DEVIATION = "DEVIATION";
        public const string DOCUMENT = "DOCUMENT";
        public const string DUPLICATES = "DUPLICATES";
        public const string EMAIL = "EMAIL";
        public const string EVALUATE = "EVALUATE";
        /// <summary>
        /// Several keywords begin with another whole keyword: EXCELINFO with EXCEL, and
        /// FOLDEREXPORT with FOLDER. A prefix test would therefore read the longer command as the
        /// shorter one. Only equality of the whole token tells them apart.
        /// </summary>
        public const string EXCEL = "EXCEL";
        public const string EXCELINFO = "EXCELINFO";
        public const string EXPORT = "EXPORT";
        public const string EXTRACT = "EXTRACT";
        public const string FIELD = "FIELD";
        public const string FOLDER = "FOLDER";
        public const string FOLDEREXPORT = "FOLDEREXPORT";
        public const string FUZZYDUP = "FUZZYDUP";
        public const string FUZZYJOIN = "FUZZYJOIN";
        public const string GAPS = "GAPS";
        public const string GROUPEXTRACT = "GROUPEXTRACT";
        public const string HISTOGRAM = "HISTOGRAM";
        public const string IMPORT = "IMPORT";
        public const string JOIN = "JOIN";
        public const string LOG = "LOG";
        public const string MOVE = "MOVE";
        public const string OPEN = "OPEN";
        public const string REFRESH = "REFRESH";
        public const string RELATION = "RELATION";
        public const string RENAME = "RENAME";
        public const string SAMPLE = "SAMPLE";
        public const string SCRIPT = "SCRIPT";
        public const string SEQUENCE = "SEQUENCE";
        public const string SIZE = "SIZE";
        public const string SORT = "SORT";
        public const string SOURCE = "SOURCE";
        public const string STRATIFY = "STRATIFY";
        public const string SUMMARIZE = "SUMMARIZE";
        public const string TABLE = "TABLE";
        public const string TEXTSPLIT = "TEXTSPLIT";
        public const string TYPE = "TYPE";
        public const string VERIFY = "VERIFY";
        public const string VSTACK = "VSTACK";
        public const string XML = "XML";

        public const string DO = "DO";
        public const string KEYWORDEXTRACT = "KEYWORDEXTRACT";
        public const string GROUPSUM = "GROUPSUM";
        public const string SECONDARY = "SECONDARY";
        public const string LINK = "LINK";
        public const string DOWNLOAD = "DOWNLOAD";
        /// <summary>
        /// From here on, several values hold two words joined by a single space. No single
        /// whitespace-split token can equal them, so they match only tokens rejoined with exactly
        /// one space.
        /// </summary>
        public const string SAMPLE_ON = "SAMPLE ON";
        public const string DEFINE_FIELD = "DEFINE FIELD";
        public const string DELETE_FIELD = "DELETE FIELD";
        public const string RENAME_FIELD = "RENAME FIELD";
        /// <summary>
        /// This has the same value as IMPORT, so both match the same text. Changing one without the
        /// other makes them stop agreeing.
        /// </summary>
        public const string COMMAND_NAME_IMPORT = "IMPORT";
        public const string COMMAND_NAME_IMPORT_FOLDER = "IMPORT FOLDER";
        public const string COMMAND_NAME_EXTRACT_EXCELINFO = "EXTRACT EXCELINFO";

        // Field type letters of the FIELD definitions: character, number, float, date.
        public const string COLUMN_TYPE_C = "C";
        public const string COLUMN_TYPE_N = "N";
        public const string COLUMN_TYPE_F = "F";
        public const string COLUMN_TYPE_D = "D";
    }
}
