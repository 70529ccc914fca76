/*
 * Holds the options for a VStack command: fixed and stack field lists, both empty at construction,
 * with an all-fields flag for each, a blank-exclusion flag, a save path, and Type set to the
 * runtime class name.
 */
namespace GarbeRa.Services.Models.API;
public class VStackParameterCommand : BaseParameterCommand
{
    public List<string> FixedFields { get; set; } = new();
    public bool AllFixedField { get; set; }
    public List<string> StackFields { get; set; } = new();
    public bool AllStackField { get; set; }
    public bool IsExcludeBlanks { get; set; }
    public string? SavePath { get; set; }

    public VStackParameterCommand()
    {
        Type = GetType().Name;
    }
}
