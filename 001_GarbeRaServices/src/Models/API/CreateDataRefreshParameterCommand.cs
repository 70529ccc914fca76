/*
 * Describes a data refresh: tables to add and tables to delete, each starting as an empty list,
 * and an optional save path.
 */
namespace GarbeRa.Services.Models.API;
public class CreateDataRefreshParameterCommand : BaseParameterCommand
{
	public List<string> AddTables { get; set; } = new List<string>();
	public  List<string> DeleteTables { get; set; } = new List<string>();
    public string? SavePath { get; set; }

    public CreateDataRefreshParameterCommand()
    {
        Type = GetType().Name;
    }
}
