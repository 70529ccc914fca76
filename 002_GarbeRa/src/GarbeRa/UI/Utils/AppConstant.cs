/*
 * Holds the fixed data that the UI shares: command names and command words for log entries, option
 * lists of Value and Display pairs for combo boxes, and lookup tables. The tables turn a column
 * type into a letter code or type name and back, turn a filter condition into operator text, and
 * turn the program's lowercase date format notation into .NET custom format strings. Every member
 * is a constant, a static field or a nested type, so there is no per-instance state. Static fields
 * are built once, in the order written, on the first read of any of them, and the localized
 * Display texts are taken from the Languages resources at that moment. The lists and dictionaries
 * stay mutable afterwards and are shared by every caller.
 */
using System.Diagnostics;
using System.Reflection;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;

namespace GarbeRa.UI.Utils;

/// <summary>
/// Members are reached through the type name, for example AppConstant.SCREEN_SORT or
/// AppConstant.MappingTypeColumn[TypeColumn.Int]. Reading a const does not start type
/// initialization, because the value is copied into the caller. Reading any static field does start
/// it. If any initializer throws, for example on a duplicate dictionary key or a failing resource
/// lookup, every later static field read throws TypeInitializationException.
/// </summary>
public class AppConstant
{
    /// <summary>
    /// As a const, this text is copied into each calling assembly at compile time, so a changed
    /// value reaches another assembly only after that assembly is rebuilt. The same holds for every
    /// const in this class.
    /// </summary>
    public const string POPUP_TITLE_MESSAGE_CLOSE = "GARBERA";
    /// <summary>
    /// The same one-character text is the Value of the single-quote entry in OpptionQuotationMark,
    /// so a chosen Value can be compared with this constant by plain string equality.
    /// </summary>
    public const string SINGLE_QUOTES = "'";
    /// <summary>
    /// The escape \" yields a string of one double-quote character, equal to the Value of the
    /// double-quote entry in OpptionQuotationMark.
    /// </summary>
    public const string DOUBLE_QUOTES = "\"";
    /// <summary>
    /// Read as a regular expression, this is a one-character class that matches a line feed, the
    /// ideographic space U+3000 or a slash. Replacing every match with an empty string turns the
    /// header text "Sales/Q1" into "SalesQ1". A carriage return, a tab or an ASCII space is not in
    /// the class and stays.
    /// </summary>
    public const string INVALID_HEADER_COLUMN_NAME_CHARACTER = "[\n\u3000/]";

    // The command name each log entry holds (Log.Command), one per kind of command; the log
    // export names each command by it.
    public const string SCREEN_OPEN = "OPEN";
    /// <summary>
    /// IMPORT is the start of IMPORT FOLDER and sits inside TEMPLATE IMPORT, so a StartsWith or
    /// Contains test with this value also matches those commands. Only whole-string equality tells
    /// the three apart.
    /// </summary>
    public const string SCREEN_IMPORT = "IMPORT";
    public const string SCREEN_IMPORT_FOLDER = "IMPORT FOLDER";
    public const string SCREEN_TEMPLATEIMPORT = "TEMPLATE IMPORT";
    /// <summary>
    /// EXTRACT is likewise the start of EXTRACT EXCELINFO and the end of GROUPEXTRACT and
    /// KEYWORDEXTRACT, so it too needs a whole-string comparison to pick out just this command.
    /// </summary>
    public const string SCREEN_EXTRACT = "EXTRACT";
    public const string SCREEN_SORT = "SORT";
    /// <summary>
    /// JOIN is the tail of FUZZYJOIN, so a Contains or EndsWith test on JOIN matches both joins.
    /// </summary>
    public const string SCREEN_JOIN = "JOIN";
    public const string SCREEN_FUZZYJOIN = "FUZZYJOIN";
    public const string SCREEN_APPEND = "APPEND";
    public const string SCREEN_VSTACK = "VSTACK";
    public const string SCREEN_SUMMARIZE = "SUMMARIZE";
    public const string SCREEN_CROSSTAB = "CROSSTAB";
    public const string SCREEN_GROUPSUM = "GROUPSUM";
    public const string SCREEN_AGE = "AGE";
    public const string SCREEN_SAMPLE = "SAMPLE";
    public const string SCREEN_EVALUATE = "EVALUATE";
    public const string SCREEN_COMPILE = "COMPILE";
    public const string SCREEN_COMPLEMENT = "COMPLEMENT";
    public const string SCREEN_DUPLICATES = "DUPLICATES";
    public const string SCREEN_FUZZYDUP = "FUZZYDUP";
    public const string SCREEN_GAPS = "GAPS";
    public const string SCREEN_SEQUENCE = "SEQUENCE";
    public const string SCREEN_BENFORD = "BENFORD";
    public const string SCREEN_VERIFY = "VERIFY";
    public const string SCREEN_DEVIATION = "DEVIATION";
    public const string SCREEN_HISTOGRAM = "HISTOGRAM";
    public const string SCREEN_STRATIFY = "STRATIFY";
    public const string SCREEN_TEXTSPLIT = "TEXTSPLIT";
    public const string SCREEN_GROUPEXTRACT = "GROUPEXTRACT";
    public const string SCREEN_KEYWORDEXTRACT = "KEYWORDEXTRACT";
    public const string SCREEN_EXTRACTEXCELINFO = "EXTRACT EXCELINFO";
    /// <summary>
    /// EXPORT also ends FOLDEREXPORT and each CREATE, DELETE, MOVE, COPY and RENAME EXPORT name
    /// below. Any test looser than equality therefore picks up those six other commands as well.
    /// </summary>
    public const string SCREEN_EXPORT = "EXPORT";
    public const string SCREEN_FOLDEREXPORT = "FOLDEREXPORT";
    public const string SCREEN_DOCUMENT = "DOCUMENT";
    /// <summary>
    /// The value is only DEFINE, which also starts DEFINE TYPE FIELD and DEFINE RELATION CHART, so
    /// a prefix test on it matches all three.
    /// </summary>
    public const string SCREEN_DEFINE_FIELD = "DEFINE";
    public const string SCREEN_DEFINETYPEFIELD = "DEFINE TYPE FIELD";
    /// <summary>
    /// RENAME FIELD starts with the RENAME word below, so a test for that verb catches this command
    /// along with the five RENAME names for the object kinds.
    /// </summary>
    public const string SCREEN_RENAMEFIELD = "RENAME FIELD";
    /// <summary>
    /// CREATE CHART and CREATE DATA CHART both start with the CREATE word below and both end in
    /// CHART, as do DEFINE RELATION CHART and REFRESH DATA CHART. CREATE CHART is not a substring
    /// of any other name, so a Contains test on it finds only this command.
    /// </summary>
    public const string SCREEN_CREATE_CHART = "CREATE CHART";
    public const string SCREEN_CREATE_DATA_CHART = "CREATE DATA CHART";
    public const string SCREEN_DEFINE_RELATION_CHART = "DEFINE RELATION CHART";
    public const string SCREEN_REFRESH_DATA_CHART = "REFRESH DATA CHART";
    /// <summary>
    /// From here the names come in five groups, CREATE, DELETE, MOVE, COPY and RENAME, each
    /// covering SCRIPT, TABLE, LOG, SOURCE and EXPORT in that order. Each name is the verb word
    /// defined further down, a single space, then the object kind; for example SCREEN_MOVE_TABLE is
    /// "MOVE" + " " + "TABLE". Keeping the groups parallel lets a name be built from, or split
    /// into, its two parts.
    /// </summary>
    public const string SCREEN_CREATE_SCRIPT = "CREATE SCRIPT";
    public const string SCREEN_CREATE_TABLE = "CREATE TABLE";
    public const string SCREEN_CREATE_LOG = "CREATE LOG";
    public const string SCREEN_CREATE_SOURCE = "CREATE SOURCE";
    public const string SCREEN_CREATE_EXPORT = "CREATE EXPORT";
    public const string SCREEN_DELETE_SCRIPT = "DELETE SCRIPT";
    public const string SCREEN_DELETE_TABLE = "DELETE TABLE";
    public const string SCREEN_DELETE_LOG = "DELETE LOG";
    public const string SCREEN_DELETE_SOURCE = "DELETE SOURCE";
    public const string SCREEN_DELETE_EXPORT = "DELETE EXPORT";
    public const string SCREEN_MOVE_SCRIPT = "MOVE SCRIPT";
    public const string SCREEN_MOVE_TABLE = "MOVE TABLE";
    public const string SCREEN_MOVE_LOG = "MOVE LOG";
    public const string SCREEN_MOVE_SOURCE = "MOVE SOURCE";
    public const string SCREEN_MOVE_EXPORT = "MOVE EXPORT";
    public const string SCREEN_COPY_SCRIPT = "COPY SCRIPT";
    public const string SCREEN_COPY_TABLE = "COPY TABLE";
    public const string SCREEN_COPY_LOG = "COPY LOG";
    public const string SCREEN_COPY_SOURCE = "COPY SOURCE";
    public const string SCREEN_COPY_EXPORT = "COPY EXPORT";
    public const string SCREEN_RENAME_SCRIPT = "RENAME SCRIPT";
    public const string SCREEN_RENAME_TABLE = "RENAME TABLE";
    public const string SCREEN_RENAME_LOG = "RENAME LOG";
    public const string SCREEN_RENAME_SOURCE = "RENAME SOURCE";
    public const string SCREEN_RENAME_EXPORT = "RENAME EXPORT";

