/*
 * Picks a free local TCP port, records it in the backend's config.json and in app settings, and
 * starts the local backend executable. Start drives the sequence: GetPort, then SetPort, then the
 * process launch, and it skips all three while the process it started is still running. Stop only
 * signals the shared cancellation token and does not end the backend process. One instance is
 * shared through Instance.
 */
using GarbeRa.Services;
using GarbeRa.Services.Core;
using System.Net;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Utils;
using System.Net.Sockets;
using System.Text.Json;

namespace Services
{
    public class WebService : IWebService, IBaseService
    {
        private static WebService _instance;
        private WebService() { }
        public static WebService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new WebService();
                }
                return _instance;
            }
        }


        public int GetPort()
        {
            int port = 0;
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, 0);
                // Binding to port 0 lets the operating system assign a free port. The socket is
                // closed right after, so the port is known to be free only at that moment.
                socket.Bind(endPoint);

                endPoint = (IPEndPoint)socket.LocalEndPoint;
                port = endPoint.Port;
            }
            finally
            {
                socket.Close();
            }

            return port;
        }

        public void SetPort(int port)
        {
            // the folder the backend is started from (Start); StartupPath is another folder under a test runner
            var backendPath = AppDomain.CurrentDomain.BaseDirectory + @"main\config.json";
            // When config.json is missing, the port is neither written to the config nor stored in
            // settings.
            if (System.IO.File.Exists(backendPath))
            {
                string jsonString = System.IO.File.ReadAllText(backendPath);
                BackendConfig backendConfig = JsonSerializer.Deserialize<BackendConfig>(jsonString);
                backendConfig.Port = port;
                string modifiedJsonString = JsonSerializer.Serialize(backendConfig);
                System.IO.File.WriteAllText(backendPath, modifiedJsonString);

                AppSettingUtils.PortApi = port.ToString();
                APIUrl.UpdateStaticVarible();
            }
        }

        // The local backend stand-in (stubs/LocalBackend) this process started, if any.
        private System.Diagnostics.Process _backend;

        /// <summary>
        /// Starts main/LocalBackend.exe on a free port unless ours still runs; it ends with this process.
        /// </summary>
        public async Task Start()
        {
            // A new port is chosen on every launch. The current process id is passed as the only
            // argument, and the backend runs without a shell or window. Nothing here is awaited,
            // so the task completes as soon as the process is launched.
            if (_backend == null || _backend.HasExited)
            {
                SetPort(GetPort());
                _backend = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "main", "LocalBackend.exe"),
                    Arguments = System.Diagnostics.Process.GetCurrentProcess().Id.ToString(),
                    UseShellExecute = false,
                    CreateNoWindow = true
                });
            }
        }

        public void Stop()
        {
            MIVENORCancellationToken.GetInstance().Stop();
        }
    }
}
