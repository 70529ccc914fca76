// Stand-in engine (see Program.cs): the command text. PARSE_CMD answers the parsed options of one
// command (BaseParsedScript and the ParsedModel fields); EXECUTE_CMD does the command's plain work and
// answers a BaseExecScript with "parsed_model". No analytics are computed and IF conditions are not
// evaluated: an analysis command copies its input rows (the named fields, else all) to its output.
using System.Text;
using System.Text.RegularExpressions;
using CSRegFreeComServer;
using Newtonsoft.Json.Linq;

namespace GarbeRa.App
{
    internal class Tok
    {
        public string Text;
        /// <summary>'w' a word, 'q' a "quoted" text, 'b' a [bracketed] name.</summary>
        public char Kind;
        public int Start, End;
        public string Up => Kind == 'w' ? Text.ToUpperInvariant() : null;
    }

    /// <summary>One command's text, tokenized, with the parts every handler reads.</summary>
    internal class Cmd
    {
        private static readonly string[] IfEnds = { "TO", "WORKSHEET", "SEPARATOR", "BREAKLINE", "FORMATON", "SKIP", "KEEPSPACE", "STATISTICS", "STDEV", "MODMEDQ", "CPERCENT", "GROUPCOMPILE", "REFERENCE_NUMBER", "COUNT", "OPEN", "FOLDER", "ORIGIN", "EXCLUDE", "INCLUDE", "SMIRNOV_GRUBBS", "IQR", "OUTLIERS", "LOGARITHM" };

        public string Text, Key, If, To;
        public List<Tok> T;
        public bool ToScreen;
        public int IfAt = -1, IfEnd = -1, ToAt = -1;

        public static List<Tok> Tokenize(string s)
        {
            var list = new List<Tok>();
            for (int i = 0; i < s.Length;)
            {
                int start = i;
                if (char.IsWhiteSpace(s[i])) i++;
                else if (string.CompareOrdinal(s, i, "\"\"\"", 0, 3) == 0 && (i + 3 == s.Length || char.IsWhiteSpace(s[i + 3])))
                    list.Add(new Tok { Text = "\"", Kind = 'q', Start = start, End = i += 3 });
                else if (s[i] == '"' || s[i] == '[')
                {
                    int end = s.IndexOf(s[i] == '"' ? '"' : ']', i + 1);
                    end = end < 0 ? s.Length : end;
                    list.Add(new Tok { Text = s.Substring(i + 1, end - i - 1), Kind = s[i] == '"' ? 'q' : 'b', Start = start, End = i = Math.Min(s.Length, end + 1) });
                }
                else
                {
                    while (i < s.Length && !char.IsWhiteSpace(s[i]) && s[i] != '"' && s[i] != '[') i++;
                    list.Add(new Tok { Text = s.Substring(start, i - start), Kind = 'w', Start = start, End = i });
                }
            }
            return list;
        }

        public static Cmd Parse(string text)
        {
            var c = new Cmd { Text = (text ?? "").Trim() };
            c.T = Tokenize(c.Text);
            string w0 = c.W(0), w1 = c.W(1), w2 = c.W(2);
            switch (w0)
            {
                case "IMPORT": c.Key = w1 == "FOLDER" ? "IMPORT FOLDER" : w1 == "TYPE" && c.Has("TEMPLATE") ? "TEMPLATE IMPORT" : "IMPORT"; break;
                case "DEFINE": c.Key = w1 == "FIELD" ? "DEFINE" : w1 == "TYPE" ? "DEFINE TYPE FIELD" : w2 == "CHART" ? "DEFINE RELATION CHART" : "DEFINE RELATION"; break;
                case "CREATE": c.Key = w1 == "DATA" ? "CREATE DATA CHART" : "CREATE " + w1; break;
                case "DELETE": case "RENAME": case "COPY": case "MOVE": c.Key = w0 + " " + w1; break;
                case "REFRESH": c.Key = "REFRESH DATA CHART"; break;
                case "CHART": c.Key = "CHART EXPORT"; break;
                case "SAMPLE": c.Key = "SAMPLE ON"; break;
                case "EXTRACT": c.Key = w1 == "EXCELINFO" ? "EXTRACT EXCELINFO" : "EXTRACT"; break;
                default: c.Key = w0.StartsWith("CROSSTAB") ? "CROSSTAB" : w0; break;
            }
            c.IfAt = c.Where(1, k => c.W(k) == "IF" && c.W(k - 1) != "SKIP");
            if (c.IfAt > 0)
            {
                c.IfEnd = c.Where(c.IfAt + 1, k => IfEnds.Contains(c.W(k)), c.T.Count);
                int end = c.IfEnd < c.T.Count ? c.T[c.IfEnd].Start : c.Text.Length;
                c.If = c.Text.Substring(c.T[c.IfAt].End, end - c.T[c.IfAt].End).Trim();
            }
            c.ToAt = c.Where(1, k => c.W(k) == "TO" && (c.IfAt < 0 || k < c.IfAt || k >= c.IfEnd));
            if (c.ToAt > 0 && c.ToAt + 1 < c.T.Count)
            {
                c.ToScreen = c.W(c.ToAt + 1) == "SCREEN" || c.W(c.ToAt + 1) == "PRINT";
                c.To = c.ToScreen || c.W(c.ToAt + 1) == "GRAPH" ? null : c.T[c.ToAt + 1].Text;
            }
            return c;
        }

        /// <summary>The first token index from "from" that matches, else "none".</summary>
        public int Where(int from, Func<int, bool> match, int none = -1) =>
            Enumerable.Range(from, Math.Max(0, T.Count - from)).Where(match).DefaultIfEmpty(none).First();

        public string W(int k) => k >= 0 && k < T.Count ? T[k].Up ?? "" : "";
        public int Find(string word, int from = 0) => Where(from, k => W(k) == word);
        public bool Has(string word) => Find(word) >= 0;

        /// <summary>The text of the token after the keyword, or null.</summary>
        public string After(string word, int from = 0)
        {
            int k = Find(word, from);
            return k >= 0 && k + 1 < T.Count ? T[k + 1].Text : null;
        }

        /// <summary>The "quoted" texts after a keyword (and after TABLES when it follows the keyword).</summary>
        public List<string> QuotedAfter(string word) =>
            T.SkipWhile(t => t.Up != word).Skip(1).SkipWhile(t => t.Up == "TABLES").TakeWhile(t => t.Kind == 'q').Select(t => t.Text).ToList();

        /// <summary>The fields the command names before IF and TO: [bracketed] names and bare words naming a column of the input (none: ALLFIELDS).</summary>
        public List<int> Fields(TableData input) => Has("ALLFIELDS") ? new List<int>() :
            T.Take(new[] { IfAt, ToAt, T.Count }.Where(k => k > 0).Min()).Skip(1).Where(t => t.Kind != 'q')
                .Select(t => input.Index(t.Text)).Where(i => i >= 0).Distinct().ToList();
    }

    /// <summary>One command being answered: its text, request, parsed options (P) and exec result (Res).</summary>
    internal class Job
    {
        public Cmd C;
        public JObject Req, P, Res;
        public string Project;
        public bool Exec;
    }

    internal static class Commands
    {
        private static readonly string[] TypeFolders = { "01_script", "02_log", "03_source", Paths.TableFolder, "05_export", "06_chart" };
        private static readonly string[] ObjectTypes = { "SCRIPT", "LOG", "SOURCE", "TABLE", "EXPORT", "CHART" };
        private static readonly string[] Extensions = { ".scp", ".log", "", ".hdf5", "", ".duckdb" };
        private static readonly string[] Verbs = { "CREATE", "RENAME", "COPY", "MOVE", "DELETE" };

