using System;
using System.IO;
using System.Reflection;

namespace GarbeRa.Tests
{
    /// <summary>
    /// The services as the program registers them at its start (Program.SetUp, behind which every
    /// try begins); the registry takes them once per process.
    /// </summary>
    internal static class TestServices
    {
        private static readonly object Gate = new object();
        private static bool registered;

        public static void EnsureRegistered()
        {
            lock (Gate)
            {
                if (!registered)
                {
                    EndBaseDirectoryWithSeparator();
                    GarbeRa.UI.Program.SetUp();
                    // Program.Main's next step, which makes the HTTP client the services call through.
                    GarbeRa.Services.Utils.APIUtils.CheckUseProxy().GetAwaiter().GetResult();
                    registered = true;
                }
            }
        }

        /// <summary>
        /// APIUtils finds the engine's exchange folder as BaseDirectory + "MIVENOR_PROCCESS_FILE",
        /// as an exe's base directory ends with a separator; the xunit runner's test AppDomain
        /// under Mono gives it without one, so the test host's base is given the separator here.
        /// </summary>
        private static void EndBaseDirectoryWithSeparator()
        {
            var domain = AppDomain.CurrentDomain;
            if (domain.BaseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString())) return;
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(domain);
            setup.ApplicationBase = domain.BaseDirectory + Path.DirectorySeparatorChar;
        }
    }
}
