using System.Diagnostics;
using System.IO.Pipes;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Utils
{
    /// <summary>
    /// Singleton: Manage info of application ...
    /// </summary>
    public class AppRunningInfo
    {
        private static AppRunningInfo? instance;
        private static Process CurrentProcess = Process.GetCurrentProcess();
        private const string APP_SCHEME_NAME = "mivenor";
        /// <summary>
        /// The pipe name carries this process's id, so a second instance can reach exactly this
        /// copy; CurrentUserOnly keeps other accounts from connecting, and only one client may be
        /// connected at a time.
        /// </summary>
        private static NamedPipeServerStream AppPipeLine = new NamedPipeServerStream($"{APP_SCHEME_NAME}-{GetCurrentPID()}", PipeDirection.In, 1, PipeTransmissionMode.Byte, (PipeOptions)0x20000000 | PipeOptions.Asynchronous); // 0x20000000 is PipeOptions.CurrentUserOnly, which the net48 reference API lacks (Mono honours it)
        /// <summary>
        /// Holds at most one pending waiter; the listener hands it the next message and clears it,
        /// so each waiter gets a single message.
        /// </summary>
        private static Action<string>? _listenNextRequest = null;
        private static object _listenNextRequestLock = new object();
        /// <summary>
        /// Lets only one caller wait for a launch message at a time, so a second caller cannot
        /// overwrite the first one's callback.
        /// </summary>
        private static SemaphoreSlim _nativeLaunchSemaphoreSlim = new SemaphoreSlim(1, 1);
        public string UserLogProjectName { get; set; }
        public string UserLogFileName { get; set; }

        private AppRunningInfo()
        {
            this.UserLogFileName = string.Empty;
            this.UserLogProjectName = string.Empty;
            // Creating the singleton rewrites the scheme registration, so links always open the
            // executable that is running now.
            RegisterNativeLaunch();
        }

        public static AppRunningInfo GetInstance()
        {
            if (instance == null)
            {
                instance = new AppRunningInfo();
            }
            return instance;
        }

        // GET PID ...
        public static int GetCurrentPID()
        {
            return CurrentProcess.Id;
        }

        public static string GetCurrentExecuteFileName()
        {
            return CurrentProcess.MainModule.FileName;
        }

        public static Process GetCurrentProcessInfo()
        {
            return CurrentProcess;
        }

        /// <summary>
        /// Registers the "mivenor" scheme for the current user only, under HKCU\Software\Classes, so no
        /// elevation is needed. The opened link is passed as the first argument through "%1".
        /// </summary>
        public static void RegisterNativeLaunch()
        {
            using (var key = Registry.CurrentUser.CreateSubKey($@"Software\Classes\{APP_SCHEME_NAME}"))
            {
                key.SetValue("", "URL:mivenor Protocol");
                key.SetValue("URL Protocol", "");
                using (var subkey = key.CreateSubKey("DefaultIcon"))
                {
                    // ",1" selects the icon at index 1 inside the executable.
                    subkey.SetValue("", $"\"{GetCurrentExecuteFileName()}\",1");

                    using (var shellkey = key.CreateSubKey(@"shell\open\command"))
                    {
                        shellkey.SetValue("", $"\"{GetCurrentExecuteFileName()}\" \"%1\"");
                    }
                }
            }
        }

        /// <summary>
        /// Runs forever, taking one client at a time. Each message is a 4-byte length prefix in
        /// machine byte order followed by that many UTF-8 bytes, matching what TrySendToPidAsync
        /// writes.
        /// </summary>
        public static async Task StartNativeLaunchListenerAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            while (true)
            {
                await AppPipeLine.WaitForConnectionAsync(cancellationToken);
                // The window is brought forward on every connection, even when the message turns
                // out to be empty or unreadable.
                GarbeRa.Services.Core.ServiceProvider.GetService<GarbeRa.Services.IUIService>().ForceShowApplicationOnScreen();
                StringBuilder messageBuilder = new StringBuilder();
                try
                {
                    byte[] lengthBytes = new byte[4];
                    await ReadExactAsync(AppPipeLine, lengthBytes, 4, cancellationToken);
                    // The length comes from the sender unchecked; a negative value makes the array
                    // allocation throw, and the catch below drops that message.
                    int messageLength = BitConverter.ToInt32(lengthBytes, 0);

                    byte[] msgBytes = new byte[messageLength];
                    await ReadExactAsync(AppPipeLine, msgBytes, messageLength, cancellationToken);
                    messageBuilder.Append(Encoding.UTF8.GetString(msgBytes));

                    lock (_listenNextRequestLock)
                    {
                        // If nobody is waiting, the message is dropped rather than queued.
                        _listenNextRequest?.Invoke(messageBuilder.ToString());
                        _listenNextRequest = null;
                    }
                }
                catch { }
                finally
                {
                    // The pipe must be disconnected before WaitForConnectionAsync can accept the
                    // next client.
                    AppPipeLine.Disconnect();
                    messageBuilder = null;
                }
            }
        }

        public static async Task<string> ListenNextNativeListenerRequestAsync(CancellationToken cancellationToken)
        {
            await _nativeLaunchSemaphoreSlim.WaitAsync(cancellationToken);
            try
            {
                // Continuations run asynchronously so the waiter does not resume inside the
                // listener's lock.
                var tcs = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
                using (cancellationToken.Register(() => { tcs.TrySetCanceled(cancellationToken); }))
                {
                    lock (_listenNextRequestLock)
                    {
                        _listenNextRequest = (value) => { tcs.TrySetResult(value); };
                    }
                    return await tcs.Task;
                }
            }
            finally
            {
                // Cleared on every exit, including cancellation, so a later message is not
                // delivered to a waiter that has finished.
                lock (_listenNextRequestLock)
                {
                    _listenNextRequest = null;
                }
                _nativeLaunchSemaphoreSlim.Release();
            }
        }

        public static async Task SendNativeUrlToPidAsync(string url)
        {
            var matchPid = Regex.Match(url, @"MIVENOR(\d+)MIVENOR");

            if (matchPid.Success && int.TryParse(matchPid.Groups[1].Value, out var originalTargetPid))
            {
                if (await TrySendToPidAsync(originalTargetPid, url))
                {
                    return;
                }
            }

            // Fallback: the first other running "GarbeRa.UI" process gets an empty message, which
            // only brings its window forward. If none is running, a new copy is started without
            // the link.
            var app = Process.GetProcessesByName("GarbeRa.UI").FirstOrDefault(p => p.Id != GetCurrentPID());

            if (app is not null)
            {
                await TrySendToPidAsync(app.Id);
            }
            else
            {
                Process.Start(new ProcessStartInfo
                {
                    FileName = GetCurrentExecuteFileName()
                });
            }
        }

        private static async Task<bool> TrySendToPidAsync(int targetPid, string data = "")
        {
            try
            {
                // Throws if the process no longer exists, which skips the connect and its 3-second
                // timeout.
                Process.GetProcessById(targetPid);
                using (var pipe = new NamedPipeClientStream(".", $"{APP_SCHEME_NAME}-{targetPid}", PipeDirection.Out))
                {
                    // A blocking connect with a 3000 ms timeout; it fails if the target listener
                    // is busy or not running.
                    pipe.Connect(3000);

                    var dataBytes = Encoding.UTF8.GetBytes(data);

                    await pipe.WriteAsync(BitConverter.GetBytes(dataBytes.Length));
                    await pipe.WriteAsync(dataBytes);
                    await pipe.FlushAsync();

                    return true;
                }
            }
            catch { }
            return false;
        }

        private static async Task ReadExactAsync(PipeStream pipe, byte[] buffer, int count, CancellationToken cancellationToken)
        {
            int read = 0;
            while (read < count)
            {
                int r = await pipe.ReadAsync(buffer, read, count - read, cancellationToken);
                // A zero-byte read means the writer closed early, so a partial message is never
                // returned.
                if (r == 0)
                {
                    throw new EndOfStreamException("PIPE CLOSED.");
                }
                read += r;
            }
        }
    }
}