    // Words of the command texts that the log export looks for.
    public const string TO_SCREEN = "TO SCREEN";
    /// <summary>
    /// Unlike the verb words that follow, COMPUTED occurs in none of the SCREEN_ names above.
    /// </summary>
    public const string COMPUTED = "COMPUTED";
    /// <summary>
    /// Equal to the first word of every SCREEN_CREATE_ name and of CREATE CHART and CREATE DATA
    /// CHART. StartsWith(APP_CREATE) therefore holds for seven command names: the five object kinds
    /// and the two chart creations.
    /// </summary>
    public const string APP_CREATE = "CREATE";
    /// <summary>
    /// DELETE starts exactly the five SCREEN_DELETE_ names, and no other command name above
    /// contains it.
    /// </summary>
    public const string DELETE = "DELETE";
    /// <summary>
    /// COPY starts exactly the five SCREEN_COPY_ names, and no other command name above contains
    /// it.
    /// </summary>
    public const string COPY = "COPY";
    /// <summary>
    /// MOVE starts exactly the five SCREEN_MOVE_ names, and no other command name above contains
    /// it.
    /// </summary>
    public const string MOVE = "MOVE";
    /// <summary>
    /// RENAME starts six command names: the five object kinds and RENAME FIELD.
    /// </summary>
    public const string RENAME = "RENAME";
    public const string LINK = "LINK";
    public const string ACCOUNT = "ACCOUNT";
    public const string FILE = "FILE";
    public const string DOWNLOAD = "DOWNLOAD";
    /// <summary>
    /// FOLDER also appears inside IMPORT FOLDER and FOLDEREXPORT. A search for it in text holding
    /// those command names finds a match even where no separate FOLDER word is present.
    /// </summary>
    public const string FOLDER = "FOLDER";

    /// <summary>The extension of script files.</summary>
    public const string APP_EXTENSION_SCP = ".scp";

    /// <summary>Start and end of the block comment that heads an exported script.</summary>
    public const string S_SPLASH = "/*";
    public const string E_SPLASH = "*/";

    /// <summary>The password characters of a text box: String shows the text as typed.</summary>
    public static class TypeTextBox
    {
        /// <summary>
        /// It is a char rather than a string, so it can be assigned straight to a char property
        /// such as a text box PasswordChar.
        /// </summary>
        public const char String = '\0';
    }

    /// <summary>
    /// Holds seven entries, indexed 0 to 6: colon, semicolon, comma, tab, space, an empty string
    /// and a two-character sequence. The first six follow the order of the colon, semicolon, comma,
    /// tab, space and custom labels in OpptionDelimiterCharacter, so the custom label's position
    /// holds the empty string here. Position 6 has no label there, and the same two characters make
    /// up the range texts in MappingCondition. The trailing ! only quiets nullable warnings and
    /// does nothing at run time.
    /// </summary>
    public static readonly string[] DelimiterCharacter = new string[] { ":", ";", ",", "\t", " ", "", "☘\uFE0E" }!;
    /// <summary>
    /// The explicit numbers fix each member's int value, so (OutputType)1 is TABLE. A cast from any
    /// other int, such as 2, gives an unnamed value rather than an error, so a switch on it needs a
    /// default branch.
    /// </summary>
    public enum OutputType
    {
        /// <summary>
        /// SCREEN is 0, so default(OutputType) and an unset field of this type mean SCREEN.
        /// </summary>
        SCREEN = 0,
        TABLE = 1
    }
    /// <summary>
    /// Every member except Random has a one-letter code in MappingTypeColumn and, through that
    /// letter, a type name in FieldType. MappingTypeColumnReverse turns either spelling back into
    /// the member. The numbers do not follow the letter order: Int is 2 while Float is 4.
    /// </summary>
    public enum TypeColumn
    {
        /// <summary>
        /// String is 0, so default(TypeColumn) is String.
        /// </summary>
        String = 0,
        Datetime = 1,
        Int = 2,
        /// <summary>
        /// Random has no entry in MappingTypeColumn and is no value in MappingTypeColumnReverse, so
        /// no letter code or type name leads to or from it. The indexer lookup
        /// MappingTypeColumn[TypeColumn.Random] throws KeyNotFoundException.
        /// </summary>
        Random = 3,
        Float = 4
    }
    /// <summary>
    /// Numbers are pinned from 0 to 20, so adding a member at the end leaves the others unchanged,
    /// while renumbering would change what an int cast back to this enum means. MappingCondition
    /// gives operator text for most members, but several members share one text, so the text alone
    /// cannot show which member produced it.
    /// </summary>
    public enum TypeCondition
    {
        /// <summary>
        /// BiggerThan maps to "&gt;", the same text as IsAfter. Being 0, it is also
        /// default(TypeCondition).
        /// </summary>
        BiggerThan = 0,
        LessThan = 1,
        GreaterThanOrEqualTo = 2,
        LessThanOrEqualTo = 3,
        /// <summary>
        /// Equal maps to "=", a text shared with IsSame and OrEqual.
        /// </summary>
        Equal = 4,
        NotEqual = 5,
        /// <summary>
        /// WithinRange and OutRange map to the identical sequence in MappingCondition, so that
        /// dictionary cannot tell an inside-range condition from an outside-range one; the member
        /// itself must be kept.
        /// </summary>
        WithinRange = 6,
        OutRange = 7,
        /// <summary>
        /// Custom is one of four members with no entry in MappingCondition; the others are
        /// WithinRangeDatetime, OutRangeDatetime and Color. An indexer lookup for any of them
        /// throws KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        Custom = 8,
        /// <summary>
        /// Empty maps to the equals operator followed by a pair of double quotes, a comparison with
        /// an empty quoted text. NotEmpty uses &lt;&gt; with the same pair.
        /// </summary>
        Empty = 9,
        NotEmpty = 10,
        /// <summary>
        /// IsSame through IsSameOrBefore reuse the operator texts of the numeric conditions. IsSame
        /// and NotSame match Equal and NotEqual, IsBefore and IsAfter match LessThan and
        /// BiggerThan, and IsSameOrAfter and IsSameOrBefore match the two or-equal forms.
        /// </summary>
        IsSame = 11,
        NotSame = 12,
        IsBefore = 13,
        IsAfter = 14,
        IsSameOrAfter = 15,
        IsSameOrBefore = 16,
        WithinRangeDatetime = 17,
        OutRangeDatetime = 18,
        OrEqual = 19,
        Color = 20
    }
    public enum TypeFiltering
    {
        @and = 0,
        @or = 1,
        /// <summary>
        /// replace needs no @ because it is no keyword, so its text and its identifier are the
        /// same.
        /// </summary>
        replace = 2
    }
    /// <summary>
    /// 入力制限：100000
    /// </summary>
    public const int MarkToCancel = 100000;
    /// <summary>
    /// These int constants are copied into callers at compile time like the string constants, and
    /// nothing in this class gives them a unit.
    /// </summary>
    public const int DISPLAY_COLUMN_WIDTH_MAX_JA = 820;
    public const int CONDITION_MAX_CHARACTER = 1052;
    public const int DISPLAY_COMBOBOX_ARROW_WIDTH_ENG = 448;
    /// <summary>
    /// Read once during type initialization from the file version resource of the assembly that
    /// holds this class, so it reflects the built file. When the file has no version text,
    /// FileVersion is null and the literal after ?? is used instead.
    /// </summary>
    public static readonly string APPLICATION_VERSION = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion ?? "2.3.3";
    /// <summary>
    /// フィールドの制限の文字を定義する
    /// </summary>
    public static readonly string[] SPECIAL_CHARACTERS_DEFINE_FIELD = {
        "=", "`", "+", ">", "<", ",", "-", "!=", ">=", "<=", ".", "/", "!", "@", "#", "$", "%", "^", "&", "*", "'", "\\", ";", "{", "}", ":", "|", "[", "]", "\"", "?", "~",
        " ", "(", ")", "\u3000", " ", "\u00A0", "\u202F", "\u200B", "\u2002", "\u2003", "\u2004", "\u2005", "\u2006", "\u2007", "\u2008", "\u2009", "\u200A",
        "＿", "％", "！", "＂", "｀", "＃", "＄", "＆", "＇", "＊", "＋", "－", "，", "／", "＼", "：", "；", "＜", "＞", "＝", "？", "＠", "［", "］", "｛", "｝", "＾", "｜", "～", "。"};
    /// <summary>
    /// 定義するフィールドのスペースを定義
    /// </summary>
    public static readonly string[] SPECIAL_SPACE = { "\u3000", " ", "\u00A0", "\u202F", "\u200B", "\u2002", "\u2003", "\u2004", "\u2005", "\u2006", "\u2007", "\u2008", "\u2009", "\u200A" };
    /// <summary>
    /// Keys mix bare numeric codes with codes that contain an underscore; values are the texts
    /// shown for them. The 467 entry takes its text from resources once at type initialization, and
    /// the 468 entry is a fixed prefix. The last four codes all share one fixed text. A key that is
    /// already present makes Add in the initializer throw, and the whole class then fails to
    /// initialize.
    /// </summary>
    public static readonly Dictionary<string, string> ListMIVENORError = new()
    {
        { "467",Languages._020016_002},
        { "468","Error Name Table : "},
        { "020016_003","does not exist" },
        { "020016_004","does not exist" },
        { "020016_005","does not exist" },
        { "020016_006","does not exist" }
    };
    /// <summary>
    /// Opptions
    /// </summary>

    public static readonly List<OptionsCombobox> OptionsLanguageType = new()
    {
        new OptionsCombobox{Value="ja", Display="日本語 (日本)"},
        new OptionsCombobox{Value="en", Display="English (United States)"},
    };

