using Microsoft.EntityFrameworkCore;
using Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.TalraRen.Treeview;
using static GarbeRa.Services.Constants.Common;

namespace GarbeRa.UI.Utils;

/// <summary>
/// Apart from constants, the state these methods read and write lives in AppSettingUtils,
/// CheckSpecialReplaced and on disk.
/// </summary>
internal static class FunctionUtils
{
    private static readonly IProjectDirectoryService _projectDirectoryService;
    /// <summary>
    /// Paired lookup with HalfWidthChars: the character at index i here maps to the character at
    /// index i there, so both strings must keep the same length and order, and
    /// ConvertFullWidthToHalfWidth builds a dictionary from the pairs with Add, which throws if a
    /// character appears twice.
    /// </summary>
    private const string FullWidthChars = "アイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワヲンッァィゥェォャュョ゙゚ー０１２３４５６７８９ＡＢＣＤＥＦＧＨＩＪＫＬＭＮＯＰＱＲＳＴＵＶＷＸＹＺａｂｃｄｅｆｇｈｉｊｋｌｍｎｏｐｑｒｓｔｕｖｗｘｙｚ";
    private const string HalfWidthChars = "ｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜｦﾝｯｧｨｩｪｫｬｭｮﾞﾟｰ0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
    /// <summary>
    /// Marker inserted by ConvertTextToThreeDot and returned on its own when no shortened candidate
    /// fits.
    /// </summary>
    private static readonly string _ellipsisChars = "...";

    /// <summary>
    /// Flags read by ConvertTextToThreeDot; Middle is Start and End together, which that method
    /// tests as both bits set. Path and Word are not tested there, so with either of them alone, as
    /// with None, the text is cut at the end.
    /// </summary>
    public enum EllipsisFormat
    {
        None = 0,
        /// <summary>Truncate the text at the end. "BlahBlahBl..."</summary>
        End = 0x1,
        /// <summary>Truncate the text at the begining. "...lahBlahBlah"</summary>
        Start = 0x2,
        /// <summary>Truncate the text at the middle. "Blah...Blah"</summary>
        Middle = (Start | End),
        Path = 0x4,
        Word = 0x8,
    }

    /// <summary>
    /// Win32 extended-length prefixes; the UNC form also begins with the plain device prefix, which
    /// is why StripPrefix tests it first.
    /// </summary>
    private const string DevicePrefix     = @"\\?\";
    private const string DeviceUncPrefix  = @"\\?\UNC\";

    /// <summary>
    /// Limits compared after StripPrefix removes any device prefix: 259 characters for a file path
    /// and 247 for a directory path.
    /// </summary>
    public const int MaxFullPathLength  = 259;
    public const int MaxDirectoryLength = 247;

    /// <summary>
    /// Turns an extended-length path back into its ordinary form, e.g. \\?\UNC\srv\share\a becomes
    /// \\srv\share\a and \\?\C:\a becomes C:\a; null and empty input is returned as given, and
    /// paths without a prefix pass through unchanged.
    /// </summary>
    public static string StripPrefix(string path)
    {
        if (string.IsNullOrEmpty(path)) return path;
        // Must be checked before DevicePrefix: \\?\UNC\ also starts with \\?\, so testing the
        // shorter prefix first would leave "UNC\" at the front of the result.
        if (path.StartsWith(DeviceUncPrefix, StringComparison.Ordinal))
            return @"\\" + path[DeviceUncPrefix.Length..];
        if (path.StartsWith(DevicePrefix, StringComparison.Ordinal))
            return path[DevicePrefix.Length..];
        return path;
    }

    /// <summary>
    /// Returns true when the path, without its device prefix, fits the limit for its kind;
    /// otherwise it shows a localized error containing the stripped path and returns false, so
    /// callers only need to stop on false. The path must not be null, because StripPrefix hands
    /// null back and Length is read next.
    /// </summary>
    public static bool ValidatePathLength(this string path, bool isDirectory)
    {
        var stripped = StripPrefix(path);
        var maxLength = isDirectory ? MaxDirectoryLength : MaxFullPathLength;
        // Example: a 250-character path is rejected as a directory because it exceeds 247, but the
        // same path passes as a file under 259.
        if (stripped.Length <= maxLength) return true;
        var mivenorError = new MIVENORResError
        {
            ErrorCode = "Limit_length_path",
            ErrorParam = new List<string> { stripped }
        };
        // The error code is resolved through the language service with the stripped path as its
        // only parameter, so the message shows the path without a device prefix.
        MessageUtil.ShowErrorMessage(ServiceProvider.GetService<ILanguageService>().GetMessage(mivenorError.ErrorCode, mivenorError.ErrorParam));
        return false;
    }

