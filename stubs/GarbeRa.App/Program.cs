// Stand-in for GarbeRa.App.exe, the maker's native analytics engine (not part of this repository).
//
// APIUtils.CallApiCpp starts this exe as `GarbeRa.App.exe <COMMAND_TYPE_CPP> <UserID> <CppMethod> <name>`
// after writing the request model to MIVENOR_PROCCESS_FILE/data_req_<name>.mivenor beside the exe; the
// answer goes to data_res_<name>.mivenor in the same folder. An error answer is a MIVENORResError
// JSON holding "status_code".
//
// What this stand-in does, and what it does not:
// - it keeps tables for real: previews and imports read the file the request names (CSV/text here,
//   Excel and e-mail through the 003 library CSRegFreeComServer, XML with System.Xml), an import writes
//   the table file at the path the request gives in the stand-in's own plain format (a JSON file, see
//   TableFile.cs), and opening a table, its pages of rows and its column data come from those files;
// - for an analysis command it parses the command text only far enough to fill the parsed options its
//   handler reads (command, source and output tables, fields, IF condition, TO target) and writes the
//   output table from the input table's rows (the named fields, else all of them). It computes NO
//   analytics: no statistics, samples, Benford digits, gaps, duplicates, joins on keys, and it does
//   not evaluate IF conditions or formulas (they are passed back as given); VALIDATE_FORMULA checks that
//   they parse and name only the table's fields (Formula.cs).
// - every COMMAND_TYPE_CPP / CppMethod the code sends gets an answer of the shape its caller reads.
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GarbeRa.App
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // <COMMAND_TYPE_CPP> <UserID> <CppMethod> <name>; an empty UserID leaves three arguments.
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: GarbeRa.App.exe <COMMAND_TYPE_CPP> <UserID> <CppMethod> <name>");
                return 2;
            }
            string type = args[0], method = args[args.Length - 2], name = args[args.Length - 1];
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MIVENOR_PROCCESS_FILE");
            string requestPath = Path.Combine(folder, "data_req_" + name + ".mivenor");
            string responsePath = Path.Combine(folder, "data_res_" + name + ".mivenor");
            string answer;
            try
            {
                JObject request = J.Parse(File.ReadAllText(requestPath, Encoding.UTF8)) as JObject ?? new JObject();
                answer = Dispatch(type, method, request);
            }
            catch (EngineError e)
            {
                answer = J.Error(e.Code, e.Message, e.Params);
            }
            catch (Exception e)
            {
                answer = J.Error("Common.Exception", e.Message, null);
            }
            File.WriteAllText(responsePath, answer, new UTF8Encoding(false));
            return 0;
        }

        /// <summary>One dispatcher for every request: by CppMethod, then by COMMAND_TYPE_CPP name.</summary>
        private static string Dispatch(string type, string method, JObject req)
        {
            if (method == "PARSE_CMD" && type == "OPEN_TABLE_NO_LOG") return Tables.OpenTableByName(req).ToString(Formatting.None);
            if (method == "PARSE_CMD" || method == "EXECUTE_CMD") return Commands.Run(req, method == "EXECUTE_CMD").ToString(Formatting.None);
            switch (type)
            {
                case "CSV_PREVIEW": return Sources.CsvPreview(req).ToString(Formatting.None);
                case "EXCEL_PREVIEW": return Sources.ExcelPreview(req, false).ToString(Formatting.None);
                case "GET_LIST_SHEET_NAME": return Sources.ExcelPreview(req, true).ToString(Formatting.None);
                case "EMAIL_PREVIEW": return Sources.EmailPreview(req).ToString(Formatting.None);
                case "XML_PREVIEW": return Sources.XmlTree(req).ToString(Formatting.None);
                case "XML_DATA_PREVIEW": return Sources.XmlPreview(req).ToString(Formatting.None);
                case "ADB_GET_LIST_TABLES": return Sources.AccessTables(req).ToString(Formatting.None);
                case "ADB_PREVIEW": return Sources.AccessPreview(req).ToString(Formatting.None);
                case "TEMPLATE_IMPORT": return Sources.TemplatePreview(req).ToString(Formatting.None);
                case "OPEN_TABLE": return Tables.OpenTable(req).ToString(Formatting.None);
                case "COLUMN_DATA": return Tables.ColumnData(req).ToString(Formatting.None);
                case "FORMAT_COLUMN": return Tables.FormatColumns(new JArray(req)).ToString(Formatting.None);
                case "FORMAT_TABLE": return Tables.FormatColumns(req["format_columns"] as JArray ?? new JArray()).ToString(Formatting.None);
                case "VALIDATE_FORMULA":
                case "COMMAND_TYPE_VALIDATE_FORMULA": return Formula.Validate(req);
                case "UPDATE_PROJECT": return Commands.CopyProject(req);
                case "DOCUMENT_PREVIEW": return Commands.DocumentPreview(req).ToString(Formatting.None);
                case "DOCUMENT_INSERT": return Commands.DocumentInsert(req).ToString(Formatting.None);
                case "VALIDATION_IMPORT_DRIVE": return Commands.ValidateImportDrive(req).ToString(Formatting.None);
                case "GET_PREVIEW_EXTRACT_EXCEL_INFO": return new JObject { ["list_excel_info"] = Sources.ExcelInfo(J.S(req, "path_folder"), J.S(req, "project_path")) }.ToString(Formatting.None);
                case "GET_CHART_CONFIG":
                case "GET_PREVEW_DATA_TABLE":
                case "SELECTED_DATASET_CHART":
                case "SELECTED_SLICER_ITEM":
                case "SAVE_RELATION_TABLE_POSITION":
                case "REMOVE_RELATIONSHIP":
                case "SAVE_CHART_CONFIG":
                case "VALIDATE_RELATIONSHIP":
                case "EXPORT_CHART_DATA_TO_CSV": return Charts.Api(type, req);
            }
            throw new EngineError("Common.Exception", "The engine stand-in does not know the request " + type + " " + method + ".");
        }
    }

    /// <summary>An answer the caller turns into a ServiceException (MIVENORResError).</summary>
    internal class EngineError : Exception
    {
        public string Code { get; }
        public List<string> Params { get; }

        public EngineError(string code, string message, params string[] parameters) : base(message)
        {
            Code = code;
            Params = parameters?.ToList();
        }
    }

    /// <summary>Small helpers over Newtonsoft.Json for reading requests and writing answers.</summary>
    internal static class J
    {
        public static JToken Parse(string text)
        {
            using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
            {
                return JToken.ReadFrom(reader);
            }
        }

        public static string S(JToken o, string key) =>
            o is JObject obj && obj[key] != null && obj[key].Type != JTokenType.Null ? obj[key].ToString() : null;

        public static bool B(JToken o, string key) =>
            o is JObject obj && obj[key] != null && obj[key].Type == JTokenType.Boolean && (bool)obj[key];

        public static long L(JToken o, string key, long fallback) =>
            o is JObject obj && obj[key] != null && long.TryParse(obj[key].ToString(), out long v) ? v : fallback;

        public static JArray Arr<T>(IEnumerable<T> items) => new JArray(items.Select(i => (object)i).ToArray());

        public static JArray Rows(IEnumerable<IEnumerable<string>> rows) => new JArray(rows.Select(r => Arr(r)).ToArray());

        public static string Error(string code, string message, List<string> parameters) => new JObject
        {
            ["status_code"] = 400,
            ["errorCode"] = code,
            ["detail"] = code,
            ["messageError"] = message,
            ["parameter"] = parameters == null ? null : Arr(parameters),
        }.ToString(Formatting.None);
    }
}