    /// <summary>
    /// Value is the encoding name exactly as written here, and Display is its localized label, read
    /// once at type initialization. The list order is the order shown, so position 0 is EUC-JP.
    /// Some Values differ only by a suffix, such as BIG5-HKSCS, BIG5-HKSCS:1999, BIG5-HKSCS:2001
    /// and BIG5-HKSCS:2004, so a match must compare the full Value.
    /// </summary>
    public static readonly List<OptionsCombobox> OpptionEncoding = new()
    {
        new OptionsCombobox{Value="EUC-JP", Display= Languages.Character_Encoding_Import_Functions_EUC_JP},
        new OptionsCombobox{Value="SHIFT_JIS", Display= Languages.Character_Encoding_Import_Functions_SHIFT_JIS },
        new OptionsCombobox{Value="ISO-2022-JP", Display= Languages.Character_Encoding_Import_Functions_ISO_2022_JP },
        new OptionsCombobox{Value="CP932", Display= Languages.Character_Encoding_Import_Functions_CP932 },
        new OptionsCombobox{Value="ISO-2022-JP-1", Display= Languages.Character_Encoding_Import_Functions_ISO_2022_JP_1 },
        new OptionsCombobox{Value="ISO-2022-JP-2", Display= Languages.Character_Encoding_Import_Functions_ISO_2022_JP_2 },
        new OptionsCombobox{Value="ISO-2022-JP-MS", Display= Languages.Character_Encoding_Import_Functions_ISO_2022_JP_MS },
        new OptionsCombobox{Value="CP1256", Display= Languages.Character_Encoding_Import_Functions_CP1256 },
        new OptionsCombobox{Value="ISO-8859-6", Display= Languages.Character_Encoding_Import_Functions_ISO_8859_6 },
        new OptionsCombobox{Value="MacArabic", Display= Languages.Character_Encoding_Import_Functions_MacArabic },
        new OptionsCombobox{Value="ARMSCII-8", Display= Languages.Character_Encoding_Import_Functions_ARMSCII_8 },
        new OptionsCombobox{Value="ASCII", Display= Languages.Character_Encoding_Import_Functions_ASCII },
        new OptionsCombobox{Value="ISO-8859-4", Display= Languages.Character_Encoding_Import_Functions_ISO_8859_4 },
        new OptionsCombobox{Value="BIG5-HKSCS:1999", Display= Languages.Character_Encoding_Import_Functions_BIG5_HKSCS1999 },
        new OptionsCombobox{Value="BIG5-HKSCS", Display= Languages.Character_Encoding_Import_Functions_BIG5_HKSCS },
        new OptionsCombobox{Value="BIG5", Display= Languages.Character_Encoding_Import_Functions_BIG5 },
        new OptionsCombobox{Value="UTF-7", Display= Languages.Character_Encoding_Import_Functions_UTF_7 },
        new OptionsCombobox{Value="C99", Display= Languages.Character_Encoding_Import_Functions_C99 },
        new OptionsCombobox{Value="ISO-8859-14", Display= Languages.Character_Encoding_Import_Functions_ISO_8859_14 },
        new OptionsCombobox{Value="ISO-8859-2", Display= Languages.Character_Encoding_Import_Functions_ISO_8859_2 },
        new OptionsCombobox{Value="MacCroatian", Display= Languages.Character_Encoding_Import_Functions_MacCroatian },
        new OptionsCombobox{Value="PT154", Display= Languages.Character_Encoding_Import_Functions_PT154 },
        new OptionsCombobox{Value="CP1131", Display= Languages.Character_Encoding_Import_Functions_CP1131 },
        new OptionsCombobox{Value="ISO-8859-5", Display= Languages.Character_Encoding_Import_Functions_ISO_8859_5 },
        new OptionsCombobox{Value="CP1250", Display= Languages.Character_Encoding_Import_Functions_CP1250 },
        new OptionsCombobox{Value="MacCentralEurope", Display= Languages.Character_Encoding_Import_Functions_MacCentralEurope },
        new OptionsCombobox{Value="CP1252", Display= Languages.Character_Encoding_Import_Functions_CP1252 },
        new OptionsCombobox{Value="CP1257", Display= Languages.Character_Encoding_Import_Functions_CP1257 },
        new OptionsCombobox{Value="ISO-8859-13", Display= Languages.Character_Encoding_Import_Functions_ISO_8859_13 },
        new OptionsCombobox{Value="Georgian-Academy", Display= Languages.Character_Encoding_Import_Functions_Georgian_Academy },
        new OptionsCombobox{Value="Georgian-PS", Display= Languages.Character_Encoding_Import_Functions_Georgian_PS },
        new OptionsCombobox{Value="CP1253", Display= Languages.Character_Encoding_Import_Functions_CP1253 },
        new OptionsCombobox{Value="ISO-8859-7", Display= Languages.Character_Encoding_Import_Functions_ISO_8859_7 },
        new OptionsCombobox{Value="MacGreek", Display= Languages.Character_Encoding_Import_Functions_MacGreek },
        new OptionsCombobox{Value="CP1255", Display= Languages.Character_Encoding_Import_Functions_CP1255 },
        new OptionsCombobox{Value="CP862", Display= Languages.Character_Encoding_Import_Functions_CP862 },
        new OptionsCombobox{Value="ISO-8859-8", Display= Languages.Character_Encoding_Import_Functions_ISO_8859_8 },
        new OptionsCombobox{Value="MacHebrew", Display= Languages.Character_Encoding_Import_Functions_MacHebrew },
        new OptionsCombobox{Value="HP-ROMAN8", Display= Languages.Character_Encoding_Import_Functions_HP_ROMAN8 },
        new OptionsCombobox{Value="MacIceland", Display= Languages.Character_Encoding_Import_Functions_MacIceland },
        new OptionsCombobox{Value="UCS-2", Display= Languages.Character_Encoding_Import_Functions_UCS_2 },
        new OptionsCombobox{Value="UCS-2-INTERNAL", Display= Languages.Character_Encoding_Import_Functions_UCS_2_INTERNAL },
        new OptionsCombobox{Value="UCS-2BE", Display= Languages.Character_Encoding_Import_Functions_UCS_2BE },
        new OptionsCombobox{Value="UCS-2LE", Display= Languages.Character_Encoding_Import_Functions_UCS_2LE },
        new OptionsCombobox{Value="UTF-16", Display= Languages.Character_Encoding_Import_Functions_UTF_16 },
        new OptionsCombobox{Value="UTF-16BE", Display= Languages.Character_Encoding_Import_Functions_UTF_16BE },
        new OptionsCombobox{Value="UTF-16LE", Display= Languages.Character_Encoding_Import_Functions_UTF_16LE },
        new OptionsCombobox{Value="UCS-4", Display= Languages.Character_Encoding_Import_Functions_UCS_4 },
        new OptionsCombobox{Value="UCS-4-INTERNAL", Display= Languages.Character_Encoding_Import_Functions_UCS_4_INTERNAL },
        new OptionsCombobox{Value="UCS-4BE", Display= Languages.Character_Encoding_Import_Functions_UCS_4BE },
        new OptionsCombobox{Value="UCS-4LE", Display= Languages.Character_Encoding_Import_Functions_UCS_4LE },
        new OptionsCombobox{Value="UTF-32", Display= Languages.Character_Encoding_Import_Functions_UTF_32 },
        new OptionsCombobox{Value="UTF-32BE", Display= Languages.Character_Encoding_Import_Functions_UTF_32BE },
        new OptionsCombobox{Value="UTF-32LE", Display= Languages.Character_Encoding_Import_Functions_UTF_32LE },
        new OptionsCombobox{Value="UTF-8", Display= Languages.Character_Encoding_Import_Functions_UTF_8 },
        new OptionsCombobox{Value="RK1048", Display= Languages.Character_Encoding_Import_Functions_RK1048 },
        new OptionsCombobox{Value="JOHAB", Display= Languages.Character_Encoding_Import_Functions_JOHAB },
        new OptionsCombobox{Value="CP949", Display= Languages.Character_Encoding_Import_Functions_CP949 },
        new OptionsCombobox{Value="EUC-KR", Display= Languages.Character_Encoding_Import_Functions_EUC_KR },
        new OptionsCombobox{Value="ISO-2022-KR", Display= Languages.Character_Encoding_Import_Functions_ISO_2022_KR },
        new OptionsCombobox{Value="CP1133", Display= Languages.Character_Encoding_Import_Functions_CP1133 },
        new OptionsCombobox{Value="MuleLao-1", Display= Languages.Character_Encoding_Import_Functions_MuleLao_1 },
        new OptionsCombobox{Value="ISO-8859-1", Display= Languages.Character_Encoding_Import_Functions_ISO_8859_1 },
        new OptionsCombobox{Value="ISO-8859-16", Display= Languages.Character_Encoding_Import_Functions_ISO_8859_16 },
        new OptionsCombobox{Value="ISO-8859-3", Display= Languages.Character_Encoding_Import_Functions_ISO_8859_3 },
        new OptionsCombobox{Value="ISO-8859-10", Display= Languages.Character_Encoding_Import_Functions_ISO_8859_10 },
        new OptionsCombobox{Value="ISO-8859-15", Display= Languages.Character_Encoding_Import_Functions_ISO_8859_15 },
        new OptionsCombobox{Value="NEXTSTEP", Display= Languages.Character_Encoding_Import_Functions_NEXTSTEP },
        new OptionsCombobox{Value="MacRomania", Display= Languages.Character_Encoding_Import_Functions_MacRomania },
        new OptionsCombobox{Value="KOI8-R", Display= Languages.Character_Encoding_Import_Functions_KOI8_R },
        new OptionsCombobox{Value="MacCyrillic", Display= Languages.Character_Encoding_Import_Functions_MacCyrillic },
        new OptionsCombobox{Value="CP866", Display= Languages.Character_Encoding_Import_Functions_CP866 },
        new OptionsCombobox{Value="CP1251", Display= Languages.Character_Encoding_Import_Functions_CP1251 },
        new OptionsCombobox{Value="KOI8-RU", Display= Languages.Character_Encoding_Import_Functions_KOI8_RU },
        new OptionsCombobox{Value="GB18030", Display= Languages.Character_Encoding_Import_Functions_GB18030 },
        new OptionsCombobox{Value="EUC-CN", Display= Languages.Character_Encoding_Import_Functions_EUC_CN },
        new OptionsCombobox{Value="HZ", Display= Languages.Character_Encoding_Import_Functions_HZ },
        new OptionsCombobox{Value="EUC-TW", Display= Languages.Character_Encoding_Import_Functions_EUC_TW },
        new OptionsCombobox{Value="ISO-2022-CN", Display= Languages.Character_Encoding_Import_Functions_ISO_2022_CN },
        new OptionsCombobox{Value="ISO-2022-CN-EXT", Display= Languages.Character_Encoding_Import_Functions_ISO_2022_CN_EXT },
        new OptionsCombobox{Value="CP936", Display= Languages.Character_Encoding_Import_Functions_CP936 },
        new OptionsCombobox{Value="GBK", Display= Languages.Character_Encoding_Import_Functions_GBK },
        new OptionsCombobox{Value="KOI8-T", Display= Languages.Character_Encoding_Import_Functions_KOI8_T },
        new OptionsCombobox{Value="CP874", Display= Languages.Character_Encoding_Import_Functions_CP874 },
        new OptionsCombobox{Value="ISO-8859-11", Display= Languages.Character_Encoding_Import_Functions_ISO_8859_11 },
        new OptionsCombobox{Value="MacThai", Display= Languages.Character_Encoding_Import_Functions_MacThai },
        new OptionsCombobox{Value="TIS-620", Display= Languages.Character_Encoding_Import_Functions_TIS_620 },
        new OptionsCombobox{Value="BIG5-HKSCS:2004", Display= Languages.Character_Encoding_Import_Functions_BIG5_HKSCS2004 },
        new OptionsCombobox{Value="BIG5-HKSCS:2001", Display= Languages.Character_Encoding_Import_Functions_BIG5_HKSCS2001 },
        new OptionsCombobox{Value="CP950", Display= Languages.Character_Encoding_Import_Functions_CP950 },
        new OptionsCombobox{Value="CP1254", Display= Languages.Character_Encoding_Import_Functions_CP1254 },
        new OptionsCombobox{Value="ISO-8859-9", Display= Languages.Character_Encoding_Import_Functions_ISO_8859_9 },
        new OptionsCombobox{Value="MacTurkish", Display= Languages.Character_Encoding_Import_Functions_MacTurkish },
        new OptionsCombobox{Value="KOI8-U", Display= Languages.Character_Encoding_Import_Functions_KOI8_U },
        new OptionsCombobox{Value="MacUkraine", Display= Languages.Character_Encoding_Import_Functions_MacUkraine },
        new OptionsCombobox{Value="JAVA", Display= Languages.Character_Encoding_Import_Functions_JAVA },
        new OptionsCombobox{Value="CP1258", Display= Languages.Character_Encoding_Import_Functions_CP1258 },
        new OptionsCombobox{Value="TCVN", Display= Languages.Character_Encoding_Import_Functions_TCVN },
        new OptionsCombobox{Value="VISCII", Display= Languages.Character_Encoding_Import_Functions_VISCII },
        new OptionsCombobox{Value="Macintosh", Display= Languages.Character_Encoding_Import_Functions_Macintosh },
        new OptionsCombobox{Value="CP850", Display= Languages.Character_Encoding_Import_Functions_CP850 },
        new OptionsCombobox{Value="MacRoman", Display= Languages.Character_Encoding_Import_Functions_MacRoman },

    };

