using System.Threading;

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
                    GarbeRa.UI.Program.SetUp();
                    registered = true;
                }
            }
        }
    }
}
