// Stand-in engine (see Program.cs): the table store. A table file (the "*.hdf5" path the project uses)
// holds, in this stand-in, one JSON object of its own plain format:
//   {"format":"garbera-standin-table/1","name":"sales","keeptitle":true,
//    "columns":[{"name":"Amount","type":"float64","category":"F","decimal":2,"display_format":""}],
//    "rows":[["12.5"],["7"]]}
// Column types are the engine's names (str, int64, float64, datetime); every value is kept as text.
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GarbeRa.App
{
    internal class Col
    {
        public string Name;
        public string Type = "str";
        public string Category = "C";
        public int Dec;
        public string Format = "";
        /// <summary>Other names the column answers to (script, sql and display names of a schema).</summary>
        public List<string> Names = new List<string>();
        /// <summary>The schema object of the request this column came from, when there was one.</summary>
        public JObject Schema;

        public bool Is(string name) => name != null && (Name == name || Names.Contains(name));

        public Col Copy(string name = null) => new Col { Name = name ?? Name, Type = Type, Category = Category, Dec = Dec, Format = Format };

        public static Col OfType(string name, string code, int dec = 0, string format = "")
        {
            code = (code ?? "C").ToUpperInvariant();
            string type = code == "N" ? "int64" : code == "F" ? "float64" : code == "D" ? "datetime" : "str";
            return new Col { Name = name, Type = type, Category = type == "str" ? "C" : code, Dec = dec, Format = format ?? "" };
        }
    }

    internal class TableData
    {
        public string Name;
        public bool KeepTitle;
        public List<Col> Columns = new List<Col>();
        public List<List<string>> Rows = new List<List<string>>();

        public int Index(string name) => Columns.FindIndex(c => c.Is(name));

        public static TableData Load(string path)
        {
            if (path == null || !File.Exists(path)) throw new EngineError("020020-024", "Table file not found: " + path, Path.GetFileNameWithoutExtension(path ?? ""));
            JObject o = (JObject)J.Parse(File.ReadAllText(path));
            var t = new TableData { Name = J.S(o, "name"), KeepTitle = J.B(o, "keeptitle") };
            t.Columns = (o["columns"] ?? new JArray()).Select(c => new Col { Name = J.S(c, "name"), Type = J.S(c, "type") ?? "str", Category = J.S(c, "category") ?? "C", Dec = (int)J.L(c, "decimal", 0), Format = J.S(c, "display_format") ?? "" }).ToList();
            t.Rows = (o["rows"] ?? new JArray()).Select(r => r.Select(v => v.Type == JTokenType.Null ? "" : v.ToString()).ToList()).ToList();
            return t;
        }

        public void Save(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var o = new JObject
            {
                ["format"] = "garbera-standin-table/1", ["name"] = Name ?? Path.GetFileNameWithoutExtension(path), ["keeptitle"] = KeepTitle,
                ["columns"] = new JArray(Columns.Select(c => new JObject { ["name"] = c.Name, ["type"] = c.Type, ["category"] = c.Category, ["decimal"] = c.Dec, ["display_format"] = c.Format }).ToArray()),
                ["rows"] = J.Rows(Rows)
            };
            File.WriteAllText(path, o.ToString(Formatting.None));
        }

        /// <summary>
        /// The table as the engine shows it: the columns of the request's schema list (ordered by
        /// index) when there is one, each filled from the file column of the same name; a computed
        /// column is not evaluated and shows its default value.
        /// </summary>
        public static TableData View(JToken tableObj, string path)
        {
            TableData file = Load(path);
            var schemas = (tableObj?["schema_list"] as JArray)?.OfType<JObject>().OrderBy(s => J.L(s, "index", 0)).ToList();
            if (schemas == null || schemas.Count == 0) return file;
            var view = new TableData { Name = file.Name, KeepTitle = file.KeepTitle };
            view.Columns = schemas.Select(s => new Col
            {
                Name = J.S(s, "display_name") ?? J.S(s, "script_name"), Type = J.S(s, "type") ?? "str", Category = J.S(s, "category") ?? "C",
                Dec = (int)J.L(s, "decimal_point_digits", 0), Format = J.S(s, "display_format") ?? "", Schema = s,
                Names = new[] { J.S(s, "script_name"), J.S(s, "sql_name") }.Where(n => n != null).ToList()
            }).ToList();
            var sources = view.Columns.Select(col => J.B(col.Schema, "is_computed") ? -1 : file.Columns.FindIndex(c => col.Is(c.Name))).ToList();
            view.Rows = file.Rows.Select(row => sources.Select((i, k) => i >= 0 && i < row.Count ? row[i] : J.S(view.Columns[k].Schema, "default_value") ?? "").ToList()).ToList();
            return view;
        }
    }

    /// <summary>Where tables and sources live. Paths may arrive in Windows form (backslashes).</summary>
    internal static class Paths
    {
        public const string TableFolder = "04_table";

        public static string Native(string p) =>
            p == null || Path.DirectorySeparatorChar == '\\' ? p : p.Replace('\\', '/');

        public static string TableDir(string project) => Path.Combine(Native(project) ?? "", TableFolder);

        /// <summary>"Project:Table" names a table of a reference project; the project path is sent apart.</summary>
        private static string StripReference(string p)
        {
            int colon = p.IndexOf(':');
            return colon > 1 && p.IndexOf('/') != colon + 1 ? p.Substring(colon + 1) : p;
        }

        /// <summary>The file of an existing table, found by its path or, failing that, by its name.</summary>
        public static string Table(string p, string project)
        {
            if (string.IsNullOrWhiteSpace(p)) return null;
            string n = StripReference(Native(p.Trim().Trim('"')));
            if (Path.GetExtension(n) == "") n += ".hdf5";
            if (Path.IsPathRooted(n) && File.Exists(n)) return n;
            string dir = TableDir(project);
            int at = n.LastIndexOf(TableFolder + "/", StringComparison.OrdinalIgnoreCase);
            string rel = at >= 0 ? n.Substring(at + TableFolder.Length + 1) : Path.IsPathRooted(n) ? Path.GetFileName(n) : n;
            string candidate = Path.Combine(dir, rel);
            if (File.Exists(candidate)) return candidate;
            string found = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(n), SearchOption.AllDirectories).FirstOrDefault() : null;
            return found ?? (Path.IsPathRooted(n) ? n : candidate);
        }

        /// <summary>The file a command writes: a bare name goes to the project's table folder.</summary>
        public static string Output(string p, string project, string extension = ".hdf5")
        {
            string n = Native(p.Trim().Trim('"'));
            if (Path.GetExtension(n) == "") n += extension;
            if (Path.IsPathRooted(n) || string.IsNullOrEmpty(project)) return n;
            if (extension != ".hdf5") return Path.Combine(Native(project), n);
            return Path.Combine(TableDir(project), n.StartsWith(TableFolder + "/") ? n.Substring(TableFolder.Length + 1) : n);
        }

        /// <summary>A source file (import, template): as given, else under 03_source, else under the project.</summary>
        public static string Source(string p, string project)
        {
            string n = Native(p.Trim().Trim('"'));
            if (Path.IsPathRooted(n) || string.IsNullOrEmpty(project)) return n;
            string s = Path.Combine(Native(project), "03_source", n);
            return File.Exists(s) || Directory.Exists(s) ? s : Path.Combine(Native(project), n);
        }

        /// <summary>
        /// A table path as the services expect it back: under the table folder it is written as
        /// "&lt;project&gt;/04_table" + "\" + the relative path, the form their `tableFolder + "\\"`
        /// joins and trims assume (with MONO_IOMAP=all it also opens as a path).
        /// </summary>
        public static string Emit(string full, string project)
        {
            string dir = TableDir(project);
            return !string.IsNullOrEmpty(project) && full.StartsWith(dir + "/") ? dir + "\\" + full.Substring(dir.Length + 1).Replace('/', '\\') : full;
        }

        public static string ProjectOf(JToken req) =>
            Native(J.S(req, "project_path") ?? J.S(req, "path_project") ?? J.S(req, "pathProject"));
    }

    /// <summary>OPEN_TABLE, COLUMN_DATA, FORMAT_* and OPEN_TABLE_NO_LOG: pages and columns of a table.</summary>
    internal static class Tables
    {
        public static JObject SchemaJ(Col c, int index, long tableId)
        {
            var s = c.Schema == null ? null : (JObject)c.Schema.DeepClone();
            if (s != null) s["index"] = index;
            return s ?? new JObject
            {
                ["id"] = 0, ["script_name"] = c.Name, ["sql_name"] = c.Name, ["type"] = c.Type, ["type_origin"] = c.Type,
                ["category"] = c.Category, ["display_name"] = c.Name, ["decimal_point_digits"] = c.Dec,
                ["display_format"] = c.Format, ["display_format_origin"] = c.Format, ["if_stmt"] = "", ["default_value"] = "",
                ["index"] = index, ["table_id"] = tableId, ["is_computed"] = false, ["computed_list"] = new JArray(),
                ["width_field"] = 0, ["invisible"] = false
            };
        }

        public static JArray SchemasJ(IEnumerable<Col> cols, long tableId) => new JArray(cols.Select((c, i) => SchemaJ(c, i, tableId)).ToArray());

        /// <summary>A Table (database model) for the file: the request's table when it is this one.</summary>
        public static JObject TableJ(TableData t, string file, string project, JToken requestTable = null)
        {
            var o = requestTable is JObject r && J.S(r, "name") == Path.GetFileNameWithoutExtension(file) ? (JObject)r.DeepClone() : new JObject { ["id"] = 0 };
            o["name"] = Path.GetFileNameWithoutExtension(file);
            o["file_full_path"] = Paths.Emit(file, project);
            if (o["schema_list"] == null || !o["schema_list"].HasValues) o["schema_list"] = SchemasJ(t.Columns, J.L(o, "id", 0));
            o["keeptitle"] = t.KeepTitle;
            o["version_app"] = o["version_app"] ?? 1;
            return o;
        }

        /// <summary>TableObjectExec: "value" and "name" are the table name.</summary>
        public static JObject ObjectJ(TableData t, string file, string project) => new JObject
        {
            ["value"] = Path.GetFileNameWithoutExtension(file), ["_table_home"] = Path.GetDirectoryName(file), ["file_full_path"] = Paths.Emit(file, project),
            ["name"] = Path.GetFileNameWithoutExtension(file), ["schema_list"] = SchemasJ(t.Columns, 0)
        };

        private static string FileOf(JObject req, string project)
        {
            JToken table = req["table"] as JObject ?? req["table_obj"];
            // path_table is the file the view opens; a reference project's table_obj names it relative to its own project.
            string opened = Paths.Native(J.S(req, "path_table"));
            if (opened != null && Path.IsPathRooted(opened) && File.Exists(opened)) return opened;
            return Paths.Table(J.S(table, "file_full_path") ?? J.S(req, "path_table") ?? J.S(table, "name"), project)
                ?? Paths.Table(J.S(table, "name"), project);
        }

        /// <summary>
        /// A page of rows (start inclusive, end exclusive; 0/0 is every row), sorted by sorts_v2.
        /// Each body row ends with the row's index in the table, which the grid shows plus one.
        /// The IF filter is not evaluated by the stand-in.
        /// </summary>
        public static JObject OpenTable(JObject req)
        {
            string project = Paths.ProjectOf(req);
            JToken table = req["table"] as JObject ?? req["table_obj"];
            string file = FileOf(req, project);
            TableData t = TableData.View(table, file);
            var rows = t.Rows.Select((r, i) => r.Concat(new[] { i.ToString() }).ToList()).ToList();
            foreach (var sort in ((req["sorts_v2"] as JArray) ?? new JArray()).SelectMany(g => g).Reverse())
            {
                int c = t.Index(J.S(sort, "key"));
                if (c < 0) continue;
                var cmp = Comparer<List<string>>.Create((a, b) => Compare(a[c], b[c]));
                rows = (J.B(sort, "value") ? rows.OrderBy(r => r, cmp) : rows.OrderByDescending(r => r, cmp)).ToList();
            }
            long start = J.L(req, "start", 0), end = J.L(req, "end", 0);
            var page = end > start ? rows.Skip((int)start).Take((int)(end - start)).ToList() : rows;
            return new JObject
            {
                ["count"] = rows.Count, ["count_origin"] = t.Rows.Count, ["columns"] = J.Arr(t.Columns.Select(c => c.Names.FirstOrDefault() ?? c.Name)),
                ["display_columns"] = J.Arr(t.Columns.Select(c => c.Name)), ["display_formats"] = J.Arr(t.Columns.Select(c => c.Format)),
                ["types"] = J.Arr(t.Columns.Select(c => c.Type)), ["categories"] = J.Arr(t.Columns.Select(c => c.Category)),
                ["decimal_digits"] = J.Arr(t.Columns.Select(c => c.Dec)), ["body"] = J.Rows(page), ["table_obj"] = TableJ(t, file, project, table)
            };
        }

        /// <summary>OPEN "name" parsed without a project: the table's columns, for a table not yet in the database.</summary>
        public static JObject OpenTableByName(JObject req)
        {
            var cmd = Cmd.Tokenize(J.S(req, "command") ?? "");
            string name = cmd.Count > 1 ? cmd[1].Text : "", project = Paths.ProjectOf(req);
            string file = Paths.Table(name, project);
            TableData t = TableData.Load(file);
            return new JObject { ["count"] = t.Rows.Count, ["count_origin"] = t.Rows.Count, ["table_obj"] = TableJ(t, file, project) };
        }

        /// <summary>Counts, total and average of one column (column_index / column_name).</summary>
        public static JObject ColumnData(JObject req)
        {
            string project = Paths.ProjectOf(req), file = FileOf(req, project);
            JToken table = req["table"];
            TableData t = TableData.View(table, file);
            int c = ((req["column_name"] as JArray)?.Select(n => t.Index(n.ToString())).FirstOrDefault(i => i >= 0))
                    ?? (int)((req["column_index"] as JArray)?.Select(i => (long)i).FirstOrDefault() ?? 0);
            c = c < 0 || c >= t.Columns.Count ? 0 : c;
            var values = t.Rows.Select(r => c < r.Count ? r[c] : "").Where(v => v != "").ToList();
            var numbers = values.Select(v => Num(v, out double d) ? (double?)d : null).Where(d => d != null).Select(d => d.Value).ToList();
            return new JObject
            {
                ["count"] = values.Count, ["count_origin"] = t.Rows.Count, ["count_all"] = t.Rows.Count, ["table_obj"] = TableJ(t, file, project, table),
                ["total"] = numbers.Count == 0 ? "" : numbers.Sum().ToString(CultureInfo.InvariantCulture),
                ["avg"] = numbers.Count == 0 ? "" : numbers.Average().ToString(CultureInfo.InvariantCulture)
            };
        }

        /// <summary>FORMAT_COLUMN / FORMAT_TABLE: the values of the column(s) whose type or format changes.</summary>
        public static JObject FormatColumns(JArray columns)
        {
            var data = new List<List<string>>();
            foreach (JObject col in columns.OfType<JObject>())
            {
                string file = Paths.Table(J.S(col["table_obj"], "file_full_path") ?? J.S(col["table_obj"], "name"), Paths.ProjectOf(col));
                TableData t = TableData.View(col["table_obj"], file);
                int c = (int)J.L(col, "index_column", 0);
                for (int r = 0; r < t.Rows.Count; r++)
                {
                    if (data.Count <= r) data.Add(new List<string>());
                    data[r].Add(c < t.Rows[r].Count ? t.Rows[r][c] : "");
                }
            }
            return new JObject { ["body"] = J.Rows(data) };
        }

        public static bool Num(string v, out double d) =>
            double.TryParse((v ?? "").Replace(",", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out d);

        public static int Compare(string a, string b) =>
            Num(a, out double x) && Num(b, out double y) ? x.CompareTo(y) : string.CompareOrdinal(a, b);
    }
}