    /// <summary>
    /// Value and Display are the same localized text, so the chosen Value depends on the language
    /// that was active when the class was initialized. Comparing it with a fixed literal fails in
    /// another language. Comparing it with the same Languages property works as long as the
    /// language has not changed since.
    /// </summary>
    public static readonly List<OptionsCombobox> OpptionDelimiterCharacter = new()
    {
        new OptionsCombobox{Value=Languages.Common_DelimiterCharacterColon, Display=Languages.Common_DelimiterCharacterColon},
        new OptionsCombobox{Value=Languages.Common_DelimiterCharacterSemicolon, Display=Languages.Common_DelimiterCharacterSemicolon},
        new OptionsCombobox{Value=Languages.Common_DelimiterCharacterComma, Display =Languages.Common_DelimiterCharacterComma},
        new OptionsCombobox{Value=Languages.Common_DelimiterCharacterTab, Display=Languages.Common_DelimiterCharacterTab},
        new OptionsCombobox{Value=Languages.Common_DelimiterCharacterSpace, Display=Languages.Common_DelimiterCharacterSpace},
        new OptionsCombobox{Value=Languages.Common_DelimiterCharacterCustom, Display=Languages.Common_DelimiterCharacterCustom},
    };
    /// <summary>
    /// Three Values are the quote text itself: a single quote, a double quote, and the empty string
    /// for none. The custom entry's Value is its own localized label. An empty Value therefore
    /// means no quote, and the custom case is found by comparing with that label.
    /// </summary>
    public static readonly List<OptionsCombobox> OpptionQuotationMark = new()
    {
        new OptionsCombobox{Value="'", Display=Languages.Common_QuotationMarkSingleQuotes},
        new OptionsCombobox{Value="\"", Display=Languages.Common_QuotationMarkDoubleQuotes},
        new OptionsCombobox{Value=string.Empty, Display=Languages.Common_QuotationMarkNone},
        new OptionsCombobox{Value=Languages.Common_QuotationMarkCustom, Display=Languages.Common_QuotationMarkCustom},
    };
        
    /// <summary>
    /// All four Values are localized labels, as in OpptionDelimiterCharacter, so they hold no
    /// line-break characters themselves. OptionsTypeBreakLine below uses the codes "0" and "1"
    /// instead.
    /// </summary>
    public static readonly List<OptionsCombobox> OpptionLineBreak = new()
    {
        new OptionsCombobox{Value=Languages.Common_RemoveLineBreaksCR, Display=Languages.Common_RemoveLineBreaksCR},
        new OptionsCombobox{Value=Languages.Common_RemoveLineBreaksLF, Display=Languages.Common_RemoveLineBreaksLF},
        new OptionsCombobox{Value=Languages.Common_RemoveLineBreaksCRLF, Display=Languages.Common_RemoveLineBreaksCRLF},
        new OptionsCombobox{Value=Languages.Common_RemoveLineBreaksNone, Display=Languages.Common_RemoveLineBreaksNone},
    };
        
    /// <summary>
    /// A single entry whose Value and Display are both empty, giving a list with one blank choice.
    /// </summary>
    public static readonly List<OptionsCombobox> OpptionNone = new()
    {
        new OptionsCombobox{Value=string.Empty, Display=string.Empty},
    };

    /// <summary>
    /// Fixed names that are not localized, so Value and Display stay the same in every language.
    /// </summary>
    public static readonly List<OptionsCombobox> OpptionSheetName = new()
    {
        new OptionsCombobox{Value="SheetA", Display="SheetA"},
        new OptionsCombobox{Value="SheetB", Display="SheetB"},
        new OptionsCombobox{Value="SheetC", Display="SheetC"},
        new OptionsCombobox{Value="SheetD", Display="SheetD"},
    };

    /// <summary>
    /// The Values "True" and "False" are text, and bool.Parse reads them back regardless of case.
    /// True comes first here, while OpptionDisplayBlankDate puts False first, so position 0 means
    /// opposite things in the two lists.
    /// </summary>
    public static readonly List<OptionsCombobox> OpptionSeparator = new()
    {
        new OptionsCombobox{Value="True", Display=Languages.Common_HaveOpptionSeparator},
        new OptionsCombobox{Value="False", Display=Languages.Common_NotHaveOpptionSeparator},
    };
        
