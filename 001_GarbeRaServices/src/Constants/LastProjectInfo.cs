/*
 * Holds a project's name alongside two path strings, FullPath and Path.
 */
namespace GarbeRa.Services.Constants
{
    public class LastProjectInfo
    {

        public string NameProject { get; set; }
        public string FullPath { get; set; }
        public string Path { get; set; }
    }
}
