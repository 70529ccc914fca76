// Stand-in engine (see Program.cs): reading the files users import. CSV/text here; Excel and e-mail
// through the 003 library (CSRegFreeComServer: TGDXLS, MIVENOREmail); XML with System.Xml; Access
// (.mdb/.accdb) with mdbtools' mdb-tables and mdb-export where they are installed.
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Xml.Linq;
using CSRegFreeComServer;
using Newtonsoft.Json.Linq;

namespace GarbeRa.App
{
    internal static class Sources
    {
        /// <summary>The preview dialogs send this mark for "detect it".</summary>
        private const string Auto = "☘\uFE0E";
        private static Encoding EncodingOf(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            try
            {
                return name.StartsWith("CP", StringComparison.OrdinalIgnoreCase) && int.TryParse(name.Substring(2), out int cp)
                    ? Encoding.GetEncoding(cp) : Encoding.GetEncoding(name);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Reads a text file; with no encoding named, UTF-8 unless the bytes are not UTF-8 (then SHIFT_JIS).</summary>
        public static string ReadText(string path, ref string encodeName)
        {
            if (!File.Exists(path)) throw new EngineError("Common.FileNotFound", "File not found: " + path, path);
            byte[] bytes = File.ReadAllBytes(path);
            Encoding enc = EncodingOf(encodeName);
            if (enc == null)
            {
                try
                {
                    new UTF8Encoding(false, true).GetString(bytes);
                    encodeName = "UTF-8";
                    enc = Encoding.UTF8;
                }
                catch (DecoderFallbackException)
                {
                    encodeName = "SHIFT_JIS";
                    enc = EncodingOf("SHIFT_JIS") ?? Encoding.GetEncoding("ISO-8859-1");
                }
            }
            string text = enc.GetString(bytes);
            return text.Length > 0 && text[0] == '\uFEFF' ? text.Substring(1) : text;
        }

        public static string DetectSeparator(string text)
        {
            string head = string.Join("\n", text.Split('\n').Take(20));
            return new[] { ",", "\t", ";", "|", ":" }.OrderByDescending(s => head.Split(new[] { s }, StringSplitOptions.None).Length).First();
        }

        /// <summary>Splits delimited text into rows; a quoted value may hold separators, doubled quotes and line breaks.</summary>
        public static List<List<string>> SplitDelimited(string text, string sep, string quote)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var cell = new StringBuilder();
            bool quoted = false;
            char q = string.IsNullOrEmpty(quote) ? '\0' : quote[0];
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quoted)
                {
                    if (ch == q && i + 1 < text.Length && text[i + 1] == q) { cell.Append(q); i++; }
                    else if (ch == q) quoted = false;
                    else cell.Append(ch);
                }
                else if (q != '\0' && ch == q && cell.Length == 0) quoted = true;
                else if (string.CompareOrdinal(text, i, sep, 0, sep.Length) == 0) { row.Add(cell.ToString()); cell.Clear(); i += sep.Length - 1; }
                else if (ch == '\n' || ch == '\r')
                {
                    if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    row.Add(cell.ToString()); cell.Clear();
                    rows.Add(row); row = new List<string>();
                }
                else cell.Append(ch);
            }
            if (cell.Length > 0 || row.Count > 0) { row.Add(cell.ToString()); rows.Add(row); }
            return rows;
        }

        /// <summary>Reads a delimited file with the request's settings; Auto (or none) detects them.</summary>
        public static List<List<string>> ReadDelimited(string path, ref string encode, ref string sep, ref string quote)
        {
            string text = ReadText(path, ref encode);
            if (string.IsNullOrEmpty(sep) || sep == Auto) sep = DetectSeparator(text);
            if (sep == "\\t" || sep.Equals("TAB", StringComparison.OrdinalIgnoreCase)) sep = "\t";
            if (quote == null || quote == Auto) quote = text.Contains("\"") ? "\"" : "";
            return SplitDelimited(text, sep, quote);
        }