        /// <summary>
        /// The options each analysis form reads back when it reopens from the log, by command:
        /// "WORD=list/all/picked" the [fields] after WORD (FIELDS skipped; ALLFIELDS sets "all" instead;
        /// "picked" is whether any are named), "WORD:key" the value after WORD (a number, else its text;
        /// "key[]" a "a,b" list, "key[n]" a list of numbers), "WORD?key" whether WORD is there. Words inside
        /// the IF condition don't count.
        /// </summary>
        private static readonly Dictionary<string, string> FormOptions = new Dictionary<string, string>
        {
            ["VERIFY"] = "ON=field_check/all_fields_verify ERRORLIMIT:errors_limit",
            ["SEQUENCE"] = "ON=field_check/all_fields_sequence ERRORLIMIT:errors_limit",
            ["SORT"] = "ON=key_field/all_fields_sort FIELDS=output_field/all_fields_other",
            ["EXTRACT"] = "EXTRACT=fields_exclude_double_quote/all_fields_on",
            ["SUMMARIZE"] = "ON=on/all_fields_on SUBTOTAL=subtotal/all_fields_subtotal/is_subtotal_select OTHER=other/all_fields_other/is_other_select GROUPCOMPILE=group_compile/all_fields_group_compile"
                + " RECORDS?on_record OUTPUT_ALLRECORDS?output_all_record STATISTICS?statistics STDEV?stdev MODMEDQ?modmedq CPERCENT?cpercent REFERENCE_NUMBER?is_reference_number",
            ["DUPLICATES"] = "ON=on_fields/all_fields_on OTHER=other_fields/all_fields_other ADDGROUP?add_group",
            ["JOIN"] = "PKEY=pkey/all_pkey FIELDS=fields/all_poutput SKEY=skey/all_skey WITH=s_fields/all_soutput KEEPSPACE?is_keep_space",
            ["CROSSTAB"] = "ON=row_field/all_fields_row COLUMNS=col_field SUBTOTAL=subtotal_field/all_fields_subtotal RECORDS?is_on_record TEXT?is_export_string OUTPUT_ALLRECORDS?is_export_all_record COUNT?count",
            ["GROUPSUM"] = "ON=on/all_fields_on SUBTOTAL=subtotal/all_fields_subtotal OTHER=other/all_fields_other BREAK?is_break_point",
            ["STRATIFY"] = "ON:stratify_field SUBTOTAL=subtotal_fields/all_fields_subtotal MINIMUM:minimum_stmt MAXIMUM:maximum_stmt INTERVALS:interval_stmt FREE:free_stmt[] STATISTICS?is_statistics",
            ["HISTOGRAM"] = "ON:histogram_field MINIMUM:minimum_stmt MAXIMUM:maximum_stmt INTERVALS:interval_stmt FREE:free_stmt[]",
            ["BENFORD"] = "FIELD:field_name LEADING:leading BOUNDS?is_bounds",
            ["GAPS"] = "FIELD:field_name MISSING:limit MISSING?is_missing",
            ["AGE"] = "ON=on_stmt CUTOFF:cut_off_day INTERVAL:interval_stmt[n] SUBTOTAL=subtotal/all_fields_subtotal KEY:fields_group_by STATISTICS?is_statistics",
            ["COMPLEMENT"] = "ON=on_fields/all_fields_on OTHER=other_fields/all_fields_other",
            ["KEYWORDEXTRACT"] = "KEYWORDEXTRACT:keyword_search SEARCH=on_fields/all_fields_on OTHER=other_fields/all_fields_other",
            ["DEVIATION"] = "ON=on/all_fields_on SUBTOTAL=subtotal/all_fields_subtotal OTHER=other/all_fields_other/is_other_select RECORDS?on_record"
                + " EXCLUDE?is_exclude INCLUDE?is_include IQR?in_iqr SMIRNOV_GRUBBS?in_smirnov_grubbs LOGARITHM?is_logarithm",
            ["GROUPEXTRACT"] = "ON=group_key_fields/all_key_field OTHER=extract_fields/all_fields_extract RECORDS:record_count_value FOLDER:folder_name FOLDER?is_create_folder ORIGIN?is_origin_table_name",
            ["TEXTSPLIT"] = "ON:split_field OTHER=other_fields/is_all_other_field",
            ["SAMPLE ON"] = "RECORD?type_record MUS:field_number INTERVAL:interval FIXED:fixed_first NUMBER:sample_size POPULATION:population CUTOFF:cutoff RANDOM:random_seed",
            ["SIZE"] = "CONFIDENCE:confidence POPULATION:population PERMISSIBLE:permissible PREDICTION:prediction RECORD?type_record",
            ["EVALUATE"] = "EVALUATE:sample_type CONFIDENCE:confidence SIZE:sample_size INTERVAL:interval ERRORLIMIT:error_limit[] FIELD:field_number",
            ["FUZZYDUP"] = "FIELDS:field_name OTHER=other_fields/all_fields_other LEVDISTANCE:levdistance DIFFPCT:diffpct RESULTSIZE:result_size EXACT?is_exact",
            ["EXPORT"] = "EXPORT=fields_exclude_double_quote/all_fields_on TO:export_path WORKSHEET:sheet_name",
            ["FOLDEREXPORT"] = "FOLDERPATH:export_path TO:path_output_export COMPILEALL?is_compile_all",
            ["APPEND"] = "COMMONFIELDS?common_fields ALLCHAR?all_char ASCHAR?as_char SOURCETABLE?source_table",
            ["VSTACK"] = "ON=fixed_fields/is_all_fixed_field STACKFIELDS=stack_fields/is_all_stack_field EXCLUDE?is_exclude_blanks",
        };

