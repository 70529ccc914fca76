using System;
using System.IO;

namespace GarbeRa.Tests
{
    internal static class TestFolders
    {
        /// <summary>A new empty folder under the system temp folder.</summary>
        public static string New()
        {
            var path = Path.Combine(Path.GetTempPath(), "garbera-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