    /// <summary>
    /// Picks an icon from the object type alone; the extension only matters for SOURCE and for
    /// unlisted types, where exactly ".xlsx" gets the Excel icon. The comparison is ordinal and
    /// case-sensitive, so ".XLSX" gets the generic file icon.
    /// </summary>
    public static Bitmap GetIconFile(ObjectType type, string extension, Control node, bool isReference = false)
    {
        switch (type)
        {
            case ObjectType.SOURCE:
                return extension == ".xlsx" ? Resources.icon_excel : Resources.icon_file;
            case ObjectType.SCRIPT:
                return Resources.icon_script;
            case ObjectType.TABLE:
                // Tables that come from a reference project get their own icon; for every other
                // type isReference has no effect.
                if (isReference)
                    return Resources.icon_table_reference;
                return Resources.icon_table;
            case ObjectType.LOG:
                return Resources.icon_log;
            case ObjectType.CHART:
                return Resources.graph;
            default:
                return extension == ".xlsx" ? Resources.icon_excel : Resources.icon_file;
        }
    }
    /// <summary>
    /// Chooses an icon for a tree node in two stages: with no Tag it maps NodeType.ObjectType much
    /// like the overload above, and with a Tag it matches the Tag's exact runtime type against the
    /// execution-result models. A null node, a Tag that matches nothing, and a result model whose
    /// ObjectType check fails all end at the generic file icon.
    /// </summary>
    public static Bitmap GetIconFile(this MIVENORTreeNode treeNode)
    {
        if (treeNode == null)
            return Resources.icon_file;
        if (treeNode.Tag == null)
        {
            var type = treeNode.NodeType.ObjectType;
            // The extension comes from NodeType.Name, e.g. "sales.xlsx" yields ".xlsx" for the
            // Excel check below.
            var name = treeNode.NodeType?.Name ?? string.Empty;
            var extension = Path.GetExtension(name);
            // Same mapping as the ObjectType overload called without isReference, so untagged
            // TABLE nodes here always get the plain table icon.
            return type switch
            {
                ObjectType.SOURCE => extension == ".xlsx" ? Resources.icon_excel : Resources.icon_file,
                ObjectType.SCRIPT => Resources.icon_script,
                ObjectType.TABLE => Resources.icon_table,
                ObjectType.LOG => Resources.icon_log,
                ObjectType.CHART => Resources.graph,
                _ => extension == ".xlsx" ? Resources.icon_excel : Resources.icon_file,
            };
        }
        else
        {
            // GetType() == typeof(...) matches only the exact type, so an instance of a class
            // derived from one of these models falls through to the later branches.
            if (treeNode.Tag.GetType() == typeof(SummaryExecResModel))
            {
                // For summary, age, duplicates, histogram and stratify results the icon also
                // requires the matching ObjectType; when it differs the chain ends and the generic
                // file icon is returned.
                if (treeNode.NodeType.ObjectType == ObjectType.SUMMARIZE)
                {
                    return Resources.icon_summary;
                }
            }
            else if (treeNode.Tag.GetType() == typeof(CrossTotalExecResModel))
            {
                return Resources.icon_crosstab;
            }
            else if (treeNode.Tag.GetType() == typeof(ExportExecResModel))
            {
                return Resources.icon_export;
            }
            else if (treeNode.Tag.GetType() == typeof(GapsExecuteModel))
            {
                return Resources.icon_gap;
            }
            else if (treeNode.Tag.GetType() == typeof(BenfordExecuteModel))
            {
                return Resources.icon_benford;
            }
            else if (treeNode.Tag.GetType() == typeof(SequenceExecResModel))
            {
                return Resources.icon_sequence;
            }
            else if (treeNode.Tag.GetType() == typeof(VerifyExecResModel))
            {
                return Resources.icon_verify;
            }
            else if (treeNode.Tag.GetType() == typeof(SampleEvaluationExecResModel))
            {
                return Resources.Evaluation_of_samples;
            }
            else if (treeNode.Tag.GetType() == typeof(AgeExecResModel))
            {
                if (treeNode.NodeType.ObjectType == ObjectType.AGE)
                {
                    return Resources.icon_age;
                }
            }
            else if (treeNode.Tag.GetType() == typeof(DuplicatesExecResModel))
            {
                if (treeNode.NodeType.ObjectType == ObjectType.DUPLICATES)
                {
                    return Resources.icon_duplicate;
                }
            }
            else if (treeNode.Tag.GetType() == typeof(DocumentExecuteModel))
            {
                return Resources.icon_document;
            }
            else if (treeNode.Tag.GetType() == typeof(FolderExportExecResModel))
            {
                return Resources.icon_export_folder;
            }
            else if (treeNode.Tag.GetType() == typeof(TemplateImportExecResModel))
            {
                return Resources.icon_template_import;
            }
            else if (treeNode.Tag.GetType() == typeof(ExtractExcelInformationExecResModel))
            {
                return Resources.icon_extract_excel_information;
            }
            else if (treeNode.Tag.GetType() == typeof(HistogramExecResModel))
            {
                if (treeNode.NodeType.ObjectType == ObjectType.HISTOGRAM)
                {
                    return Resources.icon_histogram;
                }
            }
            else if (treeNode.Tag.GetType() == typeof(DeviationExecResModel))
            {
                return Resources.icon_deviation;
            }
            else if (treeNode.Tag.GetType() == typeof(StratifyExecResModel))
            {
                if (treeNode.NodeType.ObjectType == ObjectType.STRATIFY)
                {
                    return Resources.icon_stratify;
                }
            }
            else if (treeNode.NodeType.ObjectType == ObjectType.CHART)
            {
                return Resources.icon_benford;
            }
        }

        return Resources.icon_file;
    }

    /// <summary>
    /// Maps a backend dtype name to its one-letter script code: int64 and int32 to N, float64 and
    /// float32 to F, str to C, datetime to D. With isUseAppendIncompleteForm the localized type
    /// label follows after " : ". Any other input, null included, yields an empty string because no
    /// comparison matches.
    /// </summary>
    public static string ConvertDataType(this string datatype, bool isUseAppendIncompleteForm = false)
    {
        string dataType = string.Empty;
        if (datatype == DataType.int64.ToString() || datatype == DataType.int32.ToString())
        {
            dataType = DataTypeToScriptInBackend.N.ToString() + (isUseAppendIncompleteForm ? " : " + Languages.Common_TypeFormatFieldInterger : string.Empty);
        }
        else if (datatype == DataType.float64.ToString() || datatype == DataType.float32.ToString())
        {
            dataType = DataTypeToScriptInBackend.F.ToString() + (isUseAppendIncompleteForm ? " : " + Languages.Common_TypeFormatFieldFloat : string.Empty);
        }
        else if (datatype == DataType.str.ToString())
        {
            dataType = DataTypeToScriptInBackend.C.ToString() + (isUseAppendIncompleteForm ? " : " + Languages.Common_TypeFormatFieldString : string.Empty);
        }
        else if (datatype == DataType.datetime.ToString())
        {
            dataType = DataTypeToScriptInBackend.D.ToString() + (isUseAppendIncompleteForm ? " : " + Languages.Common_TypeFormatFieldDateTime : string.Empty);
        }

        return dataType;
    }

    /// <summary>
    /// KeyPress handler that sets Handled so the TextBox drops the key; only digits, control keys
    /// such as Backspace and '.' pass the first test, so signs and spaces are rejected. The sender
    /// must be a TextBox for the second test's cast.
    /// </summary>
    public static void TextNumber_KeyPress(Object sender, KeyPressEventArgs e)
    {
        // Only control keys, digits and '.' are allowed.
        if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
        {
            e.Handled = true;
        }

        // Only one '.' is allowed in the TextBox.
        if (e.KeyChar == '.' && ((TextBox)sender).Text.Contains('.'))
        {
            // Tested against the text before the key is applied; a '.' has already passed the
            // first test, so this is the only rule that can reject it.
            e.Handled = true;
        }
    }

    /// <summary>
    /// Replaces the current selection in inputText with fieldSelectedText and returns the new text
    /// together with the caret index just after the inserted text. Example: inputText "a+b",
    /// selectionStart 2, selectionLength 1 and field "[X]" give "a+[X]" with IndexColumn 5.
    /// selectionStart plus selectionLength must lie within inputText, or StringBuilder.Remove
    /// throws.
    /// </summary>
    public static ReplaceTextModel ReplaceTextInFilter(string fieldSelectedText, string inputText, int selectionLength, int selectionStart)
    {
        //The type of variable employed in this method choose string and convert to StringBuilder to ameliorate performance of AP
        string textInput = inputText;
        StringBuilder sb = new(textInput);
        // Remove runs before Insert so the field lands exactly at selectionStart; with
        // selectionLength 0 this becomes a plain insert at the caret.
        sb.Remove(selectionStart, selectionLength);
        sb.Insert(selectionStart, fieldSelectedText);
        textInput = sb.ToString();

        //● Process computing index: The index position after cursor will be computed by the length of an input field string.
        int indexColumn = selectionStart + fieldSelectedText.Length;

        //--// The result will be from a text which is inputted and the index position that the cursor is in.
        return new ReplaceTextModel() { Text = textInput, IndexColumn = indexColumn };
    }

