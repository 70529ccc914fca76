/*
 * Exposes localized UI text as static read-only string properties, each a getter that passes one
 * fixed resource key and resourceCulture to ResourceManager.GetString. Nothing is cached here:
 * every read repeats the lookup, so the text always follows whatever resourceCulture holds at the
 * moment of the read. The properties share only ResourceManager and resourceCulture and do not
 * depend on each other, so they can be read in any order. The quoted key decides which entry is
 * read, not the property name, and keys follow more than one spelling: some match the property
 * name exactly, while others use dots where the property name has underscores.
 */
namespace GarbeRa.UI.Properties;

internal partial class Languages
{
    /// <summary>
    /// Start of the character encoding labels. Each of these properties returns only display text
    /// for one encoding choice, and nothing in this class selects or creates an encoding from it.
    /// In this group the key equals the property name, for example
    /// "Character_Encoding_Import_Functions_Macintosh".
    /// </summary>
    internal static string Character_Encoding_Import_Functions_Macintosh
    {
        // ResourceManager.GetString returns null when neither the requested culture nor its
        // fallbacks has an entry for the key. Code that concatenates, measures or formats the
        // result should therefore allow for null if an entry is ever removed from the resource
        // files.
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_Macintosh", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_MacRoman
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_MacRoman", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_MacRomania
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_MacRomania", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_MacThai
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_MacThai", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_MacTurkish
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_MacTurkish", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_MacUkraine
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_MacUkraine", resourceCulture); }
    }

