/*
 * Carries one settable file path string, FileFullPath, and nothing else.
 */
namespace GarbeRa.UI.TalraRen.CustomControl;

public class ModelCloseTab
{
    public string FileFullPath { get; set; }
}