    /// <summary>
    /// Shortens text with "..." until its rendered width fits within the control width minus
    /// flpNavButtonsWidth, using a halving search on how many characters to keep. Text that already
    /// fits is returned unchanged, and when no tried length fits only "..." comes back.
    /// </summary>
    public static string ConvertTextToThreeDot(string text, Control ctrl, EllipsisFormat options, int flpNavButtonsWidth)
    {
        using Graphics gfx = ctrl.CreateGraphics();
        Size sz = TextRenderer.MeasureText(gfx, text, ctrl.Font);
        if (sz.Width <= ctrl.Width - flpNavButtonsWidth)
        {
            return text;
        }

        int low = 0;
        int high = text.Length;
        string result = string.Empty;

        // low is the best kept count found so far and high is the next step, halved each pass with
        // rounding up. Example for 20 characters: the steps are 10, 5, 3, 2, 1. A fitting
        // candidate raises low by the step and becomes result, while a failing one leaves low so
        // the next smaller step is tried from the same base. Candidates beyond the text length
        // (e.g. low 18 plus step 3) are skipped by the start > end check.
        while (high > 1)
        {
            high -= (high / 2);

            int start = low + high;
            int end = text.Length;
            if (start > end)
                continue;

            // Middle: the kept count k is split into ceil(k/2) characters before the dots and
            // floor(k/2) after them, e.g. k = 7 keeps the first 4 and the last 3 characters.
            if ((options & (EllipsisFormat.Start | EllipsisFormat.End)) == (EllipsisFormat.Start | EllipsisFormat.End))
            {
                /* if formatted in both directions, split the characters to be removed between both sides */
                end -= start / 2;
                start -= start / 2;
            }
            else if ((options & EllipsisFormat.Start) != 0)
            {
                /* to truncate only at the beginning we remove the characters from the start */
                end -= start;
                // Start mode keeps the last k characters: end has become the length minus k, so
                // the result is "..." followed by that tail.
                start = 0;
            }

            // When neither branch ran (End, None, Path or Word), start stays k and end stays the
            // full length, so the candidate is the first k characters followed by the dots.
            string formatted = string.Concat(text.Substring(0, start), _ellipsisChars, text.Substring(end));

            sz = TextRenderer.MeasureText(gfx, formatted, ctrl.Font);
            if (sz.Width <= ctrl.Width - flpNavButtonsWidth)
            {
                low += high;
                result = formatted;
            }
        }

        // low counts the characters kept in the best fit; 0 means no candidate fitted, so only the
        // ellipsis is returned, whatever its own width.
        return low == 0 ? _ellipsisChars : result;

    }

    /// <summary>
    /// Builds a string-typed DataTable from rows of cells, with row 0 supplying the column names.
    /// Columns are created for the widest row, an optional leading "order" column holds a row
    /// number, and an optional first table row repeats the column names. Row 0 and the rows from
    /// counter onward are changed in place (header cleanup and inserted order values), so the
    /// caller's lists are modified.
    /// </summary>
    public static DataTable ConvertDataToDataTable(this List<List<string>> DataSource, bool IsGeneralOrderColumn = true, bool IsFirstRowToHeader = true, int currentPage = 0, bool isImport = false, bool isFirstLineHeader = true, bool isPreview = false)
    {
        DataTable dataTable = new DataTable();

        if (IsGeneralOrderColumn)
        {
            dataTable.Columns.Add(new DataColumn("order"));
        }
        //Trường hợp first rows to the header.
        string columnName;
        var columns = new List<string>();
        //Find the longest row to create DataTable.
        List<string> MaxRows = DataSource.MaxBy(e => e.Count);

        // Header names are cut to 64 characters, blanks become ColumnN and repeats get numeric
        // suffixes before any DataColumn is made, so the names passed to Add below are already
        // distinct from one another.
        DataSource[0] = CuttingTo64CharacterAndRenameDuplicatedInList(DataSource[0]);
        for (int i = 0; i < MaxRows.Count; i++)
        {
            if (i < DataSource[0].Count)
            {
                if (columns.Contains(DataSource[0][i]))
                {
                    columnName = string.IsNullOrEmpty(DataSource[0][i]) ? $"Column{i + 1}" : $"{DataSource[0][i]}{i}";
                }
                else
                {
                    columnName = string.IsNullOrEmpty(DataSource[0][i]) ? $"Column{i + 1}" : DataSource[0][i];
                    columns.Add(DataSource[0][i]);
                }

                //remove white space
                var regex = new Regex("[\n　/]");
                var replace = "_";
                var removeSpace = columnName.Replace(" ", replace);
                removeSpace = regex.Replace(removeSpace, replace);
                removeSpace = Regex.Replace(removeSpace, @"\s+", " ");
                columnName = columnName.Replace(Environment.NewLine, "＿");
                // The column takes the already de-duplicated header cell as its name.
                dataTable.Columns.Add(new DataColumn(DataSource[0][i]));
            }
            else
            {
                if (isPreview)
                    dataTable.Columns.Add(new DataColumn(i == MaxRows.Count ? "$index$" : $"Column{i + 1}"));
                else
                    dataTable.Columns.Add(new DataColumn(i == MaxRows.Count - 1 ? "$index$" : $"Column{i + 1}"));
            }
        }

        #region add header to dataTable
        //Add header to dataTable
        int counter = IsGeneralOrderColumn == true ? 1 : 0;

        // With IsFirstRowToHeader the column names are written back as the first row, starting
        // after the order column when there is one; in import mode with isFirstLineHeader that
        // row's cell 0 is set to "1".
        if (IsFirstRowToHeader)
        {
            DataRow headerRow = dataTable.NewRow();
            for (int returnRow = counter; returnRow < dataTable.Columns.Count; returnRow++)
            {
                var data = (dataTable.Columns[returnRow].ColumnName ?? "");

                headerRow.SetField(returnRow, data);
            }

            if (isImport)
            {
                if (isFirstLineHeader)
                {
                    headerRow.SetField(0, 1.ToString());
                }
            }

            dataTable.Rows.Add(headerRow);
        }

        //Second rows to the header.
        for (int i = counter; i < DataSource.Count; i++)
        {
            // With an order column counter is 1, so row 0 (the header) is skipped, and each later
            // row gets a number inserted at position 0 so its cells line up with the order column.
            if (IsGeneralOrderColumn)
            {
                if (!isImport)
                {
                    // Outside import the number is one more than the value in the row's last cell,
                    // which must therefore parse as a long or long.Parse throws; e.g. a last cell
                    // of "41" gives order "42".
                    DataSource[i].Insert(0, ((long.Parse(DataSource[i][DataSource[i].Count - 1]) + 1)).ToString());
                }
                else
                {
                    if (isFirstLineHeader)
                    {
                        // Import numbering continues across pages of 10,000 rows: with
                        // isFirstLineHeader row i gets i + 1 on page 0 and i + 20,001 on page 2;
                        // without the flag the +1 is left out, so page 2 gives i + 20,000.
                        DataSource[i].Insert(0, ((currentPage > 0) ? i + (10_000 * currentPage) + 1 : i + 1).ToString());
                    }
                    else
                    {
                        DataSource[i].Insert(0, ((currentPage > 0) ? i + (10_000 * currentPage) : i).ToString());
                    }
                }
            }

            // Without an order column counter is 0, and only rows from index 2 onward are added,
            // so rows 0 and 1 do not appear in the table.
            if (counter == 0)
            {
                if (i > 1)
                {
                    dataTable.Rows.Add(DataSource[i].ToArray());
                }
            }
            else
            {
                dataTable.Rows.Add(DataSource[i].ToArray());
            }
        }
        // $index$ exists only when some row was longer than the header; removing the column drops
        // that trailing cell from every row.
        if (dataTable.Columns.Contains("$index$"))
        {
            dataTable.Columns.Remove("$index$");
        }
        #endregion
        return dataTable;
    }