    /// <summary>
    /// 日付のフォーマット項目
    /// </summary>
    public static readonly List<OptionsCombobox> OptionsFormatDateTime = new()
    {
        new OptionsCombobox{Value="yyyy/mm/dd", Display="YYYY/MM/DD"},
        new OptionsCombobox{Value="yyyy-mm-dd", Display="YYYY-MM-DD"},
        new OptionsCombobox{Value="yyyymmdd", Display="YYYYMMDD"},
        new OptionsCombobox{Value="yyyy/mm", Display="YYYY/MM"},
        new OptionsCombobox{Value="yyyymm", Display="YYYYMM"},
        new OptionsCombobox{Value="mm/dd/yyyy", Display="MM/DD/YYYY"},
        new OptionsCombobox{Value="mm-dd-yyyy", Display="MM-DD-YYYY"},
        new OptionsCombobox{Value="mmddyyyy", Display="MMDDYYYY"},
        new OptionsCombobox{Value="mm/dd/yy", Display="MM/DD/YY"},
        new OptionsCombobox{Value="mm-dd-yy", Display="MM-DD-YY"},
        new OptionsCombobox{Value="mmddyy", Display="MMDDYY"},
        new OptionsCombobox{Value="dd/mm/yyyy", Display="DD/MM/YYYY"},
        new OptionsCombobox{Value="dd-mm-yyyy", Display="DD-MM-YYYY"},
        new OptionsCombobox{Value="ddmmyyyy", Display="DDMMYYYY"},
        new OptionsCombobox{Value="dd/mm/yy", Display="DD/MM/YY"},
        new OptionsCombobox{Value="dd-mm-yy", Display="DD-MM-YY"},
        new OptionsCombobox{Value="ddmmyy", Display="DDMMYY"},
        new OptionsCombobox{Value="yyyy/mm/dd hh:mm", Display="YYYY/MM/DD hh:mm"},
        new OptionsCombobox{Value="yyyy/mm/dd hh:mm:ss", Display="YYYY/MM/DD hh:mm:ss"},
        new OptionsCombobox{Value="yyyy/mm/ddThh:mm", Display="YYYY/MM/DDThh:mm"},
        new OptionsCombobox{Value="yyyy/mm/ddThh:mm:ss", Display="YYYY/MM/DDThh:mm:ss"},
        new OptionsCombobox{Value="yyyy-mm-dd hh:mm", Display="YYYY-MM-DD hh:mm"},
        new OptionsCombobox{Value="yyyy-mm-dd hh:mm:ss", Display="YYYY-MM-DD hh:mm:ss"},
        new OptionsCombobox{Value="yyyy-mm-ddThh:mm", Display="YYYY-MM-DDThh:mm"},
        new OptionsCombobox{Value="yyyy-mm-ddThh:mm:ss", Display="YYYY-MM-DDThh:mm:ss"},
        new OptionsCombobox{Value="yyyymmdd hh:mm", Display="YYYYMMDD hh:mm"},
        new OptionsCombobox{Value="yyyymmdd hh:mm:ss", Display="YYYYMMDD hh:mm:ss"},
        new OptionsCombobox{Value="yyyymmddThh:mm", Display="YYYYMMDDThh:mm"},
        new OptionsCombobox{Value="yyyymmddThh:mm:ss", Display="YYYYMMDDThh:mm:ss"},
        new OptionsCombobox{Value="yy/mm/dd hh:mm", Display="YY/MM/DD hh:mm"},
        new OptionsCombobox{Value="yy/mm/dd hh:mm:ss", Display="YY/MM/DD hh:mm:ss"},
        new OptionsCombobox{Value="yy/mm/ddThh:mm", Display="YY/MM/DDThh:mm"},
        new OptionsCombobox{Value="yy/mm/ddThh:mm:ss", Display="YY/MM/DDThh:mm:ss"},
        new OptionsCombobox{Value="yy-mm-dd hh:mm", Display="YY-MM-DD hh:mm"},
        new OptionsCombobox{Value="yy-mm-dd hh:mm:ss", Display="YY-MM-DD hh:mm:ss"},
        new OptionsCombobox{Value="yy-mm-ddThh:mm", Display="YY-MM-DDThh:mm"},
        new OptionsCombobox{Value="yy-mm-ddThh:mm:ss", Display="YY-MM-DDThh:mm:ss"},
        new OptionsCombobox{Value="yymmdd hh:mm", Display="YYMMDD hh:mm"},
        new OptionsCombobox{Value="yymmdd hh:mm:ss", Display="YYMMDD hh:mm:ss"},
        new OptionsCombobox{Value="yymmddThh:mm", Display="YYMMDDThh:mm"},
        new OptionsCombobox{Value="yymmddThh:mm:ss", Display="YYMMDDThh:mm:ss"},
        new OptionsCombobox{Value="yy/mm/dd", Display="YY/MM/DD"},
        new OptionsCombobox{Value="yy-mm-dd", Display="YY-MM-DD"},
        new OptionsCombobox{Value="yymmdd", Display="YYMMDD"},
        new OptionsCombobox{Value="dd/mm/yyyy hh:mm", Display="DD/MM/YYYY hh:mm"},
        new OptionsCombobox{Value="dd/mm/yyyy hh:mm:ss", Display="DD/MM/YYYY hh:mm:ss"},
        new OptionsCombobox{Value="dd/mm/yyyyThh:mm", Display="DD/MM/YYYYThh:mm"},
        new OptionsCombobox{Value="dd/mm/yyyyThh:mm:ss", Display="DD/MM/YYYYThh:mm:ss"},
        new OptionsCombobox{Value="dd-mm-yyyy hh:mm", Display="DD-MM-YYYY hh:mm"},
        new OptionsCombobox{Value="dd-mm-yyyy hh:mm:ss", Display="DD-MM-YYYY hh:mm:ss"},
        new OptionsCombobox{Value="dd-mm-yyyyThh:mm", Display="DD-MM-YYYYThh:mm"},
        new OptionsCombobox{Value="dd-mm-yyyyThh:mm:ss", Display="DD-MM-YYYYThh:mm:ss"},
        new OptionsCombobox{Value="ddmmyyyy hh:mm", Display="DDMMYYYY hh:mm"},
        new OptionsCombobox{Value="ddmmyyyy hh:mm:ss", Display="DDMMYYYY hh:mm:ss"},
        new OptionsCombobox{Value="ddmmyyyyThh:mm", Display="DDMMYYYYThh:mm"},
        new OptionsCombobox{Value="ddmmyyyyThh:mm:ss", Display="DDMMYYYYThh:mm:ss"},
        new OptionsCombobox{Value="dd/mm/yy hh:mm", Display="DD/MM/YY hh:mm"},
        new OptionsCombobox{Value="dd/mm/yy hh:mm:ss", Display="DD/MM/YY hh:mm:ss"},
        new OptionsCombobox{Value="dd/mm/yyThh:mm", Display="DD/MM/YYThh:mm"},
        new OptionsCombobox{Value="dd/mm/yyThh:mm:ss", Display="DD/MM/YYThh:mm:ss"},
        new OptionsCombobox{Value="dd-mm-yy hh:mm", Display="DD-MM-YY hh:mm"},
        new OptionsCombobox{Value="dd-mm-yy hh:mm:ss", Display="DD-MM-YY hh:mm:ss"},
        new OptionsCombobox{Value="dd-mm-yyThh:mm", Display="DD-MM-YYThh:mm"},
        new OptionsCombobox{Value="dd-mm-yyThh:mm:ss", Display="DD-MM-YYThh:mm:ss"},
        new OptionsCombobox{Value="ddmmyy hh:mm", Display="DDMMYY hh:mm"},
        new OptionsCombobox{Value="ddmmyy hh:mm:ss", Display="DDMMYY hh:mm:ss"},
        new OptionsCombobox{Value="ddmmyyThh:mm", Display="DDMMYYThh:mm"},
        new OptionsCombobox{Value="ddmmyyThh:mm:ss", Display="DDMMYYThh:mm:ss"},
        new OptionsCombobox{Value="mm/dd/yyyy hh:mm", Display="MM/DD/YYYY hh:mm"},
        new OptionsCombobox{Value="mm/dd/yyyy hh:mm:ss", Display="MM/DD/YYYY hh:mm:ss"},
        new OptionsCombobox{Value="mm/dd/yyyyThh:mm", Display="MM/DD/YYYYThh:mm"},
        new OptionsCombobox{Value="mm/dd/yyyyThh:mm:ss", Display="MM/DD/YYYYThh:mm:ss"},
        new OptionsCombobox{Value="mm-dd-yyyy hh:mm", Display="MM-DD-YYYY hh:mm"},
        new OptionsCombobox{Value="mm-dd-yyyy hh:mm:ss", Display="MM-DD-YYYY hh:mm:ss"},
        new OptionsCombobox{Value="mm-dd-yyyyThh:mm", Display="MM-DD-YYYYThh:mm"},
        new OptionsCombobox{Value="mm-dd-yyyyThh:mm:ss", Display="MM-DD-YYYYThh:mm:ss"},
        new OptionsCombobox{Value="mmddyyyy hh:mm", Display="MMDDYYYY hh:mm"},
        new OptionsCombobox{Value="mmddyyyy hh:mm:ss", Display="MMDDYYYY hh:mm:ss"},
        new OptionsCombobox{Value="mmddyyyyThh:mm", Display="MMDDYYYYThh:mm"},
        new OptionsCombobox{Value="mmddyyyyThh:mm:ss", Display="MMDDYYYYThh:mm:ss"},
        new OptionsCombobox{Value="mm/dd", Display="MM/DD"},
        new OptionsCombobox{Value="mmdd", Display="MMDD"},
        new OptionsCombobox{Value="mm/dd/yy hh:mm", Display="MM/DD/YY hh:mm"},
        new OptionsCombobox{Value="mm/dd/yy hh:mm:ss", Display="MM/DD/YY hh:mm:ss"},
        new OptionsCombobox{Value="mm/dd/yyThh:mm", Display="MM/DD/YYThh:mm"},
        new OptionsCombobox{Value="mm/dd/yyThh:mm:ss", Display="MM/DD/YYThh:mm:ss"},
        new OptionsCombobox{Value="mm-dd-yy hh:mm", Display="MM-DD-YY hh:mm"},
        new OptionsCombobox{Value="mm-dd-yy hh:mm:ss", Display="MM-DD-YY hh:mm:ss"},
        new OptionsCombobox{Value="mm-dd-yyThh:mm", Display="MM-DD-YYThh:mm"},
        new OptionsCombobox{Value="mm-dd-yyThh:mm:ss", Display="MM-DD-YYThh:mm:ss"},
        new OptionsCombobox{Value="mmddyy hh:mm", Display="MMDDYY hh:mm"},
        new OptionsCombobox{Value="mmddyy hh:mm:ss", Display="MMDDYY hh:mm:ss"},
        new OptionsCombobox{Value="mmddyyThh:mm", Display="MMDDYYThh:mm"},
        new OptionsCombobox{Value="mmddyyThh:mm:ss", Display="MMDDYYThh:mm:ss"},
        new OptionsCombobox{Value="hh:mm", Display="hh:mm"},
        new OptionsCombobox{Value="hh:mm:ss", Display="hh:mm:ss"},
        new OptionsCombobox{Value="hhmmss", Display="hhmmss"},
        new OptionsCombobox{Value="Σhh:mm:ss", Display="Σhh:mm:ss"},
        new OptionsCombobox{Value="Σhh:mm", Display="Σhh:mm"},
        new OptionsCombobox{Value="Σhhmm", Display="Σhhmm"},
        new OptionsCombobox{Value="Thh:mm", Display="Thh:mm"},
        new OptionsCombobox{Value="Thh:mm:ss", Display="Thh:mm:ss"}
    };