        /// <summary>
        /// Fills the form options of the command (FormOptions). A field is a [bracketed] name or a bare word
        /// naming a column of the input; the first field list's A/D marks go to asc_or_desc. KEYWORDEXTRACT's
        /// "text" or [field] keyword and its 1/0 case flag, and TEXTSPLIT's "delimiter" after its field, have no word before them.
        /// </summary>
        private static void FillFormOptions(Cmd c, JObject p, TableData input)
        {
            if (!FormOptions.TryGetValue(c.Key, out string specs)) return;
            bool IsField(int k) => c.T[k].Kind == 'b' || (c.T[k].Kind == 'w' && c.W(k) != "D" && c.W(k) != "A" && input.Index(c.T[k].Text) >= 0);
            foreach (string spec in specs.Split(' '))
            {
                int cut = spec.IndexOfAny(new[] { '=', ':', '?' });
                string word = spec.Substring(0, cut), key = spec.Substring(cut + 1);
                int k = c.Where(0, i => c.W(i) == word && (c.IfAt < 0 || i < c.IfAt || i >= c.IfEnd)) + 1;
                if (k == 0) continue;
                if (spec[cut] == '?') p[key] = true;
                else if (spec[cut] == ':' && k < c.T.Count)
                {
                    string v = c.T[k].Text;
                    var items = v.Split(',').Select(x => x.Trim());
                    p[key.Split('[')[0]] = key.EndsWith("[n]") ? J.Arr(items.Where(x => long.TryParse(x, out _)).Select(long.Parse))
                        : key.EndsWith("[]") ? J.Arr(items) : c.T[k].Kind == 'w' && long.TryParse(v, out long n) ? (JToken)n : v;
                }
                else if (spec[cut] == '=')
                {
                    string[] keys = key.Split('/');
                    while (c.W(k) == "FIELDS" || c.W(k) == "FIELD") k++;
                    if (c.W(k) == "ALLFIELDS" && keys.Length > 1)
                    {
                        p[keys[1]] = true;
                        if (keys.Length > 2) p[keys[2]] = true;
                        continue;
                    }
                    var names = new List<string>();
                    var order = new JArray();
                    for (; k < c.T.Count && (IsField(k) || (names.Count > 0 && (c.W(k) == "D" || c.W(k) == "A"))); k++)
                    {
                        if (!IsField(k))
                        {
                            order[order.Count - 1] = c.W(k) == "D" ? "desc" : "asc";
                            continue;
                        }
                        names.Add(c.T[k].Text);
                        order.Add("asc");
                    }
                    p[keys[0]] = J.Arr(names);
                    if (keys.Length > 2) p[keys[2]] = names.Count > 0;
                    if (p["asc_or_desc"] == null) p["asc_or_desc"] = order;
                }
            }
            if (c.Key == "KEYWORDEXTRACT" && c.T.Count > 2)
            {
                p["is_keyword_field"] = c.T[1].Kind == 'b';
                p["case_sensitive"] = c.T[2].Text == "1" || c.W(2) == "TRUE";
            }
            // JOIN's type is the words written before IF and TO ("PRIMARY SECONDARY", ...), none for the inner join.
            if (c.Key == "JOIN") p["join_type"] = string.Join(" ", c.T.Take(new[] { c.IfAt, c.ToAt, c.T.Count }.Where(k => k > 0).Min())
                .Select(t => t.Up).Where(w => new[] { "PRIMARY", "SECONDARY", "MANY", "UNMATCH" }.Contains(w)));
            // GROUPSUM ... BREAK ([Field], "A,B"): the break field and the texts searched for.
            Match brk = Regex.Match(c.Text, "\\bBREAK\\s*\\(\\s*\\[([^\\]]*)\\]\\s*(?:,(.*?))?\\)");
            if (c.Key == "GROUPSUM" && J.B(p, "is_break_point") && brk.Success)
            {
                p["field_specified_break"] = J.Arr(new[] { brk.Groups[1].Value });
                p["list_string_search"] = J.Arr(brk.Groups[2].Value.Trim().Trim('"', '\'').Split(',').Select(x => x.Trim()).Where(x => x != ""));
            }
            int on = c.Find("ON");
            if (c.Key == "TEXTSPLIT" && on >= 0 && on + 2 < c.T.Count) p["delimiter"] = c.T[on + 2].Text;
        }

        public static JObject Run(JObject req, bool exec)
        {
            Cmd c = Cmd.Parse(J.S(req, "command"));
            var j = new Job { C = c, Req = req, Project = Paths.ProjectOf(req), Exec = exec };
            j.P = new JObject
            {
                ["command"] = c.Key, ["cmd"] = c.Text, ["if_stmt"] = c.If ?? "", ["to_screen"] = c.ToScreen, ["to_graph"] = c.ToAt > 0 && c.W(c.ToAt + 1) == "GRAPH",
                ["to_open"] = c.W(c.T.Count - 1) == "OPEN" || (c.ToAt > 0 && c.W(c.ToAt + 2) == "OPEN")
            };
            j.Res = new JObject { ["cmd"] = c.Text, ["ifstm"] = c.If ?? "", ["ifstmt"] = c.If ?? "", ["if_preview"] = false };
            string[] words = c.Key.Split(' ');
            switch (c.Key)
            {
                case "IMPORT": case "IMPORT FOLDER": case "TEMPLATE IMPORT": Import(j); break;
                case "OPEN": Open(j); break;
                case "DEFINE": case "DEFINE TYPE FIELD": case "RENAME FIELD": case "DELETE FIELD": FieldCommand(j); break;
                case "EXPORT": Export(j); ExportOptions(j); break;
                case "FOLDEREXPORT": FolderExport(j); ExportOptions(j); break;
                case "DOCUMENT": Document(j); break;
                case "EXTRACT EXCELINFO": ExtractExcelInfo(j); break;
                case "CREATE DATA CHART": case "REFRESH DATA CHART": case "DEFINE RELATION CHART": case "DEFINE RELATION": case "CHART EXPORT": Charts.Command(j); break;
                case "SIZE": case "EVALUATE": Screen(j, new TableData()); FillFormOptions(c, j.P, new TableData()); break;
                default:
                    if (c.Key == "CREATE CHART" && c.W(2) == "TYPE") Charts.Command(j);
                    else if (Verbs.Contains(words[0]) && words.Length > 1 && ObjectTypes.Contains(words[1])) Directory(j);
                    else Analysis(j);
                    break;
            }
            if (!exec) return j.P;
            j.Res["parsed_model"] = j.P;
            return j.Res;
        }

        /// <summary>The input table: hdf5_path (the opened primary table), else the table object sent.</summary>
        private static (string file, JToken table) Input(Job j, string pathKey = "hdf5_path")
        {
            JToken table = j.Req["table_obj"];
            string file = Paths.Table(J.S(j.Req, pathKey), j.Project);
            if (file == null || !File.Exists(file)) file = Paths.Table(J.S(table, "file_full_path") ?? J.S(table, "name"), j.Project);
            if (file == null || !File.Exists(file)) throw new EngineError("999-888-983", "No table is open.");
            return (file, table);
        }

        /// <summary>A command's output table: named in the parsed options, written (and returned as table_obj) on execute.</summary>
        private static void Output(Job j, TableData t, string file)
        {
            t.Name = Path.GetFileNameWithoutExtension(file);
            var table = new JObject { ["name"] = t.Name, ["file_full_path"] = Paths.Emit(file, j.Project), ["schema_list"] = Tables.SchemasJ(t.Columns, 0) };
            j.P["table_name"] = j.Res["table_name"] = t.Name;
            j.P["hdf5_name"] = Paths.Emit(file, j.Project);
            j.P["table_object"] = Tables.ObjectJ(t, file, j.Project);
            j.P["table"] = table;
            j.P["tables"] = new JArray(table.DeepClone());
            j.P["keeptitle"] = t.KeepTitle;
            j.Res["row_count"] = t.Rows.Count;
            if (!j.Exec) return;
            t.Save(file);
            j.Res["table_obj"] = Tables.TableJ(t, file, j.Project);
            j.Res["tables_object"] = new JArray(j.Res["table_obj"].DeepClone());
            j.Res["data_to_table"] = ScreenTable(t);
        }

        /// <summary>A result shown on screen (TO SCREEN): the rows as data_to_table and model_data.</summary>
        private static void Screen(Job j, TableData t)
        {
            var table = ScreenTable(t);
            j.Res["data_to_table"] = table;
            j.Res["data_to_preview"] = table.DeepClone();
            j.Res["model_data"] = J.Rows(new[] { t.Columns.Select(c => c.Name).ToList() }.Concat(t.Rows));
            j.Res["row_count"] = t.Rows.Count;
        }

        /// <summary>The rows as the data_to_table answer gives them (the forms also read it after a table output).</summary>
        private static JObject ScreenTable(TableData t)
        {
            var names = J.Arr(t.Columns.Select(c => c.Name));
            return new JObject
            {
                ["count"] = t.Rows.Count, ["columns"] = names, ["display_columns"] = names.DeepClone(), ["types"] = J.Arr(t.Columns.Select(c => c.Type)),
                ["categories"] = J.Arr(t.Columns.Select(c => c.Category)), ["body"] = J.Rows(t.Rows)
            };
        }