    /// <summary>
    /// Scales a value given at 96 DPI to the device DPI of the given or newly created Graphics: at
    /// 144 DPI, 10 becomes 15. The cast truncates, so 7 at 120 DPI gives 8 rather than 8.75. A
    /// Graphics passed in is disposed too unless releaseGraphics is false, so a caller reusing one
    /// Graphics across several calls must pass false.
    /// </summary>
    public static int GetPixel(this int value, Control control, bool YAxis = true, Graphics g = null, bool releaseGraphics = true)
    {
        if (g == null)
        {
            g = control.CreateGraphics();
        }
        int result = (int)(((YAxis == true) ? g.DpiY : g.DpiX) * value / 96);

        if (releaseGraphics)
        {
            g.Dispose();
        }
        return result;
    }
    /// <summary>
    /// The same scaling called on the control: control.GetPixel(10) is 10.GetPixel(control).
    /// </summary>
    public static int GetPixel(this Control control, int value, bool YAxis = true)
    {
        // Passes no Graphics, so every call creates one from the control and disposes it
        // afterwards.
        return GetPixel(value, control, YAxis);
    }

    /// <summary>
    /// When the panel's Tag is a TabItem, forwards a click to the first MIVENORTabControlV2 among
    /// the controls of the panel's parent; any other Tag, or no such control, does nothing. The
    /// panel must have a parent when the Tag matches.
    /// </summary>
    public static void CheckEventClickControlInTabPage(Panel tabPage)
    {
        if (tabPage.Tag is TabItem item)
        {
            MIVENORTabControlV2 mivenorTabControl = tabPage.Parent.Controls
                .OfType<MIVENORTabControlV2>()
                .FirstOrDefault();

            mivenorTabControl?.MIVENORTabControl_ClickControl(item);
        }
    }

