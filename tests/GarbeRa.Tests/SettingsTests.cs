using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using Microsoft.Win32;
using Xunit;

namespace GarbeRa.Tests
{
    /// <summary>
    /// Settings, begun behind the licence check: the chart default settings form as the
    /// main window's menu shows it, and the start's proxy step with a proxy that asks for credentials.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void ChartDefaultSettings_ClosedByTheUser_ClosesAndGivesTheMainWindowBack()
        {
            TestServices.EnsureRegistered();
            bool closed = false, mainEnabled = false;

            FormChecksTests.OnFormsThread(() =>
            {
                using (var main = new Form())
                using (var settings = new global::Forms.ChartDefaultSettingsForm())
                {
                    main.Show();
                    int ticks = 0;
                    var timer = new System.Windows.Forms.Timer { Interval = 200 };
                    // The close box, then, should the form still be up four seconds later, an end to the wait.
                    timer.Tick += (s, e) => { if (++ticks == 1) settings.Close(); else if (ticks == 20) settings.Dispose(); };
                    timer.Start();
                    settings.ShowDialog(main);
                    timer.Dispose();
                    closed = ticks < 20;
                    mainEnabled = main.Enabled;
                }
            });

            Assert.True(closed);
            Assert.True(mainEnabled);
        }

        /// <summary>The proxy setting points at a proxy that answers every request 407; the user dismisses the form.</summary>
        [Fact]
        public async Task ProxyAskingForCredentials_ShowsTheProxyForm()
        {
            TestServices.EnsureRegistered();
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            _ = Task.Run(async () =>
            {
                byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 407 Proxy Authentication Required\r\nProxy-Authenticate: Basic realm=\"proxy\"\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                while (true)
                {
                    using (var client = await proxy.AcceptTcpClientAsync())
                    {
                        await client.GetStream().ReadAsync(new byte[4096], 0, 4096);
                        await client.GetStream().WriteAsync(answer, 0, answer.Length);
                    }
                }
            });
            const string internetSettings = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";
            using (var key = Registry.CurrentUser.CreateSubKey(internetSettings))
            {
                key.SetValue("ProxyEnable", 1, RegistryValueKind.DWord);
                key.SetValue("ProxyServer", "127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
            }
            bool shown = false;
            try
            {
                FormChecksTests.OnFormsThread(() =>
                {
                    // The proxy step runs off the forms thread, as Program.Main runs it before any form.
                    var start = Task.Run(() => APIUtils.CheckUseProxy());
                    FormChecksTests.Until(() =>
                    {
                        var form = Application.OpenForms.OfType<ProxySettingForm>().FirstOrDefault(f => f.Visible);
                        if (form != null) form.Invoke(new Action(form.Close));
                        shown |= form != null;
                        return start.IsCompleted;
                    });
                    start.GetAwaiter().GetResult();
                });
            }
            finally
            {
                using (var key = Registry.CurrentUser.CreateSubKey(internetSettings))
                {
                    key.DeleteValue("ProxyEnable", false);
                    key.DeleteValue("ProxyServer", false);
                }
                proxy.Stop();
                // Back to the plain client the other tests call through.
                await APIUtils.CheckUseProxy();
            }

            Assert.True(shown);
        }
    }
}