        private static TableData Select(TableData input, List<int> columns)
        {
            if (columns.Count == 0) columns = Enumerable.Range(0, input.Columns.Count).ToList();
            return new TableData
            {
                KeepTitle = input.KeepTitle,
                Columns = columns.Select(i => input.Columns[i].Copy()).ToList(),
                Rows = input.Rows.Select(r => columns.Select(i => i < r.Count ? r[i] : "").ToList()).ToList()
            };
        }

        /// <summary>Rows of several tables one after another, columns joined by name.</summary>
        private static TableData Stack(IEnumerable<TableData> tables)
        {
            var all = new TableData();
            foreach (TableData t in tables)
            {
                foreach (Col col in t.Columns.Where(col => all.Index(col.Name) < 0)) all.Columns.Add(col.Copy());
                var map = t.Columns.Select(col => all.Index(col.Name)).ToList();
                all.Rows.AddRange(t.Rows.Select(r => all.Columns.Select((_, i) => map.IndexOf(i) is int k && k >= 0 && k < r.Count ? r[k] : "").ToList()));
            }
            foreach (var r in all.Rows) while (r.Count < all.Columns.Count) r.Add("");
            return all;
        }

        /// <summary>
        /// Any analysis command: the input rows (the named fields, else all) go to the TO table, or to
        /// the screen. APPEND stacks the "quoted" tables it names. Nothing is computed.
        /// </summary>
        private static void Analysis(Job j)
        {
            Cmd c = j.C;
            TableData result;
            string name;
            if (c.Key == "APPEND")
            {
                var files = c.T.Take(c.ToAt > 0 ? c.ToAt : c.T.Count).Where(t => t.Kind == 'q').Select(t => Paths.Table(t.Text, j.Project)).ToList();
                j.P["table_name_list"] = J.Arr(files.Select(Path.GetFileNameWithoutExtension));
                result = Stack(files.Select(TableData.Load));
                FillFormOptions(c, j.P, result);
                name = Path.GetFileNameWithoutExtension(files.FirstOrDefault() ?? "");
            }
            else
            {
                var (file, table) = Input(j);
                TableData input = TableData.View(table, file);
                result = Select(input, c.Fields(input));
                name = Path.GetFileNameWithoutExtension(file);
                j.P["source_table_object"] = table;
                j.P["hdf5_name"] = Paths.Emit(file, j.Project);
                j.P["row_count_before_filter"] = j.Res["total_record_input"] = j.Res["row_primary_table"] = input.Rows.Count;
                string second = J.S(j.Req["second_table_obj"], "file_full_path") ?? J.S(j.Req["second_table_obj"], "name");
                TableData other = second != null && Paths.Table(second, j.Project) is string f && File.Exists(f) ? TableData.Load(f) : null;
                if (other != null) j.Res["row_secondary_table"] = other.Rows.Count;
                // JOIN's SKEY and WITH name fields of the secondary table: bare names count from either table.
                FillFormOptions(c, j.P, other == null ? input : Stack(new[] { input, other }));
            }
            j.P["table_name"] = j.Res["table_name"] = name;
            j.Res["row_count_before_filter"] = result.Rows.Count;
            // GROUPEXTRACT ... ORIGIN TABLE NAME [FOLDER "f"]: the rows go to one table named after the input.
            string to = c.To ?? (c.Key == "GROUPEXTRACT" ? Path.Combine(c.After("FOLDER") ?? "", name + "_1") : null);
            if (to != null) Output(j, result, Paths.Output(to, j.Project));
            else Screen(j, result);
        }

        private class FieldSpec
        {
            public string Name, Type = "C", Pic = "", As, Rule;
            public int Dec;
        }

        private static List<FieldSpec> FieldSpecs(Cmd c)
        {
            var specs = new List<FieldSpec>();
            for (int k = c.Find("FIELD"); k >= 0 && k + 2 < c.T.Count; k = c.Find("FIELD", k + 1))
            {
                var f = new FieldSpec { Name = c.T[k + 1].Text, Type = c.T[k + 2].Text };
                for (int i = k + 3; i + 1 < c.T.Count && c.W(i) != "FIELD"; i++)
                {
                    string v = c.T[i + 1].Text;
                    switch (c.W(i))
                    {
                        case "DEC": int.TryParse(v, out f.Dec); break;
                        case "PIC": f.Pic = v; break;
                        case "AS": f.As = v; break;
                        case "RULE": f.Rule = v; break;
                    }
                }
                specs.Add(f);
            }
            return specs;
        }

        /// <summary>The raw rows of one source file from its start line (the header row first when it has one).</summary>
        private static List<List<string>> ReadSource(Cmd c, string kind, string file, List<FieldSpec> specs, string sheet, int startLine, ref string sheetRead)
        {
            switch (kind)
            {
                case "EXCEL":
                    var excel = Sources.ReadExcel(file, sheet, startLine, true);
                    sheetRead = excel.sheet;
                    return excel.rows;
                case "EMAIL":
                    return Sources.ReadEmail(file, Math.Max(0, startLine - 1), int.MaxValue, false);
                case "XML":
                    var rules = specs.Select(s => s.Rule).Where(r => !string.IsNullOrEmpty(r)).ToList();
                    var xml = Sources.ReadXml(file, rules.Count > 0 ? rules[0].Substring(0, Math.Max(0, rules[0].LastIndexOf('/'))) : "", rules);
                    return new[] { xml.rules.Select(Sources.RuleName).ToList() }.Concat(xml.rows).ToList();
                case "ACCESS":
                    // IMPORT ACCESS ... TABLE "name": the table's rows (header first) from the start line.
                    return Sources.ReadAccess(file, sheet).Skip(Math.Max(0, startLine - 1)).ToList();
                default:
                    // DELIMITED: FROM "file" "encode" (IMPORT FOLDER: BASE "file" "encode") QUOTECHAR "q" SEPARATOR "s"
                    int at = c.Key == "IMPORT FOLDER" ? c.Find("BASE") : c.Find("FROM");
                    string encode = at >= 0 && at + 2 < c.T.Count && c.T[at + 2].Kind == 'q' ? c.T[at + 2].Text : null, sep = c.After("SEPARATOR"), quote = c.After("QUOTECHAR");
                    return Sources.ReadDelimited(file, ref encode, ref sep, ref quote).Skip(Math.Max(0, startLine - 1)).ToList();
            }
        }

        /// <summary>The table an import makes of raw rows: the FIELD list (by name, else in order), else every column.</summary>
        private static TableData Shape(Cmd c, List<List<string>> raw, List<FieldSpec> specs, bool keepTitle)
        {
            int width = raw.Count == 0 ? 0 : raw.Max(r => r.Count);
            var header = Enumerable.Range(0, width).Select(i => keepTitle && raw.Count > 0 && i < raw[0].Count && raw[0][i] != "" ? raw[0][i] : "Column" + (i + 1)).ToList();
            var data = keepTitle ? raw.Skip(1).ToList() : raw;
            var t = new TableData { KeepTitle = keepTitle };
            var index = new List<int>();
            bool allChar = c.Has("ALLCHAR"), all = specs.Count == 0 || c.Has("ALLFIELDS");
            if (all)
            {
                for (int i = 0; i < width; i++)
                {
                    var type = allChar ? ("str", "") : Sources.TypeOf(data.Select(r => i < r.Count ? r[i] : ""));
                    t.Columns.Add(Col.OfType(header[i], type.Item1 == "int64" ? "N" : type.Item1 == "float64" ? "F" : type.Item1 == "datetime" ? "D" : "C", 0, type.Item2));
                    index.Add(i);
                }
            }
            for (int k = 0; !all && k < specs.Count; k++)
            {
                int i = header.FindIndex(h => string.Equals(h, specs[k].Name, StringComparison.OrdinalIgnoreCase));
                t.Columns.Add(Col.OfType(specs[k].As ?? specs[k].Name, allChar ? "C" : specs[k].Type, specs[k].Dec, specs[k].Pic));
                index.Add(i >= 0 ? i : k);
            }
            t.Rows = data.Select(r => index.Select(i => i < r.Count ? r[i] : "").ToList()).ToList();
            return t;
        }

