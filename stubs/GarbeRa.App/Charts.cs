// Stand-in engine (see Program.cs): chart data files. The chart file (the "*.duckdb" path under
// 06_chart) holds, in this stand-in, one JSON object of its own:
//   {"format":"garbera-standin-chart/1","tables":[{"table":"sales","fields":[{"field_name":"Amount","field_type":"float64"}],
//    "reference_project_name":""}],"relations":[...],"positions":[...],"charts":[...],"config":{...}}
// Chart figures are not computed (no aggregation): selections answer empty labels and datasets.
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GarbeRa.App
{
    internal static class Charts
    {
        private static JObject Load(string path) =>
            File.Exists(path) && new FileInfo(path).Length > 0 ? (JObject)J.Parse(File.ReadAllText(path))
                : new JObject { ["format"] = "garbera-standin-chart/1", ["tables"] = new JArray(), ["relations"] = new JArray(), ["positions"] = new JArray(), ["charts"] = new JArray() };

        private static void Save(string path, JObject chart)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, chart.ToString(Formatting.None));
        }

        /// <summary>A chart table's entry: its name and fields (a "Project:Table" name is a reference project's table).</summary>
        private static JObject TableInfo(string name, string project)
        {
            int colon = name.IndexOf(':');
            TableData t = TableData.Load(Paths.Table(name, project));
            return new JObject
            {
                ["table"] = colon > 1 ? name.Substring(colon + 1) : name,
                ["fields"] = new JArray(t.Columns.Select(c => new JObject { ["field_name"] = c.Name, ["field_type"] = c.Type }).ToArray()),
                ["reference_project_name"] = colon > 1 ? name.Substring(0, colon) : ""
            };
        }

        /// <summary>CREATE DATA CHART, REFRESH DATA CHART, DEFINE RELATION (CHART), CREATE CHART TYPE and CHART EXPORT.</summary>
        public static void Command(Job j)
        {
            Cmd c = j.C;
            // The chart data file: WITH DATA "name", else TO "name".
            int with = c.Where(1, k => c.W(k) == "DATA" && c.W(k - 1) == "WITH");
            string name = with > 0 && with + 1 < c.T.Count ? c.T[with + 1].Text : c.To;
            string path = Paths.Output(name ?? "", j.Project == null ? null : Path.Combine(j.Project, "06_chart"), ".duckdb");
            JObject chart = Load(path);
            var tables = (JArray)chart["tables"];
            j.P["output_path"] = j.Res["current_path"] = j.Res["old_path"] = path;
            j.Res["object_type"] = 5;
            j.Res["is_dir"] = false;
            if (c.Key == "CREATE DATA CHART" || c.Key == "REFRESH DATA CHART")
            {
                var add = c.QuotedAfter(c.Key == "REFRESH DATA CHART" ? "TABLES" : "ADD");
                var delete = c.QuotedAfter("DELETE");
                j.P["import_table_chart_names"] = J.Arr(add);
                j.P["delete_table_chart_names"] = J.Arr(delete);
                foreach (string n in j.Exec ? add.Concat(delete) : new List<string>())
                {
                    tables.Where(t => J.S(t, "table") == n.Substring(n.IndexOf(':') + 1)).ToList().ForEach(t => t.Remove());
                }
                foreach (string n in j.Exec ? add : new List<string>()) tables.Add(TableInfo(n, j.Project));
            }
            else if (c.Key.StartsWith("DEFINE RELATION"))
            {
                // ... TABLE "a" JOIN "b" PKEY [x] SKEY [y] TYPE "n-1" [AND CHART TABLE ...] WITH DATA "name"
                var relations = new JArray();
                for (int k = c.Find("TABLE"); k >= 0 && k + 9 < c.T.Count; k = c.Find("TABLE", k + 1))
                {
                    relations.Add(new JObject { ["from_table"] = c.T[k + 1].Text, ["to_table"] = c.T[k + 3].Text, ["from_field"] = c.T[k + 5].Text, ["to_field"] = c.T[k + 7].Text, ["type"] = c.T[k + 9].Text });
                }
                j.P["relationship"] = relations;
                chart["relations"] = relations.DeepClone();
            }
            else if (c.Key == "CREATE CHART")
            {
                j.P["chart_type"] = c.After("TYPE");
                ((JArray)chart["charts"]).Add(new JObject { ["chart_type"] = c.After("TYPE"), ["tabpage"] = c.After("TABPAGE"), ["tab_name"] = c.After("TABNAME"), ["command"] = c.Text });
            }
            // CHART EXPORT: the picture is drawn by the chart view; the data file is left as it is.
            if (j.Exec && c.Key != "CHART EXPORT") Save(path, chart);
            j.Res["table_info"] = tables.DeepClone();
        }

        private static string Config(JObject chart) => new JObject
        {
            ["data_chart"] = new JObject { ["labels"] = new JArray(), ["datasets"] = new JArray() },
            ["table_info"] = chart["tables"]?.DeepClone() ?? new JArray(),
            ["relationship"] = chart["relations"]?.DeepClone() ?? new JArray(),
            ["positions"] = chart["positions"]?.DeepClone() ?? new JArray(),
            ["config"] = chart["config"]?.DeepClone()
        }.ToString(Formatting.None);

        /// <summary>The chart API calls (ExecuteApi&lt;string&gt;): each answers a non-empty text.</summary>
        public static string Api(string type, JObject req)
        {
            string project = Paths.ProjectOf(req);
            JToken param = req["param_chart"] ?? req["param"];
            string path = Paths.Native(J.S(req, "data_chart_path") ?? J.S(param, "data_chart_path") ?? "");
            JObject chart = Load(path);
            switch (type)
            {
                case "GET_PREVEW_DATA_TABLE":
                    TableData t = TableData.Load(Paths.Table(J.S(req, "table"), project));
                    return new JObject { ["columns"] = J.Arr(t.Columns.Select(c => c.Name)), ["types"] = J.Arr(t.Columns.Select(c => c.Type)), ["body"] = J.Rows(t.Rows.Take(20)) }.ToString(Formatting.None);
                case "SAVE_RELATION_TABLE_POSITION":
                    chart["positions"] = req["table_info"]?.DeepClone() ?? new JArray();
                    Save(path, chart);
                    break;
                case "REMOVE_RELATIONSHIP":
                    chart["relations"] = new JArray();
                    Save(path, chart);
                    break;
                case "SAVE_CHART_CONFIG":
                    string configPath = Paths.Native(J.S(req, "config_chart_path"));
                    chart["config"] = File.Exists(configPath) ? J.Parse(File.ReadAllText(configPath)) : null;
                    Save(path, chart);
                    break;
                case "VALIDATE_RELATIONSHIP":
                    return new JObject { ["is_error"] = false, ["field_error"] = "", ["table_error"] = "", ["value_error"] = "", ["s_field_error"] = "", ["s_table_error"] = "" }.ToString(Formatting.None);
                case "EXPORT_CHART_DATA_TO_CSV":
                    // The rows of the chart's first table (no aggregation), up to export_limit.
                    string output = Paths.Native(J.S(param, "export_output_path"));
                    string first = chart["tables"]?.Select(x => J.S(x, "table")).FirstOrDefault();
                    TableData data = first == null ? new TableData() : TableData.Load(Paths.Table(first, project));
                    long limit = J.L(param, "export_limit", 0);
                    var rows = new[] { data.Columns.Select(c => c.Name).ToList() }.Concat(limit > 0 ? data.Rows.Take((int)limit) : data.Rows);
                    Directory.CreateDirectory(Path.GetDirectoryName(output));
                    File.WriteAllText(output, string.Concat(rows.Select(r => string.Join(",", r.Select(v => "\"" + v.Replace("\"", "\"\"") + "\"")) + "\r\n")), new UTF8Encoding(true));
                    return output;
            }
            // GET_CHART_CONFIG, SELECTED_DATASET_CHART, SELECTED_SLICER_ITEM and the saves answer the chart's configuration.
            return Config(chart);
        }
    }
}
