/*
 * Carries a list of Relationship entries, empty at construction, and an optional save path for
 * this command.
 */
namespace GarbeRa.Services.Models.API;
public class DefineRelationChartParameterCommand : BaseParameterCommand
{
    public List<Relationship> Relationship { get; set; } = new List<Relationship>();
    public string? SavePath { get; set; }

    public DefineRelationChartParameterCommand()
    {
        Type = GetType().Name;
    }
}
