using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using DocumentFormat.OpenXml.Packaging;
using ExcelDataReader;
using ExcelNumberFormat;
using Newtonsoft.Json;

namespace CSRegFreeComServer
{
    /// <summary>
    /// COM-visible Excel reader (.xlsx, .xlsm, .xls) behind ITGDXLS. Initialize names the file and
    /// the 1-based row where reading starts; SetHeader takes that row as the header, so the data
    /// of GetDataPreview then starts on the row after it. Every public result is a JSON-serialized
    /// CSRegResult.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("757F8486-68A9-4A6B-A3A4-0AE82BCF0BB2")]
    public class TGDXLS : ITGDXLS
    {
        /// <summary>
        /// A preview (isImportData false) returns at most this many data rows.
        /// </summary>
        private const int MAX_PREVIEW_ROWS = 100;

        private string _fileName;
        private int _startLine = 1;
        private string _sheetName;
        private List<string> _sheetNames = new List<string>();
        private List<string> _headers = new List<string>();
        private bool _hasHeader;
        private CSRegResult _headerError;

        public TGDXLS()
        {
        }

        /// <summary>
        /// Opens the workbook once to check it can be read and to list its sheets. A start line
        /// below 1 reads from the first row.
        /// </summary>
        public string Initialize(string fileName, int startLine)
        {
            try
            {
                _fileName = fileName;
                _startLine = startLine < 1 ? 1 : startLine;
                _sheetName = null;
                _headers = new List<string>();
                _hasHeader = false;
                _headerError = null;
                _sheetNames = ReadSheetNames(fileName);
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = true,
                    ErrorCode = "",
                    ErrorMessage = "",
                    ErrorStackTrace = "",
                    ErrorParam = "",
                    SheetNames = _sheetNames
                });
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(ToErrorResult(ex));
            }
        }

        public string GetListSheetName()
        {
            try
            {
                _sheetNames = ReadSheetNames(_fileName);
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = true,
                    ErrorCode = "",
                    ErrorMessage = "",
                    ErrorStackTrace = "",
                    ErrorParam = "",
                    SheetNames = _sheetNames
                });
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(ToErrorResult(ex));
            }
        }

        /// <summary>
        /// Takes the row at the start line as the header row: read now from the current sheet (the
        /// one last previewed, else the first) and again by each GetDataPreview from the sheet it
        /// reads. A failure is kept and returned by GetHeaders.
        /// </summary>
        public void SetHeader()
        {
            try
            {
                _headerError = null;
                var rows = ReadRows(_fileName, _sheetName, _startLine, 1, null, out _, out _);
                _headers = rows.Count > 0 ? rows[0].Select(c => c.Text).ToList() : new List<string>();
                _hasHeader = true;
            }
            catch (Exception ex)
            {
                _headers = new List<string>();
                _hasHeader = false;
                _headerError = ToErrorResult(ex);
            }
        }

        /// <summary>
        /// Data holds the header row set by SetHeader as a JSON array of strings.
        /// </summary>
        public string GetHeaders()
        {
            if (_headerError != null)
            {
                return JsonConvert.SerializeObject(_headerError);
            }
            return JsonConvert.SerializeObject(new CSRegResult
            {
                Data = JsonConvert.SerializeObject(_headers),
                IsSuccess = true,
                ErrorCode = "",
                ErrorMessage = "",
                ErrorStackTrace = "",
                ErrorParam = ""
            });
        }

        /// <summary>
        /// Reads the data rows of a sheet (an empty or unknown name reads the first sheet) from the
        /// start line; once SetHeader has run, that row is taken as this sheet's header (GetHeaders)
        /// and the data starts on the row after it. A preview stops after
        /// MAX_PREVIEW_ROWS rows; an import reads them all. jsonField ({"fields": [...]}) gives the
        /// type of some columns by col_index: "datetime" cells holding a date are written with the
        /// field_pic pattern, "int64"/"float64" cells holding a number are written unformatted;
        /// every other cell is the text as the sheet's number format shows it. Data holds the name of
        /// the sheet read.
        /// </summary>
        public string GetDataPreview(string sheetName, bool isImportData, string jsonField)
        {
            try
            {
                var fields = new Dictionary<int, FieldObj>();
                if (!string.IsNullOrEmpty(jsonField))
                {
                    var fieldsData = JsonConvert.DeserializeObject<Field>(jsonField).FieldsData;
                    foreach (var field in fieldsData ?? new List<FieldObj>())
                    {
                        fields[field.ColIndex] = field;
                    }
                }
                _sheetName = sheetName;
                int maxCount = isImportData ? int.MaxValue : MAX_PREVIEW_ROWS + (_hasHeader ? 1 : 0);
                var rows = ReadRows(_fileName, sheetName, _startLine, maxCount, fields, out int maxRows, out string readSheetName);
                // With a header set, the start line row of this sheet becomes the header.
                if (_hasHeader && rows.Count > 0)
                {
                    _headers = rows[0].Select(c => c.Text).ToList();
                    rows.RemoveAt(0);
                }

                var preview = new DataPreview
                {
                    Body = rows.Select(r => r.Select(c => c.Text).ToList()).ToList(),
                    Types = new List<string>(),
                    Formats = new List<string>(),
                    MaxRows = maxRows
                };
                int columnCount = rows.Count > 0 ? rows.Max(r => r.Count) : _headers.Count;
                for (int i = 0; i < columnCount; i++)
                {
                    var values = rows.Where(r => i < r.Count && r[i].Value != null).Select(r => r[i]).ToList();
                    preview.Types.Add(GetColumnType(values));
                    preview.Formats.Add(preview.Types[i] == "datetime" ? values[0].NumberFormat ?? "" : "");
                }

                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = readSheetName,
                    IsSuccess = true,
                    ErrorCode = "",
                    ErrorMessage = "",
                    ErrorStackTrace = "",
                    ErrorParam = "",
                    SheetNames = _sheetNames,
                    DataPreviewExcel = preview
                });
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(ToErrorResult(ex));
            }
        }

        /// <summary>
        /// Reads the columns named in json_columns (a JSON array of ColumnsTemplate; IsEmpty true
        /// means the column may hold empty cells) from every sheet, or from sheetNameIn only. The
        /// header row is the start line given to Initialize (1 when it was not called). A sheet
        /// whose header lacks one of the columns is left out and makes IsCorrectFormat false. Rows
        /// whose requested cells are all empty are skipped. A column that may not be empty but has
        /// an empty cell is listed in ValidateColumnsEmpty.
        /// </summary>
        public string ReadDataByColumnName(string filePath, string json_columns, string sheetNameIn)
        {
            try
            {
                var columns = JsonConvert.DeserializeObject<List<ColumnsTemplate>>(json_columns) ?? new List<ColumnsTemplate>();
                var result = new DataExcelByColumn { IsCorrectFormat = true };
                using (var stream = OpenFile(filePath))
                using (var reader = ExcelReaderFactory.CreateReader(stream))
                {
                    bool sheetFound = false;
                    do
                    {
                        result.SheetsNames.Add(reader.Name);
                        if (!string.IsNullOrEmpty(sheetNameIn) && !string.Equals(reader.Name, sheetNameIn, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        sheetFound = true;

                        int rowNumber = 0;
                        int[] columnIndexes = null;
                        var dataSheet = new DataSheet { SheetName = reader.Name };
                        while (reader.Read())
                        {
                            rowNumber++;
                            if (rowNumber < _startLine)
                            {
                                continue;
                            }
                            if (columnIndexes == null)
                            {
                                var header = Enumerable.Range(0, reader.FieldCount).Select(i => GetCell(reader, i, null).Text.Trim()).ToList();
                                columnIndexes = columns.Select(c => header.FindIndex(h => string.Equals(h, c.ColumnName?.Trim(), StringComparison.OrdinalIgnoreCase))).ToArray();
                                if (columnIndexes.Any(i => i < 0))
                                {
                                    break;
                                }
                                continue;
                            }
                            var cells = columnIndexes.Select(i => GetCell(reader, i, null).Text).ToList();
                            if (cells.All(string.IsNullOrEmpty))
                            {
                                continue;
                            }
                            for (int j = 0; j < columns.Count; j++)
                            {
                                if (string.IsNullOrEmpty(cells[j]))
                                {
                                    columns[j].CountEmpty++;
                                }
                            }
                            dataSheet.DataCells.Add(cells);
                        }
                        if (columnIndexes == null || columnIndexes.Any(i => i < 0))
                        {
                            result.IsCorrectFormat = false;
                            continue;
                        }
                        result.DataSheets.Add(dataSheet);
                    } while (reader.NextResult());

                    if (!sheetFound)
                    {
                        result.IsCorrectFormat = false;
                    }
                }
                result.ValidateColumnsEmpty = columns.Where(c => !c.IsEmpty && c.CountEmpty > 0).Select(c => c.ColumnName).ToList();

                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = true,
                    ErrorCode = "",
                    ErrorMessage = "",
                    ErrorStackTrace = "",
                    ErrorParam = "",
                    SheetNames = result.SheetsNames,
                    DataExcelByColumn = result
                });
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(ToErrorResult(ex));
            }
        }

        private List<string> ReadSheetNames(string filePath)
        {
            var names = new List<string>();
            using (var stream = OpenFile(filePath))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    names.Add(reader.Name);
                } while (reader.NextResult());
            }
            return names;
        }

        /// <summary>
        /// Reads up to maxCount rows of one sheet from the 1-based row firstRow. maxRows gets the
        /// sheet's row count and readSheetName the name of the sheet read.
        /// </summary>
        private List<List<ExcelCell>> ReadRows(string filePath, string sheetName, int firstRow, int maxCount, Dictionary<int, FieldObj> fields, out int maxRows, out string readSheetName)
        {
            var rows = new List<List<ExcelCell>>();
            using (var stream = OpenFile(filePath))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                if (!string.IsNullOrEmpty(sheetName))
                {
                    // An unknown name leaves the reader back on the first sheet.
                    while (!string.Equals(reader.Name, sheetName, StringComparison.OrdinalIgnoreCase))
                    {
                        if (!reader.NextResult())
                        {
                            reader.Reset();
                            break;
                        }
                    }
                }
                maxRows = reader.RowCount;
                readSheetName = reader.Name;

                int rowNumber = 0;
                while (rows.Count < maxCount && reader.Read())
                {
                    rowNumber++;
                    if (rowNumber < firstRow)
                    {
                        continue;
                    }
                    var row = new List<ExcelCell>();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row.Add(GetCell(reader, i, fields));
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }

        private ExcelCell GetCell(IExcelDataReader reader, int index, Dictionary<int, FieldObj> fields)
        {
            var value = reader.GetValue(index);
            var cell = new ExcelCell { Value = value, NumberFormat = reader.GetNumberFormatString(index) };
            if (value == null)
            {
                cell.Text = "";
                return cell;
            }
            if (fields != null && fields.TryGetValue(index, out var field))
            {
                if (field.DataType == "datetime" && value is DateTime dateTime)
                {
                    string pattern = field.FieldPic != null && MIVENORExcel.datetimeFormatPatterns.ContainsKey(field.FieldPic)
                        ? MIVENORExcel.datetimeFormatPatterns[field.FieldPic]
                        : "yyyy/MM/dd HH:mm:ss";
                    cell.Text = dateTime.ToString(pattern, CultureInfo.InvariantCulture);
                    return cell;
                }
                if ((field.DataType == "int64" || field.DataType == "float64") && value is double number)
                {
                    cell.Text = number.ToString(CultureInfo.InvariantCulture);
                    return cell;
                }
            }
            if (cell.NumberFormat != null)
            {
                var format = new NumberFormat(cell.NumberFormat);
                if (format.IsValid)
                {
                    cell.Text = format.Format(value, CultureInfo.InvariantCulture);
                    return cell;
                }
            }
            cell.Text = Convert.ToString(value, CultureInfo.InvariantCulture);
            return cell;
        }

        /// <summary>
        /// "datetime" when every non-empty cell is a date, "int64" when every one is a whole
        /// number, "float64" when every one is a number, otherwise (and for an empty column) "str".
        /// </summary>
        private string GetColumnType(List<ExcelCell> values)
        {
            if (values.Count == 0)
            {
                return "str";
            }
            if (values.All(c => c.Value is DateTime))
            {
                return "datetime";
            }
            if (values.All(c => c.Value is double d && d == Math.Floor(d) && Math.Abs(d) < 9.2e18))
            {
                return "int64";
            }
            if (values.All(c => c.Value is double))
            {
                return "float64";
            }
            return "str";
        }

        /// <summary>
        /// The long-path open uses kernel32, which does not exist under Mono; there the file is
        /// opened the ordinary way with the same sharing.
        /// </summary>
        private static Stream OpenFile(string path)
        {
            try
            {
                return LongFilePathHelper.OpenRead(path);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
        }

        /// <summary>
        /// Same error codes and parameters as the catch blocks of MIVENORExcel, the more specific
        /// exception types first.
        /// </summary>
        private static CSRegResult ToErrorResult(Exception exception)
        {
            var error = new CSRegResult
            {
                Data = "",
                IsSuccess = false,
                ErrorMessage = exception.Message,
                ErrorStackTrace = exception.StackTrace
            };
            switch (exception)
            {
                case FileNotFoundException ex:
                    error.ErrorCode = ErrorCodes.FILE_NOT_FOUND.ToString();
                    error.ErrorParam = ex.FileName;
                    break;
                case UnauthorizedAccessException ex:
                    error.ErrorCode = ErrorCodes.UNAUTHORIZES_ACCESS.ToString();
                    error.ErrorParam = ex.HResult.ToString();
                    break;
                case IOException ex:
                    error.ErrorCode = ErrorCodes.IO_EXCEPTION.ToString();
                    error.ErrorParam = ex.HResult.ToString();
                    break;
                case OpenXmlPackageException ex:
                    error.ErrorCode = ErrorCodes.OPEN_XML_PACKAGE.ToString();
                    error.ErrorParam = ex.InnerException?.Message;
                    break;
                case JsonReaderException ex:
                    error.ErrorCode = ErrorCodes.JSON_READER.ToString();
                    error.ErrorParam = $"Line {ex.LineNumber}, Position {ex.LinePosition}, Path: {ex.Path}";
                    break;
                case JsonSerializationException ex:
                    error.ErrorCode = ErrorCodes.JSON_SERIALIZATION.ToString();
                    error.ErrorParam = "Path: " + ex.Path + " InnerException " + ex.InnerException?.Message;
                    break;
                case InvalidCastException ex:
                    error.ErrorCode = ErrorCodes.INVALID_CAST.ToString();
                    error.ErrorParam = "InnerException " + ex.InnerException?.Message;
                    break;
                case ArgumentOutOfRangeException ex:
                    error.ErrorCode = ErrorCodes.ARGUMENT_OUT_OF_RANGE.ToString();
                    error.ErrorParam = $"Param={ex.ParamName}, ActualValue={ex.ActualValue}";
                    break;
                case InvalidDataException ex:
                    error.ErrorCode = ErrorCodes.INVALID_DATA.ToString();
                    error.ErrorParam = "InnerException " + ex.InnerException?.Message;
                    break;
                case InvalidOperationException ex:
                    error.ErrorCode = ErrorCodes.INVALID_OPERATION.ToString();
                    error.ErrorParam = "Method=" + ex.TargetSite?.DeclaringType?.FullName + "." + ex.TargetSite?.Name;
                    break;
                default:
                    error.ErrorCode = ErrorCodes.UNKNOWN_ERROR.ToString();
                    error.ErrorParam = "Type=" + exception.GetType().Name + ", Method=" + exception.TargetSite?.DeclaringType?.FullName + "." + exception.TargetSite?.Name;
                    break;
            }
            return error;
        }

        /// <summary>
        /// One cell as read: its value, the sheet's number format for it and its text.
        /// </summary>
        private class ExcelCell
        {
            public object Value;
            public string NumberFormat;
            public string Text;
        }

        /// <summary>
        /// These JSON names are the ones the host's Excel preview reads: "body" holds the rows,
        /// "types" and "formats" one entry per column, "maxrows" the sheet's row count.
        /// </summary>
        public class DataPreview
        {
            [JsonProperty("body")] public List<List<string>> Body;
            [JsonProperty("types")] public List<string> Types;
            [JsonProperty("formats")] public List<string> Formats;
            [JsonProperty("maxrows")] public int MaxRows;
        }
    }
}
