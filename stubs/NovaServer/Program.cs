// Starts the Nova AI stand-in server (see NovaStandInServer.cs) until Ctrl+C or the process is ended.
//   mono NovaServer.exe [baseUrl]      (default http://127.0.0.1:2324/v2)
// Point GarbeRa at it with the environment variable GARBERA_NOVA_AI_URL=<baseUrl> (or the appSettings
// key NovaAiUrl in GarbeRa.UI.exe.config).
namespace NovaServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : NovaStandInServer.DefaultUrl;
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            using (var server = new NovaStandInServer(url))
            {
                server.Start();
                Console.WriteLine("Nova stand-in server listening on " + server.Url);
                Console.WriteLine("Set GARBERA_NOVA_AI_URL=" + server.Url + " for GarbeRa; Ctrl+C stops.");
                stop.Wait();
            }
            return 0;
        }
    }
}
