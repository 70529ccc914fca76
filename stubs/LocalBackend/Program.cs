// Stand-in for the program's local backend server (APIUrl.GetHost(), http://127.0.0.1:<PortApi>), which
// isn't here. WebService.Start() writes a free port into main/config.json ({"port":N}, BackendConfig) and
// starts this exe from main/ as `LocalBackend.exe <parent pid>`; it listens on http://127.0.0.1:<port>/
// and ends when that parent process has ended.
//
// It serves one route, the one TableService.CheckDependentColumn calls before a field is renamed:
//   POST /validate/dependent-column  body DependentColumn {"table": Table with "schema_list", "field_name"}
//   -> 200 with the request echoed when no computed field of the table (is_computed: its default_value,
//      if_stmt, and computed_list values and conditions) names the field, by its display, script or SQL
//      name, [in brackets] or bare; else 400 with a MIVENORResError body, errorCode/detail 020020-070
//      (the code MaintainTableForm's Save answers with its message 020020-098), parameter: the field and
//      the computed field that names it.
// Any other path: 404. Nothing else of the real backend is here.
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LocalBackend
{
    internal static class Program
    {
        /// <summary>A "text"/'text'/`literal` (skipped), a [field], or a bare word that isn't a function name.</summary>
        private static readonly Regex Name = new Regex(@"""(?:\\.|[^""\\])*""|'[^']*'|`[^`]*`|\[(?<f>[^\]]*)\]|(?<![\p{L}\p{N}_])(?<f>(?>[\p{L}_][\p{L}\p{N}_]*))(?!\s*\()");

        private static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int parentId))
            {
                Console.Error.WriteLine("usage: LocalBackend.exe <parent pid>");
                return 2;
            }
            string configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.json");
            int port = (int)(JObject.Parse(File.ReadAllText(configPath))["port"] ?? 0);

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (IsRunning(parentId)) Thread.Sleep(500);
                Environment.Exit(0);
            }) { IsBackground = true }.Start();

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Answer(context.Response, 500, Error("001005-999", ex.Message, null));
                }
            }
        }

        private static bool IsRunning(int id)
        {
            try
            {
                return !Process.GetProcessById(id).HasExited;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            if (request.HttpMethod != "POST" || request.Url.AbsolutePath.TrimEnd('/') != "/validate/dependent-column")
            {
                Answer(context.Response, 404, Error("001005-999", "Not found: " + request.Url.AbsolutePath, null));
                return;
            }
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            JObject req = JObject.Parse(body);
            string field = (string)req["field_name"];
            JObject[] schemas = ((req["table"] as JObject)?["schema_list"] as JArray ?? new JArray()).OfType<JObject>().ToArray();
            JObject target = schemas.FirstOrDefault(s => (string)s["sql_name"] == field);
            var names = new[] { field, (string)target?["display_name"], (string)target?["script_name"] }.Where(n => !string.IsNullOrEmpty(n)).ToList();

            foreach (JObject computed in schemas.Where(s => s != target && (bool?)s["is_computed"] == true))
            {
                var texts = new List<string> { (string)computed["default_value"], (string)computed["if_stmt"] };
                foreach (JObject item in (computed["computed_list"] as JArray ?? new JArray()).OfType<JObject>())
                {
                    texts.Add((string)item["value"]);
                    texts.Add((string)item["condition"]);
                }
                bool named = texts.Where(t => !string.IsNullOrEmpty(t))
                    .Any(t => Name.Matches(t).Cast<Match>().Any(m => m.Groups["f"].Success && names.Contains(m.Groups["f"].Value.Trim())));
                if (named)
                {
                    string name = (string)target?["display_name"] ?? field, by = (string)computed["display_name"] ?? (string)computed["sql_name"];
                    Answer(context.Response, 400, Error("020020-070", "Field " + name + " is used by the computed field " + by,
                        new List<string> { name, by }));
                    return;
                }
            }
            Answer(context.Response, 200, body);
        }

        private static string Error(string code, string message, List<string> parameters) => new JObject
        {
            ["errorCode"] = code,
            ["detail"] = code,
            ["messageError"] = message,
            ["parameter"] = parameters == null ? null : new JArray(parameters.ToArray()),
        }.ToString(Formatting.None);

        private static void Answer(HttpListenerResponse response, int status, string json)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