        /// <summary>
        /// IMPORT (DELIMITED, EXCEL, XML, EMAIL), IMPORT FOLDER and TEMPLATE IMPORT: the file named after
        /// FROM (or the DOWNLOAD copy of an online file) becomes the table named after TO.
        /// </summary>
        private static void Import(Job j)
        {
            Cmd c = j.C;
            string kind = c.Key == "TEMPLATE IMPORT" ? "EXCEL" : c.Key == "IMPORT FOLDER" ? (c.W(2) == "TYPE" ? c.W(3) : c.W(2)) : c.W(1);
            int link = c.Find("LINK"), from = c.Find("FROM");
            // An online file or folder (LINK ... FILE/FOLDER "<path in the drive>") is read where it was downloaded:
            // under the DOWNLOAD folder, else under the drive cache beside the exe (MIVENORDriveService.DRIVE_TEMP_FOLDER).
            string online = link > 0 ? c.After("FILE", link) ?? c.After("FOLDER", link) : null;
            string src = online != null ? Path.Combine(c.After("DOWNLOAD") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MIVENOR_TEMPLATE_FILE", "DRIVE_IMPORT"), Paths.Native(online))
                         : (c.W(from + 1) == "TEMPLATE" ? c.T[from + 2].Text : c.After("FROM"));
            string source = Paths.Source(src ?? "", j.Project);
            string[] sourceColumns = { "SOURCE_FILE", "SHEET_NAME", "ソースファイル名", "シート名" };
            var specs = FieldSpecs(c).Where(f => !(c.Has("KEEPSOURCECOLUMN") && sourceColumns.Contains(f.Name))).ToList();
            // KEEPTITLE keeps the first line as a row of data: the import form sends it when its
            // first-line-is-the-header box is cleared. Without it the first line names the fields.
            bool keepTitle = !c.Has("KEEPTITLE") || kind == "EMAIL" || kind == "XML";
            int startLine = int.TryParse(c.After("STARTLINE"), out int s) ? s : 1;
            string sheet = c.After("TABLE") ?? c.After("SHEET");
            // TEMPLATE IMPORT ... TO "file" ["table"]: the last quoted text names the table.
            string target = c.Key == "TEMPLATE IMPORT" ? c.T.Skip(c.ToAt + 1).Where(t => t.Kind == 'q').Select(t => t.Text).LastOrDefault() : c.To;
            var p = j.P;
            p["filename"] = source;
            p["folder_source"] = c.Key == "IMPORT FOLDER" ? source : null;
            p["subfolder"] = c.Has("SUBFOLDER");
            p["base_file"] = c.After("BASE");
            p["startline"] = startLine;
            p["allchar"] = c.Has("ALLCHAR");
            p["is_all_fields"] = c.Has("ALLFIELDS");
            p["sheetname"] = sheet ?? "";
            p["separator"] = c.After("SEPARATOR");
            p["quotechar"] = c.After("QUOTECHAR");
            p["is_online_import"] = link > 0;
            p["fields"] = new JArray(specs.Select(f => new JObject { ["name"] = f.Name, ["datatype"] = f.Type, ["field_as"] = f.As ?? f.Name, ["field_pic"] = f.Pic, ["field_display_format"] = f.Pic, ["field_dec"] = f.Dec }).ToArray());
            p["insert_fields_index"] = new JArray();
            string output = Paths.Output(target ?? "", j.Project);
            if (!j.Exec)
            {
                Output(j, new TableData { KeepTitle = keepTitle }, output);
                return;
            }
            if (c.Key == "TEMPLATE IMPORT")
            {
                var columns = j.Req["template_format"]?["columns"] ?? new JArray();
                var table = new TableData { KeepTitle = true, Columns = columns.Select(col => Col.OfType(J.S(col, "column_name"), "C")).ToList() };
                table.Rows = Sources.TemplateRows(source, columns, sheet).SelectMany(x => x.rows).ToList();
                Output(j, table, output);
                // The template dialog closes on an answer that carries the imported rows (data_to_table).
                Screen(j, table);
                return;
            }
            var files = new List<string> { source };
            if (c.Key == "IMPORT FOLDER")
            {
                Func<string, bool> wanted = kind == "EXCEL" ? Sources.IsExcel : kind == "EMAIL" ? (f => new[] { ".pst", ".ost", ".msg" }.Contains(Path.GetExtension(f).ToLowerInvariant())) : (Func<string, bool>)(f => !Sources.IsExcel(f));
                files = System.IO.Directory.GetFiles(source, "*", c.Has("SUBFOLDER") ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).Where(wanted).OrderBy(f => f).ToList();
            }
            bool ja = J.S(j.Req, "language_setting") == "ja";
            var parts = new List<TableData>();
            var status = new List<string>();
            foreach (string file in files)
            {
                try
                {
                    string sheetRead = sheet;
                    TableData part = Shape(c, ReadSource(c, kind, file, specs, sheet, startLine, ref sheetRead), specs, keepTitle);
                    // KEEPSOURCECOLUMN: the file name (and, for Excel, the sheet) in the first columns, as the preview shows them.
                    if (c.Has("KEEPSOURCECOLUMN") && kind == "EXCEL") part.Columns.Insert(0, Col.OfType(ja ? "シート名" : "SHEET_NAME", "C"));
                    if (c.Has("KEEPSOURCECOLUMN") && kind == "EXCEL") part.Rows.ForEach(r => r.Insert(0, sheetRead ?? ""));
                    if (c.Has("KEEPSOURCECOLUMN")) part.Columns.Insert(0, Col.OfType(ja ? "ソースファイル名" : "SOURCE_FILE", "C"));
                    if (c.Has("KEEPSOURCECOLUMN")) part.Rows.ForEach(r => r.Insert(0, Path.GetFileName(file)));
                    parts.Add(part);
                    status.Add(file + "$$OK");
                }
                catch (Exception e) when (c.Key == "IMPORT FOLDER")
                {
                    status.Add(file + "$$" + e.Message);
                }
            }
            TableData result = parts.Count == 1 ? parts[0] : Stack(parts);
            result.KeepTitle = keepTitle;
            Output(j, result, output);
            if (c.Key == "IMPORT FOLDER") j.Res["model_data"] = J.Arr(status);
        }

        private static void Open(Job j)
        {
            string name = j.C.T.Count > 1 ? j.C.T[1].Text : "";
            int colon = name.IndexOf(':');
            string mode = j.C.W(j.C.T.Count - 1) == "SECONDARY" ? "SECONDARY" : "PRIMARY";
            // "Project:Table" is in its own project: on execute the request names its file as hdf5_path (the parse's hdf5_name).
            string given = colon > 1 && mode == "PRIMARY" ? Paths.Native(J.S(j.Req, "hdf5_path")) : null;
            string file = given != null && File.Exists(given) ? given : Paths.Table(name, j.Project);
            if (file == null || !File.Exists(file)) throw new EngineError("020020-024", "Table not found: " + name, name);
            TableData t = TableData.Load(file);
            JObject table = Tables.TableJ(t, file, j.Project, j.Req[mode == "SECONDARY" ? "second_table_obj" : "table_obj"]);
            table["is_reference_table"] = j.P["is_reference_table"] = colon > 1;
            table["reference_project_name"] = j.P["reference_project_name"] = colon > 1 ? name.Substring(0, colon) : "";
            j.P["open_mode"] = mode;
            j.P["table_name"] = j.Res["table_name"] = t.Name = Path.GetFileNameWithoutExtension(file);
            j.P["hdf5_name"] = Paths.Emit(file, j.Project);
            j.P["table"] = new JObject { ["name"] = t.Name, ["file_full_path"] = Paths.Emit(file, j.Project), ["schema_list"] = Tables.SchemasJ(t.Columns, 0) };
            j.P["keeptitle"] = t.KeepTitle;
            j.Res["table_obj"] = table;
            j.Res["row_count"] = t.Rows.Count;
        }

        /// <summary>
        /// DEFINE FIELD (a computed field: kept in the schema, not evaluated), DEFINE TYPE FIELD,
        /// RENAME FIELD and DELETE FIELD: the table's new schema list; a type change also goes to the file.
        /// </summary>
        private static void FieldCommand(Job j)
        {
            Cmd c = j.C;
            var (file, table) = Input(j, "none");
            long tableId = J.L(table, "id", 0);
            var schemas = ((table?["schema_list"] as JArray) ?? Tables.SchemasJ(TableData.Load(file).Columns, tableId)).OfType<JObject>()
                .OrderBy(s => J.L(s, "index", 0)).Select(s => (JObject)s.DeepClone()).ToList();
            int Find(string n) => schemas.FindIndex(s => J.S(s, "display_name") == n || J.S(s, "script_name") == n);
            JObject target = null;
            int.TryParse(c.After("DEC"), out int dec);
            if (c.Key == "DEFINE")
            {
                // DEFINE FIELD [name] T [DEC n] [PIC "f"] [POSITION n] COMPUTED, then the initial value and "value IF condition" lines.
                string[] lines = c.Text.Split('\n').Select(l => l.Trim()).Where(l => l != "").ToArray();
                target = Tables.SchemaJ(Col.OfType(c.T[2].Text, c.T[3].Text, dec, c.After("PIC")), 0, tableId);
                target["is_computed"] = true;
                target["default_value"] = lines.Length > 1 ? lines[1] : "";
                target["computed_list"] = new JArray(lines.Skip(2).Select(l => l.Split(new[] { " IF " }, 2, StringSplitOptions.None))
                    .Select(v => new JObject { ["Id"] = 0, ["schema_id"] = 0, ["value"] = v[0].Trim(), ["condition"] = v.Length > 1 ? v[1].Trim() : "", ["value_type"] = 0 }).ToArray());
                int at = Find(c.T[2].Text);
                int position = int.TryParse(c.After("POSITION"), out int pos) ? pos - 1 : (int)J.L(j.Req, "idx_field_insert", schemas.Count);
                if (at >= 0) target["id"] = schemas[at]["id"];
                // A new computed field is stored as define_field_<n>, n one past the computed fields' largest, else the field count.
                var taken = schemas.Where(s => J.B(s, "is_computed")).Select(s => int.TryParse(J.S(s, "sql_name")?.Split('_').Last(), out int n) ? n : 0).ToList();
                target["sql_name"] = at >= 0 ? schemas[at]["sql_name"] : "define_field_" + (taken.Count > 0 ? taken.Max() + 1 : schemas.Count);
                if (at >= 0) schemas[at] = target;
                else schemas.Insert(Math.Max(0, Math.Min(schemas.Count, position)), target);
            }
            else if (c.Key == "DEFINE TYPE FIELD")
            {
                int at = Find(c.T[3].Text);
                if (at < 0) throw new EngineError("020020-024", "Field not found: " + c.T[3].Text, c.T[3].Text);
                Col type = Col.OfType(c.T[3].Text, c.T[4].Text, dec, c.After("PIC"));
                target = schemas[at];
                target["type"] = type.Type;
                target["category"] = type.Category;
                target["decimal_point_digits"] = type.Dec;
                target["display_format"] = type.Format;
                TableData t = TableData.Load(file);
                int i = t.Index(J.S(target, "sql_name") ?? c.T[3].Text);
                if (j.Exec && i >= 0)
                {
                    t.Columns[i] = type.Copy(t.Columns[i].Name);
                    t.Save(file);
                }
            }
            else if (c.Key == "RENAME FIELD")
            {
                // RENAME FIELD [old] TO [new], repeated on one line; the stored (sql) name stays.
                for (int k = c.Find("RENAME"); k >= 0 && k + 4 < c.T.Count; k = c.Find("RENAME", k + 1))
                {
                    int at = Find(c.T[k + 2].Text);
                    if (at < 0) continue;
                    // A name another field already has is refused (020020-025, "field {0} already exists").
                    if (Find(c.T[k + 4].Text) is int taken && taken >= 0 && taken != at) throw new EngineError("020020-025", "Field already exists: " + c.T[k + 4].Text, c.T[k + 4].Text);
                    target = schemas[at];
                    j.Res["old_field"] = c.T[k + 2].Text;
                    j.Res["new_field"] = target["display_name"] = target["script_name"] = c.T[k + 4].Text;
                }
            }
            else
            {
                foreach (int at in c.T.Where(t => t.Kind == 'b').Select(t => Find(t.Text)).Where(at => at >= 0).OrderByDescending(at => at).ToList())
                {
                    target = schemas[at];
                    schemas.RemoveAt(at);
                }
            }
            for (int i = 0; i < schemas.Count; i++) schemas[i]["index"] = i;
            var list = new JArray(schemas.ToArray());
            string name = Path.GetFileNameWithoutExtension(file), path = Paths.Emit(file, j.Project);
            j.P["table_name"] = j.Res["table_name"] = name;
            j.P["hdf5_name"] = path;
            j.P["table_object"] = new JObject { ["value"] = name, ["_table_home"] = Path.GetDirectoryName(file), ["file_full_path"] = path, ["name"] = name, ["schema_list"] = list };
            j.P["table"] = new JObject { ["name"] = name, ["file_full_path"] = path, ["schema_list"] = list.DeepClone() };
            j.P["table_obj"] = table;
            j.Res["target_schema"] = target;
            var tableObj = table as JObject != null ? (JObject)table.DeepClone() : new JObject { ["id"] = 0, ["name"] = name };
            tableObj["file_full_path"] = path;
            tableObj["schema_list"] = list.DeepClone();
            j.Res["table_obj"] = tableObj;
        }

        private static void Export(Job j)
        {
            var (file, table) = Input(j);
            TableData input = TableData.View(table, file);
            TableData t = Select(input, j.C.Fields(input));
            bool excel = j.C.Has("EXCEL");
            string output = Paths.Output(j.C.To ?? "", j.Project == null ? null : Path.Combine(j.Project, "05_export"), excel ? ".xlsx" : ".csv");
            j.P["table_name"] = j.Res["table_name"] = Path.GetFileNameWithoutExtension(file);
            j.P["hdf5_name"] = Paths.Emit(file, j.Project);
            FillFormOptions(j.C, j.P, input);
            j.Res["file_path"] = output;
            j.Res["export_path"] = J.Arr(new[] { output });
            j.Res["is_formaton"] = j.C.Has("FORMATON");
            j.Res["is_empty_record"] = t.Rows.Count == 0;
            j.Res["row_count"] = t.Rows.Count;
            // The log's detail of an export shows the rows exported.
            j.Res["data_to_table"] = ScreenTable(t);
            if (j.Exec && !(t.Rows.Count == 0 && j.C.Has("SKIP"))) WriteFile(j.C, t, output, excel ? j.C.After("WORKSHEET") ?? t.Name ?? "Sheet1" : null);
        }

        /// <summary>Writes rows (header first) as delimited text, or as an Excel sheet through the 003 library.</summary>
        private static void WriteFile(Cmd c, TableData t, string output, string sheet)
        {
            System.IO.Directory.CreateDirectory(Path.GetDirectoryName(output));
            var rows = new[] { t.Columns.Select(col => col.Name).ToList() }.Concat(t.Rows).ToList();
            if (sheet != null)
            {
                var types = new JArray(t.Columns.Select(col => new JObject { ["Type"] = col.Type == "datetime" ? 0 : col.Type == "str" ? 2 : 1, ["NumberFormat"] = col.Format ?? "" }).ToArray());
                var writer = new MIVENORExcel();
                writer.Initialize(types.ToString(), rows.Count, sheet, output);
                Sources.Result(writer.WriteChunk(J.Rows(rows).ToString()));
                return;
            }
            string q = Qualifier(c) ?? "";
            string sep = c.After("SEPARATOR") ?? ",", nl = c.After("BREAKLINE") == "LF" ? "\n" : "\r\n";
            File.WriteAllText(output, string.Concat(rows.Select(r => string.Join(sep, r.Select(v => q == "" ? v : q + v.Replace(q, q + q) + q)) + nl)), new UTF8Encoding(true));
        }

        /// <summary>The text qualifier: QUALIFIER """ or "'" (the default "), null for QUALIFIER NONE.</summary>
        private static string Qualifier(Cmd c)
        {
            Match m = Regex.Match(c.Text, "QUALIFIER\\s+(\"\"\"|\"'\"|NONE)");
            return !m.Success ? "\"" : m.Groups[1].Value == "NONE" ? null : m.Groups[1].Value.Substring(1, 1);
        }

        /// <summary>The options the export forms read back when reopened from the log (FormOptions has the rest).</summary>
        private static void ExportOptions(Job j)
        {
            j.P["export_type"] = j.C.Has("EXCEL") ? "XLSX" : "CSV";
            j.P["qualifier"] = Qualifier(j.C);
            j.P["separator"] = j.C.After("SEPARATOR");
            j.P["type_break_line"] = j.C.After("BREAKLINE");
            j.P["is_formaton"] = j.C.Has("FORMATON");
            j.P["is_empty_record"] = j.C.Has("SKIP");
            j.P["is_separate"] = !j.C.Has("COMPILE") && !j.C.Has("COMPILEALL");
        }

        /// <summary>FOLDEREXPORT: every table of the folder (list_table_obj) to its own file in the TO folder.</summary>
        private static void FolderExport(Job j)
        {
            FillFormOptions(j.C, j.P, new TableData());
            bool excel = j.C.Has("EXCEL");
            string folder = Paths.Native(j.C.To ?? ""), reference = Paths.Native(J.S(j.Req, "reference_project_path"));
            folder = Path.IsPathRooted(folder) || j.Project == null ? folder : Path.Combine(j.Project, "05_export", folder);
            var outputs = new List<string>();
            foreach (JObject table in (j.Req["list_table_obj"] as JArray ?? new JArray()).OfType<JObject>())
            {
                string file = Paths.Table(J.S(table, "file_full_path") ?? J.S(table, "name"), string.IsNullOrEmpty(reference) ? j.Project : reference);
                string name = Path.GetFileNameWithoutExtension(file), output = Path.Combine(folder, name + (excel ? ".xlsx" : ".csv"));
                TableData t = TableData.View(table, file);
                if (j.Exec && !(t.Rows.Count == 0 && j.C.Has("SKIP"))) WriteFile(j.C, t, output, excel ? name : null);
                outputs.Add(output);
            }
            j.P["output_path"] = folder;
            j.Res["folder_name"] = Path.GetFileName(folder);
            j.Res["file_path"] = j.Res["export_path"] = j.Res["full_path_export"] = folder;
            j.Res["paths_output_export"] = J.Arr(outputs);
            j.Res["is_formaton"] = j.C.Has("FORMATON");
            j.Res["is_compile"] = j.C.Has("COMPILE");
            j.Res["is_compile_all"] = j.C.Has("COMPILEALL");
        }

        /// <summary>DOCUMENT "script" TO "file": the script's lines written as a sheet through the 003 library.</summary>
        private static void Document(Job j)
        {
            string script = j.C.T.Count > 1 ? j.C.T[1].Text : "";
            string path = Paths.Output(script, j.Project == null ? null : Path.Combine(j.Project, "01_script"), ".scp");
            string output = Paths.Output(j.C.To ?? script, j.Project == null ? null : Path.Combine(j.Project, "05_export"), ".xlsx");
            j.P["script_name"] = j.Res["script_name"] = script;
            j.P["path_document"] = j.Res["path_document"] = output;
            if (!j.Exec) return;
            if (!File.Exists(path)) throw new EngineError("Common.FileNotFound", "Script not found: " + path, path);
            var rows = new List<List<string>> { new List<string> { Path.GetFileNameWithoutExtension(path) }, new List<string>(), new List<string> { "No.", "Command" } };
            rows.AddRange(File.ReadAllLines(path).Select((l, i) => new List<string> { (i + 1).ToString(), l }));
            System.IO.Directory.CreateDirectory(Path.GetDirectoryName(output));
            Sources.Result(new MIVENORExcel().WriteSimple(output, Path.GetFileNameWithoutExtension(path), J.Rows(rows).ToString()));
        }

        /// <summary>EXTRACT EXCELINFO IN FOLDER "f" TO "table": the sheets of the folder's Excel files as a table.</summary>
        private static void ExtractExcelInfo(Job j)
        {
            string folder = j.C.After("FOLDER") ?? "";
            JArray info = Sources.ExcelInfo(folder, j.Project);
            string[] keys = { "file_name", "sheet", "status", "table_name", "path_file_absolute" };
            var t = new TableData { KeepTitle = true, Columns = keys.Select(k => Col.OfType(k, "C")).ToList(), Rows = info.Select(i => keys.Select(k => J.S(i, k) ?? "").ToList()).ToList() };
            j.Res["path_folder_input"] = Paths.Source(folder, j.Project);
            j.Res["list_excel_info"] = info;
            if (j.C.To == null)
            {
                Screen(j, t);
                return;
            }
            // The result is a workbook in the project's 03_source folder (the form checks and the log
            // reads it there), not a table.
            string output = Paths.Output(j.C.To, j.Project == null ? null : Path.Combine(j.Project, "03_source"), ".xlsx");
            j.Res["path_file"] = j.Res["path_extract_excel_info"] = output;
            Screen(j, t);
            if (j.Exec) WriteFile(j.C, t, output, Path.GetFileNameWithoutExtension(output));
        }

        /// <summary>CREATE / RENAME / COPY / MOVE / DELETE of script, log, source, table, export and chart files and folders.</summary>
        private static void Directory(Job j)
        {
            Cmd c = j.C;
            string verb = c.W(0);
            int type = Array.IndexOf(ObjectTypes, c.W(1));
            bool isDir = c.W(2) == "FOLDER";
            string root = Path.Combine(j.Project ?? "", TypeFolders[type]), ext = Extensions[type];
            // A bare name is looked up in the type's folder (a script or table by its name alone).
            string Resolve(string n)
            {
                n = Paths.Native(n == "" && ext == ".log" ? Path.GetFileName(j.Project) : n);
                string full = Path.IsPathRooted(n) ? n : Path.Combine(root, n);
                if (isDir || ext == "" || File.Exists(full) || Path.GetExtension(full) == ext) return full;
                string found = System.IO.Directory.Exists(root) && !Path.IsPathRooted(n) ? System.IO.Directory.GetFiles(root, Path.GetFileName(n) + ext, SearchOption.AllDirectories).FirstOrDefault() : null;
                return found ?? full + ext;
            }
            var quoted = c.T.Where(t => t.Kind == 'q').Select(t => t.Text).ToList();
            var paths = (verb == "DELETE" ? quoted.SelectMany(q => q.Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries)) : quoted.Take(1)).Select(Resolve).ToList();
            string old = paths.FirstOrDefault() ?? root, current = old;
            string to = quoted.Count > 1 ? Paths.Native(quoted[1]) : null;
            if (verb == "RENAME" && to != null)
            {
                current = Path.IsPathRooted(to) ? to : Path.Combine(Path.GetDirectoryName(old), to);
                if (!isDir && ext != "" && Path.GetExtension(current) != ext) current += ext;
            }
            else if ((verb == "COPY" || verb == "MOVE") && to != null)
            {
                string dir = Path.IsPathRooted(to) ? to : Path.Combine(root, to);
                dir = File.Exists(dir) ? Path.GetDirectoryName(dir) : dir;
                current = Path.Combine(dir, Path.GetFileName(old));
                for (int k = 1; verb == "COPY" && (File.Exists(current) || System.IO.Directory.Exists(current)); k++)
                    current = Path.Combine(dir, Path.GetFileNameWithoutExtension(old) + "_" + k + Path.GetExtension(old));
            }
            List<string> TablesIn(string path) => ObjectTypes[type] != "TABLE" ? new List<string>()
                : !isDir ? new List<string> { Path.GetFileNameWithoutExtension(path) }
                : System.IO.Directory.Exists(path) ? System.IO.Directory.GetFiles(path, "*.hdf5", SearchOption.AllDirectories).Select(Path.GetFileNameWithoutExtension).ToList() : new List<string>();
            string Rel(string f) => f.StartsWith(root + "/") ? f.Substring(root.Length + 1) : Path.GetFileName(f);
            var oldTables = paths.SelectMany(TablesIn).ToList();
            var inFolders = paths.Where(System.IO.Directory.Exists).SelectMany(d => System.IO.Directory.GetFiles(d, "*", SearchOption.AllDirectories)).ToList();
            j.P["path"] = j.P["path_before"] = old;
            j.P["path_after"] = current;
            j.P["is_dir"] = isDir;
            j.P["object_type"] = type;
            j.P["file_names"] = J.Arr(isDir ? new List<string>() : paths.Select(Rel));
            j.P["folder_names"] = J.Arr(isDir ? paths.Select(Rel) : new List<string>());
            j.P["file_name"] = isDir ? null : Path.GetFileNameWithoutExtension(current);
            j.P["folder_name"] = isDir ? Path.GetFileName(current) : null;
            foreach (string path in j.Exec ? paths : new List<string>())
            {
                switch (verb)
                {
                    case "CREATE":
                        System.IO.Directory.CreateDirectory(isDir ? path : Path.GetDirectoryName(path));
                        if (!isDir && !File.Exists(path)) File.WriteAllText(path, "");
                        break;
                    case "DELETE":
                        if (isDir && System.IO.Directory.Exists(path)) System.IO.Directory.Delete(path, true);
                        else if (File.Exists(path)) File.Delete(path);
                        break;
                    default:
                        System.IO.Directory.CreateDirectory(Path.GetDirectoryName(current));
                        if (verb == "COPY" && isDir) CopyDirectory(path, current);
                        else if (verb == "COPY") File.Copy(path, current);
                        else if (isDir) System.IO.Directory.Move(path, current);
                        else File.Move(path, current);
                        break;
                }
            }
            j.Res["old_path"] = old;
            j.Res["current_path"] = current;
            j.Res["old_tables"] = J.Arr(oldTables);
            j.Res["new_tables"] = J.Arr(verb == "DELETE" ? new List<string>() : j.Exec ? TablesIn(current) : oldTables);
            j.Res["object_type"] = type;
            j.Res["command_type"] = Array.IndexOf(Verbs, verb);
            j.Res["is_dir"] = isDir;
            j.Res["all_file_in_folder_delete"] = J.Arr(verb == "DELETE" ? inFolders : new List<string>());
            j.Res["file_names"] = j.P["file_names"].DeepClone();
            j.Res["folder_names"] = j.P["folder_names"].DeepClone();
        }