    /// <summary>
    /// Each pair holds a format Value and an extra option, and the pairs link into chains. "yyyymm"
    /// leads to "yyyy年mmmm月dd日", whose Value is the first item of the next pair, which leads to
    /// "yyyy-mmmm-dd" and then "yyyy/mmmm/dd". Likewise "yymmdd" leads to "dd mmmm yyyy" and then
    /// "dds mmmm yyyy", and "mmddyyThh:mm:ss" leads to "mmmm dd,yyyy" and then "mmmm dds, yyyy".
    /// The three chain heads are Values of OptionsFormatDateTime, and the seven option Values are
    /// exactly the keys of MappingExtraFormatImport.
    /// </summary>
    public static readonly List<(string, OptionsCombobox)> OptionsFormatDateTimeForImport = new()
    {
        ("yyyymm", new OptionsCombobox { Value = "yyyy年mmmm月dd日", Display = "YYYY年MMMM月DD日" }),
        ("yyyy年mmmm月dd日", new OptionsCombobox { Value = "yyyy-mmmm-dd", Display = "YYYY-MMMM-DD" }),
        ("yyyy-mmmm-dd", new OptionsCombobox { Value = "yyyy/mmmm/dd", Display = "YYYY/MMMM/DD" }),
        ("yymmdd", new OptionsCombobox { Value = "dd mmmm yyyy", Display = "DD MMMM YYYY" }),
        ("dd mmmm yyyy", new OptionsCombobox { Value = "dds mmmm yyyy", Display = "DDS MMMM YYYY" }),
        ("mmddyyThh:mm:ss", new OptionsCombobox { Value = "mmmm dd,yyyy", Display = "MMMM DD,YYYY" }),
        ("mmmm dd,yyyy", new OptionsCombobox { Value = "mmmm dds, yyyy", Display = "MMMM DDS,YYYY" })
    };
    /// <summary>
    /// Turns each month-name import format into the plain format with the same field order; "dd
    /// mmmm yyyy" and "dds mmmm yyyy" both become "dd/mm/yyyy". Every result is a Value in
    /// OptionsFormatDateTime. For all seven keys, DatetimeFormatPatterns gives the same .NET string
    /// for the key as for its result; "yyyy年mmmm月dd日" and "yyyy/mm/dd" both give "yyyy/MM/dd". The
    /// field is static but not readonly, so any code can replace or edit it for every caller.
    /// </summary>
    public static Dictionary<string, string> MappingExtraFormatImport = new()
    {
        {"yyyy年mmmm月dd日","yyyy/mm/dd"},
        {"yyyy-mmmm-dd","yyyy-mm-dd" },
        {"yyyy/mmmm/dd","yyyy/mm/dd" },
        {"dd mmmm yyyy","dd/mm/yyyy" },
        {"dds mmmm yyyy","dd/mm/yyyy" },
        {"mmmm dd,yyyy","mm/dd/yyyy" },
        {"mmmm dds, yyyy","mm/dd/yyyy" }
    };
    /// <summary>
    /// Project Type
    /// </summary>
    public static readonly List<OptionsCombobox> OptionsTypeFormatField = new()
    {
        new OptionsCombobox{Value=Languages.Common_TypeFormatFieldString, Display=Languages.Common_TypeFormatFieldString},
        new OptionsCombobox{Value=Languages.Common_TypeFormatFieldInterger, Display=Languages.Common_TypeFormatFieldInterger},
        new OptionsCombobox{Value=Languages.Common_TypeFormatFieldFloat, Display=Languages.Common_TypeFormatFieldFloat},
        new OptionsCombobox{Value=Languages.Common_TypeFormatFieldDateTime, Display=Languages.Common_TypeFormatFieldDateTime},
    };