        private static readonly string[][] DateFormats =
        {
            new[] { "yyyy/MM/dd", "yyyy/mm/dd" }, new[] { "yyyy-MM-dd", "yyyy-mm-dd" },
            new[] { "yyyy/MM/dd HH:mm:ss", "yyyy/mm/dd hh:mm:ss" }, new[] { "yyyy-MM-dd HH:mm:ss", "yyyy-mm-dd hh:mm:ss" },
            new[] { "yyyy/M/d", "yyyy/mm/dd" }, new[] { "MM/dd/yyyy", "mm/dd/yyyy" }, new[] { "dd/MM/yyyy", "dd/mm/yyyy" },
        };

        /// <summary>The engine type of a column (str, int64, float64, datetime) and, for a date, its format.</summary>
        public static (string type, string format) TypeOf(IEnumerable<string> values)
        {
            var v = values.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()).ToList();
            if (v.Count == 0) return ("str", "");
            if (v.All(x => long.TryParse(x, NumberStyles.Integer, CultureInfo.InvariantCulture, out _))) return ("int64", "");
            if (v.All(x => double.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out _))) return ("float64", "");
            foreach (var f in DateFormats)
            {
                if (v.All(x => DateTime.TryParseExact(x, f[0], CultureInfo.InvariantCulture, DateTimeStyles.None, out _))) return ("datetime", f[1]);
            }
            return ("str", "");
        }

        private static void Types(List<List<string>> body, JObject into)
        {
            var data = body.Count > 1 ? body.Skip(1).ToList() : body;
            int width = body.Count == 0 ? 0 : body.Max(r => r.Count);
            var types = Enumerable.Range(0, width).Select(i => TypeOf(data.Select(r => i < r.Count ? r[i] : ""))).ToList();
            into["types"] = J.Arr(types.Select(t => t.type));
            into["formats"] = J.Arr(types.Select(t => t.format));
        }

        /// <summary>CSV_PREVIEW: the rows from line "top", "head" of them, with the detected settings.</summary>
        public static JObject CsvPreview(JObject req)
        {
            string encode = J.S(req, "encode"), sep = J.S(req, "delimitedchar"), quote = J.S(req, "quotechar");
            var rows = ReadDelimited(Paths.Native(J.S(req, "src")), ref encode, ref sep, ref quote);
            long top = Math.Max(1, J.L(req, "top", 1));
            int head = (int)J.L(req, "head", 100);
            var body = rows.Skip((int)top - 1).Take(head > 0 ? head : int.MaxValue).ToList();
            // A folder import's preview (keep_source_column) shows the file, relative to the folder, in a first column.
            if (J.B(req, "keep_source_column"))
            {
                string file = Paths.Native(J.S(req, "src")), folder = Paths.Native(J.S(req, "folder_path") ?? "").TrimEnd('/') + "/";
                body.ForEach(r => r.Insert(0, file.StartsWith(folder) ? file.Substring(folder.Length) : Path.GetFileName(file)));
                if (body.Count > 0) body[0][0] = J.S(req, "language_setting") == "ja" ? "ソースファイル名" : "SOURCE_FILE";
            }
            var res = new JObject
            {
                ["encode"] = encode, ["head"] = head, ["body"] = J.Rows(body), ["max_rows"] = rows.Count.ToString(),
                ["is_double_quotation_mark"] = quote == "\"", ["delimitedchar"] = sep, ["quotechar"] = quote
            };
            Types(body, res);
            return res;
        }

        /// <summary>A 003 library answer (CSRegResult); a failure becomes the engine's error answer.</summary>
        public static JObject Result(string json)
        {
            var r = (JObject)J.Parse(json);
            if (!J.B(r, "isSuccess")) throw new EngineError(J.S(r, "errorCode") ?? "Common.Exception", J.S(r, "errorMessage") ?? "", J.S(r, "errorParam"));
            return r;
        }

        /// <summary>The rows of one sheet from a start line (the first row read is the start line).</summary>
        public static (List<List<string>> rows, string sheet) ReadExcel(string path, string sheet, int startLine, bool all)
        {
            var xls = new TGDXLS();
            Result(xls.Initialize(path, startLine));
            JObject data = Result(xls.GetDataPreview(sheet ?? "", all, null));
            return ((data["dataPreviewExcel"]?["body"] ?? new JArray()).Select(r => r.Select(c => c.ToString()).ToList()).ToList(), J.S(data, "data"));
        }

        /// <summary>EXCEL_PREVIEW and GET_LIST_SHEET_NAME (PreviewSheetResModel).</summary>
        public static JObject ExcelPreview(JObject req, bool sheetsOnly)
        {
            string path = Paths.Native(J.S(req, "src"));
            var xls = new TGDXLS();
            JObject init = Result(xls.Initialize(path, (int)J.L(req, "top", 1)));
            var res = new JObject { ["encode"] = "", ["sheetnames"] = init["sheetnames"] ?? new JArray(), ["body"] = new JArray(), ["maxrows"] = "0", ["index_sheet"] = 0 };
            if (sheetsOnly) return res;
            JObject data = Result(xls.GetDataPreview(J.S(req, "sheetname") ?? "", false, null));
            JToken preview = data["dataPreviewExcel"];
            res["body"] = preview?["body"] ?? new JArray();
            res["types"] = preview?["types"] ?? new JArray();
            res["formats"] = preview?["formats"] ?? new JArray();
            res["maxrows"] = J.S(preview, "maxrows") ?? "0";
            res["index_sheet"] = Math.Max(0, (init["sheetnames"] ?? new JArray()).Select(s => s.ToString()).ToList().IndexOf(J.S(data, "data")));
            return res;
        }

        /// <summary>The template's columns read from each sheet of the Excel file (or of each file in the folder).</summary>
        public static List<(string file, string sheet, List<List<string>> rows)> TemplateRows(string src, JToken columns, string sheet)
        {
            var wanted = new JArray(columns.Select(c => new JObject { ["ColumnName"] = J.S(c, "column_name"), ["IsEmpty"] = J.B(c, "be_empty") }).ToArray());
            var result = new List<(string, string, List<List<string>>)>();
            foreach (string file in Directory.Exists(src) ? Directory.GetFiles(src).Where(IsExcel).ToList() : new List<string> { src })
            {
                JObject r = Result(new TGDXLS().ReadDataByColumnName(file, wanted.ToString(), sheet ?? ""));
                foreach (JToken s in r["dataExcelByColumn"]?["DataSheets"] ?? new JArray())
                    result.Add((file, J.S(s, "SheetName"), s["DataCells"].Select(x => x.Select(v => v.ToString()).ToList()).ToList()));
            }
            return result;
        }

        /// <summary>TEMPLATE_IMPORT preview (TemplateImportResModel).</summary>
        public static JObject TemplatePreview(JObject req)
        {
            string src = Paths.Native(J.S(req, "src"));
            // Without columns (the dialog's first read) the template's columns are the header row of its first sheet.
            JToken columns = req["columns"] is JArray given && given.Count > 0 ? given
                : new JArray(ReadExcel(src, null, 1, false).rows.FirstOrDefault()?.Where(h => h != "").Select(h => new JObject { ["column_name"] = h }).ToArray() ?? new JObject[0]);
            var sheets = TemplateRows(src, columns, null);
            return new JObject
            {
                ["src"] = J.Arr(sheets.Select(s => s.file)), ["sheets"] = J.Arr(sheets.Select(s => s.sheet)),
                ["columns"] = J.Arr(columns.Select(c => J.S(c, "column_name"))), ["body"] = new JArray(sheets.Select(s => J.Rows(s.rows)).ToArray())
            };
        }

        public static bool IsExcel(string f) => new[] { ".xlsx", ".xlsm", ".xls" }.Contains(Path.GetExtension(f).ToLowerInvariant());

        /// <summary>GET_PREVIEW_EXTRACT_EXCEL_INFO: one entry per sheet of every Excel file in the folder.</summary>
        public static JArray ExcelInfo(string folder, string project)
        {
            folder = Paths.Source(folder ?? "", project);
            var list = new JArray();
            foreach (string file in Directory.Exists(folder) ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Where(IsExcel) : Enumerable.Empty<string>())
            {
                var xls = new TGDXLS();
                JObject init = (JObject)J.Parse(xls.Initialize(file, 1));
                bool ok = J.B(init, "isSuccess");
                foreach (string sheet in ok ? init["sheetnames"].Select(s => s.ToString()) : new[] { "" })
                {
                    list.Add(new JObject
                    {
                        ["file_name"] = Path.GetFileName(file), ["status"] = ok ? "OK" : J.S(init, "errorCode"), ["sheet"] = sheet,
                        ["table_name"] = Path.GetFileNameWithoutExtension(file) + (sheet == "" ? "" : "_" + sheet),
                        ["path_file_absolute"] = file, ["path_file_relative"] = file.Substring(folder.Length).TrimStart('/', '\\')
                    });
                }
            }
            return list;
        }

        /// <summary>The messages of a .msg/.pst file as rows; the first row holds the column names.</summary>
        public static List<List<string>> ReadEmail(string path, int start, int limit, bool preview)
        {
            JObject r = Result(new MIVENOREmail().GetDataEmail(path, start, limit, null, preview));
            JToken p = r["dataPreviewEmail"];
            var rows = new List<List<string>> { (p?["column_name"] ?? new JArray()).Select(c => c.ToString()).ToList() };
            rows.AddRange((p?["body"] ?? new JArray()).Select(x => x.Select(c => c.ToString()).ToList()));
            return rows;
        }

        public static JObject EmailPreview(JObject req)
        {
            var rows = ReadEmail(Paths.Native(J.S(req, "src")), (int)Math.Max(0, J.L(req, "top", 1) - 1), 100, true);
            var res = new JObject { ["encode"] = "UTF-8", ["head"] = rows.Count, ["body"] = J.Rows(rows), ["maxrows"] = rows.Count.ToString() };
            Types(rows, res);
            return res;
        }

        /// <summary>Runs an mdbtools command (found on PATH) and gives its output; without mdbtools, the engine's error.</summary>
        private static string Mdb(string tool, params string[] args)
        {
            string exe = (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator).Select(d => Path.Combine(d, tool)).FirstOrDefault(File.Exists)
                ?? throw new EngineError("Common.Exception", "The engine stand-in reads Access (ADB) files with mdbtools (" + tool + "), which is not installed.");
            var start = new ProcessStartInfo(exe, string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\""))) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, StandardOutputEncoding = Encoding.UTF8 };
            using (Process p = Process.Start(start))
            {
                string output = p.StandardOutput.ReadToEnd(), error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new EngineError("Common.Exception", error.Trim());
                return output;
            }
        }

        /// <summary>ADB_GET_LIST_TABLES: the user tables of the Access file.</summary>
        public static JArray AccessTables(JObject req) =>
            J.Arr(Mdb("mdb-tables", "-1", Paths.Native(J.S(req, "src"))).Split('\n').Select(t => t.TrimEnd('\r')).Where(t => t != ""));

        /// <summary>The rows of one Access table, the header row first.</summary>
        public static List<List<string>> ReadAccess(string path, string table) =>
            SplitDelimited(Mdb("mdb-export", "-D", "%Y/%m/%d", "-T", "%Y/%m/%d %H:%M:%S", path, table ?? ""), ",", "\"");

        /// <summary>ADB_PREVIEW: the rows of the chosen table from the start line (ImportADBFileResModel).</summary>
        public static JObject AccessPreview(JObject req)
        {
            var rows = ReadAccess(Paths.Native(J.S(req, "src")), J.S(req, "table_name")).Skip((int)Math.Max(0, J.L(req, "start_line", 1) - 1)).ToList();
            var body = rows.Take(100).ToList();
            var res = new JObject { ["max_rows"] = rows.Count.ToString(), ["total_rows"] = rows.Count.ToString(), ["body"] = J.Rows(body) };
            Types(body, res);
            return res;
        }

        public static string RuleName(string rule) => rule.Substring(rule.LastIndexOf('/') + 1).TrimStart('@');

        private static string KeyOf(XElement e) => string.Join("/", e.AncestorsAndSelf().Reverse().Select(a => a.Name.LocalName));

        /// <summary>XML_PREVIEW: the tree of element names (each distinct path once).</summary>
        public static JObject XmlTree(JObject req)
        {
            XDocument doc = XDocument.Load(Paths.Native(J.S(req, "src")));
            JObject Node(XElement e, int level)
            {
                var children = e.Elements().GroupBy(KeyOf).Select(g => Node(g.First(), level + 1));
                // An attribute is a leaf named "@name" (its rule is "record path/@name").
                var attributes = e.Attributes().Where(a => !a.IsNamespaceDeclaration).Select(a => new JObject { ["name"] = "@" + a.Name.LocalName, ["key"] = KeyOf(e) + "/@" + a.Name.LocalName, ["level"] = level + 1, ["children"] = new JArray() });
                return new JObject { ["name"] = e.Name.LocalName, ["key"] = KeyOf(e), ["level"] = level, ["children"] = new JArray(attributes.Concat(children).ToArray()) };
            }
            return new JObject { ["encode"] = doc.Declaration?.Encoding ?? "UTF-8", ["body"] = Node(doc.Root, 0) };
        }

        /// <summary>
        /// The records of an XML file: the elements at the record path, one column per attribute and
        /// per child element; each column's rule is "record path/child" (or "/@attribute").
        /// </summary>
        public static (List<string> rules, List<List<string>> rows) ReadXml(string path, string recordKey, List<string> rules)
        {
            XDocument doc = XDocument.Load(path);
            var records = doc.Descendants().Where(e => KeyOf(e) == recordKey).ToList();
            if (rules == null || rules.Count == 0)
            {
                rules = records.SelectMany(r => r.Attributes().Select(a => recordKey + "/@" + a.Name.LocalName)
                    .Concat(r.Elements().Select(c => recordKey + "/" + c.Name.LocalName))).Distinct().ToList();
                if (rules.Count == 0) rules.Add(recordKey);
            }
            string Value(XElement r, string rule)
            {
                string rest = rule.Length > recordKey.Length ? rule.Substring(recordKey.Length + 1) : "";
                if (rest == "") return r.Value;
                if (rest.StartsWith("@")) return r.Attribute(rest.Substring(1))?.Value ?? "";
                return r.Element(rest)?.Value ?? "";
            }
            return (rules, records.Select(r => rules.Select(rule => Value(r, rule)).ToList()).ToList());
        }

        /// <summary>XML_DATA_PREVIEW: the records under the chosen node(s), a header row first.</summary>
        public static JObject XmlPreview(JObject req)
        {
            var nodes = (req["list_node"] ?? req["list_tree_node"] ?? new JArray()).OfType<JObject>()
                .Where(n => n["is_checked"] == null || J.B(n, "is_checked")).ToList();
            // The import dialog sends each checked leaf as "<record key>_<leaf name>": those of the first record are the columns.
            var leaves = nodes.Where(n => (J.S(n, "key") ?? "").EndsWith("_" + J.S(n, "name"))).OrderBy(n => J.L(n, "level", 0))
                .Select(n => (record: J.S(n, "key").Substring(0, J.S(n, "key").Length - J.S(n, "name").Length - 1), name: J.S(n, "name"))).ToList();
            string recordKey = leaves.Count > 0 ? leaves[0].record : nodes.OrderBy(n => J.L(n, "level", 0)).Select(n => J.S(n, "key")).FirstOrDefault();
            var (rules, rows) = ReadXml(Paths.Native(J.S(req, "src")), recordKey ?? "", leaves.Where(l => l.record == recordKey).Select(l => recordKey + "/" + l.name).ToList());
            var body = new List<List<string>> { rules.Select(RuleName).ToList() };
            body.AddRange(rows);
            var res = new JObject
            {
                ["body"] = J.Rows(body), ["max_rows"] = body.Count.ToString(), ["max_columns"] = rules.Count.ToString(),
                ["encode"] = J.S(req, "encode") ?? "UTF-8", ["rules"] = J.Arr(rules)
            };
            Types(body, res);
            return res;
        }
    }
}