    /// <summary>
    /// Kiểm tra xem có tên filed nào > 64 character => Vì nó sẽ bị cắt khi binding data vào graph.
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public static bool IsMoreThan64Characters(List<string> list)
    {
        // Returns true at the first element longer than 64 characters; an empty list gives false,
        // and a null element throws on Length.
        foreach (var checkedString in list)
        {
            if (checkedString.Length > 64)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Kiểm tra xem có ký tự đặc biệt nào  trong tên table không => Nếu có thì return ký tự đặc biệt đó.
    /// </summary>
    /// <param name="tableName"></param>
    /// <returns></returns>
    public static string GetInvalidCharacter(string tableName)
    {
        if (string.IsNullOrEmpty(tableName)) return string.Empty;
        // Reports the first entry of SPECIAL_CHARACTERS_DEFINE_FIELD, in that array's order, that
        // occurs anywhere in tableName, so when several are present only the earliest-listed one
        // is returned.
        string checkedString = AppConstant.SPECIAL_CHARACTERS_DEFINE_FIELD.FirstOrDefault(sc => tableName.Contains(sc));

        // FirstOrDefault gives null when nothing matches; it is turned into an empty string so the
        // result is never null.
        if (checkedString == null)
        {
            return string.Empty;
        }
        return checkedString;
    }

    /// <summary>
    /// Cleans each name in three passes: every special character becomes "_", a name exactly equal
    /// to AND, OR or NOT becomes "_", and an all-digit name gets "_" appended, e.g. "123" becomes
    /// "123_". The input list is changed in place and the same values are copied into the returned
    /// list. CheckSpecialReplaced.IsReplacing is set to true on any change and is never cleared
    /// here.
    /// </summary>
    public static List<string> ReplaceSpecialCharactersToUnderscores(List<string> list)
    {
        var modifiedList = new List<string>();
        for (int i = 0; i < list.Count; i++)
        {
            // Replaces special chars with '_'
            for (int j = 0; j < AppConstant.SPECIAL_CHARACTERS_DEFINE_FIELD.Length; j++)
            {

                // Each special character is replaced throughout the name, and later entries of the
                // array are tested against the result of earlier replacements.
                if (list[i].Contains(AppConstant.SPECIAL_CHARACTERS_DEFINE_FIELD[j]))
                {
                    list[i] = list[i].Replace(AppConstant.SPECIAL_CHARACTERS_DEFINE_FIELD[j], "_");
                    CheckSpecialReplaced.IsReplacing = true;
                }
            }
            // Replaces reserved words: and/or/not with '_'
            string[] reservedWords = { "AND", "OR", "NOT" };
            for (int k = 0; k < reservedWords.Length; k++)
            {
                // The comparison is ordinal and case-sensitive on the whole name, so "and" or
                // "ANDX" is left as it is.
                if (list[i] == reservedWords[k])
                {
                    list[i] = list[i].Replace(reservedWords[k], "_");
                    CheckSpecialReplaced.IsReplacing = true;
                }
            }
            // Replaces full numeric name with '_' at the last
            if (list[i].All(char.IsDigit))
            {
                // An empty name also counts here, since All is true when there are no characters,
                // so "" becomes "_".
                list[i] += "_";
                CheckSpecialReplaced.IsReplacing = true;
            }

            modifiedList.Add(list[i]);
        }

        return modifiedList;

    }

    /// <summary>
    /// Makes a header list usable as column names, in place, and returns the same list: a name
    /// longer than 64 is cut to 64, an empty one becomes ColumnN from its 1-based position, and
    /// then each repeated name keeps its first occurrence while later ones get a numeric suffix.
    /// Example: ["A", "A", "A"] becomes ["A", "A1", "A2"]. Elements must not be null, since Length
    /// is read first.
    /// </summary>
    public static List<string> CuttingTo64CharacterAndRenameDuplicatedInList(List<string> list)
    {
        //Cut information
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Length > 64)
            {
                var _tempString = list[i];
                list[i] = _tempString.Substring(0, 64);
            }
            if (string.IsNullOrEmpty(list[i]))
            {
                // The index is 1-based, so an empty third name becomes Column3; if Column3 already
                // exists, the duplicate pass below then renames the later one.
                list[i] = $"Column{i + 1}";
            }
        }

        //Rename duplicated item
        var duplicateGroups = list.GroupBy(x => x)
                                 .Where(g => g.Count() > 1)
                                 .Select(y => y.Key)
                                 .ToList();

        //Nếu có duplicate
        if (duplicateGroups.Count > 0)
        {
            // Maps each repeated name to the positions where it occurs, in list order, so entry 0
            // of each list is the occurrence left unchanged.
            Dictionary<string, List<int>> duplicateIndices = new Dictionary<string, List<int>>();

            for (int i = 0; i < list.Count; i++)
            {
                if (duplicateGroups.Contains(list[i]))
                {
                    if (duplicateIndices.ContainsKey(list[i]))
                    {
                        var listIndices = duplicateIndices[list[i]];
                        listIndices.Add(i);
                        duplicateIndices[list[i]] = listIndices;
                    }
                    else
                    {
                        duplicateIndices.Add(list[i], new List<int>() { i });
                    }
                }
            }

            foreach (var item in duplicateIndices.Keys)
            {
                for (int i = 1; i < duplicateIndices[item].Count; i++)
                {
                    //Rename
                    string _newNameFileATI = (item.Length == 64 ? item.Substring(0, 63) : item) + i.ToString();
                    int count = 1;
                    // If the suffixed name is already taken, numbering restarts at 1 and counts up
                    // until a free name is found, e.g. with "A1" present the second "A" becomes
                    // "A2".
                    while (list.Contains(_newNameFileATI))
                    {
                        _newNameFileATI = (item.Length == 64 ? item.Substring(0, 63) : item) + count.ToString();
                        count++;
                    }
                    // Each new name is written back before the next rename, so the Contains check
                    // above sees it and two renames cannot end up with the same name.
                    list[duplicateIndices[item][i]] = _newNameFileATI;
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Check project open other instance
    /// </summary>
    /// <param name="project_path"></param>
    /// <returns></returns>
    public static bool check_project_open(string project_path)
    {
        int currentPid = Process.GetCurrentProcess().Id;
        var list_historys = AppSettingUtils.HistoryOpenProject;
        var list_update = new List<string>();
        bool isReOpen = false;
        foreach (var item in list_historys)
        {
            // An entry such as "1234|<path>" splits into the pid text and the path; entries
            // without '|' are dropped.
            var split_item = item.Split('|');
            if (split_item.Length > 1)
            {
                var pid_string = split_item[0];
                var project_path_split = split_item[1];

                if (int.TryParse(pid_string, out int pid))
                {
                    if (is_proccess_running(pid) && currentPid != pid)
                    {
                        // Paths are compared with ==, so a different letter case or separator
                        // style counts as a different project.
                        if (project_path_split == project_path)
                        {
                            isReOpen = true;
                        }
                        else
                        {
                            list_update.Add(item);
                        }
                    }
                }
            }
        }

        if (!isReOpen)
        {
            // The new entry uses the same "pid|path" form that the loop above parses.
            list_update.Add(currentPid.ToString() + "|" + project_path);
            AppSettingUtils.HistoryOpenProject = list_update;
        }

        return isReOpen;
    }

    /// <summary>
    /// Remove file when app crash
    /// </summary>
    /// <param name="project_path"></param>
    public static void remove_file_temp(string project_path)
    {
        string executablefile = AppDomain.CurrentDomain.BaseDirectory;
        string template_forder = project_path + "MIVENOR_TEMPLATE_FILE";
        string logfile = project_path + "lock";
        string log_python_err_forder = project_path + "LogErrorPython";
        string log_cpp_err_forder = project_path + "LogErrorCPP";
        string req_data_file = project_path + "data_req.mivenor";
        string res_data_file = project_path + "data_res.mivenor";
        string log_file = project_path + "logging.log";

        var forder_list = new string[] { template_forder, log_python_err_forder, logfile, log_cpp_err_forder };

        var file_list = new string[] { req_data_file, res_data_file, log_file };

        if (executablefile != project_path)
        {
            try
            {
                foreach (var item in forder_list)
                {
                    if (Directory.Exists(item))
                        Directory.Delete(item, true);
                }

                foreach (var item in file_list)
                {
                    if (File.Exists(item))
                        File.Delete(item);
                }
            }
            catch { }
        }

        // Runs whether or not the project deletion above was skipped or failed.
        remove_file_proccess();
    }


    /// <summary>
    /// Remove file when instance open must check pid instance
    /// </summary>
    private static void remove_file_proccess()
    {
        string executablefile = AppDomain.CurrentDomain.BaseDirectory;
        string forder_process = executablefile + "MIVENOR_PROCCESS_FILE\\";

        if (Directory.Exists(forder_process))
        {
            foreach (var filePath in Directory.EnumerateFiles(forder_process, "*"))
            {
                try
                {
                    var split = Path.GetFileName(filePath).Split('_');

                    if (split.Length > 3)
                    {
                        if (int.TryParse(split[2], out int pid))
                        {
                            if (!is_proccess_running(pid))
                            {
                                File.Delete(filePath);
                            }
                        }
                    }
                    else
                    {
                        File.Delete(filePath);
                    }
                }
                catch { }
            }
        }
    }

    /// <summary>
    /// True only for a live process with that pid whose name is exactly GarbeRa.UI, so a pid reused
    /// by another program counts as not running; any failure to find or read the process, such as
    /// an unknown pid, gives false.
    /// </summary>
    private static bool is_proccess_running(int pid)
    {
        try
        {
            using var proc = Process.GetProcessById(pid);
            if (proc.HasExited)
            {
                return false;
            }

            if (proc.ProcessName != "GarbeRa.UI")
            {
                return false;
            }

            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Computes the 0-based start and the exclusive end of the item range for a 1-based page.
    /// Example with 25 items and 10 per page: page 2 gives From 10 and To 20, and page 3 is the
    /// last page, so From is 20 and To is 20 + (25 - 20) = 25. Zero items returns a single empty
    /// page whatever currentPage is.
    /// </summary>
    public static Pagination GetPagination(long length, int currentPage, int itemsPerPage)
    {
        long limit;
        // Ceiling division in double, e.g. 25 / 10.0 = 2.5 rounds up to 3 pages.
        int lastpage = (int)Math.Ceiling(length / (double)itemsPerPage);
        if (length == 0)
        {
            return new Pagination
            {
                Total = length,
                PerPage = itemsPerPage,
                CurrentPage = 1,
                LastPage = 1,
                From = 0,
                To = 0
            };
        }

        if (lastpage == currentPage)
        {
            // On the last page this reduces to length, so To equals the item count there.
            limit = (itemsPerPage * (currentPage - 1)) + (length - (itemsPerPage * (currentPage - 1)));
        }
        else
        {
            limit = (itemsPerPage * currentPage);
        }

        return new Pagination
        {
            Total = length,
            PerPage = itemsPerPage,
            CurrentPage = currentPage,
            LastPage = lastpage,
            From = ((long)currentPage - 1) * (long)itemsPerPage,
            To = limit
        };
    }

    /// <summary>
    /// Returns every non-overlapping start index of str2Find in str. Without Sensitive both strings
    /// are lower-cased first; without Halfwidth, and only when the search text contains Japanese
    /// script, both are folded from full width to half width one character for one, so the indexes
    /// still refer to positions in str. Example: searching "aa" in "aaaa" gives 0 and 2.
    /// </summary>
    public static List<int> IndexOfString(string str, string str2Find, bool Sensitive, bool Halfwidth)
    {
        if (!Sensitive)
        {
            str = str.ToLower();
            str2Find = str2Find.ToLower();
        }
        if (!Halfwidth)
        {
            // Folding depends on the search text alone: a search text with no Japanese characters
            // leaves full-width letters in str unfolded, so they do not match half-width input.
            if (DetectJapanese(str2Find))
            {
                str = ConvertFullWidthToHalfWidth(str);
                str2Find = ConvertFullWidthToHalfWidth(str2Find);
            }
        }
        List<int> indexPosition = new List<int>();
        int index = 0;
        while ((index = str.IndexOf(str2Find, index)) != -1)
        {
            indexPosition.Add(index);
            // Skipping past the whole match is what keeps the results non-overlapping.
            index += str2Find.Length;
        }
        return indexPosition;
    }

    /// <summary>
    /// Rebuilds the full-to-half width map on every call and replaces each mapped character at the
    /// same index, so the length never changes; characters not in FullWidthChars are left as they
    /// are.
    /// </summary>
    private static string ConvertFullWidthToHalfWidth(string value)
    {
        Dictionary<char, char> specialCharacters = new Dictionary<char, char>();
        for (int i = 0; i < FullWidthChars.Length; i++)
        {
            specialCharacters.Add(FullWidthChars[i], HalfWidthChars[i]);
        }

        var _tempNormalizedStr = new StringBuilder(value);
        for (int i = 0; i < value.Length; i++)
        {
            if (specialCharacters.ContainsKey(value[i]))
                _tempNormalizedStr[i] = specialCharacters[value[i]];
        }

        return _tempNormalizedStr.ToString();
    }

    /// <summary>
    /// Detect characters Hiragana , Katakana , Japanese double-byte Katakana Hankaku , Japanese Kanji Unicode
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    private static bool DetectJapanese(string text)
    {
        string rx_hiragana = "[\\p{IsHiragana}]";
        string rx_katakana = "[\\p{IsKatakana}]";
        string rx_xchDoubleByteKatakanaHankaku = "[\uFF65-\uFF9F]";
        string rx_kanji = "[\\p{IsCJKUnifiedIdeographs}]";

        Regex oReg_hiragana = new Regex(rx_hiragana);
        Regex oReg_katakana = new Regex(rx_katakana);
        Regex oReg_xchDoubleByteKatakanaHankaku = new Regex(rx_xchDoubleByteKatakanaHankaku);
        Regex oReg_kanji = new Regex(rx_kanji);

        return oReg_hiragana.IsMatch(text) ||
            oReg_katakana.IsMatch(text) ||
            oReg_xchDoubleByteKatakanaHankaku.IsMatch(text) ||
            oReg_kanji.IsMatch(text);
    }

    /// <summary>
    /// Normalizes spacing in a function expression while leaving quoted text untouched: single- or
    /// double-quoted literals are swapped for __STR_n__ tokens, a space is added after each '(' and
    /// ',' and before each ')', a space between a word and its '(' is removed, and runs of
    /// whitespace collapse to one space before the literals are put back. Example: fn (a,'x , y')
    /// becomes fn( a, 'x , y' ).
    /// </summary>
    public static string FormatFunctionString(string str)
    {
        List<string> stringLiterals = new List<string>();
        str = Regex.Replace(str, @"('(?:[^']*)'|""(?:[^""]*)"")", match =>
        {
            stringLiterals.Add(match.Value);
            return $"__STR_{stringLiterals.Count - 1}__";
        });
        str = Regex.Replace(str, @"\(", "( ");
        str = Regex.Replace(str, @",", ", ");
        str = Regex.Replace(str, @"\s*\)", " )");
        // Runs after the "( " insertion, so only the whitespace before '(' is removed and the
        // space after it stays.
        str = Regex.Replace(str, @"(\w+)\s+\(", "$1(");
        str = Regex.Replace(str, @"\s+", " ");
        for (int i = 0; i < stringLiterals.Count; i++)
        {
            str = str.Replace($"__STR_{i}__", stringLiterals[i]);
        }

        return str.Trim();
    }

    /// <summary>
    /// Turns a displayed date or time into a compact condition literal chosen by the cell format:
    /// times become "t" plus HHmmss, dates yyyyMMdd, date-times yyyyMMdd't'HHmmss, year-month
    /// yyyyMM and month-day MMdd. A format outside these groups returns an empty string after the
    /// value has still been parsed.
    /// </summary>
    public static string convertDatetimeStringToCondition(this string value, string formatCell)
    {
        string convertResult = "";
        // Duration-style formats skip parsing and just drop the colons, e.g. "12:34:56" gives
        // "t123456", and the two-part forms below append "00" so "12:34" gives "t123400".
        if(formatCell == "Σhh:mm:ss")
        {
            return "t" + value.Replace(":", "");
        }
        if (formatCell == "Σhh:mm" || formatCell == "Σhhmm")
        {
            return "t" + value.Replace(":", "") + "00";
        }
        DateTime theParsedDate = GetDatetimeValueByDateString(value, formatCell);

        if (AppConstant.List_format_Y_M_D_H_M_S.Contains(formatCell) || AppConstant.ListFormat_Y_M_D_H_M.Contains(formatCell))
        {
            if (AppConstant.ListFormatTruncatedY.Contains(formatCell))
            {
                // For formats in ListFormatTruncatedY the year is rebuilt as 1900 plus the last
                // two digits of the parsed year, keeping month, day and time.
                theParsedDate = new DateTime(1900 + (theParsedDate.Year % 100), theParsedDate.Month, theParsedDate.Day, theParsedDate.Hour, theParsedDate.Minute, theParsedDate.Second);
            }
            convertResult = theParsedDate.ToString("yyyyMMdd't'HHmmss", CultureInfo.InvariantCulture);
        }
        else if (AppConstant.ListFormat_Y_M_D.Contains(formatCell))
        {
            if (AppConstant.ListFormatTruncatedY.Contains(formatCell))
            {
                theParsedDate = new DateTime(1900 + (theParsedDate.Year % 100), theParsedDate.Month, theParsedDate.Day, theParsedDate.Hour, theParsedDate.Minute, theParsedDate.Second);
            }
            convertResult = theParsedDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }
        else if (formatCell == "yyyy/mm" || formatCell == "yyyymm")
        {
            convertResult = theParsedDate.ToString("yyyyMM", CultureInfo.InvariantCulture);
        }
        else if (formatCell == "mm/dd" || formatCell == "mmdd")
        {
            convertResult = theParsedDate.ToString("MMdd", CultureInfo.InvariantCulture);
        }
        else if (AppConstant.ListFormat_H_M_S.Contains(formatCell) || AppConstant.ListFormat_H_M.Contains(formatCell))
        {
            convertResult = theParsedDate.ToString("'t'HHmmss", CultureInfo.InvariantCulture);
        }

        return convertResult;
    }

    /// <summary>
    /// An empty string maps to the first day of 1900 at midnight instead of being parsed; otherwise
    /// the exact pattern registered for formatCell in DatetimeFormatPatterns is applied with the
    /// invariant culture, and text that does not match it throws FormatException.
    /// </summary>
    public static DateTime GetDatetimeValueByDateString(string value, string formatCell)
    {
        if (value == "")
        {
            return new DateTime(1900, 1, 1, 0, 0, 0);
        }

        return DateTime.ParseExact(value, AppConstant.DatetimeFormatPatterns[formatCell], CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Creates every folder named in ROOT_FOLDERS_NAMES beside the project file; CreateDirectory
    /// does nothing for folders that already exist, so this can run on every open.
    /// </summary>
    public static void CheckRootFoldersInProject(string projectPath)
    {
        string projectDirectory = Path.GetDirectoryName(projectPath);

        foreach (var foldername in ROOT_FOLDERS_NAMES)
        {
            Directory.CreateDirectory(Path.Combine(projectDirectory, foldername));
        }
    }

    /// <summary>
    /// Renames .scp files anywhere under 01_script next to the project file, joining the pieces
    /// split on AppConstant.SPECIAL_SPACE with '_'. When the new name is taken, _2, _3 and so on
    /// are added before the extension until a free name is found, e.g. "a_b.scp" then "a_b_2.scp".
    /// A failed move leaves that file under its old name and the loop carries on.
    /// </summary>
    public static void RemoveSpecialCharInScriptFileName(string projectPath)
    {
        var fileNames = Directory.GetFiles(Path.Combine(Path.GetDirectoryName(projectPath), "01_script"), "*.scp", SearchOption.AllDirectories);
        foreach (var file in fileNames)
        {
            var directory = Path.GetDirectoryName(file);
            var current_file_name = Path.GetFileName(file);

            var current_file_name_new = string.Join("_", current_file_name.Split(AppConstant.SPECIAL_SPACE, StringSplitOptions.None));

            if (current_file_name != current_file_name_new)
            {
                var new_file_path = Path.Combine(directory, current_file_name_new);

                if (File.Exists(new_file_path))
                {
                    string nameWithoutExtension = Path.GetFileNameWithoutExtension(current_file_name_new);
                    string extension = Path.GetExtension(current_file_name_new);

                    int count = 2;
                    while (File.Exists(new_file_path))
                    {
                        new_file_path = Path.Combine(directory, $"{nameWithoutExtension}_{count}{extension}");
                        count++;
                    }
                }

                try
                {
                    // Checked again right before the move, because File.Move throws when the
                    // target already exists.
                    if (!File.Exists(new_file_path))
                    {
                        File.Move(file, new_file_path);
                    }
                }
                catch
                {
                    //Ignore error
                }
            }


        }
    }


    #region ConvertReference
    /// <summary>
    /// Add reference project to targetParent
    /// </summary>
    /// <param name="targetParent"></param>
    /// <returns></returns>
    public static async Task AddReferenceProjectNodes(MIVENORTreeNode targetParent)
    {
        using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);

        // Read-only query, so the entities are loaded without change tracking.
        foreach (var mivenorRef in await appContext.ReferenceProjects.AsNoTracking().OrderBy(p => p.ProjectName).ToListAsync())
        {
            string projectName = mivenorRef.ProjectName;

            if (!File.Exists(mivenorRef.MivenorPath))
                continue;

            var oProject = new ProjectDirectoryInfo
            {
                Id = MIVENOREncryption.GetHashCode(projectName),
                Name = projectName,
                ProjectName = projectName,
                Url = Path.GetDirectoryName(mivenorRef.MivenorPath),
                IsDirectory = true,
                ObjectType = ObjectType.TABLE,
                IsReference = true,
                IsRootDirectory = true
            };

            var nodeProject = new MIVENORTreeNode
            {
                NodeType = oProject,
                Text = oProject.Name,
                Icon = Resources.icon_folder_reference,
                ExpandedIcon = Resources.icon_folder_reference,
                Level = targetParent.Level + 1
            };

            var node = nodeProject;
            var folder04tablePath = Path.Combine(Path.GetDirectoryName(mivenorRef.MivenorPath), "04_table");

            if (Directory.Exists(folder04tablePath))
            {
                var itemsReference = ProjectDirectoryService.Instance.GetDirectoryRecursive(folder04tablePath, oProject);
                // The recursion marks every item with IsReference and this project's name before
                // turning it into a node.
                ConvertItemsReferenceToNodeRecursive(itemsReference, node, node.Level, projectName);
            }

            targetParent.Nodes.Add(node);
        }
    }

    /// <summary>
    /// Convert items reference to node
    /// </summary>
    /// <param name="itemsReference"></param>
    /// <param name="node"></param>
    /// <param name="level"></param>
    public static void ConvertItemsReferenceToNodeRecursive(List<ProjectDirectoryInfo> itemsReference, MIVENORTreeNode node, int? level = 1, string projectName = "")
    {
        if (itemsReference == null) return;

        foreach (var itemMain in itemsReference)
        {
            itemMain.IsReference = true;
            itemMain.ProjectName = projectName;

            if (itemMain.IsDirectory)
            {
                var nodeProject = new MIVENORTreeNode
                {
                    NodeType = itemMain,
                    Text = itemMain.Name,
                    Icon = Resources.icon_folder_reference,
                    ExpandedIcon = Resources.icon_folder_reference,
                    Level = node.Level + 1
                };
                var itemNode = nodeProject;
                ConvertItemsReferenceToNodeRecursive(itemMain.Childrents, itemNode, level + 1, projectName);
                node.Nodes.Add(itemNode);
            }
            else
            {
                // Hiển thị tất cả bao gồm các file khác
                node.Nodes.Add(new MIVENORTreeNode
                {
                    NodeType = itemMain,
                    Text = Path.GetFileNameWithoutExtension(itemMain.Url),
                    Icon = Resources.icon_table_reference,
                    ExpandedIcon = Resources.icon_table_reference,
                    Level = node.Level + 1
                });
            }
        }
    }

    /// <summary>
    /// Update the reference project's information on Table object if the reference project is selected
    /// </summary>
    /// <param name="tableObjPrimaryTable"></param>
    /// <param name="tableObjSecondaryTable"></param>
    public static void ResetReferenceInfoByTableModel(this Table tableObjPrimaryTable, Table tableObjSecondaryTable = null)
    {
        if (tableObjPrimaryTable != null)
        {
            AppSettingUtils.IsReferencePrimaryTable = tableObjPrimaryTable.IsReferenceTable;
            AppSettingUtils.ReferenceProjectNamePrimaryTable = tableObjPrimaryTable.ReferenceProjectName;
        }

        if (tableObjSecondaryTable != null)
        {
            AppSettingUtils.IsReferenceSecondaryTable = tableObjSecondaryTable.IsReferenceTable;
            AppSettingUtils.ReferenceProjectNameSecondaryTable = tableObjSecondaryTable.ReferenceProjectName;
        }
    }

    /// <summary>
    /// convert datatable to an List of OptionsCombobox
    /// </summary>
    /// <param name="_listTable"></param>
    /// <returns></returns>
    public static List<OptionsCombobox> ConvertDataTableToOptionsCombobox(List<Table> _listTable)
    {
        List<OptionsCombobox> result = new List<OptionsCombobox>();

        var index = 0;
        foreach (var item in _listTable)
        {
            string display = "";
            if (item.IsReferenceTable)
            {
                display = item.ReferenceProjectName + ": ";
            }
            display += item.Name;
            result.Add(new OptionsCombobox() { Value = index.ToString(), Display = display });
            index++;
        }
        result.Insert(0, new OptionsCombobox() { Value = "", Display = Languages.Common_SelectSecondaryTable });
        return result;
    }

    /// <summary>
    /// Get a list of tables including tables not in our project and tables in other projects
    /// </summary>
    /// <param name="url"></param>
    /// <param name="tableNameIgnore"></param>
    /// <returns></returns>
    public static async Task<List<Table>> GetListTableInFolder(string url, string tableNameIgnore = null)
    {
        var tableService = ServiceProvider.GetService<ITableService>();
        var listSecondTableData = new List<Table>();

        // get table not in our project
        var _GetListTableInFolder = Directory.GetFiles(url, "*.hdf5", SearchOption.AllDirectories).OrderBy(f => f).ToList();
        var tableForderPathProject = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

        bool isReferencePrimaryTable = AppSettingUtils.IsReferencePrimaryTable;
        AppSettingUtils.IsReferencePrimaryTable = false;
        foreach (var tablePath in _GetListTableInFolder)
        {
            // Replace removes the project's table-folder prefix, so a file at
            // <project>\04_table\x\t.hdf5 is passed as x\t.hdf5, while files outside that folder
            // keep their full path.
            Table tableInfo = await tableService.GetTableInfoByPath(tablePath.Replace(tableForderPathProject + "\\", ""), true, true);
            if (tableInfo != null)
            {
                // The table named tableNameIgnore is left out only when the saved primary flag was
                // false; when the primary table is a reference table, every local table is kept.
                if (isReferencePrimaryTable || tableNameIgnore != tableInfo.Name)
                {
                    listSecondTableData.Add(tableInfo);
                }
            }
        }
        AppSettingUtils.IsReferencePrimaryTable = isReferencePrimaryTable;

        // get table in project reference
        var listReference = await tableService.GetListTableReference(tableNameIgnore);
        listSecondTableData.AddRange(listReference);

        return listSecondTableData;
    }

    /// <summary>
    /// Update the reference project's information of Table object
    /// </summary>
    /// <param name="listLogDetail"></param>
    public static void SetReferenceInfoByListLogDetail(List<Log> listLogDetail)
    {
        bool isTabpageOpened = listLogDetail?.FirstOrDefault()?.Command == "OPEN" && string.IsNullOrEmpty(listLogDetail.First().CommandOptions) == false;
        if (isTabpageOpened)
        {
            var parsedScript = JsonSerializer.Deserialize<BaseParsedScript>(listLogDetail.First().CommandOptions);
            AppSettingUtils.IsReferencePrimaryTable = parsedScript.IsReferenceTable;
            AppSettingUtils.ReferenceProjectNamePrimaryTable = parsedScript.ReferenceProjectName;
        }

        bool isIntegration = listLogDetail != null && listLogDetail.Count() == 3 && listLogDetail[1].Command == "OPEN" && string.IsNullOrEmpty(listLogDetail[1].CommandOptions) == false;
        if (isIntegration) //(ex: IG - OPEN  table - OPEN + EXIST | None command)
        {
            var parsedSecondTable = JsonSerializer.Deserialize<BaseParsedScript>(listLogDetail[1].CommandOptions);
            AppSettingUtils.IsReferenceSecondaryTable = parsedSecondTable.IsReferenceTable;
            AppSettingUtils.ReferenceProjectNameSecondaryTable = parsedSecondTable.ReferenceProjectName;
        }
    }
    #endregion
    /// <summary>
    /// Builds the table name to show, prefixed with "project: " when the primary table is a
    /// reference table. Without a label the full text is returned; with one it is shortened to fit
    /// label.Width by truncating the project name first and keeping ": name" whole. If not even one
    /// project character fits, the whole "...: name" string is truncated from its end instead.
    /// </summary>
    public static string GetDisplayTableName(this string tablePath, Label label = null, bool isFileName = false)
    {
        // With isFileName the text is used as given; otherwise directory and extension are
        // removed, e.g. "d\sales.hdf5" gives "sales".
        var name = isFileName ? tablePath : Path.GetFileNameWithoutExtension(tablePath);

        if (label == null)
        {
            return AppSettingUtils.IsReferencePrimaryTable ? AppSettingUtils.ReferenceProjectNamePrimaryTable + ": " + name : name;
        }

        if (!AppSettingUtils.IsReferencePrimaryTable)
        {
            var sz = TextRenderer.MeasureText(name, label.Font);
            if (sz.Width <= label.Width)
            {
                return name;
            }
            else
            {
                return TruncateTextByLabel(name, label);
            }
        }
        var project_name = AppSettingUtils.ReferenceProjectNamePrimaryTable;
        var newName = project_name + ": " + name;

        var sz2 = TextRenderer.MeasureText(newName, label.Font);
        if (sz2.Width <= label.Width)
        {
            return newName;
        }

        var suffix = ": " + name;
        var project_update = TruncateTextByLabel(project_name, label, suffix);

        if (project_update == "...") // if name too long
        {
            // The flag is cleared only for the nested call, so that call takes the non-reference
            // branch and treats the composed string as a file name; it is set back afterwards
            // because the method reads the global flag rather than a parameter.
            AppSettingUtils.IsReferencePrimaryTable = false;
            var result = GetDisplayTableName(project_update + suffix, label, isFileName: true);
            AppSettingUtils.IsReferencePrimaryTable = true;
            return result;
        }

        return project_update + suffix;
    }
    /// <summary>
    /// Drops characters from the end one at a time and returns the longest prefix plus "..." whose
    /// width, with suffix appended, fits the label; the suffix is measured but not returned. It
    /// never returns the full text, so callers measure first, as GetDisplayTableName does. When
    /// nothing fits, or the text has one character or none, plain "..." is returned. Example:
    /// "Report" tries "Repor...", then "Repo..." and so on.
    /// </summary>
    public static string TruncateTextByLabel(string text, Label label, string suffix = null)
    {
        for (int i = text.Length - 1; i > 0; i--)
        {
            string truncateText = text.Substring(0, i) + "...";
            var _size = TextRenderer.MeasureText(string.IsNullOrEmpty(suffix) ? truncateText : truncateText + suffix, label.Font);
            if (_size.Width <= label.Width)
            {
                return truncateText;
            }
        }
        return "...";
    }
}
