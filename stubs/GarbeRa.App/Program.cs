// Stand-in for GarbeRa.App.exe, the maker's native analytics engine (not part of this repository).
namespace GarbeRa.App
{
    internal static class Program
    {
        private static int Main(string[] args) => 0;
    }
}