        private static void CopyDirectory(string from, string to)
        {
            System.IO.Directory.CreateDirectory(to);
            foreach (string f in System.IO.Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
            foreach (string d in System.IO.Directory.GetDirectories(from)) CopyDirectory(d, Path.Combine(to, Path.GetFileName(d)));
        }

        /// <summary>UPDATE_PROJECT (save as): the project folder copied beside the new project file, named after it.</summary>
        public static string CopyProject(JObject req)
        {
            string current = Paths.Native(J.S(req, "current_path")), target = Paths.Native(J.S(req, "new_path"));
            CopyDirectory(Path.GetDirectoryName(current), Path.GetDirectoryName(target));
            string copied = Path.Combine(Path.GetDirectoryName(target), Path.GetFileName(current));
            if (copied != target && File.Exists(copied))
            {
                if (File.Exists(target)) File.Delete(target);
                File.Move(copied, target);
            }
            return "true";
        }

        /// <summary>DOCUMENT_PREVIEW: the command lines of the script (title: each command's key word).</summary>
        public static JObject DocumentPreview(JObject req)
        {
            string path = Paths.Native(J.S(req, "src"));
            var lines = File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Trim() != "" && !l.Trim().StartsWith("//")).ToList() : new List<string>();
            return new JObject { ["body"] = J.Arr(lines), ["title"] = J.Arr(lines.Select(l => Cmd.Parse(l).Key)), ["index_cursor"] = J.L(req, "index_cursor", 0), ["src"] = J.S(req, "src") ?? "" };
        }