    /// <summary>
    /// The "_1" suffix belongs to the key itself, so the resource entry must carry the same suffix
    /// for this getter to find its text.
    /// </summary>
    internal static string Character_Encoding_Import_Functions_MuleLao_1
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_MuleLao_1", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_NEXTSTEP
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_NEXTSTEP", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_PT154
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_PT154", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_RK1048
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_RK1048", resourceCulture); }
    }

    /// <summary>
    /// An identifier cannot contain a hyphen, so this name uses an underscore. Here the key repeats
    /// that underscore spelling exactly, so the resource entry has to be named with underscores
    /// too.
    /// </summary>
    internal static string Character_Encoding_Import_Functions_SHIFT_JIS
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_SHIFT_JIS", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_TCVN
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_TCVN", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_TIS_620
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_TIS_620", resourceCulture); }
    }

    /// <summary>
    /// The UCS_2 family has five properties: plain, _INTERNAL, BE and LE. Each reads its own key,
    /// so a language file needs a separate entry for every variant, or that variant returns null.
    /// </summary>
    internal static string Character_Encoding_Import_Functions_UCS_2
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_UCS_2", resourceCulture); }
    }

    /// <summary>
    /// The _INTERNAL key is separate from the plain UCS_2 key. Adding text under only one of the
    /// two leaves the other without a value.
    /// </summary>
    internal static string Character_Encoding_Import_Functions_UCS_2_INTERNAL
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_UCS_2_INTERNAL", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_UCS_2BE
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_UCS_2BE", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_UCS_2LE
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_UCS_2LE", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_UCS_4
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_UCS_4", resourceCulture); }
    }

    /// <summary>
    /// The key read here is "Character_Encoding_Import_Functions_UCS-4_INTERNAL", which has a
    /// hyphen where the property name has an underscore. Renaming the resource entry to match the
    /// property name would leave this getter without text.
    /// </summary>
    internal static string Character_Encoding_Import_Functions_UCS_4_INTERNAL
    {
        // The hyphen in this literal is part of the lookup key. Keep it in step with the resource
        // entry rather than with the C# name above.
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_UCS-4_INTERNAL", resourceCulture); }
    }

    /// <summary>
    /// Unlike its LE counterpart, this key keeps the underscore spelling "UCS_4BE", so the two
    /// neighbouring entries are not named by one rule.
    /// </summary>
    internal static string Character_Encoding_Import_Functions_UCS_4BE
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_UCS_4BE", resourceCulture); }
    }

    /// <summary>
    /// This key is "Character_Encoding_Import_Functions_UCS-4LE", with a hyphen. UCS_4BE above uses
    /// an underscore, so each entry must keep its own spelling.
    /// </summary>
    internal static string Character_Encoding_Import_Functions_UCS_4LE
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_UCS-4LE", resourceCulture); }
    }

    /// <summary>
    /// The UTF entries cover UTF-16, UTF-32 (each plain, BE and LE), UTF-7 and UTF-8. Every key
    /// here equals its property name.
    /// </summary>
    internal static string Character_Encoding_Import_Functions_UTF_16
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_UTF_16", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_UTF_16BE
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_UTF_16BE", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_UTF_16LE
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_UTF_16LE", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_UTF_32
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_UTF_32", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_UTF_32BE
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_UTF_32BE", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_UTF_32LE
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_UTF_32LE", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_UTF_7
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_UTF_7", resourceCulture); }
    }

    internal static string Character_Encoding_Import_Functions_UTF_8
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_UTF_8", resourceCulture); }
    }

    /// <summary>
    /// Last of the encoding labels. The next properties read chart, column and general text.
    /// </summary>
    internal static string Character_Encoding_Import_Functions_VISCII
    {
        get { return ResourceManager.GetString("Character_Encoding_Import_Functions_VISCII", resourceCulture); }
    }

    /// <summary>
    /// Chart labels follow the same pattern. The key equals the property name, and the value is
    /// fetched again on each read.
    /// </summary>
    internal static string ChartDefaultSettingsFormTitle
    {
        get { return ResourceManager.GetString("ChartDefaultSettingsFormTitle", resourceCulture); }
    }

    internal static string ChartDefaultSettingsOption
    {
        get { return ResourceManager.GetString("ChartDefaultSettingsOption", resourceCulture); }
    }

    /// <summary>
    /// The Column_* keys equal their property names. Changing the active culture between two reads
    /// gives each read the text of the culture current at that time.
    /// </summary>
    internal static string Column_Id_Driver
    {
        get { return ResourceManager.GetString("Column_Id_Driver", resourceCulture); }
    }

    internal static string Column_Last_Modified
    {
        get { return ResourceManager.GetString("Column_Last_Modified", resourceCulture); }
    }

    internal static string Column_Name_Driver
    {
        get { return ResourceManager.GetString("Column_Name_Driver", resourceCulture); }
    }

    internal static string Column_Size_Driver
    {
        get { return ResourceManager.GetString("Column_Size_Driver", resourceCulture); }
    }

    internal static string Column_Type_Driver
    {
        get { return ResourceManager.GetString("Column_Type_Driver", resourceCulture); }
    }

    /// <summary>
    /// The Columns_* keys, plural, are a different prefix from the Column_* entries above. The two
    /// must not be merged when entries are reorganised.
    /// </summary>
    internal static string Columns_Name_Template_Import
    {
        get { return ResourceManager.GetString("Columns_Name_Template_Import", resourceCulture); }
    }

    internal static string Columns_Preview_Template_Import
    {
        get { return ResourceManager.GetString("Columns_Preview_Template_Import", resourceCulture); }
    }

    internal static string Columns_Template_Empty
    {
        get { return ResourceManager.GetString("Columns_Template_Empty", resourceCulture); }
    }

    /// <summary>
    /// From here most Common_ properties read keys that start with "Common." and a dot. For
    /// example, Common_128BitPrecision reads "Common.128BitPrecision", so the underscore in the
    /// property name is a dot in the resource file.
    /// </summary>
    internal static string Common_128BitPrecision
    {
        get { return ResourceManager.GetString("Common.128BitPrecision", resourceCulture); }
    }

    internal static string Common_256BitPrecision
    {
        get { return ResourceManager.GetString("Common.256BitPrecision", resourceCulture); }
    }

    /// <summary>
    /// The key "Common.64ParamsData" begins its second part with a digit. The property name can
    /// only carry it after the "Common_" prefix.
    /// </summary>
    internal static string Common_64ParamsData
    {
        get { return ResourceManager.GetString("Common.64ParamsData", resourceCulture); }
    }

    internal static string Common_AddNewField
    {
        get { return ResourceManager.GetString("Common.AddNewField", resourceCulture); }
    }

    internal static string Common_Age
    {
        get { return ResourceManager.GetString("Common.Age", resourceCulture); }
    }

    internal static string Common_Age_FieldName
    {
        get { return ResourceManager.GetString("Common.Age_FieldName", resourceCulture); }
    }

    internal static string Common_AllFields
    {
        get { return ResourceManager.GetString("Common.AllFields", resourceCulture); }
    }

    /// <summary>
    /// Common_and and Common_or, further down, read lower-case keys, "Common.and" and "Common.or".
    /// Keep the case unchanged when editing entries.
    /// </summary>
    internal static string Common_and
    {
        get { return ResourceManager.GetString("Common.and", resourceCulture); }
    }

    /// <summary>
    /// The AppendForm keys have two dots, as in "Common.AppendForm.Header". Each dot becomes an
    /// underscore in the property name, so the names alone do not show where the dots were.
    /// </summary>
    internal static string Common_AppendForm_Header
    {
        get { return ResourceManager.GetString("Common.AppendForm.Header", resourceCulture); }
    }

    internal static string Common_AppendForm_Label1
    {
        get { return ResourceManager.GetString("Common.AppendForm.Label1", resourceCulture); }
    }

    internal static string Common_AppendForm_Label2
    {
        get { return ResourceManager.GetString("Common.AppendForm.Label2", resourceCulture); }
    }

    internal static string Common_AppendForm_Text
    {
        get { return ResourceManager.GetString("Common.AppendForm.Text", resourceCulture); }
    }

    /// <summary>
    /// The key "Common.AppendFormat" is a single segment after "Common.". It is not part of the
    /// dotted AppendForm group above, even though the property names look alike.
    /// </summary>
    internal static string Common_AppendFormat
    {
        get { return ResourceManager.GetString("Common.AppendFormat", resourceCulture); }
    }

    /// <summary>
    /// This value goes through the same culture-dependent lookup as display text. What it returns
    /// is whatever the entry holds for the current resourceCulture, including a different value if
    /// a language file overrides the entry.
    /// </summary>
    internal static string Common_AppRunning_Mutex
    {
        get { return ResourceManager.GetString("Common.AppRunning.Mutex", resourceCulture); }
    }

    internal static string Common_AVERAGE
    {
        get { return ResourceManager.GetString("Common.AVERAGE", resourceCulture); }
    }

    internal static string Common_AverageRow
    {
        get { return ResourceManager.GetString("Common.AverageRow", resourceCulture); }
    }

    internal static string Common_BiggerThan
    {
        get { return ResourceManager.GetString("Common.BiggerThan", resourceCulture); }
    }

    internal static string Common_BiggerThanDate
    {
        get { return ResourceManager.GetString("Common.BiggerThanDate", resourceCulture); }
    }

    /// <summary>
    /// Upper-case keys such as "Common.BLANK", "Common.AVERAGE" and "Common.COUNT" are separate
    /// entries from mixed-case ones such as "Common.Empty". Keep the case exactly as written.
    /// </summary>
    internal static string Common_BLANK
    {
        get { return ResourceManager.GetString("Common.BLANK", resourceCulture); }
    }

    /// <summary>
    /// The key switches here to the underscore form "Common_BreakLine", with no dot. The Common
    /// prefix is spelled more than one way, so check the literal key of each property rather than
    /// inferring it from the name.
    /// </summary>
    internal static string Common_BreakLine
    {
        get { return ResourceManager.GetString("Common_BreakLine", resourceCulture); }
    }

    /// <summary>
    /// The keys "Common_Btnback" and "Common_BtnNext" use underscores and differ in capitalisation.
    /// Each must match its resource entry exactly.
    /// </summary>
    internal static string Common_Btnback
    {
        get { return ResourceManager.GetString("Common_Btnback", resourceCulture); }
    }

    internal static string Common_BtnNext
    {
        get { return ResourceManager.GetString("Common_BtnNext", resourceCulture); }
    }

    internal static string Common_CalculationField
    {
        get { return ResourceManager.GetString("Common_CalculationField", resourceCulture); }
    }

    internal static string Common_CancelDownload
    {
        get { return ResourceManager.GetString("Common_CancelDownload", resourceCulture); }
    }

    /// <summary>
    /// The key returns to the dot form, "Common.Cause". The underscore and dot forms alternate
    /// throughout the rest of the class.
    /// </summary>
    internal static string Common_Cause
    {
        get { return ResourceManager.GetString("Common.Cause", resourceCulture); }
    }

    internal static string Common_ChangeLanguage
    {
        get { return ResourceManager.GetString("Common.ChangeLanguage", resourceCulture); }
    }

    /// <summary>
    /// Common_ChangeType001 to Common_ChangeType007 read seven numbered keys. The numbers are part
    /// of the key, and nothing in this class ties them to any other value.
    /// </summary>
    internal static string Common_ChangeType001
    {
        get { return ResourceManager.GetString("Common.ChangeType001", resourceCulture); }
    }

    internal static string Common_ChangeType002
    {
        get { return ResourceManager.GetString("Common.ChangeType002", resourceCulture); }
    }

    internal static string Common_ChangeType003
    {
        get { return ResourceManager.GetString("Common.ChangeType003", resourceCulture); }
    }

    internal static string Common_ChangeType004
    {
        get { return ResourceManager.GetString("Common.ChangeType004", resourceCulture); }
    }

    internal static string Common_ChangeType005
    {
        get { return ResourceManager.GetString("Common.ChangeType005", resourceCulture); }
    }

    internal static string Common_ChangeType006
    {
        get { return ResourceManager.GetString("Common.ChangeType006", resourceCulture); }
    }

    internal static string Common_ChangeType007
    {
        get { return ResourceManager.GetString("Common.ChangeType007", resourceCulture); }
    }

    /// <summary>
    /// Here the key "Common.Character.encoding.different" has three dots and lower-case segments.
    /// The property name flattens all of them into underscores.
    /// </summary>
    internal static string Common_Character_encoding_different
    {
        get { return ResourceManager.GetString("Common.Character.encoding.different", resourceCulture); }
    }

    internal static string Common_CharacterEncoding
    {
        get { return ResourceManager.GetString("Common.CharacterEncoding", resourceCulture); }
    }

    internal static string Common_CharacterQuotes
    {
        get { return ResourceManager.GetString("Common.CharacterQuotes", resourceCulture); }
    }

    internal static string Common_CharacterSpace
    {
        get { return ResourceManager.GetString("Common.CharacterSpace", resourceCulture); }
    }

    internal static string Common_Chart
    {
        get { return ResourceManager.GetString("Common.Chart", resourceCulture); }
    }

    internal static string Common_CharType
    {
        get { return ResourceManager.GetString("Common.CharType", resourceCulture); }
    }

    /// <summary>
    /// This key, "Common_Color", uses the underscore form, as does Common_Fill_Color further down.
    /// </summary>
    internal static string Common_Color
    {
        get { return ResourceManager.GetString("Common_Color", resourceCulture); }
    }

    internal static string Common_CommaQuantityMisMatch
    {
        get { return ResourceManager.GetString("Common.CommaQuantityMisMatch", resourceCulture); }
    }

    /// <summary>
    /// The keys for Common_ComplementKeyField, Common_DeviationCalculationField,
    /// Common_DeviationKeyField, Common_DuplicateKeyField, Common_DuplicatesKeyField,
    /// Common_FuzzydupKeyField and Common_KeywordExtractKeyField all use the underscore form.
    /// </summary>
    internal static string Common_ComplementKeyField
    {
        get { return ResourceManager.GetString("Common_ComplementKeyField", resourceCulture); }
    }

    internal static string Common_ConditionalMaxValue
    {
        get { return ResourceManager.GetString("Common.ConditionalMaxValue", resourceCulture); }
    }

    internal static string Common_ConfirmDelete
    {
        get { return ResourceManager.GetString("Common.ConfirmDelete", resourceCulture); }
    }

    internal static string Common_ConfirmUpVersion
    {
        get { return ResourceManager.GetString("Common.ConfirmUpVersion", resourceCulture); }
    }

    internal static string Common_Copy
    {
        get { return ResourceManager.GetString("Common.Copy", resourceCulture); }
    }

    internal static string Common_CorrectSyntax
    {
        get { return ResourceManager.GetString("Common.CorrectSyntax", resourceCulture); }
    }

    internal static string Common_COUNT
    {
        get { return ResourceManager.GetString("Common.COUNT", resourceCulture); }
    }

    /// <summary>
    /// "Common.CountRow", "Common.COUNT" and "Common.COUNTS" are three distinct entries. A language
    /// file needs all three for all three getters to return text.
    /// </summary>
    internal static string Common_CountRow
    {
        get { return ResourceManager.GetString("Common.CountRow", resourceCulture); }
    }

    internal static string Common_COUNTS
    {
        get { return ResourceManager.GetString("Common.COUNTS", resourceCulture); }
    }

    internal static string Common_Crosstab
    {
        get { return ResourceManager.GetString("Common.Crosstab", resourceCulture); }
    }

    internal static string Common_Custom
    {
        get { return ResourceManager.GetString("Common.Custom", resourceCulture); }
    }

    internal static string Common_DataType
    {
        get { return ResourceManager.GetString("Common.DataType", resourceCulture); }
    }

    internal static string Common_DateType
    {
        get { return ResourceManager.GetString("Common.DateType", resourceCulture); }
    }

    internal static string Common_Delete
    {
        get { return ResourceManager.GetString("Common.Delete", resourceCulture); }
    }

    internal static string Common_DeleteLineBreak
    {
        get { return ResourceManager.GetString("Common.DeleteLineBreak", resourceCulture); }
    }

    internal static string Common_DelimiterCharacter
    {
        get { return ResourceManager.GetString("Common.DelimiterCharacter", resourceCulture); }
    }

    /// <summary>
    /// This key spans four segments, "Common.DelimiterCharacter.QuotationMark.different", and is
    /// separate from "Common.DelimiterCharacter" above.
    /// </summary>
    internal static string Common_DelimiterCharacter_QuotationMark_different
    {
        get { return ResourceManager.GetString("Common.DelimiterCharacter.QuotationMark.different", resourceCulture); }
    }

    /// <summary>
    /// The DelimiterCharacter keys for colon, comma, custom, semicolon, space and tab each have
    /// their own entry. Every one returns only a label and supplies no separator character to the
    /// caller.
    /// </summary>
    internal static string Common_DelimiterCharacterColon
    {
        get { return ResourceManager.GetString("Common.DelimiterCharacterColon", resourceCulture); }
    }

    internal static string Common_DelimiterCharacterComma
    {
        get { return ResourceManager.GetString("Common.DelimiterCharacterComma", resourceCulture); }
    }

    internal static string Common_DelimiterCharacterCustom
    {
        get { return ResourceManager.GetString("Common.DelimiterCharacterCustom", resourceCulture); }
    }

    internal static string Common_DelimiterCharacterSemicolon
    {
        get { return ResourceManager.GetString("Common.DelimiterCharacterSemicolon", resourceCulture); }
    }

    internal static string Common_DelimiterCharacterSpace
    {
        get { return ResourceManager.GetString("Common.DelimiterCharacterSpace", resourceCulture); }
    }

    internal static string Common_DelimiterCharacterTab
    {
        get { return ResourceManager.GetString("Common.DelimiterCharacterTab", resourceCulture); }
    }

    internal static string Common_Descend
    {
        get { return ResourceManager.GetString("Common.Descend", resourceCulture); }
    }

    internal static string Common_DEVIATION
    {
        get { return ResourceManager.GetString("Common.DEVIATION", resourceCulture); }
    }

    /// <summary>
    /// This key uses the underscore form, while the nearby Common.DEVIATION entry uses a dot.
    /// </summary>
    internal static string Common_DeviationCalculationField
    {
        get { return ResourceManager.GetString("Common_DeviationCalculationField", resourceCulture); }
    }

    internal static string Common_DeviationKeyField
    {
        get { return ResourceManager.GetString("Common_DeviationKeyField", resourceCulture); }
    }

    internal static string Common_DifferenceAmount
    {
        get { return ResourceManager.GetString("Common.DifferenceAmount", resourceCulture); }
    }

    internal static string Common_DirExist
    {
        get { return ResourceManager.GetString("Common.DirExist", resourceCulture); }
    }

    internal static string Common_DisplayName
    {
        get { return ResourceManager.GetString("Common.DisplayName", resourceCulture); }
    }

    internal static string Common_DocumentTab
    {
        get { return ResourceManager.GetString("Common.DocumentTab", resourceCulture); }
    }

    /// <summary>
    /// Common_DuplicateKeyField and Common_DuplicatesKeyField read keys that differ by one letter.
    /// Each reads its own entry, and they do not fall back to one another.
    /// </summary>
    internal static string Common_DuplicateKeyField
    {
        get { return ResourceManager.GetString("Common_DuplicateKeyField", resourceCulture); }
    }

    internal static string Common_DuplicatesKeyField
    {
        get { return ResourceManager.GetString("Common_DuplicatesKeyField", resourceCulture); }
    }

    internal static string Common_Edit
    {
        get { return ResourceManager.GetString("Common.Edit", resourceCulture); }
    }

    internal static string Common_Empty
    {
        get { return ResourceManager.GetString("Common.Empty", resourceCulture); }
    }

    internal static string Common_Equal
    {
        get { return ResourceManager.GetString("Common.Equal", resourceCulture); }
    }

    internal static string Common_EqualDate
    {
        get { return ResourceManager.GetString("Common.EqualDate", resourceCulture); }
    }

    /// <summary>
    /// The EqualDate and EqualDatetime keys are separate entries, as are NotEqualDate and
    /// NotEqualDatetime further down.
    /// </summary>
    internal static string Common_EqualDatetime
    {
        get { return ResourceManager.GetString("Common.EqualDatetime", resourceCulture); }
    }

    internal static string Common_Exception
    {
        get { return ResourceManager.GetString("Common.Exception", resourceCulture); }
    }

    internal static string Common_EXCLUDED
    {
        get { return ResourceManager.GetString("Common.EXCLUDED", resourceCulture); }
    }

    internal static string Common_ExportCsvChart
    {
        get { return ResourceManager.GetString("Common.ExportCsvChart", resourceCulture); }
    }

    internal static string Common_ExportData
    {
        get { return ResourceManager.GetString("Common.ExportData", resourceCulture); }
    }

    internal static string Common_ExportFormat
    {
        get { return ResourceManager.GetString("Common.ExportFormat", resourceCulture); }
    }

    internal static string Common_ExportKeyField
    {
        get { return ResourceManager.GetString("Common.ExportKeyField", resourceCulture); }
    }

    internal static string Common_ExportLogStatus
    {
        get { return ResourceManager.GetString("Common.ExportLogStatus", resourceCulture); }
    }

    /// <summary>
    /// The three ExportMark keys, for double quotes, none and single quotes, each read their own
    /// entry and return only a label.
    /// </summary>
    internal static string Common_ExportMarkDoubleQuotes
    {
        get { return ResourceManager.GetString("Common.ExportMarkDoubleQuotes", resourceCulture); }
    }

    internal static string Common_ExportMarkNone
    {
        get { return ResourceManager.GetString("Common.ExportMarkNone", resourceCulture); }
    }

    internal static string Common_ExportMarkSingleQuotes
    {
        get { return ResourceManager.GetString("Common.ExportMarkSingleQuotes", resourceCulture); }
    }

    internal static string Common_ExportOption
    {
        get { return ResourceManager.GetString("Common.ExportOption", resourceCulture); }
    }

    internal static string Common_Extension
    {
        get { return ResourceManager.GetString("Common.Extension", resourceCulture); }
    }

    internal static string Common_ExtractField
    {
        get { return ResourceManager.GetString("Common.ExtractField", resourceCulture); }
    }

    internal static string Common_ExtractKeyField
    {
        get { return ResourceManager.GetString("Common.ExtractKeyField", resourceCulture); }
    }

    internal static string Common_Failure
    {
        get { return ResourceManager.GetString("Common.Failure", resourceCulture); }
    }

    internal static string Common_FieldMaximumValueFound
    {
        get { return ResourceManager.GetString("Common.FieldMaximumValueFound", resourceCulture); }
    }

    internal static string Common_FieldMinimumValueFound
    {
        get { return ResourceManager.GetString("Common.FieldMinimumValueFound", resourceCulture); }
    }

    /// <summary>
    /// This property and the next one have names that look the same. The next one uses a full-width
    /// letter in place of the "l" in both its name and its key, so they are distinct identifiers
    /// and read distinct entries. A text search for one spelling will not find the other.
    /// </summary>
    internal static string Common_FieldName
    {
        get { return ResourceManager.GetString("Common.FieldName", resourceCulture); }
    }

    /// <summary>
    /// The full-width character appears in both the property name and the key literal, so both have
    /// to be kept exactly as written for this getter to find its text.
    /// </summary>
    internal static string Common_FieｌdName
    {
        get { return ResourceManager.GetString("Common.FieｌdName", resourceCulture); }
    }

    internal static string Common_FieldNameSpace
    {
        get { return ResourceManager.GetString("Common.FieldNameSpace", resourceCulture); }
    }

    internal static string Common_FieldSelect
    {
        get { return ResourceManager.GetString("Common.FieldSelect", resourceCulture); }
    }

    internal static string Common_FieldToCheckSequence
    {
        get { return ResourceManager.GetString("Common.FieldToCheckSequence", resourceCulture); }
    }

    internal static string Common_FieldToGroupBy
    {
        get { return ResourceManager.GetString("Common.FieldToGroupBy", resourceCulture); }
    }

    internal static string Common_FieldToSort
    {
        get { return ResourceManager.GetString("Common.FieldToSort", resourceCulture); }
    }

    internal static string Common_FileName
    {
        get { return ResourceManager.GetString("Common.FileName", resourceCulture); }
    }

    /// <summary>
    /// The key "Common_Fill_Color" uses underscores throughout and is separate from "Common_Color"
    /// above.
    /// </summary>
    internal static string Common_Fill_Color
    {
        get { return ResourceManager.GetString("Common_Fill_Color", resourceCulture); }
    }

    internal static string Common_Filter
    {
        get { return ResourceManager.GetString("Common.Filter", resourceCulture); }
    }

    internal static string Common_FloatType
    {
        get { return ResourceManager.GetString("Common.FloatType", resourceCulture); }
    }

    internal static string Common_FloatTypeDigit
    {
        get { return ResourceManager.GetString("Common.FloatTypeDigit", resourceCulture); }
    }

    /// <summary>
    /// The key "Common.Folder_Import_Preprocessing" mixes the two forms, with a dot after Common
    /// and underscores after that. It is not fully dotted.
    /// </summary>
    internal static string Common_Folder_Import_Preprocessing
    {
        get { return ResourceManager.GetString("Common.Folder_Import_Preprocessing", resourceCulture); }
    }

    internal static string Common_Format
    {
        get { return ResourceManager.GetString("Common.Format", resourceCulture); }
    }

    internal static string Common_Formula
    {
        get { return ResourceManager.GetString("Common.Formula", resourceCulture); }
    }

    internal static string Common_FullOuterJoin
    {
        get { return ResourceManager.GetString("Common.FullOuterJoin", resourceCulture); }
    }

    internal static string Common_FunctionExplain
    {
        get { return ResourceManager.GetString("Common.FunctionExplain", resourceCulture); }
    }

    internal static string Common_FunctionName
    {
        get { return ResourceManager.GetString("Common.FunctionName", resourceCulture); }
    }

    /// <summary>
    /// The underscore-form key "Common_FuzzydupKeyField" sits next to the dot-form key
    /// "Common.FuzzyJoin". The two Fuzzy entries therefore follow different naming rules in the
    /// resource file.
    /// </summary>
    internal static string Common_FuzzydupKeyField
    {
        get { return ResourceManager.GetString("Common_FuzzydupKeyField", resourceCulture); }
    }

    internal static string Common_FuzzyJoin
    {
        get { return ResourceManager.GetString("Common.FuzzyJoin", resourceCulture); }
    }

    internal static string Common_GI_CRITICAL
    {
        get { return ResourceManager.GetString("Common.GI_CRITICAL", resourceCulture); }
    }

    internal static string Common_GreaterThanOrEqualTo
    {
        get { return ResourceManager.GetString("Common.GreaterThanOrEqualTo", resourceCulture); }
    }

    internal static string Common_GreaterThanOrEqualToDate
    {
        get { return ResourceManager.GetString("Common.GreaterThanOrEqualToDate", resourceCulture); }
    }

    internal static string Common_GroupKeyField
    {
        get { return ResourceManager.GetString("Common.GroupKeyField", resourceCulture); }
    }

    internal static string Common_HaveOpptionSeparator
    {
        get { return ResourceManager.GetString("Common.HaveOpptionSeparator", resourceCulture); }
    }

    internal static string Common_HideColumn
    {
        get { return ResourceManager.GetString("Common.HideColumn", resourceCulture); }
    }

    internal static string Common_Histogram
    {
        get { return ResourceManager.GetString("Common.Histogram", resourceCulture); }
    }

    internal static string Common_HistogramField
    {
        get { return ResourceManager.GetString("Common.HistogramField", resourceCulture); }
    }

    /// <summary>
    /// Common_Import_access, Common_Import_csv, Common_Import_email, Common_Import_excel and
    /// Common_Import_Folder read keys of the form "Common.Import_x", with one dot followed by an
    /// underscore.
    /// </summary>
    internal static string Common_Import_access
    {
        get { return ResourceManager.GetString("Common.Import_access", resourceCulture); }
    }

    internal static string Common_Import_csv
    {
        get { return ResourceManager.GetString("Common.Import_csv", resourceCulture); }
    }

    /// <summary>
    /// Although its property name has the same shape as Common_Import_access, this key is
    /// "Common.Import.Custome", with a second dot. The CustomeDelimiterChar key below follows the
    /// same dotted form.
    /// </summary>
    internal static string Common_Import_Custome
    {
        get { return ResourceManager.GetString("Common.Import.Custome", resourceCulture); }
    }

    internal static string Common_Import_CustomeDelimiterChar
    {
        get { return ResourceManager.GetString("Common.Import.CustomeDelimiterChar", resourceCulture); }
    }

    internal static string Common_Import_email
    {
        get { return ResourceManager.GetString("Common.Import_email", resourceCulture); }
    }

    internal static string Common_Import_excel
    {
        get { return ResourceManager.GetString("Common.Import_excel", resourceCulture); }
    }

    internal static string Common_Import_Folder
    {
        get { return ResourceManager.GetString("Common.Import_Folder", resourceCulture); }
    }

    internal static string Common_InitValue
    {
        get { return ResourceManager.GetString("Common.InitValue", resourceCulture); }
    }

    /// <summary>
    /// InnerJoin1 and InnerJoin2 read two separate numbered entries. Nothing here ties either one
    /// to a particular join.
    /// </summary>
    internal static string Common_InnerJoin1
    {
        get { return ResourceManager.GetString("Common.InnerJoin1", resourceCulture); }
    }

    internal static string Common_InnerJoin2
    {
        get { return ResourceManager.GetString("Common.InnerJoin2", resourceCulture); }
    }

    internal static string Common_Interval
    {
        get { return ResourceManager.GetString("Common.Interval", resourceCulture); }
    }

    internal static string Common_JOIN
    {
        get { return ResourceManager.GetString("Common.JOIN", resourceCulture); }
    }

    /// <summary>
    /// The PrimaryTable and SecondaryTable keys are dotted, as in "Common.Join.PrimaryTable", and
    /// are separate from the single-segment "Common.JOIN" entry.
    /// </summary>
    internal static string Common_Join_PrimaryTable
    {
        get { return ResourceManager.GetString("Common.Join.PrimaryTable", resourceCulture); }
    }

    internal static string Common_Join_SecondaryTable
    {
        get { return ResourceManager.GetString("Common.Join.SecondaryTable", resourceCulture); }
    }

    internal static string Common_JoinType
    {
        get { return ResourceManager.GetString("Common.JoinType", resourceCulture); }
    }

    /// <summary>
    /// This key uses the underscore form, "Common_KeywordExtractKeyField", while
    /// "Common.ExtractKeyField" above uses a dot.
    /// </summary>
    internal static string Common_KeywordExtractKeyField
    {
        get { return ResourceManager.GetString("Common_KeywordExtractKeyField", resourceCulture); }
    }

    internal static string Common_LeftOuterJoin
    {
        get { return ResourceManager.GetString("Common.LeftOuterJoin", resourceCulture); }
    }

    internal static string Common_LessThan
    {
        get { return ResourceManager.GetString("Common.LessThan", resourceCulture); }
    }

    internal static string Common_LessThanDate
    {
        get { return ResourceManager.GetString("Common.LessThanDate", resourceCulture); }
    }

    internal static string Common_LessThanOrEqualTo
    {
        get { return ResourceManager.GetString("Common.LessThanOrEqualTo", resourceCulture); }
    }

    internal static string Common_LessThanOrEqualToDate
    {
        get { return ResourceManager.GetString("Common.LessThanOrEqualToDate", resourceCulture); }
    }

    /// <summary>
    /// "Common.MAX", "Common.MAX1" and "Common.Maximum" are three independent entries, and each
    /// getter reads only its own.
    /// </summary>
    internal static string Common_MAX
    {
        get { return ResourceManager.GetString("Common.MAX", resourceCulture); }
    }

    internal static string Common_MAX1
    {
        get { return ResourceManager.GetString("Common.MAX1", resourceCulture); }
    }

    internal static string Common_Maximum
    {
        get { return ResourceManager.GetString("Common.Maximum", resourceCulture); }
    }

    internal static string Common_MaxParamsData
    {
        get { return ResourceManager.GetString("Common.MaxParamsData", resourceCulture); }
    }

    /// <summary>
    /// The four Message keys, Error, Infomation, Success and Warning, each read their own entry.
    /// The spelling inside the key must match the resource entry character for character.
    /// </summary>
    internal static string Common_MessageError
    {
        get { return ResourceManager.GetString("Common.MessageError", resourceCulture); }
    }

    internal static string Common_MessageInfomation
    {
        get { return ResourceManager.GetString("Common.MessageInfomation", resourceCulture); }
    }

    internal static string Common_MessageSuccess
    {
        get { return ResourceManager.GetString("Common.MessageSuccess", resourceCulture); }
    }

    internal static string Common_MessageWarning
    {
        get { return ResourceManager.GetString("Common.MessageWarning", resourceCulture); }
    }

    internal static string Common_MIN
    {
        get { return ResourceManager.GetString("Common.MIN", resourceCulture); }
    }

    internal static string Common_Minimum
    {
        get { return ResourceManager.GetString("Common.Minimum", resourceCulture); }
    }

    internal static string Common_MultipleValuesCommaRequired
    {
        get { return ResourceManager.GetString("Common.MultipleValuesCommaRequired", resourceCulture); }
    }

    internal static string Common_NotEmpty
    {
        get { return ResourceManager.GetString("Common.NotEmpty", resourceCulture); }
    }

    internal static string Common_NotEqual
    {
        get { return ResourceManager.GetString("Common.NotEqual", resourceCulture); }
    }

    internal static string Common_NotEqualDate
    {
        get { return ResourceManager.GetString("Common.NotEqualDate", resourceCulture); }
    }

    internal static string Common_NotEqualDatetime
    {
        get { return ResourceManager.GetString("Common.NotEqualDatetime", resourceCulture); }
    }

    /// <summary>
    /// NotHaveOpptionSeparator and HaveOpptionSeparator read separate keys, and both keep the same
    /// spelling of "Opption" as their entries.
    /// </summary>
    internal static string Common_NotHaveOpptionSeparator
    {
        get { return ResourceManager.GetString("Common.NotHaveOpptionSeparator", resourceCulture); }
    }

    internal static string Common_NotSupportStringType
    {
        get { return ResourceManager.GetString("Common.NotSupportStringType", resourceCulture); }
    }

    internal static string Common_Number
    {
        get { return ResourceManager.GetString("Common.Number", resourceCulture); }
    }

    internal static string Common_NUMBERRATIO
    {
        get { return ResourceManager.GetString("Common.NUMBERRATIO", resourceCulture); }
    }

    internal static string Common_NumericType
    {
        get { return ResourceManager.GetString("Common.NumericType", resourceCulture); }
    }

    internal static string Common_Off
    {
        get { return ResourceManager.GetString("Common.Off", resourceCulture); }
    }

    internal static string Common_On
    {
        get { return ResourceManager.GetString("Common.On", resourceCulture); }
    }

    /// <summary>
    /// The key "Common.onlySupportOperator" starts its second segment in lower case, and the
    /// property name keeps that case.
    /// </summary>
    internal static string Common_onlySupportOperator
    {
        get { return ResourceManager.GetString("Common.onlySupportOperator", resourceCulture); }
    }

    internal static string Common_Open
    {
        get { return ResourceManager.GetString("Common.Open", resourceCulture); }
    }

    internal static string Common_Option
    {
        get { return ResourceManager.GetString("Common.Option", resourceCulture); }
    }

    internal static string Common_or
    {
        get { return ResourceManager.GetString("Common.or", resourceCulture); }
    }

    internal static string Common_OrderAscending
    {
        get { return ResourceManager.GetString("Common.OrderAscending", resourceCulture); }
    }

    /// <summary>
    /// The key keeps the same spelling, "OrderDescensing", as the property name. The resource entry
    /// must be spelled that way for this getter to return text.
    /// </summary>
    internal static string Common_OrderDescensing
    {
        get { return ResourceManager.GetString("Common.OrderDescensing", resourceCulture); }
    }

    /// <summary>
    /// Home menu (DefaultMenuForm) and the start's login dialog.
    /// </summary>
    internal static string DefaultForm_RecentProject_Label
    {
        // The key here uses the "DefaultForm." prefix with dots,
        // "DefaultForm.RecentProject.Label", rather than the Common prefix.
        get { return ResourceManager.GetString("DefaultForm.RecentProject.Label", resourceCulture); }
    }

    /// <summary>
    /// The key "DefaultForm.Login.Password" follows the same dotted DefaultForm pattern and is
    /// resolved for resourceCulture on every read, so the label text changes as soon as the culture
    /// does.
    /// </summary>
    internal static string DefaultForm_Login_Password
    {
        get { return ResourceManager.GetString("DefaultForm.Login.Password", resourceCulture); }
    }
}
