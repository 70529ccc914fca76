/*
 * Extends the import command with a table name and a password, and sets Type to the runtime class
 * name.
 */
using GarbeRa.Services.Constants;
namespace GarbeRa.Services.Models.API;
public class ImportADBParameterCommand : ImportParameterCommand
{
	public string? TableName { get; set; }
	public string? Password { get; set; }
	public ImportADBParameterCommand()
	{
		Type = GetType().Name;
	}
}