    /// <summary>
    /// Value is the digit count as text, "0" to "29". Position 0 has its own select label.
    /// Positions 1 to 29 fill the resource text Common.FloatTypeDigit with the count through
    /// string.Format, so Value "3" gets that text with its {0} replaced by 3. The resource must
    /// exist and contain {0}: a missing one makes GetString return null and string.Format throw,
    /// failing the whole class.
    /// </summary>
    public static readonly List<OptionsCombobox> OpptionDecimalDigit = new()
    {
        new OptionsCombobox{Value="0", Display=Languages.Common_Select_Digits},
        new OptionsCombobox{Value="1", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"1")},
        new OptionsCombobox{Value="2", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"2")},
        new OptionsCombobox{Value="3", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"3")},
        new OptionsCombobox{Value="4", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"4")},
        new OptionsCombobox{Value="5", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"5")},
        new OptionsCombobox{Value="6", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"6")},
        new OptionsCombobox{Value="7", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"7")},
        new OptionsCombobox{Value="8", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"8")},
        new OptionsCombobox{Value="9", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"9")},
        new OptionsCombobox{Value="10", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"10")},
        new OptionsCombobox{Value="11", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"11")},
        new OptionsCombobox{Value="12", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"12")},
        new OptionsCombobox{Value="13", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"13")},
        new OptionsCombobox{Value="14", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"14")},
        new OptionsCombobox{Value="15", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"15")},
        new OptionsCombobox{Value="16", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"16")},
        new OptionsCombobox{Value="17", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"17")},
        new OptionsCombobox{Value="18", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"18")},
        new OptionsCombobox{Value="19", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"19")},
        new OptionsCombobox{Value="20", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"20")},
        new OptionsCombobox{Value="21", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"21")},
        new OptionsCombobox{Value="22", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"22")},
        new OptionsCombobox{Value="23", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"23")},
        new OptionsCombobox{Value="24", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"24")},
        new OptionsCombobox{Value="25", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"25")},
        new OptionsCombobox{Value="26", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"26")},
        new OptionsCombobox{Value="27", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"27")},
        new OptionsCombobox{Value="28", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"28")},
        new OptionsCombobox{Value="29", Display=string.Format(Languages.ResourceManager.GetString("Common.FloatTypeDigit"),"29")},
    };
    /// <summary>
    /// Filter FSM
    /// </summary>
    public static readonly List<OptionsCombobox> OptionsTypeExportFile = new()
    {
        new OptionsCombobox{Value="CSV", Display="CSV"},
        new OptionsCombobox{Value="EXCEL", Display="EXCEL"},
    };
    /// <summary>
    /// Maps each one-letter column code to a type name: C to str, N to int64, D to datetime and F
    /// to float64. With MappingTypeColumn and MappingTypeColumnReverse it forms a round trip:
    /// TypeColumn.Int gives "N", "N" gives "int64", and "int64" gives TypeColumn.Int again.
    /// </summary>
    public static readonly Dictionary<string, string> FieldType = new Dictionary<string, string> {
            { "C", "str" },
            { "N", "int64" },
            { "D", "datetime" },
            { "F", "float64" },
        };
    /// <summary>
    /// Type Condition
    /// </summary>
    public readonly static Dictionary<TypeCondition,string> MappingCondition = new()
    {
        {TypeCondition.BiggerThan, ">" },
        {TypeCondition.LessThan, "<" },
        {TypeCondition.GreaterThanOrEqualTo, ">=" },
        {TypeCondition.LessThanOrEqualTo, "<=" },
        {TypeCondition.Equal, "=" },
        {TypeCondition.NotEqual, "<>" },
        {TypeCondition.WithinRange, "☘\uFE0E☘\uFE0E☘\uFE0E☘\uFE0E☘\uFE0E☘\uFE0E☘\uFE0E☘\uFE0E" },
        {TypeCondition.OutRange, "☘\uFE0E☘\uFE0E☘\uFE0E☘\uFE0E☘\uFE0E☘\uFE0E☘\uFE0E☘\uFE0E" },
        {TypeCondition.Empty, "=\"\"" },
        {TypeCondition.NotEmpty, "<>\"\"" },
        {TypeCondition.IsSame, "=" },
        {TypeCondition.NotSame, "<>" },
        {TypeCondition.IsBefore, "<" },
        {TypeCondition.IsAfter, ">" },
        {TypeCondition.IsSameOrAfter, ">=" },
        {TypeCondition.IsSameOrBefore, "<=" },
        {TypeCondition.OrEqual, "=" },
    };
    /// <summary>
    /// Gives each column type except Random its one-letter code. FieldType turns that letter into a
    /// type name, and MappingTypeColumnReverse turns either form back into the member.
    /// </summary>
    public readonly static Dictionary<TypeColumn, string> MappingTypeColumn = new()
    {
        {TypeColumn.String, "C" },
        {TypeColumn.Datetime, "D" },
        {TypeColumn.Int, "N" },
        {TypeColumn.Float, "F" }
    };
    /// <summary>
    /// Accepts both spellings, the letter code and the type name from FieldType, so "D" and
    /// "datetime" both give TypeColumn.Datetime. Keys compare case-sensitively, so "d" or "Int64"
    /// are not found: TryGetValue returns false for them, while the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    public readonly static Dictionary<string, TypeColumn> MappingTypeColumnReverse = new()
    {
        {"C", TypeColumn.String },
        {"D", TypeColumn.Datetime },
        {"N", TypeColumn.Int },
        {"F", TypeColumn.Float },
        { "str", TypeColumn.String },
        { "datetime", TypeColumn.Datetime },
        { "int64", TypeColumn.Int },
        { "float64", TypeColumn.Float }
    };
    /// <summary>
    /// Option Join type
    /// </summary>
    public readonly static List<OptionsCombobox> OptionsJoinType = new()
    {
        new OptionsCombobox{Value="0", Display=Languages.Common_LeftOuterJoin},
        new OptionsCombobox{Value="1", Display=Languages.Common_InnerJoin2},
        new OptionsCombobox{Value="2", Display=Languages.Common_InnerJoin1},
        new OptionsCombobox{Value="3", Display=Languages.Common_UnMatchJoin},
        new OptionsCombobox{Value="4", Display=Languages.Common_FullOuterJoin},
        new OptionsCombobox{Value="5", Display=Languages.Common_RightOuterJoin},
        new OptionsCombobox{Value="6", Display=Languages.Common_FuzzyJoin}
    };
    /// <summary>
    /// The codes "0", "1" and "2" stand for double quotes, single quotes and none, in that order.
    /// This differs from OpptionQuotationMark, whose Values are the quote characters themselves,
    /// with the single quote first.
    /// </summary>
    public readonly static List<OptionsCombobox> OptionsTypeExportQualifier = new()
    {
        new OptionsCombobox{Value="0", Display=Languages.Common_ExportMarkDoubleQuotes},
        new OptionsCombobox{Value="1", Display=Languages.Common_ExportMarkSingleQuotes},
        new OptionsCombobox{Value="2", Display=Languages.Common_ExportMarkNone},
    };
    /// <summary>
    /// Option Break Line
    /// </summary>
    public readonly static List<OptionsCombobox> OptionsTypeBreakLine = new()
    {
        new OptionsCombobox{Value="0", Display=Languages.Type_Break_Line_CRLF},
        new OptionsCombobox{Value="1", Display=Languages.Type_Break_Line_LF},
    };
    /// <summary>
    /// Static but neither const nor readonly, so any code can reassign it for every caller.
    /// "***ERROR***" contains "ERROR", the text of VALUE_FILTER_ERROR, so a Contains test for the
    /// filter text also matches a cell error.
    /// </summary>
    public static string VALUE_CELL_ERROR_STRING = "***ERROR***";
    public static string VALUE_FILTER_ERROR = "ERROR";
    /// <summary>
    /// The 18 date forms at the start of ListFormat_Y_M_D, each joined to hh:mm:ss once with a
    /// space and once with T. List.Contains compares whole strings, so "yyyymmdd hh:mm" is found
    /// only in ListFormat_Y_M_D_H_M, even though it is the start of "yyyymmdd hh:mm:ss".
    /// </summary>
    public static List<string> List_format_Y_M_D_H_M_S = new()
    {
        "yyyymmdd hh:mm:ss","yyyymmddThh:mm:ss","yymmdd hh:mm:ss","yymmddThh:mm:ss","mmddyyyy hh:mm:ss","mmddyyyyThh:mm:ss","mmddyy hh:mm:ss","mmddyyThh:mm:ss","ddmmyy hh:mm:ss","ddmmyyThh:mm:ss","ddmmyyyy hh:mm:ss",
        "ddmmyyyyThh:mm:ss","yyyy/mm/dd hh:mm:ss","yyyy/mm/ddThh:mm:ss","yy/mm/dd hh:mm:ss","yy/mm/ddThh:mm:ss","mm/dd/yyyy hh:mm:ss","mm/dd/yyyyThh:mm:ss",
        "mm/dd/yy hh:mm:ss","mm/dd/yyThh:mm:ss","dd/mm/yy hh:mm:ss","dd/mm/yyThh:mm:ss","dd/mm/yyyy hh:mm:ss","dd/mm/yyyyThh:mm:ss", "yyyy-mm-dd hh:mm:ss",
        "yyyy-mm-ddThh:mm:ss","yy-mm-dd hh:mm:ss","yy-mm-ddThh:mm:ss","mm-dd-yyyy hh:mm:ss","mm-dd-yyyyThh:mm:ss","mm-dd-yy hh:mm:ss","mm-dd-yyThh:mm:ss",
        "dd-mm-yy hh:mm:ss","dd-mm-yyThh:mm:ss","dd-mm-yyyy hh:mm:ss","dd-mm-yyyyThh:mm:ss"
    };
    /// <summary>
    /// The same 36 combinations as the list above, with hh:mm in place of hh:mm:ss.
    /// </summary>
    public static List<string> ListFormat_Y_M_D_H_M = new()
    {
        "yyyymmdd hh:mm","yyyymmddThh:mm","yymmdd hh:mm","yymmddThh:mm","mmddyyyy hh:mm","mmddyyyyThh:mm","mmddyy hh:mm","mmddyyThh:mm","ddmmyy hh:mm","ddmmyyThh:mm","ddmmyyyy hh:mm",
        "ddmmyyyyThh:mm","yyyy/mm/dd hh:mm","yyyy/mm/ddThh:mm","yy/mm/dd hh:mm","yy/mm/ddThh:mm","mm/dd/yyyy hh:mm","mm/dd/yyyyThh:mm","mm/dd/yy hh:mm","mm/dd/yyThh:mm",
        "dd/mm/yy hh:mm","dd/mm/yyThh:mm","dd/mm/yyyy hh:mm","dd/mm/yyyyThh:mm",
        "yyyy-mm-dd hh:mm","yyyy-mm-ddThh:mm","yy-mm-dd hh:mm","yy-mm-ddThh:mm","mm-dd-yyyy hh:mm","mm-dd-yyyyThh:mm","mm-dd-yy hh:mm","mm-dd-yyThh:mm","dd-mm-yy hh:mm","dd-mm-yyThh:mm",
        "dd-mm-yyyy hh:mm","dd-mm-yyyyThh:mm"
    };
    /// <summary>
    /// The 18 date-only forms, followed by the seven month-name import formats that
    /// MappingExtraFormatImport maps back onto them. Forms with only year and month or only month
    /// and day, such as yyyy/mm and mm/dd, are not included.
    /// </summary>
    public static List<string> ListFormat_Y_M_D = new()
    {
        "yyyymmdd","yymmdd","mmddyyyy","mmddyy","ddmmyy","ddmmyyyy","yyyy/mm/dd","yy/mm/dd","mm/dd/yyyy","mm/dd/yy","dd/mm/yy","dd/mm/yyyy",
        "yyyy-mm-dd","yy-mm-dd","mm-dd-yyyy","mm-dd-yy","dd-mm-yy","dd-mm-yyyy", "yyyy年mmmm月dd日","yyyy-mmmm-dd","yyyy/mmmm/dd","dd mmmm yyyy","dds mmmm yyyy","mmmm dd,yyyy","mmmm dds, yyyy"
    };
    /// <summary>
    /// Time-only forms with seconds: colon-separated, with no separators, and with a leading T.
    /// </summary>
    public static List<string> ListFormat_H_M_S = new()
    {
        "hh:mm:ss","hhmmss" ,"Thh:mm:ss"
    };
    /// <summary>
    /// Time-only forms with hours and minutes, with and without a leading T.
    /// </summary>
    public static List<string> ListFormat_H_M = new()
    {
        "hh:mm","Thh:mm"
    };
    //phan giai pattern
    public static Dictionary<string, string> DatetimeFormatPatterns = new Dictionary<string, string> {
        {"yyyy/mm","yyyy/MM" },
        {"yyyy-mm","yyyy-MM" },
        {"yyyymm","yyyy/MM" },
        {"mm/dd","MM/dd" },
        {"mm-dd","MM-dd" },
        {"mmdd","MM/dd" },
        {"hh:mm:ss","HH:mm:ss" },
        {"hhmmss","HHmmss" },
        {"hh:mm","HH:mm" },
        {"yyyymmdd","yyyy/MM/dd" },
        {"yymmdd","yyMMdd" },
        {"mmddyyyy","MMddyyyy" },
        {"mmddyy","MMddyy" },
        {"ddmmyy","ddMMyy" },
        {"ddmmyyyy","ddMMyyyy" },
         {"yyyy/mm/dd","yyyy/MM/dd" },
        {"yy/mm/dd","yy/MM/dd" },
        {"mm/dd/yyyy","MM/dd/yyyy" },
        {"mm/dd/yy","MM/dd/yy" },
        {"dd/mm/yy","dd/MM/yy" },
        {"dd/mm/yyyy","dd/MM/yyyy" },
        {"yyyy-mm-dd","yyyy-MM-dd" },
        {"yy-mm-dd","yy-MM-dd" },
        {"mm-dd-yyyy","MM-dd-yyyy" },
        {"mm-dd-yy","MM-dd-yy" },
        {"dd-mm-yy","dd-MM-yy" },
        {"dd-mm-yyyy","dd-MM-yyyy" },
        {"Thh:mm","TH:mm" },
        {"Thh:mm:ss","TH:mm:ss" },


         {"yyyymmdd hh:mm","yyyyMMdd HH:mm" },
        {"yyyymmdd hh:mm:ss","yyyyMMdd HH:mm:ss" },
        {"yyyymmddThh:mm","yyyyMMddTHH:mm" },
        {"yyyymmddThh:mm:ss","yyyyMMddTHH:mm:ss" },
        {"yymmdd hh:mm","yyMMdd HH:mm" },
        {"yymmdd hh:mm:ss","yyMMdd HH:mm:ss" },
        {"yymmddThh:mm","yyMMddTHH:mm" },
        {"yymmddThh:mm:ss","yyMMddTHH:mm:ss" },
        {"mmddyyyy hh:mm","MMddyyyy HH:mm" },
        {"mmddyyyy hh:mm:ss","MMddyyyy HH:mm:ss" },
        {"mmddyyyyThh:mm","MMddyyyyTHH:mm" },
        {"mmddyyyyThh:mm:ss","MMddyyyyTHH:mm:ss" },
        {"mmddyy hh:mm","MMddyy HH:mm" },
        {"mmddyy hh:mm:ss","MMddyy HH:mm:ss" },
        {"mmddyyThh:mm","MMddyyTHH:mm" },
        {"mmddyyThh:mm:ss","MMddyyTHH:mm:ss" },
        {"ddmmyy hh:mm","ddMMyy HH:mm" },
        {"ddmmyy hh:mm:ss","ddMMyy HH:mm:ss" },
        {"ddmmyyThh:mm","ddMMyyTHH:mm" },
        {"ddmmyyThh:mm:ss","ddMMyyTHH:mm:ss" },
        {"ddmmyyyy hh:mm","ddMMyyyy HH:mm" },
        {"ddmmyyyy hh:mm:ss","ddMMyyyy HH:mm:ss" },
        {"ddmmyyyyThh:mm","ddMMyyyyTHH:mm" },
        {"ddmmyyyyThh:mm:ss","ddMMyyyyTHH:mm:ss" },

        {"yyyy/mm/dd hh:mm","yyyy/MM/dd HH:mm" },
        {"yyyy/mm/dd hh:mm:ss","yyyy/MM/dd HH:mm:ss" },
        {"yyyy/mm/ddThh:mm","yyyy/MM/ddTHH:mm" },
        {"yyyy/mm/ddThh:mm:ss","yyyy/MM/ddTHH:mm:ss" },
        {"yy/mm/dd hh:mm","yy/MM/dd HH:mm" },
        {"yy/mm/dd hh:mm:ss","yy/MM/dd HH:mm:ss" },
        {"yy/mm/ddThh:mm","yy/MM/ddTHH:mm" },
        {"yy/mm/ddThh:mm:ss","yy/MM/ddTHH:mm:ss" },

        {"mm/dd/yyyy hh:mm","MM/dd/yyyy HH:mm" },
        {"mm/dd/yyyy hh:mm:ss","MM/dd/yyyy HH:mm:ss" },
        {"mm/dd/yyyyThh:mm","MM/dd/yyyyTHH:mm" },
        {"mm/dd/yyyyThh:mm:ss","MM/dd/yyyyTHH:mm:ss" },
        {"mm/dd/yy hh:mm","MM/dd/yy HH:mm" },
        {"mm/dd/yy hh:mm:ss","MM/dd/yy HH:mm:ss" },
        {"mm/dd/yyThh:mm","MM/dd/yyTHH:mm" },
        {"mm/dd/yyThh:mm:ss","MM/dd/yyTHH:mm:ss" },
        {"dd/mm/yy hh:mm","dd/MM/yy HH:mm" },
        {"dd/mm/yy hh:mm:ss","dd/MM/yy HH:mm:ss" },
        {"dd/mm/yyThh:mm","dd/MM/yyTHH:mm" },
        {"dd/mm/yyThh:mm:ss","dd/MM/yyTHH:mm:ss" },
        {"dd/mm/yyyy hh:mm","dd/MM/yyyy HH:mm" },
        {"dd/mm/yyyy hh:mm:ss","dd/MM/yyyy HH:mm:ss" },
        {"dd/mm/yyyyThh:mm","dd/MM/yyyyTHH:mm" },
        {"dd/mm/yyyyThh:mm:ss","dd/MM/yyyyTHH:mm:ss" },

        {"yyyy-mm-dd hh:mm","yyyy-MM-dd HH:mm" },
        {"yyyy-mm-dd hh:mm:ss","yyyy-MM-dd HH:mm:ss" },
        {"yyyy-mm-ddThh:mm","yyyy-MM-ddTHH:mm" },
        {"yyyy-mm-ddThh:mm:ss","yyyy-MM-ddTHH:mm:ss" },
        {"yy-mm-dd hh:mm","yy-MM-dd HH:mm" },
        {"yy-mm-dd hh:mm:ss","yy-MM-dd HH:mm:ss" },
        {"yy-mm-ddThh:mm","yy-MM-ddTHH:mm" },
        {"yy-mm-ddThh:mm:ss","yy-MM-ddTHH:mm:ss" },

        {"mm-dd-yyyy hh:mm","MM-dd-yyyy HH:mm" },
        {"mm-dd-yyyy hh:mm:ss","MM-dd-yyyy HH:mm:ss" },
        {"mm-dd-yyyyThh:mm","MM-dd-yyyyTHH:mm" },
        {"mm-dd-yyyyThh:mm:ss","MM-dd-yyyyTHH:mm:ss" },
        {"mm-dd-yy hh:mm","MM-dd-yy HH:mm" },
        {"mm-dd-yy hh:mm:ss","MM-dd-yy HH:mm:ss" },
        {"mm-dd-yyThh:mm","MM-dd-yyTHH:mm" },
        {"mm-dd-yyThh:mm:ss","MM-dd-yyTHH:mm:ss" },
        {"dd-mm-yy hh:mm","dd-MM-yy HH:mm" },
        {"dd-mm-yy hh:mm:ss","dd-MM-yy HH:mm:ss" },
        {"dd-mm-yyThh:mm","dd-MM-yyTHH:mm" },
        {"dd-mm-yyThh:mm:ss","dd-MM-yyTHH:mm:ss" },
        {"dd-mm-yyyy hh:mm","dd-MM-yyyy HH:mm" },
        {"dd-mm-yyyy hh:mm:ss","dd-MM-yyyy HH:mm:ss" },
        {"dd-mm-yyyyThh:mm","dd-MM-yyyyTHH:mm" },
        {"dd-mm-yyyyThh:mm:ss","dd-MM-yyyyTHH:mm:ss" },

        {"Σhh:mm:ss","[h]:mm:ss" },
        {"[h]:mm:ss","[h]:mm:ss" },
        {"yyyy年mmmm月dd日","yyyy/MM/dd" },
        {"yyyy-mmmm-dd","yyyy-MM-dd" },
        {"yyyy/mmmm/dd","yyyy/MM/dd" },
        {"dd mmmm yyyy","dd/MM/yyyy" },
        {"dds mmmm yyyy","dd/MM/yyyy" },
        {"mmmm dd,yyyy","MM/dd/yyyy" },
        {"mmmm dds, yyyy","MM/dd/yyyy" }
    };

    /// <summary>
    /// The two-digit-year forms: the nine date-only ones, plus each of them with hh:mm or hh:mm:ss
    /// appended after a space or a T, 45 in all. Every one is a key of DatetimeFormatPatterns
    /// above. That table rewrites the lowercase notation into .NET custom format text, where MM is
    /// month, mm is minute and HH is the 24-hour clock; "dd/mm/yy hh:mm" becomes "dd/MM/yy HH:mm".
    /// When .NET parses yy text, the century comes from the culture calendar's TwoDigitYearMax.
    /// </summary>
    public static List<string> ListFormatTruncatedY = new() {
        "yymmdd","mmddyy","ddmmyy","yy/mm/dd","mm/dd/yy","dd/mm/yy","yy-mm-dd","mm-dd-yy","dd-mm-yy",
        "yymmdd hh:mm","yymmdd hh:mm:ss","yymmddThh:mm","yymmddThh:mm:ss",
        "mmddyy hh:mm","mmddyy hh:mm:ss","mmddyyThh:mm","mmddyyThh:mm:ss",
        "ddmmyy hh:mm","ddmmyy hh:mm:ss","ddmmyyThh:mm","ddmmyyThh:mm:ss",
        "yy/mm/dd hh:mm","yy/mm/dd hh:mm:ss","yy/mm/ddThh:mm","yy/mm/ddThh:mm:ss",
        "mm/dd/yy hh:mm","mm/dd/yy hh:mm:ss","mm/dd/yyThh:mm","mm/dd/yyThh:mm:ss",
        "dd/mm/yy hh:mm","dd/mm/yy hh:mm:ss","dd/mm/yyThh:mm","dd/mm/yyThh:mm:ss",
        "yy-mm-dd hh:mm","yy-mm-dd hh:mm:ss","yy-mm-ddThh:mm","yy-mm-ddThh:mm:ss",
        "mm-dd-yy hh:mm","mm-dd-yy hh:mm:ss","mm-dd-yyThh:mm","mm-dd-yyThh:mm:ss",
        "dd-mm-yy hh:mm","dd-mm-yy hh:mm:ss","dd-mm-yyThh:mm","dd-mm-yyThh:mm:ss"};
    /// <summary>
    /// Misc
    /// </summary>
    public readonly static List<OptionsCombobox> OpptionBitPrecision = new()
    {
        new OptionsCombobox { Value = "128", Display = Languages.Common_128BitPrecision },
        new OptionsCombobox { Value = "256", Display = Languages.Common_256BitPrecision },
    };

    /// <summary>
    /// The same True and False texts as OpptionSeparator, but in the opposite order, with the off
    /// label at position 0.
    /// </summary>
    public readonly static List<OptionsCombobox> OpptionDisplayBlankDate = new()
    {
        new OptionsCombobox { Value = "False", Display = Languages.Common_Off },
        new OptionsCombobox { Value = "True", Display = Languages.Common_On },
    };

    /// <summary>
    /// Error codes written as text with hyphens. A code must match one entry exactly, because the
    /// set uses the default ordinal, case-sensitive string comparison. A Contains lookup does not
    /// slow down as the set grows, and a repeated entry is simply ignored by Add rather than
    /// throwing as a duplicate dictionary key would.
    /// </summary>
    public readonly static HashSet<string> EXCEPTION_CLOSE_FORM_IMPORT = new HashSet<string>
    {
        "060026-0030","020020-027","060026-0033","060026-0031",
        "060026-0032","060026-0034","060026-0035","060026-0036",
        "060026-0037","060026-0038","060026-0039","060026-0040",
        "060026-0041","020020-230","020020-052","020020-042",
        "020020-044","997-997-10011","999-998-10010","999-999-10010"
    };
}