        /// <summary>DOCUMENT_INSERT: the lines in "data" put into the script at the cursor line.</summary>
        public static JObject DocumentInsert(JObject req)
        {
            string path = Paths.Native(J.S(req, "src"));
            var lines = File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
            lines.InsertRange((int)Math.Max(0, Math.Min(lines.Count, J.L(req, "index_cursor", lines.Count))), (req["data"] ?? new JArray()).Select(d => d.ToString()));
            File.WriteAllText(path, string.Join("\r\n", lines));
            return new JObject();
        }

        /// <summary>VALIDATION_IMPORT_DRIVE: for each import command, whether it reads from a cloud drive and where.</summary>
        public static JArray ValidateImportDrive(JObject req) => new JArray((req["commands"] ?? new JArray()).Select(cmd =>
        {
            Cmd c = Cmd.Parse(J.S(cmd, "command"));
            int link = c.Find("LINK");
            return new JObject
            {
                ["is_online_import"] = link > 0, ["is_import_folder"] = c.Key == "IMPORT FOLDER",
                ["online_path"] = link > 0 ? c.After("FILE", link) ?? c.After("FOLDER", link) : null,
                ["download_path"] = c.After("DOWNLOAD"), ["email_oauth"] = c.After("ACCOUNT"),
                ["url_import_drive"] = c.After("LINK"), ["type_drive"] = link > 0 ? c.T[link - 1].Text : null, ["is_download"] = c.Has("DOWNLOAD")
            };
        }).ToArray());
    }
}
