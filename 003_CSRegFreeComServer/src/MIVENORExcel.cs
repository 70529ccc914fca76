/*
 * Writes tabular string data, received as JSON, into one sheet of an .xlsx workbook through the
 * Open XML SDK, and reports each outcome as a serialized CSRegResult instead of throwing.
 * Initialize stores the file, the sheet, the expected row total and a JSON column description that
 * later calls share. SetFormatSameFile can then copy cell style indexes and column widths from a
 * template workbook. WriteChunk streams rows over one or more calls and keeps the document and
 * writer open until the running row count reaches the total. WriteSimple and WriteExtract write a
 * whole sheet at once. Each write path replaces the named sheet, registers styles through
 * GenerateStylesheet_new, and passes every value to WriteCell.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Row = DocumentFormat.OpenXml.Spreadsheet.Row;
using HtmlAgilityPack;
using Borders = DocumentFormat.OpenXml.Spreadsheet.Borders;
using Cell = DocumentFormat.OpenXml.Spreadsheet.Cell;
using Color = DocumentFormat.OpenXml.Spreadsheet.Color;
using ExcelDataReader;
using Newtonsoft.Json;

using System.Windows.Forms;
using System.Globalization;

namespace CSRegFreeComServer
{
    /// <summary>
    /// The class is COM-visible with no generated class interface, so COM clients reach its members
    /// only through ITGDExcel; the fixed Guid is the class identifier clients use to create it.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("757F8486-68A9-4A6B-A3A4-0AE82BCF0BB1")]
    public class MIVENORExcel : ITGDExcel
    {
        /// <summary>
        /// Maps the NumberFormat codes a list_type column may carry (Excel-style, with lower-case
        /// mm for months) to the .NET pattern WriteCell uses to parse the cell text. Lookups are
        /// exact and case-sensitive, so "YYYY/MM/DD" matches nothing and the cell keeps its default
        /// handling. Some entries change the expected separators, for example "yyyymmdd", "yyyymm"
        /// and "mmdd" expect slashed text. A "T" before the hour is not a .NET format specifier, so
        /// it must appear literally in the text. The Σ-prefixed and bracketed keys map to the two
        /// [h] patterns, which WriteCell converts arithmetically so that hours above 23 are
        /// accepted.
        /// </summary>
        public static Dictionary<string, string> datetimeFormatPatterns = new Dictionary<string, string>
        {
            { "yyyy/mm", "yyyy/MM" },
            { "yyyy-mm", "yyyy-MM" },
            { "yyyymm", "yyyy/MM" },
            { "mm/dd", "MM/dd" },
            { "mm-dd", "MM-dd" },
            { "mmdd", "MM/dd" },
            { "hh:mm:ss", "HH:mm:ss" },
            { "hhmmss", "HHmmss" },
            { "hh:mm", "HH:mm" },

            { "yyyymmdd", "yyyy/MM/dd" },
            { "yymmdd", "yyMMdd" },
            { "mmddyyyy", "MMddyyyy" },
            { "mmddyy", "MMddyy" },
            { "ddmmyy", "ddMMyy" },
            { "ddmmyyyy", "ddMMyyyy" },
            { "yyyy/mm/dd", "yyyy/MM/dd" },
            { "yy/mm/dd", "yy/MM/dd" },
            { "mm/dd/yyyy", "MM/dd/yyyy" },
            { "mm/dd/yy", "MM/dd/yy" },
            { "dd/mm/yy", "dd/MM/yy" },
            { "dd/mm/yyyy", "dd/MM/yyyy" },
            { "yyyy-mm-dd", "yyyy-MM-dd" },
            { "yy-mm-dd", "yy-MM-dd" },
            { "mm-dd-yyyy", "MM-dd-yyyy" },
            { "mm-dd-yy", "MM-dd-yy" },
            { "dd-mm-yy", "dd-MM-yy" },
            { "dd-mm-yyyy", "dd-MM-yyyy" },

            { "Thh:mm", "TH:mm" },
            { "Thh:mm:ss", "TH:mm:ss" },

            { "yyyymmdd hh:mm", "yyyyMMdd HH:mm" },
            { "yyyymmdd hh:mm:ss", "yyyyMMdd HH:mm:ss" },
            { "yyyymmddThh:mm", "yyyyMMddTHH:mm" },
            { "yyyymmddThh:mm:ss", "yyyyMMddTHH:mm:ss" },
            { "yymmdd hh:mm", "yyMMdd HH:mm" },
            { "yymmdd hh:mm:ss", "yyMMdd HH:mm:ss" },
            { "yymmddThh:mm", "yyMMddTHH:mm" },
            { "yymmddThh:mm:ss", "yyMMddTHH:mm:ss" },
            { "mmddyyyy hh:mm", "MMddyyyy HH:mm" },
            { "mmddyyyy hh:mm:ss", "MMddyyyy HH:mm:ss" },
            { "mmddyyyyThh:mm", "MMddyyyyTHH:mm" },
            { "mmddyyyyThh:mm:ss", "MMddyyyyTHH:mm:ss" },
            { "mmddyy hh:mm", "MMddyy HH:mm" },
            { "mmddyy hh:mm:ss", "MMddyy HH:mm:ss" },
            { "mmddyyThh:mm", "MMddyyTHH:mm" },
            { "mmddyyThh:mm:ss", "MMddyyTHH:mm:ss" },
            { "ddmmyy hh:mm", "ddMMyy HH:mm" },
            { "ddmmyy hh:mm:ss", "ddMMyy HH:mm:ss" },
            { "ddmmyyThh:mm", "ddMMyyTHH:mm" },
            { "ddmmyyThh:mm:ss", "ddMMyyTHH:mm:ss" },
            { "ddmmyyyy hh:mm", "ddMMyyyy HH:mm" },
            { "ddmmyyyy hh:mm:ss", "ddMMyyyy HH:mm:ss" },
            { "ddmmyyyyThh:mm", "ddMMyyyyTHH:mm" },
            { "ddmmyyyyThh:mm:ss", "ddMMyyyyTHH:mm:ss" },
            { "yyyy/mm/dd hh:mm", "yyyy/MM/dd HH:mm" },
            { "yyyy/mm/dd hh:mm:ss", "yyyy/MM/dd HH:mm:ss" },
            { "yyyy/mm/ddThh:mm", "yyyy/MM/ddTHH:mm" },
            { "yyyy/mm/ddThh:mm:ss", "yyyy/MM/ddTHH:mm:ss" },
            { "yy/mm/dd hh:mm", "yy/MM/dd HH:mm" },
            { "yy/mm/dd hh:mm:ss", "yy/MM/dd HH:mm:ss" },
            { "yy/mm/ddThh:mm", "yy/MM/ddTHH:mm" },
            { "yy/mm/ddThh:mm:ss", "yy/MM/ddTHH:mm:ss" },
            { "mm/dd/yyyy hh:mm", "MM/dd/yyyy HH:mm" },
            { "mm/dd/yyyy hh:mm:ss", "MM/dd/yyyy HH:mm:ss" },
            { "mm/dd/yyyyThh:mm", "MM/dd/yyyyTHH:mm" },
            { "mm/dd/yyyyThh:mm:ss", "MM/dd/yyyyTHH:mm:ss" },
            { "mm/dd/yy hh:mm", "MM/dd/yy HH:mm" },
            { "mm/dd/yy hh:mm:ss", "MM/dd/yy HH:mm:ss" },
            { "mm/dd/yyThh:mm", "MM/dd/yyTHH:mm" },
            { "mm/dd/yyThh:mm:ss", "MM/dd/yyTHH:mm:ss" },
            { "dd/mm/yy hh:mm", "dd/MM/yy HH:mm" },
            { "dd/mm/yy hh:mm:ss", "dd/MM/yy HH:mm:ss" },
            { "dd/mm/yyThh:mm", "dd/MM/yyTHH:mm" },
            { "dd/mm/yyThh:mm:ss", "dd/MM/yyTHH:mm:ss" },
            { "dd/mm/yyyy hh:mm", "dd/MM/yyyy HH:mm" },
            { "dd/mm/yyyy hh:mm:ss", "dd/MM/yyyy HH:mm:ss" },
            { "dd/mm/yyyyThh:mm", "dd/MM/yyyyTHH:mm" },
            { "dd/mm/yyyyThh:mm:ss", "dd/MM/yyyyTHH:mm:ss" },
            { "yyyy-mm-dd hh:mm", "yyyy-MM-dd HH:mm" },
            { "yyyy-mm-dd hh:mm:ss", "yyyy-MM-dd HH:mm:ss" },
            { "yyyy-mm-ddThh:mm", "yyyy-MM-ddTHH:mm" },
            { "yyyy-mm-ddThh:mm:ss", "yyyy-MM-ddTHH:mm:ss" },
            { "yy-mm-dd hh:mm", "yy-MM-dd HH:mm" },
            { "yy-mm-dd hh:mm:ss", "yy-MM-dd HH:mm:ss" },
            { "yy-mm-ddThh:mm", "yy-MM-ddTHH:mm" },
            { "yy-mm-ddThh:mm:ss", "yy-MM-ddTHH:mm:ss" },
            { "mm-dd-yyyy hh:mm", "MM-dd-yyyy HH:mm" },
            { "mm-dd-yyyy hh:mm:ss", "MM-dd-yyyy HH:mm:ss" },
            { "mm-dd-yyyyThh:mm", "MM-dd-yyyyTHH:mm" },
            { "mm-dd-yyyyThh:mm:ss", "MM-dd-yyyyTHH:mm:ss" },
            { "mm-dd-yy hh:mm", "MM-dd-yy HH:mm" },
            { "mm-dd-yy hh:mm:ss", "MM-dd-yy HH:mm:ss" },
            { "mm-dd-yyThh:mm", "MM-dd-yyTHH:mm" },
            { "mm-dd-yyThh:mm:ss", "MM-dd-yyTHH:mm:ss" },
            { "dd-mm-yy hh:mm", "dd-MM-yy HH:mm" },
            { "dd-mm-yy hh:mm:ss", "dd-MM-yy HH:mm:ss" },
            { "dd-mm-yyThh:mm", "dd-MM-yyTHH:mm" },
            { "dd-mm-yyThh:mm:ss", "dd-MM-yyTHH:mm:ss" },
            { "dd-mm-yyyy hh:mm", "dd-MM-yyyy HH:mm" },
            { "dd-mm-yyyy hh:mm:ss", "dd-MM-yyyy HH:mm:ss" },
            { "dd-mm-yyyyThh:mm", "dd-MM-yyyyTHH:mm" },
            { "dd-mm-yyyyThh:mm:ss", "dd-MM-yyyyTHH:mm:ss" },

            { "Σhh:mm:ss", "[h]:mm:ss" },
            { "[h]:mm:ss", "[h]:mm:ss" },
            { "Σhh:mm", "[h]:mm" },
            { "[h]:mm", "[h]:mm" }
        };

        /// <summary>
        /// _filename, _sheetname, _total_row, _is_exist and _list_type are set only by Initialize.
        /// WriteChunk, SetFormatSameFile and GenerateStylesheet_new read them, and WriteSimple and
        /// WriteExtract read _list_type when it is present.
        /// </summary>
        private string _filename;
        private string _sheetname;
        /// <summary>
        /// These two fields can outlive a single call. WriteChunk's first-chunk branch leaves both
        /// open, and its later-chunk branch keeps appending rows through them until _last_row
        /// reaches _total_row. WriteSimple and WriteExtract use the same fields but close them
        /// before they return.
        /// </summary>
        private OpenXmlWriter _openXmlWriter;
        private SpreadsheetDocument _spreadsheetDocument;

        /// <summary>
        /// _last_row counts the rows WriteChunk has written so far. Zero means the next chunk opens
        /// the file and may write a header row; any other value means rows are appended to the open
        /// writer. Initialize does not reset it, and WriteExtract also reads it to decide on its
        /// header row.
        /// </summary>
        private int _last_row;
        private int _total_row;

        /// <summary>
        /// _is_exist is captured once in Initialize, so every WriteChunk call chooses between Open
        /// and Create according to whether the file existed at that moment.
        /// </summary>
        private bool _is_exist;
        private string _list_type;

        /// <summary>
        /// _style_column holds one value type and one style index per list_type column.
        /// ApplyStyleColumn builds it only when GenerateStylesheet_new runs with
        /// required_apply_style_index, and WriteChunk indexes it by cell position.
        /// </summary>
        private List<StyleIndexColumn> _style_column;
        /// <summary>
        /// These four style indexes are set by GenerateStylesheet_new and point into the stylesheet
        /// it was last given: the bold header, the bordered default, the unbordered wrap-top
        /// document format and the bordered wrap-top table format.
        /// </summary>
        private uint _cellHeaderStyleIndex;
        private uint _cellDefaultStyleIndex;
        private uint _cellDefaultDocumentStyleIndex;
        private uint _cellTableDocumentStyleIndex;
        /// <summary>
        /// Cells whose text is exactly this marker are written as plain strings. Only WriteChunk's
        /// single-call branch checks for it.
        /// </summary>
        private const string CELL_ERROR_STRING = "***ERROR***";

        Dictionary<string, uint> numberingFormatIds = new Dictionary<string, uint>();
        /// <summary>
        /// Maps a list_type NumberFormat code to the cell style index registered for it.
        /// GenerateStylesheet_new adds entries and never removes them, and GetStyleIndex reads
        /// them.
        /// </summary>
        Dictionary<string, uint> NumFormatDict = new Dictionary<string, uint>();

        /// <summary>
        /// Holds one list per template row, containing the style index of each sampled cell in that
        /// row. SetFormatSameFile fills it, and WriteChunk looks it up by absolute output row.
        /// </summary>
        private List<List<ushort>> _style_index_copy = new List<List<ushort>>();
        /// <summary>
        /// Holds one entry per template column that has a custom width. WriteChunk writes these
        /// entries as the sheet's Columns element when there are any.
        /// </summary>
        private List<ColumnWidthInfo> _column_widths = new List<ColumnWidthInfo>();

        /// <summary>
        /// COM activation needs a public parameterless constructor; all working state is supplied
        /// later through Initialize.
        /// </summary>
        public MIVENORExcel()
        {
        }

        /// <summary>
        /// Must run before SetFormatSameFile and WriteChunk, because both deserialize _list_type
        /// and use _total_row. list_type is JSON for a list of TypeColumn, one entry per output
        /// column, in column order.
        /// </summary>
        public void Initialize(string list_type, int total_row, string sheet_name, string file_name)
        {
            this._filename = file_name;
            this._total_row = total_row;
            this._sheetname = sheet_name;
            this._is_exist = File.Exists(this._filename);
            this._list_type = list_type;
        }

        /// <summary>
        /// Read file excel to get format each column 
        /// include style index, column width
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public string SetFormatSameFile(string filePath, string sheetName)
        {
            // Opens the template and records formatting that WriteChunk later replays: custom
            // column widths, and, for up to _total_row rows, the style index of each of the first
            // N cells, where N is the number of list_type columns. Results are appended to
            // _style_index_copy and _column_widths, which are never cleared, so a second call
            // stacks rows from both reads. A workbook with no sheet still returns success with
            // nothing recorded; every exception becomes a failure result carrying a category code.
            try
            {
                string fileName = Path.GetFileNameWithoutExtension(filePath);
                // The template is opened read-only, and the using block disposes it before the
                // result JSON is built.
                using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(filePath, false))
                {
                    // Lấy WorkbookPart và danh sách các sheet
                    WorkbookPart workbookPart = spreadsheetDocument.WorkbookPart;
                    // The preferred sheet is the one whose name equals the template's file name
                    // without extension, ignoring case; otherwise the first sheet is used. For
                    // example, for Report.xlsx a sheet named "report" wins over the first sheet.
                    var sheet = workbookPart.Workbook
                        .Descendants<Sheet>()
                        .FirstOrDefault(s => s.Name != null && s.Name.Value.Equals(fileName, StringComparison.OrdinalIgnoreCase))
                        ?? workbookPart.Workbook.Descendants<Sheet>().FirstOrDefault();

                    if (sheet != null)
                    {
                        // The part is cast to WorksheetPart, so a chosen sheet backed by another
                        // part type fails here and is reported as INVALID_CAST.
                        WorksheetPart wsPart = (WorksheetPart)workbookPart.GetPartById(sheet.Id);
                        // A non-empty sheetName overrides the earlier choice when a sheet of that
                        // name exists (compared after ToLower). An unknown name keeps the earlier
                        // pick without reporting anything.
                        if (!string.IsNullOrEmpty(sheetName))
                        {
                            var customSheet = workbookPart.Workbook.Descendants<Sheet>()
                                .FirstOrDefault(s => s.Name.ToString().ToLower() == sheetName.ToLower());
                            if (customSheet != null)
                            {
                                wsPart = (WorksheetPart)workbookPart.GetPartById(customSheet.Id);
                            }
                        }
                        // Get total cells in each row through list_type
                        var list_type = JsonConvert.DeserializeObject<List<TypeColumn>>(_list_type);
                        // Only the column count is needed from list_type, and it caps how many
                        // cells per row are sampled. With three columns, a row's fourth and later
                        // cells are not recorded.
                        int total_cell_get = list_type.Count;
                        list_type.Clear();

                        // Đọc file XML
                        using (var reader = OpenXmlReader.Create(wsPart))
                        {
                            int row_index = 0;
                            while (reader.Read())
                            {
                                // Columns comes before SheetData in worksheet XML, so testing for
                                // it while row_index is still 0 catches it before any row is read.
                                if (row_index == 0 && reader.ElementType == typeof(Columns))
                                {
                                    // Use OpenXmlReader to read style index, column widths
                                    var columns = (Columns)reader.LoadCurrentElement();
                                    foreach (Column col in columns.Elements<Column>())
                                    {
                                        // Only columns flagged CustomWidth with a Width are kept.
                                        // Each Min..Max range is split into single-column entries,
                                        // so Min=2, Max=4, Width=15 gives three entries, for
                                        // columns 2, 3 and 4, each 15 wide.
                                        if (col.Width != null && col.CustomWidth != null && col.CustomWidth.Value)
                                        {
                                            for (uint i = col.Min.Value; i <= col.Max.Value; i++)
                                            {
                                                _column_widths.Add(new ColumnWidthInfo
                                                {
                                                    Min = i,
                                                    Max = i,
                                                    Width = col.Width.Value,
                                                });
                                            }
                                        }
                                    }
                                }

                                // IsStartElement skips the Row end tag that the reader also
                                // reports, so each row is counted once.
                                if (reader.ElementType == typeof(Row) && reader.IsStartElement)
                                {
                                    List<ushort> style_row_copy = new List<ushort>();
                                    int total_cell_read = 0;
                                    // ReadFirstChild and ReadNextSibling walk only this row's
                                    // children. Cells are recorded in document order, so position
                                    // k in the list is the k-th cell element present in the row
                                    // XML, not the column with letter index k.
                                    if (reader.ReadFirstChild())
                                    {
                                        do
                                        {
                                            if (reader.ElementType == typeof(Cell))
                                            {
                                                // A cell without a StyleIndex attribute is recorded
                                                // as 0, the workbook's first cell format.
                                                var cell = (Cell)reader.LoadCurrentElement();

                                                // Get style index cell
                                                ushort my_style_index = cell.StyleIndex != null ?
                                                    (ushort)cell.StyleIndex.Value : (ushort)0;

                                                // Add style index to list row
                                                style_row_copy.Add(my_style_index);

                                                // Increase index cell when read success
                                                total_cell_read += 1;
                                                // Leaving the sibling loop early leaves the reader
                                                // inside the row; the outer Read loop then moves on
                                                // until it meets the next Row start.
                                                if (total_cell_read >= total_cell_get)
                                                    break;
                                            }

                                        } while (reader.ReadNextSibling());
                                    }
                                    // A row with no cells still adds an empty list, which keeps
                                    // list positions aligned with template row order. Sampling
                                    // stops once _total_row rows are stored; with _total_row 0,
                                    // the check 1 >= 0 still lets exactly one row through.
                                    _style_index_copy.Add(style_row_copy);
                                    // Increase index row when read success
                                    row_index += 1;
                                    // Break read excel when read had enough total_row 
                                    if (row_index >= _total_row)
                                        break;
                                }
                            }
                        }
                    }
                }
                // On success Data is empty; the caller only learns that the template was read, and
                // the captured formatting stays in the instance fields.
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = true,
                    ErrorCode = "",
                    ErrorMessage = "",
                    ErrorStackTrace = "",
                    ErrorParam = ""
                });
            }
            catch (FileNotFoundException ex)
            {
                // The catch order matters: FileNotFoundException derives from IOException, so it
                // must precede the IOException handler. Each handler puts into ErrorParam the
                // detail most useful for its exception type, here the missing file name.
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.FILE_NOT_FOUND.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.FileName
                });
            }
            catch (UnauthorizedAccessException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    IsSuccess = false,
                    Data = "",
                    ErrorCode = ErrorCodes.UNAUTHORIZES_ACCESS.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.HResult.ToString()
                });
            }
            catch (IOException ex)
            {
                // Other IOExceptions land here, for example a file held open by another process,
                // with the HResult as the parameter.
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    IsSuccess = false,
                    Data = "",
                    ErrorCode = ErrorCodes.IO_EXCEPTION.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.HResult.ToString()
                });
            }
            catch (OpenXmlPackageException ex)
            {
                // Errors raised by the Open XML SDK while reading the package are reported with
                // their inner exception's message.
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.OPEN_XML_PACKAGE.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.InnerException?.Message
                });
            }
            catch (JsonReaderException ex)
            {
                // JsonReaderException means list_type is not well-formed JSON; the line, position
                // and path locate the problem.
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.JSON_READER.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = $"Line {ex.LineNumber}, Position {ex.LinePosition}, Path: {ex.Path}"
                });
            }
            catch (JsonSerializationException ex)
            {
                // JsonSerializationException means the JSON is valid but does not fit
                // List<TypeColumn>.
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.JSON_SERIALIZATION.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = "Path: " + ex.Path + " InnerException " + ex.InnerException?.Message
                });
            }
            catch (InvalidCastException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.INVALID_CAST.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = "InnerException " + ex.InnerException?.Message
                });
            }
            catch (ArgumentOutOfRangeException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.ARGUMENT_OUT_OF_RANGE.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = $"Param={ex.ParamName}, ActualValue={ex.ActualValue}"
                });
            }
            catch (InvalidDataException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.INVALID_DATA.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = "InnerException " + ex.InnerException?.Message
                });
            }
            catch (InvalidOperationException ex)
            {
                // InvalidOperationException also covers LINQ calls on empty sequences; the
                // throwing method's type and name go into ErrorParam.
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.INVALID_OPERATION.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = "Method=" + ex.TargetSite?.DeclaringType?.FullName + "." + ex.TargetSite?.Name
                });
            }
            catch (Exception ex)
            {
                // Any other exception is reported as UNKNOWN_ERROR together with its type name, so
                // it can still be told apart.
                var error = new CSRegResult();
                error.Data = "";
                error.IsSuccess = false;
                error.ErrorCode = ErrorCodes.UNKNOWN_ERROR.ToString();
                error.ErrorMessage = ex.Message;
                error.ErrorStackTrace = ex.StackTrace;
                error.ErrorParam = "Type=" + ex.GetType().Name + ", Method=" + ex.TargetSite?.DeclaringType?.FullName + "." + ex.TargetSite?.Name;
                return JsonConvert.SerializeObject(error);
            }
        }

        /// <summary>
        /// Writes data_json, a list of rows of strings, into file_name as a document-style sheet in
        /// one call. It uses its own file and sheet arguments instead of the ones from Initialize,
        /// and reads Initialize's list_type only when one is set. Rows are unbordered wrapped text
        /// until a blank row appears; the next non-empty row becomes a bold header, and every row
        /// after it gets the bordered table style.
        /// </summary>
        public string WriteSimple(string file_name, string sheet_name, string data_json)
        {
            try
            {
                var data = JsonConvert.DeserializeObject<List<List<string>>>(data_json);
                // The file is probed here, independently of _is_exist, so this method does not
                // need Initialize to have run.
                bool isExcelFile = File.Exists(file_name);

                // Tạo một document mới hoặc mở document hiện có
                if (isExcelFile)
                {
                    // The document is kept in the shared field, which the finally below disposes.
                    _spreadsheetDocument = SpreadsheetDocument.Open(file_name, true);
                }
                else
                {
                    _spreadsheetDocument = SpreadsheetDocument.Create(file_name, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook);
                }
                try
                {
                    // Khởi tạo WorkbookPart và Workbook
                    WorkbookPart workbookPart;
                    Workbook workbook;

                    // A newly created package has no workbook part yet, so one is added; an opened
                    // file is expected to contain one already.
                    if (isExcelFile)
                    {
                        workbookPart = _spreadsheetDocument.WorkbookPart;
                        workbook = workbookPart.Workbook;
                    }
                    else
                    {
                        workbookPart = _spreadsheetDocument.AddWorkbookPart();
                        workbookPart.Workbook = workbook = new Workbook();
                    }

                    // Check sheetName existed
                    var existingSheet = workbook.Descendants<Sheet>()
                        .FirstOrDefault(s => s.Name.ToString().ToLower() == sheet_name.ToLower());
                    // A sheet with the same name, matched ignoring case, is removed together with
                    // its worksheet part, so the new sheet replaces it instead of adding a second
                    // sheet with that name.
                    if (existingSheet != null)
                    {
                        WorksheetPart existingWorksheetPart = (WorksheetPart)workbookPart.GetPartById(existingSheet.Id);
                        existingSheet.Remove();
                        workbookPart.DeletePart(existingWorksheetPart);
                    }
                    // Khởi tạo WorkbookStylesPart nếu chưa có
                    WorkbookStylesPart stylesPart = workbookPart.WorkbookStylesPart ?? workbookPart.AddNewPart<WorkbookStylesPart>();

                    // Áp dụng style
                    if (stylesPart.Stylesheet == null)
                    {
                        stylesPart.Stylesheet = new Stylesheet();
                    }
                    // Styles are registered before any cell is written, because WriteCell reads
                    // the style index fields that this call sets.
                    GenerateStylesheet_new(stylesPart.Stylesheet);
                    stylesPart.Stylesheet.Save();

                    // Khởi tạo và thêm các sheet vào workbook
                    Sheets sheets = workbook.GetFirstChild<Sheets>() ?? workbook.AppendChild(new Sheets());
                    // The new SheetId is one above the highest remaining id: ids 1 and 3 give 4.
                    // An empty workbook starts at 1.
                    uint sheetId = 1;
                    if (sheets.Elements<Sheet>().Count() > 0)
                    {
                        sheetId = sheets.Elements<Sheet>().Max(s => s.SheetId.Value) + 1;
                    }
                    // The new part's relationship id is what links it to the Sheet entry appended
                    // below.
                    var worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    var sheet = new Sheet()
                    {
                        Id = workbookPart.GetIdOfPart(worksheetPart),
                        SheetId = sheetId,
                        Name = sheet_name
                    };
                    sheets.Append(sheet);

                    // From here the sheet XML is streamed: Worksheet, then Columns, then
                    // SheetData, in the order SpreadsheetML requires. Each start element is closed
                    // by a matching WriteEndElement.
                    _openXmlWriter = OpenXmlWriter.Create(worksheetPart);
                    _openXmlWriter.WriteStartElement(new Worksheet());

                    // One width per column of the widest row, written as single-column Column
                    // entries numbered from 1.
                    List<double> column_widths = AutoWidthColumn(data);
                    _openXmlWriter.WriteStartElement(new Columns());
                    for (int i = 1; i <= column_widths.Count; i++)
                    {
                        // Tính toán độ rộng cột dựa trên số ký tự tối đa
                        double maxLength = column_widths[i - 1];
                        // Tạo Column với độ rộng cột đã tính toán
                        Column autoColumn = new Column
                        {
                            Min = (UInt32)i,
                            Max = (UInt32)i,
                            Width = (DoubleValue)maxLength,
                            CustomWidth = true
                        };
                        _openXmlWriter.WriteElement(autoColumn);
                    }
                    _openXmlWriter.WriteEndElement();
                    _openXmlWriter.WriteStartElement(new SheetData());
                    // Two flags drive the layout. A blank row sets isFirstLoop, which marks the
                    // next non-empty row as a header. After a header, isSecondLoop stays true for
                    // the rest of the sheet. For rows [a],[],[H],[x],[],[G],[y]: a gets document
                    // style, H and G are headers, and x and y are table cells.
                    bool isFirstLoop = false;
                    bool isSecondLoop = false;
                    // list_type is optional here; when it is missing or empty, no column gets a
                    // format pattern.
                    var _list_type = !string.IsNullOrEmpty(this._list_type)
                        ? JsonConvert.DeserializeObject<List<TypeColumn>>(this._list_type)
                        : new List<TypeColumn>();
                    for (int row_index = 0; row_index < data.Count; row_index++)
                    {
                        // An empty row is still written as an empty Row element, so the blank line
                        // appears in the sheet.
                        if (data[row_index].Count == 0)
                        {
                            isFirstLoop = true; // write blank row at begin
                            _openXmlWriter.WriteStartElement(new Row());
                            _openXmlWriter.WriteEndElement();
                            continue;
                        }
                        _openXmlWriter.WriteStartElement(new Row());
                        for (int cell_index = 0; cell_index < data[row_index].Count; cell_index++)
                        {
                            // Every cell starts as Column_Document text in the unbordered document
                            // style; the flags below then adjust it.
                            CellData cell = new CellData
                            {
                                Value = data[row_index][cell_index],
                                Type = CellTypes.Column_Document,
                                StyleIndex = _cellDefaultDocumentStyleIndex,
                            };
                            if (isSecondLoop)
                            {
                                cell.StyleIndex = _cellTableDocumentStyleIndex;
                            }
                            // When both flags are set (a blank row after an earlier header), the
                            // header type wins, because WriteCell gives header cells the header
                            // style whatever StyleIndex holds.
                            if (isFirstLoop)
                            {
                                cell.Type = CellTypes.Header_Column;
                            }
                            // A known NumberFormat passes its .NET pattern to WriteCell. Cells
                            // past the end of list_type, or with unknown codes, use the
                            // two-argument call.
                            if (cell_index < _list_type.Count && _list_type[cell_index].NumberFormat != null && datetimeFormatPatterns.ContainsKey(_list_type[cell_index].NumberFormat))
                            {
                                WriteCell(_openXmlWriter, cell, datetimeFormatPatterns[_list_type[cell_index].NumberFormat]);
                            }
                            else
                            {
                                WriteCell(_openXmlWriter, cell);
                            }
                        }
                        if (isFirstLoop)
                        {
                            isSecondLoop = true;
                        }
                        isFirstLoop = false;
                        _openXmlWriter.WriteEndElement();
                    }
                    // These close SheetData and then Worksheet.
                    _openXmlWriter.WriteEndElement();
                    _openXmlWriter.WriteEndElement();
                }
                finally
                {
                    // The writer is closed before the document is disposed, and disposing saves
                    // the package. This also runs when writing threw, before the catch blocks
                    // below build the error result.
                    _openXmlWriter.Close();
                    _spreadsheetDocument.Dispose();
                }
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = true,
                    ErrorCode = "",
                    ErrorMessage = "",
                    ErrorStackTrace = "",
                    ErrorParam = ""
                });
            }
            catch (FileNotFoundException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.FILE_NOT_FOUND.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.FileName
                });
            }
            catch (UnauthorizedAccessException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    IsSuccess = false,
                    Data = "",
                    ErrorCode = ErrorCodes.UNAUTHORIZES_ACCESS.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.HResult.ToString()
                });
            }
            catch (IOException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    IsSuccess = false,
                    Data = "",
                    ErrorCode = ErrorCodes.IO_EXCEPTION.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.HResult.ToString()
                });
            }
            catch (OpenXmlPackageException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.OPEN_XML_PACKAGE.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.InnerException?.Message
                });
            }
            catch (JsonReaderException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.JSON_READER.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = $"Line {ex.LineNumber}, Position {ex.LinePosition}, Path: {ex.Path}"
                });
            }
            catch (JsonSerializationException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.JSON_SERIALIZATION.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = "Path: " + ex.Path + " InnerException " + ex.InnerException?.Message
                });
            }
            catch (InvalidCastException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.INVALID_CAST.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = "InnerException " + ex.InnerException?.Message
                });
            }
            catch (ArgumentOutOfRangeException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.ARGUMENT_OUT_OF_RANGE.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = $"Param={ex.ParamName}, ActualValue={ex.ActualValue}"
                });
            }
            catch (InvalidDataException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.INVALID_DATA.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = "InnerException " + ex.InnerException?.Message
                });
            }
            catch (InvalidOperationException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.INVALID_OPERATION.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = "Method=" + ex.TargetSite?.DeclaringType?.FullName + "." + ex.TargetSite?.Name
                });
            }
            catch (Exception ex)
            {
                var error = new CSRegResult();
                error.Data = "";
                error.IsSuccess = false;
                error.ErrorCode = ErrorCodes.UNKNOWN_ERROR.ToString();
                error.ErrorMessage = ex.Message;
                error.ErrorStackTrace = ex.StackTrace;
                error.ErrorParam = "Type=" + ex.GetType().Name + ", Method=" + ex.TargetSite?.DeclaringType?.FullName + "." + ex.TargetSite?.Name;
                return JsonConvert.SerializeObject(error);
            }
        }

        /// <summary>
        /// Writes data_json as a plain grid in one call, with every cell a bordered string. The
        /// first row is a bold header as long as WriteChunk has written nothing on this instance
        /// (_last_row is 0). Blank rows become empty Row elements. Opening the file, replacing the
        /// sheet, registering styles and setting column widths follow the same steps as
        /// WriteSimple.
        /// </summary>
        public string WriteExtract(string file_name, string sheet_name, string data_json)
        {
            try
            {
                var data = JsonConvert.DeserializeObject<List<List<string>>>(data_json);
                bool isExcelFile = File.Exists(file_name);

                // Tạo một document mới hoặc mở document hiện có
                if (isExcelFile)
                {
                    // The opened or created document is kept in the shared field that the finally
                    // below disposes.
                    _spreadsheetDocument = SpreadsheetDocument.Open(file_name, true);
                }
                else
                {
                    _spreadsheetDocument = SpreadsheetDocument.Create(file_name, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook);
                }
                try
                {
                    // Khởi tạo WorkbookPart và Workbook
                    WorkbookPart workbookPart;
                    Workbook workbook;

                    if (isExcelFile)
                    {
                        workbookPart = _spreadsheetDocument.WorkbookPart;
                        workbook = workbookPart.Workbook;
                    }
                    else
                    {
                        workbookPart = _spreadsheetDocument.AddWorkbookPart();
                        workbookPart.Workbook = workbook = new Workbook();
                    }

                    // Check sheetName existed
                    var existingSheet = workbook.Descendants<Sheet>()
                        .FirstOrDefault(s => s.Name.ToString().ToLower() == sheet_name.ToLower());
                    if (existingSheet != null)
                    {
                        WorksheetPart existingWorksheetPart = (WorksheetPart)workbookPart.GetPartById(existingSheet.Id);
                        existingSheet.Remove();
                        workbookPart.DeletePart(existingWorksheetPart);
                    }
                    // Khởi tạo WorkbookStylesPart nếu chưa có
                    WorkbookStylesPart stylesPart = workbookPart.WorkbookStylesPart ?? workbookPart.AddNewPart<WorkbookStylesPart>();

                    // Áp dụng style
                    if (stylesPart.Stylesheet == null)
                    {
                        stylesPart.Stylesheet = new Stylesheet();
                    }
                    GenerateStylesheet_new(stylesPart.Stylesheet);
                    stylesPart.Stylesheet.Save();

                    // Khởi tạo và thêm các sheet vào workbook
                    Sheets sheets = workbook.GetFirstChild<Sheets>() ?? workbook.AppendChild(new Sheets());
                    uint sheetId = 1;
                    if (sheets.Elements<Sheet>().Count() > 0)
                    {
                        sheetId = sheets.Elements<Sheet>().Max(s => s.SheetId.Value) + 1;
                    }
                    var worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    var sheet = new Sheet()
                    {
                        Id = workbookPart.GetIdOfPart(worksheetPart),
                        SheetId = sheetId,
                        Name = sheet_name
                    };
                    sheets.Append(sheet);

                    _openXmlWriter = OpenXmlWriter.Create(worksheetPart);
                    _openXmlWriter.WriteStartElement(new Worksheet());

                    List<double> column_widths = AutoWidthColumn(data);
                    _openXmlWriter.WriteStartElement(new Columns());
                    for (int i = 1; i <= column_widths.Count; i++)
                    {
                        // Tính toán độ rộng cột dựa trên số ký tự tối đa
                        double maxLength = column_widths[i - 1];
                        // Tạo Column với độ rộng cột đã tính toán
                        Column autoColumn = new Column
                        {
                            Min = (UInt32)i,
                            Max = (UInt32)i,
                            Width = (DoubleValue)maxLength,
                            CustomWidth = true
                        };
                        _openXmlWriter.WriteElement(autoColumn);
                    }
                    _openXmlWriter.WriteEndElement();
                    _openXmlWriter.WriteStartElement(new SheetData());
                    // list_type is optional; without it, no column gets a format pattern.
                    List<TypeColumn> _list_type = new List<TypeColumn>();
                    if (!string.IsNullOrEmpty(this._list_type))
                    {
                        _list_type = JsonConvert.DeserializeObject<List<TypeColumn>>(this._list_type);
                    }
                    for (int row_index = 0; row_index < data.Count; row_index++)
                    {
                        if (data[row_index].Count == 0)
                        {
                            _openXmlWriter.WriteStartElement(new Row());
                            _openXmlWriter.WriteEndElement();
                            continue;
                        }
                        _openXmlWriter.WriteStartElement(new Row());
                        for (int cell_index = 0; cell_index < data[row_index].Count; cell_index++)
                        {
                            // CellTypes.String sends every value through WriteCell's string case,
                            // which replaces all spaces with non-breaking ones when the text
                            // starts or ends with a space.
                            CellData cell = new CellData
                            {
                                Value = data[row_index][cell_index],
                                Type = CellTypes.String,
                                StyleIndex = _cellDefaultStyleIndex,
                            };
                            // The header test reads _last_row, which only WriteChunk advances;
                            // after a chunked write on the same instance, no row is written as a
                            // header here.
                            if (_last_row == 0 && row_index == 0)
                            {
                                cell.Type = CellTypes.Header_Column;
                            }
                            if (cell_index < _list_type.Count && _list_type[cell_index].NumberFormat != null && datetimeFormatPatterns.ContainsKey(_list_type[cell_index].NumberFormat))
                            {
                                WriteCell(_openXmlWriter, cell, datetimeFormatPatterns[_list_type[cell_index].NumberFormat]);
                            }
                            else
                            {
                                WriteCell(_openXmlWriter, cell);
                            }
                        }
                        _openXmlWriter.WriteEndElement();
                    }
                    _openXmlWriter.WriteEndElement();
                    _openXmlWriter.WriteEndElement();
                }
                finally
                {
                    // Cleanup runs on failure too; the null-conditional calls cover fields that
                    // were never assigned on this instance.
                    _openXmlWriter?.Close();
                    _spreadsheetDocument?.Dispose();
                }
                // On success only Data and IsSuccess are set; the error fields keep their
                // defaults.
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = true,
                });
            }
            catch (FileNotFoundException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.FILE_NOT_FOUND.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.FileName
                });
            }
            catch (UnauthorizedAccessException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    IsSuccess = false,
                    Data = "",
                    ErrorCode = ErrorCodes.UNAUTHORIZES_ACCESS.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.HResult.ToString()
                });
            }
            catch (IOException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    IsSuccess = false,
                    Data = "",
                    ErrorCode = ErrorCodes.IO_EXCEPTION.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.HResult.ToString()
                });
            }
            catch (OpenXmlPackageException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.OPEN_XML_PACKAGE.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.InnerException?.Message
                });
            }
            catch (JsonReaderException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.JSON_READER.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = $"Line {ex.LineNumber}, Position {ex.LinePosition}, Path: {ex.Path}"
                });
            }
            catch (JsonSerializationException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.JSON_SERIALIZATION.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = "Path: " + ex.Path + " InnerException " + ex.InnerException?.Message
                });
            }
            catch (InvalidCastException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.INVALID_CAST.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = "InnerException " + ex.InnerException?.Message
                });
            }
            catch (ArgumentOutOfRangeException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.ARGUMENT_OUT_OF_RANGE.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = $"Param={ex.ParamName}, ActualValue={ex.ActualValue}"
                });
            }
            catch (InvalidDataException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.INVALID_DATA.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = "InnerException " + ex.InnerException?.Message
                });
            }
            catch (InvalidOperationException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.INVALID_OPERATION.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = "Method=" + ex.TargetSite?.DeclaringType?.FullName + "." + ex.TargetSite?.Name
                });
            }
            catch (Exception ex)
            {
                var error = new CSRegResult();
                error.Data = "";
                error.IsSuccess = false;
                error.ErrorCode = ErrorCodes.UNKNOWN_ERROR.ToString();
                error.ErrorMessage = ex.Message;
                error.ErrorStackTrace = ex.StackTrace;
                error.ErrorParam = "Type=" + ex.GetType().Name + ", Method=" + ex.TargetSite?.DeclaringType?.FullName + "." + ex.TargetSite?.Name;
                return JsonConvert.SerializeObject(error);
            }
        }

        /// <summary>
        /// Writes one chunk of rows (JSON for a list of string lists) to the file and sheet stored
        /// by Initialize, and returns CSRegResult JSON. A chunk with exactly _total_row rows is
        /// written and saved in one pass. Otherwise the first chunk opens the document and leaves
        /// the writer open, each later chunk appends rows, and the worksheet is finished and saved
        /// once _last_row reaches _total_row. For a total of 250 sent as 100, 100 and 50, the third
        /// call closes the file.
        /// </summary>
        public string WriteChunk(string jsondata)
        {
            try
            {
                var data = JsonConvert.DeserializeObject<List<List<string>>>(jsondata);
                // Equality, not >=, selects the one-pass path; a first chunk smaller than the
                // total falls through to the streaming branches below.
                if (data.Count == _total_row)
                {
                    if (_is_exist)
                    {
                        _spreadsheetDocument = SpreadsheetDocument.Open(_filename, true);
                    }
                    else
                    {
                        _spreadsheetDocument = SpreadsheetDocument.Create(_filename, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook);
                    }

                    try
                    {
                        WorkbookPart workbookPart;
                        Workbook workbook;

                        if (_is_exist)
                        {
                            workbookPart = _spreadsheetDocument.WorkbookPart;
                            workbook = workbookPart.Workbook;
                        }
                        else
                        {
                            workbookPart = _spreadsheetDocument.AddWorkbookPart();
                            workbookPart.Workbook = workbook = new Workbook();
                        }

                        // The sheet named in Initialize is replaced in the same way as in
                        // WriteSimple: a case-insensitive match is removed together with its
                        // worksheet part.
                        var existingSheet = workbook.Descendants<Sheet>()
                            .FirstOrDefault(s => s.Name.ToString().ToLower() == _sheetname.ToLower());
                        if (existingSheet != null)
                        {
                            WorksheetPart existingWorksheetPart = (WorksheetPart)workbookPart.GetPartById(existingSheet.Id);
                            existingSheet.Remove();
                            workbookPart.DeletePart(existingWorksheetPart);
                        }
                        WorkbookStylesPart stylesPart = workbookPart.WorkbookStylesPart ?? workbookPart.AddNewPart<WorkbookStylesPart>();
                        if (stylesPart.Stylesheet == null)
                        {
                            stylesPart.Stylesheet = new Stylesheet();
                        }
                        // The true flag makes GenerateStylesheet_new build _style_column from
                        // list_type after registering each NumberFormat style. The cell loop below
                        // indexes _style_column by column.
                        GenerateStylesheet_new(stylesPart.Stylesheet, true); // required_apply_style_index
                        stylesPart.Stylesheet.Save();
                        Sheets sheets = workbook.GetFirstChild<Sheets>() ?? workbook.AppendChild(new Sheets());
                        uint sheetId = 1;
                        if (sheets.Elements<Sheet>().Count() > 0)
                        {
                            sheetId = sheets.Elements<Sheet>().Max(s => s.SheetId.Value) + 1;
                        }
                        var worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                        var sheet = new Sheet()
                        {
                            Id = workbookPart.GetIdOfPart(worksheetPart),
                            SheetId = sheetId,
                            Name = _sheetname
                        };
                        sheets.Append(sheet);

                        _openXmlWriter = OpenXmlWriter.Create(worksheetPart);

                        // Column widths come only from a template read by SetFormatSameFile;
                        // without one, the Columns element is omitted and the sheet uses default
                        // widths.
                        _openXmlWriter.WriteStartElement(new Worksheet());

                        // Name columns
                        if (_column_widths.Count > 0)
                        {
                            _openXmlWriter.WriteStartElement(new Columns());
                            foreach (var columnWidth in _column_widths)
                            {
                                var col = new Column
                                {
                                    Min = columnWidth.Min,
                                    Max = columnWidth.Max,
                                    Width = columnWidth.Width,
                                    CustomWidth = true
                                };
                                _openXmlWriter.WriteElement(col);
                            }
                            _openXmlWriter.WriteEndElement();
                        }

                        _openXmlWriter.WriteStartElement(new SheetData());
                        // list_type must have an entry for every cell position in every row,
                        // because both _list_type and _style_column are indexed by cell_index. A
                        // longer row throws ArgumentOutOfRangeException, which is reported through
                        // the catch blocks.
                        List<TypeColumn> _list_type = JsonConvert.DeserializeObject<List<TypeColumn>>(this._list_type);
                        for (int row_index = 0; row_index < data.Count; row_index++)
                        {
                            _openXmlWriter.WriteStartElement(new Row());
                            for (int cell_index = 0; cell_index < data[row_index].Count; cell_index++)
                            {
                                CellData cell;
                                // A template style exists when the template had this row and
                                // sampled at least cell_index+1 cells in it. The copied index is
                                // then paired with the column's value type; otherwise the column's
                                // own style from NumFormatDict is used.
                                if (_style_index_copy.Count > 0 && row_index < _style_index_copy.Count && cell_index < _style_index_copy[row_index].Count)
                                {
                                    // Update style index with the index get from reading excel
                                    var my_style_index = (UInt32Value)_style_index_copy[row_index][cell_index];

                                    cell = new CellData
                                    {
                                        Value = data[row_index][cell_index],
                                        Type = _style_column[cell_index].Type,
                                        StyleIndex = my_style_index,
                                    };

                                    // Update row header, from old style index => new style index
                                    if (_last_row == 0 && row_index == 0)
                                    {
                                        // On the first output row, a header keeps the template's
                                        // style but is written as a string, so header text is
                                        // never parsed as a date or number.
                                        cell.Type = CellTypes.Header_With_Format;
                                    }
                                }
                                // get from list_type when file xlsx not existed
                                else
                                {
                                    // Without a template style, the cell takes the column type
                                    // plus its NumFormatDict style, or the bordered default when
                                    // the column's format code is unknown.
                                    cell = new CellData
                                    {
                                        Value = data[row_index][cell_index],
                                        Type = _style_column[cell_index].Type,
                                        StyleIndex = _style_column[cell_index].StyleIndex,
                                    };
                                    // Update row header, from old style index => new style index
                                    if (_last_row == 0 && row_index == 0)
                                    {
                                        // Without a template style, the header row gets the bold
                                        // header format instead.
                                        cell.Type = CellTypes.Header_Column;
                                    }
                                }

                                // The error marker is written as text in the cell's style,
                                // bypassing any date or number conversion, so a Date or Number
                                // column still shows ***ERROR***.
                                if (cell.Value.Equals(CELL_ERROR_STRING)) {
                                    cell.Type = CellTypes.String;
                                    WriteCell(_openXmlWriter, cell, "");
                                }
                                else if (_list_type[cell_index].NumberFormat != null && datetimeFormatPatterns.ContainsKey(_list_type[cell_index].NumberFormat))
                                {
                                    // Only Date cells use the pattern; the other cell types ignore
                                    // it in WriteCell.
                                    WriteCell(_openXmlWriter, cell, datetimeFormatPatterns[_list_type[cell_index].NumberFormat]);
                                }
                                else
                                {
                                    WriteCell(_openXmlWriter, cell);
                                }
                            }
                            _openXmlWriter.WriteEndElement();
                        }
                        _openXmlWriter.WriteEndElement();
                        _openXmlWriter.WriteEndElement();
                    }
                    finally
                    {
                        // The finally closes the writer, adds the chunk to _last_row and disposes
                        // (saves) the document even when a row failed, so the chunk is counted
                        // either way.
                        _openXmlWriter.Close();
                        _last_row += data.Count;
                        _spreadsheetDocument.Dispose();
                    }
                    // Returns before the streaming branches, which only run for chunks smaller
                    // than the total.
                    return JsonConvert.SerializeObject(new CSRegResult { Data = "", IsSuccess = true });
                }
                // First of several chunks. Setup matches the one-pass branch, but the Worksheet
                // and SheetData elements stay open and the document stays in its field, so later
                // calls can append rows.
                if (_last_row == 0)
                {
                    if (_is_exist)
                    {
                        _spreadsheetDocument = SpreadsheetDocument.Open(_filename, true);
                    }
                    else
                    {
                        _spreadsheetDocument = SpreadsheetDocument.Create(_filename, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook);
                    }

                    WorkbookPart workbookPart;
                    Workbook workbook;

                    if (_is_exist)
                    {
                        workbookPart = _spreadsheetDocument.WorkbookPart;
                        workbook = workbookPart.Workbook;
                    }
                    else
                    {
                        workbookPart = _spreadsheetDocument.AddWorkbookPart();
                        workbookPart.Workbook = workbook = new Workbook();
                    }

                    var existingSheet = workbook.Descendants<Sheet>()
                        .FirstOrDefault(s => s.Name.ToString().ToLower() == _sheetname.ToLower());
                    if (existingSheet != null)
                    {
                        WorksheetPart existingWorksheetPart = (WorksheetPart)workbookPart.GetPartById(existingSheet.Id);
                        existingSheet.Remove();
                        workbookPart.DeletePart(existingWorksheetPart);
                    }
                    WorkbookStylesPart stylesPart = workbookPart.WorkbookStylesPart ?? workbookPart.AddNewPart<WorkbookStylesPart>();
                    if (stylesPart.Stylesheet == null)
                    {
                        stylesPart.Stylesheet = new Stylesheet();
                    }
                    // _style_column is built here; later chunks reuse it without registering
                    // styles again.
                    GenerateStylesheet_new(stylesPart.Stylesheet, true); // required_apply_style_index
                    stylesPart.Stylesheet.Save();
                    Sheets sheets = workbook.GetFirstChild<Sheets>() ?? workbook.AppendChild(new Sheets());
                    uint sheetId = 1;
                    if (sheets.Elements<Sheet>().Count() > 0)
                    {
                        sheetId = sheets.Elements<Sheet>().Max(s => s.SheetId.Value) + 1;
                    }
                    var worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    var sheet = new Sheet()
                    {
                        Id = workbookPart.GetIdOfPart(worksheetPart),
                        SheetId = sheetId,
                        Name = _sheetname
                    };
                    sheets.Append(sheet);

                    // Unlike in the one-pass branch, nothing here closes this writer; it stays
                    // open for the next call.
                    _openXmlWriter = OpenXmlWriter.Create(worksheetPart);
                    try
                    {
                        _openXmlWriter.WriteStartElement(new Worksheet());

                        // Name columns
                        if (_column_widths.Count > 0)
                        {
                            _openXmlWriter.WriteStartElement(new Columns());
                            foreach (var columnWidth in _column_widths)
                            {
                                var col = new Column
                                {
                                    Min = columnWidth.Min,
                                    Max = columnWidth.Max,
                                    Width = columnWidth.Width,
                                    CustomWidth = true
                                };
                                _openXmlWriter.WriteElement(col);
                            }
                            _openXmlWriter.WriteEndElement();
                        }

                        // SheetData is started but not ended in this call; the later-chunk branch
                        // ends it together with Worksheet.
                        _openXmlWriter.WriteStartElement(new SheetData());
                        {
                            // list_type is re-read from the stored JSON on every call.
                            List<TypeColumn> _list_type = JsonConvert.DeserializeObject<List<TypeColumn>>(this._list_type);
                            for (int row_index = 0; row_index < data.Count; row_index++)
                            {
                                _openXmlWriter.WriteStartElement(new Row());
                                for (int cell_index = 0; cell_index < data[row_index].Count; cell_index++)
                                {
                                    CellData cell;

                                    // row_total is the row's position in the whole output; because
                                    // _last_row is 0 in this branch, it equals row_index.
                                    int row_total = _last_row + row_index;
                                    // The row test uses row_total while the cell count is read
                                    // from row row_index; on the first chunk these are the same
                                    // row.
                                    if (_style_index_copy.Count > 0 && row_total < _style_index_copy.Count && cell_index < _style_index_copy[row_index].Count)
                                    {
                                        // Update style index with the index get from reading excel
                                        var my_style_index = (UInt32Value)_style_index_copy[row_total][cell_index];
                                        cell = new CellData
                                        {
                                            Value = data[row_index][cell_index],
                                            Type = _style_column[cell_index].Type,
                                            StyleIndex = my_style_index,
                                        };

                                        // Update row header, from old style index => new style index
                                        if (_last_row == 0 && row_index == 0)
                                        {
                                            // The first row keeps its template style but is
                                            // written as a string, as in the one-pass branch.
                                            cell.Type = CellTypes.Header_With_Format;
                                        }
                                    }
                                    else
                                    {
                                        cell = new CellData
                                        {
                                            Value = data[row_index][cell_index],
                                            Type = _style_column[cell_index].Type,
                                            StyleIndex = _style_column[cell_index].StyleIndex,
                                        };
                                        // Update row header, from old style index => new style index
                                        if (_last_row == 0 && row_index == 0)
                                        {
                                            cell.Type = CellTypes.Header_Column;
                                        }
                                    }

                                    // The column's NumberFormat selects the parse pattern for Date
                                    // cells; codes missing from datetimeFormatPatterns leave
                                    // WriteCell with an empty pattern.
                                    if (_list_type[cell_index].NumberFormat != null && datetimeFormatPatterns.ContainsKey(_list_type[cell_index].NumberFormat))
                                    {
                                        WriteCell(_openXmlWriter, cell, datetimeFormatPatterns[_list_type[cell_index].NumberFormat]);
                                    }
                                    else
                                    {
                                        WriteCell(_openXmlWriter, cell);
                                    }
                                }
                                _openXmlWriter.WriteEndElement();
                            }
                        }
                    }
                    finally
                    {
                        // Only the row counter moves here; closing is left to the later-chunk
                        // branch.
                        _last_row += data.Count;
                        data.Clear();
                    }
                }
                else
                {
                    try
                    {
                        // No file is opened in this branch. Rows go through the writer and
                        // document left open by an earlier call on this instance that took the
                        // _last_row == 0 branch.
                        var workbookPart = _spreadsheetDocument.WorkbookPart;
                        WorkbookStylesPart stylesPart = workbookPart.WorkbookStylesPart ?? workbookPart.AddNewPart<WorkbookStylesPart>();
                        // The stylesheet is saved again but not regenerated, so _style_column and
                        // the style indexes from the first chunk stay in force.
                        stylesPart.Stylesheet.Save();

                        var _list_type = JsonConvert.DeserializeObject<List<TypeColumn>>(this._list_type);
                        for (int row_index = 0; row_index < data.Count; row_index++)
                        {
                            // Each chunk's rows follow directly after the previous chunk's inside
                            // the still-open SheetData.
                            _openXmlWriter.WriteStartElement(new Row());

                            for (int cell_index = 0; cell_index < data[row_index].Count; cell_index++)
                            {
                                // Template styles are looked up by absolute row: with _last_row at
                                // 100, row_index 5 reads template row 105.
                                int row_total = _last_row + row_index;
                                CellData cell;
                                if (_style_index_copy.Count > 0 && row_total < _style_index_copy.Count && cell_index < _style_index_copy[row_total].Count)
                                {
                                    // Update style index with the index get from reading excel
                                    var my_style_index = (UInt32Value)_style_index_copy[row_total][cell_index];
                                    cell = new CellData
                                    {
                                        Value = data[row_index][cell_index],
                                        Type = _style_column[cell_index].Type,
                                        StyleIndex = my_style_index,
                                    };
                                }
                                else
                                {
                                    cell = new CellData
                                    {
                                        Value = data[row_index][cell_index],
                                        Type = _style_column[cell_index].Type,
                                        StyleIndex = _style_column[cell_index].StyleIndex,
                                    };
                                }
                                if (_list_type[cell_index].NumberFormat != null && datetimeFormatPatterns.ContainsKey(_list_type[cell_index].NumberFormat))
                                {
                                    WriteCell(_openXmlWriter, cell, datetimeFormatPatterns[_list_type[cell_index].NumberFormat]);
                                }
                                else
                                {
                                    WriteCell(_openXmlWriter, cell);
                                }
                            }
                            _openXmlWriter.WriteEndElement();
                        }
                    }
                    finally
                    {
                        _last_row += data.Count;
                        // When this chunk brings the count to _total_row or beyond, SheetData and
                        // Worksheet are closed, then the writer, then the document, which saves
                        // the file. Until then the sheet XML stays open.
                        if (_last_row >= _total_row)
                        {
                            _openXmlWriter.WriteEndElement();
                            _openXmlWriter.WriteEndElement();

                            _openXmlWriter.Close();
                            _spreadsheetDocument.Dispose();
                        }
                        data.Clear();
                    }
                }
                return JsonConvert.SerializeObject(new CSRegResult { Data = "", IsSuccess = true });
            }
            catch (FileNotFoundException ex)
            {
                // Errors are mapped to CSRegResult codes exactly as in SetFormatSameFile.
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.FILE_NOT_FOUND.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.FileName
                });
            }
            catch (UnauthorizedAccessException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    IsSuccess = false,
                    Data = "",
                    ErrorCode = ErrorCodes.UNAUTHORIZES_ACCESS.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.HResult.ToString()
                });
            }
            catch (IOException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    IsSuccess = false,
                    Data = "",
                    ErrorCode = ErrorCodes.IO_EXCEPTION.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.HResult.ToString()
                });
            }
            catch (OpenXmlPackageException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.OPEN_XML_PACKAGE.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.InnerException?.Message
                });
            }
            catch (JsonReaderException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.JSON_READER.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = $"Line {ex.LineNumber}, Position {ex.LinePosition}, Path: {ex.Path}"
                });
            }
            catch (JsonSerializationException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.JSON_SERIALIZATION.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = "Path: " + ex.Path + " InnerException " + ex.InnerException?.Message
                });
            }
            catch (InvalidCastException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.INVALID_CAST.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = "InnerException " + ex.InnerException?.Message
                });
            }
            catch (ArgumentOutOfRangeException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.ARGUMENT_OUT_OF_RANGE.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = $"Param={ex.ParamName}, ActualValue={ex.ActualValue}"
                });
            }
            catch (InvalidDataException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.INVALID_DATA.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = "InnerException " + ex.InnerException?.Message
                });
            }
            catch (InvalidOperationException ex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.INVALID_OPERATION.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = "Method=" + ex.TargetSite?.DeclaringType?.FullName + "." + ex.TargetSite?.Name
                });
            }
            catch (Exception ex)
            {
                var error = new CSRegResult();
                error.Data = "";
                error.IsSuccess = false;
                error.ErrorCode = ErrorCodes.UNKNOWN_ERROR.ToString();
                error.ErrorMessage = ex.Message;
                error.ErrorStackTrace = ex.StackTrace;
                error.ErrorParam = "Type=" + ex.GetType().Name + ", Method=" + ex.TargetSite?.DeclaringType?.FullName + "." + ex.TargetSite?.Name;
                return JsonConvert.SerializeObject(error);
            }
        }

        /// <summary>
        /// Emits one Cell element and chooses its data type, style and value text from cell.Type.
        /// datetime_format is the .NET pattern taken from datetimeFormatPatterns, and attributes,
        /// when given, are written on the cell's start element. The writer must be inside a started
        /// Row element. No CellReference is written, so a cell's column comes from its position in
        /// the row.
        /// </summary>
        private void WriteCell(OpenXmlWriter writer, CellData cell, string datetime_format = "", List<OpenXmlAttribute> attributes = null)
        {
            switch (cell.Type)
            {
                case CellTypes.Header_Column:
                    // Header cells always use the header style set by GenerateStylesheet_new,
                    // ignore cell.StyleIndex and datetime_format, and are stored as strings.
                    writer.WriteStartElement(new Cell { StyleIndex = _cellHeaderStyleIndex, DataType = CellValues.String });
                    writer.WriteElement(new CellValue(cell.Value));
                    writer.WriteEndElement();
                    break;
                case CellTypes.Header_With_Format:
                    // Keeps the cell's own (template) style but stores the text as a string.
                    writer.WriteStartElement(new Cell { StyleIndex = cell.StyleIndex, DataType = CellValues.String });
                    writer.WriteElement(new CellValue(cell.Value));
                    writer.WriteEndElement();
                    break;
                case CellTypes.Column_Document:
                    writer.WriteStartElement(new Cell { StyleIndex = cell.StyleIndex, DataType = CellValues.String });
                    writer.WriteElement(new CellValue(cell.Value));
                    writer.WriteEndElement();
                    break;
                case CellTypes.String:
                    string safeValue = cell.Value ?? "";
                    if (safeValue.StartsWith(" ") || safeValue.EndsWith(" "))
                    {
                        safeValue = safeValue.Replace(" ", "\u00A0"); // Thay khoảng trắng bằng khoảng trắng đặc biệt
                    }
                    if (attributes == null)
                    {
                        writer.WriteStartElement(new Cell { StyleIndex = cell.StyleIndex, DataType = CellValues.String });
                    }
                    else
                    {
                        // The extra attributes go onto the same Cell start element as the style
                        // and type.
                        writer.WriteStartElement(new Cell { StyleIndex = cell.StyleIndex, DataType = CellValues.String }, attributes);
                    }
                    writer.WriteElement(new CellValue(safeValue));
                    writer.WriteEndElement();
                    break;
                case CellTypes.Date:
                    // No DataType is set, so the value is numeric: the text is converted to an
                    // Excel serial number (whole days, with the time as the fraction), and the
                    // column's number format displays it.
                    if (attributes == null)
                    {
                        writer.WriteStartElement(new Cell { StyleIndex = cell.StyleIndex });
                    }
                    else
                    {
                        writer.WriteStartElement(new Cell { StyleIndex = cell.StyleIndex }, attributes);
                    }
                    // An empty value writes an empty CellValue without any conversion.
                    string cellValue = "";
                    if (!string.IsNullOrEmpty(cell.Value))
                    {
                        // A FormatException from any branch below, including ParseExact with an
                        // empty pattern when the column has no known format, falls back to
                        // appending "/2000" and parsing with the current culture. With a
                        // month-first culture, "3/4" becomes 3/4/2000. A failure in that fallback
                        // propagates to the caller's catch blocks.
                        try
                        {
                            CultureInfo provider = CultureInfo.InvariantCulture;

                            // The [h] patterns are computed by hand because they allow hour counts
                            // above 23, which DateTime parsing rejects. "27:30:00" gives 27/24 +
                            // 30/1440 = 1.1458333..., that is, one day and 3.5 hours.
                            if (datetime_format == "[h]:mm:ss")
                            {
                                // Tách chuỗi thành các phần tử
                                var parts = cell.Value.Split(':');
                                // Lấy giờ, phút, giây
                                long hours = long.Parse(parts[0]);
                                int minutes = int.Parse(parts[1]);
                                int seconds = 0;
                                // Seconds are optional, so "27:30" under this pattern also yields
                                // 1.1458333...
                                if (parts.Length > 2)
                                {
                                    seconds = int.Parse(parts[2]);
                                }
                                // Tính toán Excel serial value
                                double excel_serial_value = (hours / 24.0) + (minutes / 1440.0) + (seconds / 86400.0);
                                cellValue = excel_serial_value.ToString(CultureInfo.InvariantCulture);
                            }
                            else if (datetime_format == "[h]:mm")
                            {
                                var parts = cell.Value.Split(':');
                                long hours = long.Parse(parts[0]);
                                int minutes = int.Parse(parts[1]);
                                // For example, "2:15" gives 2/24 + 15/1440 = 0.09375.
                                double excel_serial_value = (hours / 24.0) + (minutes / 1440.0);
                                cellValue = excel_serial_value.ToString(CultureInfo.InvariantCulture);
                            }
                            else if (
                                datetime_format == "HH:mm" ||
                                datetime_format == "TH:mm:ss" ||
                                datetime_format == "TH:mm")
                            {
                                // For time-only patterns, NoCurrentDateDefault makes the date part
                                // year 1, month 1, day 1. Adding 1899 years and then subtracting
                                // one day lands on the day whose OADate is 1, so "08:30" under
                                // HH:mm becomes 1.3541666..., which a time format displays as
                                // 08:30.
                                DateTime dateTime = DateTime.ParseExact(cell.Value, datetime_format, provider, DateTimeStyles.NoCurrentDateDefault);
                                DateTime shifted = dateTime.AddYears(1899);
                                dateTime = shifted.AddDays(-1);  // Điều chỉnh để giữ phần thời gian
                                cellValue = dateTime.ToOADate().ToString(CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                // All other patterns parse the whole text with the invariant
                                // culture. When the pattern has no date fields, the parsed value
                                // takes the current date.
                                DateTime dateTime = DateTime.ParseExact(cell.Value, datetime_format, provider);
                                // Điều chỉnh giá trị cho "1 tháng 1 năm 1900"
                                if (dateTime >= new DateTime(1900, 1, 1) && dateTime < new DateTime(1900, 3, 1))
                                {
                                    dateTime = dateTime.AddDays(-1); // Excel tính ngày này khác, trừ 1 ngày
                                }
                                cellValue = dateTime.ToOADate().ToString(CultureInfo.InvariantCulture);
                            }

                            // A value that is exactly two-digit HH:mm:ss overrides whatever the
                            // branch above produced with its time of day alone. Under the hh:mm:ss
                            // column code, the else branch had filled in today's date, and this
                            // step drops that date, so "08:30:00" ends as 0.3541666... By
                            // contrast, "27:30:00" fails this check and keeps its [h] result.
                            DateTime resultCheck;
                            bool successCheck = DateTime.TryParseExact(cell.Value, "HH:mm:ss",
                                                                   CultureInfo.InvariantCulture,
                                                                   DateTimeStyles.None, out resultCheck);
                            if (successCheck)
                            {
                                DateTime time = DateTime.Parse(cell.Value);
                                // DateTime.Parse re-reads the value under the current culture;
                                // TimeOfDay.TotalDays is the fraction of a day, so 12:00:00 gives
                                // 0.5.
                                cellValue = time.TimeOfDay.TotalDays.ToString(CultureInfo.InvariantCulture);
                            }
                        }
                        catch (FormatException)
                        {
                            // Handle different date formats or add more specific format checks
                            cellValue = DateTime.Parse(cell.Value + "/2000").ToOADate().ToString(CultureInfo.InvariantCulture);
                        }
                    }
                    // cellValue holds the serial formatted with the invariant culture, so the
                    // decimal separator is always a dot.
                    writer.WriteElement(new CellValue(cellValue));
                    writer.WriteEndElement();
                    break;
                case CellTypes.Number:
                    if (attributes == null)
                    {
                        // The text is written unchanged as a numeric value; nothing here parses or
                        // checks it, so a value like "1,234" reaches the file as it is.
                        writer.WriteStartElement(new Cell { StyleIndex = cell.StyleIndex, DataType = CellValues.Number });
                    }
                    else
                    {
                        writer.WriteStartElement(new Cell { StyleIndex = cell.StyleIndex, DataType = CellValues.Number }, attributes);
                    }
                    writer.WriteElement(new CellValue(cell.Value));
                    writer.WriteEndElement();
                    break;
                case CellTypes.Boolean:
                    // Boolean cells set the t="b" attribute by hand and store 1 only for the exact
                    // text "True"; "true", "1" or anything else stores 0. When the caller passes
                    // an attributes list, the attribute is added to that list itself.
                    if (attributes == null) { attributes = new List<OpenXmlAttribute>(); }
                    attributes.Add(new OpenXmlAttribute("t", null, "b"));
                    writer.WriteStartElement(new Cell { StyleIndex = cell.StyleIndex }, attributes);
                    writer.WriteElement(new CellValue(cell.Value == "True" ? "1" : "0"));
                    writer.WriteEndElement();
                    break;
                default:
                    // Any other CellTypes value, including one converted from a number the enum
                    // does not define, is written as a string.
                    if (attributes == null)
                    {
                        writer.WriteStartElement(new Cell { StyleIndex = cell.StyleIndex, DataType = CellValues.String });
                    }
                    else
                    {
                        writer.WriteStartElement(new Cell { StyleIndex = cell.StyleIndex, DataType = CellValues.String }, attributes);
                    }
                    writer.WriteElement(new CellValue(cell.Value));
                    writer.WriteEndElement();
                    break;
            }
        }
        /// <summary>
        /// Looks up the style registered for a NumberFormat code. An unknown code, and a null one
        /// (the dictionary indexer rejects null keys), both fall back to the bordered default
        /// style. The fallback reads _cellDefaultStyleIndex, so this must run after
        /// GenerateStylesheet_new has set it.
        /// </summary>
        private UInt32Value GetStyleIndex(string NumFormat)
        {
            try
            {
                return new UInt32Value(NumFormatDict[NumFormat]);
            }
            catch
            {
                return _cellDefaultStyleIndex;
            }
        }
        /// <summary>
        /// Builds one StyleIndexColumn per list_type entry, in order. Each pairs the column's
        /// CellTypes, converted with Enum.ToObject (which also accepts values the enum does not
        /// define), with the style GetStyleIndex finds for its NumberFormat. It relies on
        /// NumFormatDict already holding this list's formats.
        /// </summary>
        private List<StyleIndexColumn> ApplyStyleColumn(string list_type)
        {
            var _list_type = JsonConvert.DeserializeObject<List<TypeColumn>>(list_type);
            var style_column = new List<StyleIndexColumn>();
            foreach (var column in _list_type)
            {
                var my_style = new StyleIndexColumn()
                {
                    Type = (CellTypes)Enum.ToObject(typeof(CellTypes), column.Type),
                    StyleIndex = GetStyleIndex(column.NumberFormat),
                };
                style_column.Add(my_style);
            }
            return style_column;
        }
        /// <summary>
        /// Measures each column across all rows with MIVENORExcelFormat.GetSizeColumn, takes the
        /// largest size, adds 2 and caps the result at 500, so sizes 10 and 600 give widths 12 and
        /// 500. The column count comes from the longest row, and shorter or empty rows contribute
        /// nothing. Empty data makes Max throw InvalidOperationException, which the write methods
        /// report as INVALID_OPERATION.
        /// </summary>
        private List<double> AutoWidthColumn(List<List<string>> data)
        {
            int max_column = data.Max(l => l.Count);
            List<double> column_widths = new List<double>();
            for (int i = 0; i < max_column; i++)
            {
                double maxLength = 0;
                foreach (var row in data)
                {
                    if (i < row.Count)
                    {
                        double newLength = MIVENORExcelFormat.GetSizeColumn(row[i]);
                        if (newLength > maxLength)
                        {
                            maxLength = newLength;
                        }
                    }
                }
                maxLength = maxLength + 2 > 500 ? 500 : maxLength + 2;
                column_widths.Add(maxLength);
            }
            return column_widths;
        }
        /// <summary>
        /// Registers the borders, fills, fonts and cell formats this class writes with, through the
        /// AddOrGet helpers of MIVENORExcelFormat, and stores the returned indexes in the style
        /// fields. For every list_type NumberFormat not yet in NumFormatDict, it adds a numbering
        /// format and a bordered cell format that uses it. Every write path calls it before writing
        /// cells, and WriteChunk passes true so that _style_column is rebuilt from the same list.
        /// </summary>
        private void GenerateStylesheet_new(Stylesheet stylesheet, bool required_apply_style_index = false)
        {
            if (stylesheet == null)
            {
                stylesheet = new Stylesheet();
            }

            // Cell center
            var cellAlignment = new Alignment
            {
                Horizontal = HorizontalAlignmentValues.Center,
                Vertical = VerticalAlignmentValues.Center,
            };

            // AddOrGetBorderFormatId
            Border default_border = new Border();
            // The plain border is registered first; its id is not kept, because no format below
            // refers to it.
            MIVENORExcelFormat.AddOrGetBorderId(stylesheet, default_border);

            // AddOrGetCellFormatId Border + Center
            Border border = new Border()
            {
                LeftBorder = new LeftBorder() { Style = BorderStyleValues.Thin, Color = new Color() { Rgb = new HexBinaryValue() { Value = "000" } } },
                RightBorder = new RightBorder() { Style = BorderStyleValues.Thin, Color = new Color() { Rgb = new HexBinaryValue() { Value = "000" } } },
                TopBorder = new TopBorder() { Style = BorderStyleValues.Thin, Color = new Color() { Rgb = new HexBinaryValue() { Value = "000" } } },
                BottomBorder = new BottomBorder() { Style = BorderStyleValues.Thin, Color = new Color() { Rgb = new HexBinaryValue() { Value = "000" } } },
                DiagonalBorder = new DiagonalBorder() { Style = BorderStyleValues.Thin, Color = new Color() { Rgb = new HexBinaryValue() { Value = "000" } } },
            };
            // All four sides and the diagonal are thin lines. borderId is shared by the default,
            // header, number-format and table formats.
            var borderId = MIVENORExcelFormat.AddOrGetBorderId(stylesheet, border);

            // AddOrGetFillId
            var fill_none = new Fill()
            {
                PatternFill = new PatternFill()
                {
                    PatternType = PatternValues.None,
                }
            };
            // None and Gray125 are registered before the header fill, matching the SpreadsheetML
            // convention that a stylesheet's first two fills are these two patterns.
            MIVENORExcelFormat.AddOrGetFillId(stylesheet, fill_none);
            var fill_gray = new Fill()
            {
                PatternFill = new PatternFill()
                {
                    PatternType = PatternValues.Gray125,
                }
            };
            MIVENORExcelFormat.AddOrGetFillId(stylesheet, fill_gray);
            var fill_header = new Fill()
            {
                PatternFill = new PatternFill()
                {
                    PatternType = PatternValues.Solid,
                    ForegroundColor = new ForegroundColor()
                    {
                        Rgb = new HexBinaryValue()
                        {
                            Value = "CDCDCD"
                        }
                    },
                    BackgroundColor = new BackgroundColor()
                    {
                        Indexed = 64 // System Foreground
                    }
                }
            };
            // A solid fill used only by the header format.
            var fillIdHeader = MIVENORExcelFormat.AddOrGetFillId(stylesheet, fill_header);

            Font font_default = new Font
            {
                FontName = new FontName { Val = "Calibri" },
                FontSize = new FontSize() { Val = 11 },
                FontFamilyNumbering = new FontFamilyNumbering { Val = 2 },
                FontScheme = new FontScheme { Val = FontSchemeValues.Minor },
            };
            // The regular Calibri 11 font is registered before the bold one; only the bold font's
            // id is used below.
            MIVENORExcelFormat.AddOrGetFontId(stylesheet, font_default);

            Font font_bold = new Font
            {
                Bold = new Bold(),
                FontName = new FontName { Val = "Calibri" },
                FontSize = new FontSize() { Val = 11 },
                FontFamilyNumbering = new FontFamilyNumbering { Val = 2 },
                FontScheme = new FontScheme { Val = FontSchemeValues.Minor },
            };
            var fontIndexBold = MIVENORExcelFormat.AddOrGetFontId(stylesheet, font_bold);

            var defaultCellFormat = new CellFormat();
            // An empty CellFormat is registered before any styled one; its index is not kept.
            MIVENORExcelFormat.AddOrGetStyleIndex(stylesheet, defaultCellFormat);

            CellFormat default_cell_format = new CellFormat { BorderId = borderId, ApplyBorder = true };
            // The bordered default is used for WriteExtract cells, for columns without a known
            // NumberFormat, and as GetStyleIndex's fallback.
            _cellDefaultStyleIndex = MIVENORExcelFormat.AddOrGetStyleIndex(stylesheet, default_cell_format);

            CellFormat header_cell_format = new CellFormat
            {
                FontId = fontIndexBold,
                BorderId = borderId,
                FillId = fillIdHeader,
                Alignment = cellAlignment,
                ApplyBorder = true,
                ApplyFill = true,
                ApplyAlignment = true
            };
            // The header format combines bold font, header fill, thin border and centering in both
            // directions; WriteCell applies it to every Header_Column cell.
            _cellHeaderStyleIndex = MIVENORExcelFormat.AddOrGetStyleIndex(stylesheet, header_cell_format);

            if (!string.IsNullOrEmpty(_list_type))
            {
                foreach (var column in JsonConvert.DeserializeObject<List<TypeColumn>>(_list_type))
                {
                    string NumFormat = column.NumberFormat;
                    // Codes already in NumFormatDict are skipped, so each distinct code is
                    // registered once for the life of the instance.
                    if (!string.IsNullOrEmpty(NumFormat) && !NumFormatDict.ContainsKey(NumFormat))
                    {
                        // The raw list_type code, such as yyyy/mm/dd, becomes the Excel format
                        // code itself; the .NET pattern from datetimeFormatPatterns is used only
                        // for parsing in WriteCell.
                        var new_numbering_format = new NumberingFormat { FormatCode = NumFormat };
                        var numForm_id = MIVENORExcelFormat.AddOrGetNumberFormatId(stylesheet, new_numbering_format);

                        var first_cellFormat = new CellFormat
                        {
                            NumberFormatId = numForm_id,
                            BorderId = borderId,
                            ApplyBorder = true, // border default for 1 star row
                            ApplyNumberFormat = true
                        };
                        // This style index is what GetStyleIndex, and through it ApplyStyleColumn,
                        // returns for the code.
                        NumFormatDict[NumFormat] = MIVENORExcelFormat.AddOrGetStyleIndex(stylesheet, first_cellFormat);
                    }
                }
            }
            var disableCellFormat = new CellFormat
            {
                Alignment = new Alignment
                {
                    WrapText = true,
                    Vertical = VerticalAlignmentValues.Top
                }
            };
            // The document format has wrapped text aligned to the top and no border; WriteSimple
            // uses it for rows before the first header.
            _cellDefaultDocumentStyleIndex = MIVENORExcelFormat.AddOrGetStyleIndex(stylesheet, disableCellFormat);

            var tableCellFormat = new CellFormat
            {
                Alignment = new Alignment
                {
                    WrapText = true,
                    Vertical = VerticalAlignmentValues.Top
                },
                BorderId = borderId,
                ApplyBorder = true // border default for table document
            };
            // The table format is the document format plus the thin border; WriteSimple uses it
            // for rows after the first header.
            _cellTableDocumentStyleIndex = MIVENORExcelFormat.AddOrGetStyleIndex(stylesheet, tableCellFormat);

            if (required_apply_style_index)
            {
                // This runs last so that ApplyStyleColumn finds every NumberFormat of _list_type
                // already in NumFormatDict; _list_type must have been set by Initialize.
                _style_column = ApplyStyleColumn(_list_type);
            }
        }
    }
}
