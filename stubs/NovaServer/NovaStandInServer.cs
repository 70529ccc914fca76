// Stand-in for the Nova AI server (APIUrl.NOVA_AI_URL), the maker's chat service, which can't be had here.
//
// It answers, on an HttpListener bound to a loopback base URL (default http://127.0.0.1:2324/v2, the
// DebugApiUrl of NovaTemplateConfig), every route that GarbeRa's NovaService calls, with JSON of the shape
// its caller deserializes:
//   GET  /models                          -> ModelListResponse  {"data":{"data":[{"id"}],"permissions":{...}}}
//   POST /chat/{room}                      -> NovaResponse       {"uuid","model","choices":[{"message":{"role","content"},"options":[...]}]}
//        (Type FIX_SCRIPT: a repair reply whose options each hold a script)
//   POST /chat/{room}/2turn                -> NovaResponse
//   POST /chat/{room}/retry                -> NovaResponse (replaces the message "uuid" and what follows it)
//   PUT  /chat/{room}/update/{uuid}        -> UpdateMessageResponse (any object): new content, or a note when "id" is sent
//   POST /react/{room}                     -> MessageReactionResponse (any object)
//   POST /log/script-execution             -> any object
// An error is a non-success status with {"detail": "..."} (MIVENORResError), or for too many tables the
// {"error":"NOVA_ERROR_TABLE_LIMIT_EXCEEDED","detail":{"limit":N}} body that the Nova panel reads.
//
// It does not reason: an answer repeats the question and, when the request names tables (infoTables, or
// those the room was last given), proposes a fixed-shape ```mivenor script built from their names
// (OPEN each table, EXTRACT SAMPLE of 10 records to "<name>_nova"). Rooms, messages, notes, reactions and
// script-execution logs are kept in memory only, for as long as the server runs. Tokens are not checked.
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NovaServer
{
    public sealed class NovaStandInServer : IDisposable
    {
        public const string DefaultUrl = "http://127.0.0.1:2324/v2";
        public const string ModelId = "nova-standin";
        /// <summary>More tables than this in one question is refused, as the real server does.</summary>
        public const int TableLimit = 10;

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _basePath;
        private readonly ConcurrentDictionary<string, Room> _rooms = new ConcurrentDictionary<string, Room>();
        private readonly List<JObject> _executionLogs = new List<JObject>();

        public NovaStandInServer(string baseUrl = DefaultUrl)
        {
            Url = baseUrl.TrimEnd('/');
            _basePath = new Uri(Url).AbsolutePath.TrimEnd('/');
            _listener.Prefixes.Add(Url + "/");
        }

        /// <summary>The base URL to give APIUrl.NOVA_AI_URL (setting NovaAiUrl / GARBERA_NOVA_AI_URL).</summary>
        public string Url { get; }

        public void Start()
        {
            _listener.Start();
            Task.Run(ListenAsync);
        }

        public void Dispose()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }
            _listener.Close();
        }

        private async Task ListenAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            int status = 200;
            JToken answer;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                JObject request = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
                string path = context.Request.Url.AbsolutePath;
                if (path.StartsWith(_basePath, StringComparison.OrdinalIgnoreCase))
                {
                    path = path.Substring(_basePath.Length);
                }
                string[] parts = path.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
                answer = Route(context.Request.HttpMethod, parts, request);
            }
            catch (NovaError e)
            {
                status = e.Status;
                answer = e.Body;
            }
            catch (JsonException e)
            {
                status = 400;
                answer = Detail("Bad request: " + e.Message);
            }
            catch (Exception e)
            {
                status = 500;
                answer = Detail(e.Message);
            }

            try
            {
                byte[] bytes = new UTF8Encoding(false).GetBytes(answer.ToString(Formatting.None));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client went away: nothing to answer.
            }
        }

        private JToken Route(string method, string[] p, JObject req)
        {
            if (method == "GET" && p.Length == 1 && p[0] == "models") return Models();
            if (method == "POST" && p.Length == 2 && p[0] == "chat") return Chat(p[1], req);
            if (method == "POST" && p.Length == 3 && p[0] == "chat" && p[2] == "2turn") return Chat(p[1], req);
            if (method == "POST" && p.Length == 3 && p[0] == "chat" && p[2] == "retry") return Retry(p[1], req);
            if (method == "PUT" && p.Length == 4 && p[0] == "chat" && p[2] == "update") return Update(p[1], p[3], req);
            if (method == "POST" && p.Length == 2 && p[0] == "react") return React(p[1], req);
            if (method == "POST" && p.Length == 2 && p[0] == "log" && p[1] == "script-execution") return Log(req);
            throw new NovaError(404, Detail("Not found: " + method + " /" + string.Join("/", p)));
        }

        private static JToken Models() => new JObject
        {
            ["data"] = new JObject
            {
                ["data"] = new JArray(new JObject { ["id"] = ModelId }),
                ["permissions"] = new JObject { ["can_debug_app"] = false, ["enable_chat"] = true },
            },
        };

        private JToken Chat(string roomId, JObject req)
        {
            Room room = _rooms.GetOrAdd(roomId, _ => new Room());
            string question = req["messages"]?.FirstOrDefault()?["content"]?.ToString() ?? string.Empty;
            string model = Str(req, "model") ?? ModelId;
            var tables = (req["infoTables"] as JArray ?? new JArray())
                .Select(t => t?["name"]?.ToString()).Where(n => !string.IsNullOrWhiteSpace(n)).ToList();
            if (tables.Count > TableLimit)
            {
                throw new NovaError(400, new JObject
                {
                    ["error"] = "NOVA_ERROR_TABLE_LIMIT_EXCEEDED",
                    ["detail"] = new JObject { ["limit"] = TableLimit },
                });
            }

            lock (room)
            {
                if (tables.Count > 0)
                {
                    room.Tables = tables;
                }
                if (Str(req, "Type") == "FIX_SCRIPT")
                {
                    // A repair request is not part of the conversation: its options each hold a script
                    // that only opens one of the room's tables.
                    var options = room.Tables.Select(t => Script(new[] { "OPEN \"" + t + "\"" })).ToList();
                    return Response(Guid.NewGuid().ToString(), model,
                        "Nova stand-in: the script failed with \"" + question + "\". Each option opens one table.", options);
                }
                room.Messages.Add(new Message { Uuid = Guid.NewGuid().ToString(), Role = "user", Content = question });
                return Answer(room, question, model);
            }
        }

        private JToken Retry(string roomId, JObject req)
        {
            Room room = FindRoom(roomId);
            lock (room)
            {
                int index = room.Messages.FindIndex(m => m.Uuid == Str(req, "uuid"));
                if (index < 0) throw new NovaError(404, Detail("Message not found: " + Str(req, "uuid")));
                room.Messages.RemoveRange(index, room.Messages.Count - index);
                return Answer(room, Str(req, "message") ?? string.Empty, Str(req, "model") ?? ModelId);
            }
        }

        private JToken Update(string roomId, string uuid, JObject req)
        {
            Room room = FindRoom(roomId);
            lock (room)
            {
                Message message = FindMessage(room, uuid);
                string content = Str(req, "content") ?? string.Empty;
                if (req["id"] != null)
                {
                    // A user's note on the message (MessageCustom), keyed by its local id.
                    message.Notes[(int)req["id"]] = content;
                    return new JObject { ["uuid"] = uuid, ["id"] = req["id"], ["content"] = content };
                }
                message.Content = content;
                return new JObject { ["uuid"] = uuid, ["role"] = message.Role, ["content"] = content };
            }
        }

        private JToken React(string roomId, JObject req)
        {
            Room room = FindRoom(roomId);
            lock (room)
            {
                Message message = FindMessage(room, Str(req, "uuid"));
                JObject feedback = req["feedBack"] as JObject ?? new JObject();
                message.Feedback = feedback;
                return new JObject
                {
                    ["uuid"] = message.Uuid,
                    ["reaction"] = feedback["reaction"],
                    ["index"] = feedback["index"],
                    ["comment"] = feedback["comment"],
                };
            }
        }

        private JToken Log(JObject req)
        {
            lock (_executionLogs)
            {
                _executionLogs.Add(req);
                return new JObject { ["saved"] = true, ["count"] = _executionLogs.Count };
            }
        }

        /// <summary>The assistant's answer to a question: it is stored in the room and returned.</summary>
        private static JToken Answer(Room room, string question, string model)
        {
            var text = new StringBuilder("Nova stand-in: you asked \"" + question + "\".");
            if (room.Tables.Count == 0)
            {
                text.Append(" Send a table with the question to get a script for it.");
            }
            else
            {
                var lines = room.Tables.SelectMany(t => new[]
                {
                    "OPEN \"" + t + "\"",
                    "EXTRACT SAMPLE ALLFIELDS NUMRECORD 10 TO \"" + t + "_nova\"",
                });
                text.Append(" A script for ").Append(string.Join(", ", room.Tables)).Append(":\n\n").Append(Script(lines));
            }
            var message = new Message { Uuid = Guid.NewGuid().ToString(), Role = "assistant", Content = text.ToString() };
            room.Messages.Add(message);
            return Response(message.Uuid, model, message.Content, new List<string>());
        }

        private static string Script(IEnumerable<string> lines) => "```mivenor\n" + string.Join("\n", lines) + "\n```";

        private static JObject Response(string uuid, string model, string content, List<string> options) => new JObject
        {
            ["uuid"] = uuid,
            ["model"] = model,
            ["choices"] = new JArray(new JObject
            {
                ["message"] = new JObject { ["role"] = "assistant", ["content"] = content },
                ["options"] = new JArray(options.Select(o => new JObject { ["role"] = "assistant", ["content"] = o }).ToArray()),
            }),
        };

        private Room FindRoom(string roomId)
        {
            if (!_rooms.TryGetValue(roomId, out Room room)) throw new NovaError(404, Detail("Room not found: " + roomId));
            return room;
        }

        private static Message FindMessage(Room room, string uuid)
        {
            return room.Messages.FirstOrDefault(m => m.Uuid == uuid) ?? throw new NovaError(404, Detail("Message not found: " + uuid));
        }

        private static string Str(JObject o, string key) =>
            o[key] != null && o[key].Type != JTokenType.Null ? o[key].ToString() : null;

        private static JObject Detail(string detail) => new JObject { ["detail"] = detail };

        private sealed class Room
        {
            public List<Message> Messages { get; } = new List<Message>();
            public List<string> Tables { get; set; } = new List<string>();
        }

        private sealed class Message
        {
            public string Uuid { get; set; }
            public string Role { get; set; }
            public string Content { get; set; }
            public Dictionary<int, string> Notes { get; } = new Dictionary<int, string>();
            public JObject Feedback { get; set; }
        }

        private sealed class NovaError : Exception
        {
            public NovaError(int status, JObject body) : base(body.ToString(Formatting.None))
            {
                Status = status;
                Body = body;
            }

            public int Status { get; }
            public JObject Body { get; }
        }
    }
}
