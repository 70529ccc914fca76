using GarbeRa.Services.Constants;

namespace GarbeRa.Services.Models.API;
/// <summary>
/// The three file counts are plain ints with no check between them; nothing here forces imported
/// plus failed to equal the total.
/// </summary>
public class ImportEmailFolderParameterCommand : ImportEmailParameterCommand
{
    /// <summary> Total number of files</summary>
    public int TotalFileCount { get; set; }
    /// <summary> Number of imported files</summary>
    public int ImportedFileCount { get; set; }
    /// <summary> Number of files can not be imported</summary>
    public int CannotImportFileCount { get; set; }

    public ImportEmailFolderParameterCommand()
    {
        // Runs after the base constructors, so Type ends up as this class's name.
        Type = GetType().Name;
    }
}
