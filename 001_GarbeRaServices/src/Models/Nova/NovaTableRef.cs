/*
 * A table's name and path, both defaulting to empty strings.
 */
namespace GarbeRa.Services.Models.Nova;

public class NovaTableRef
{
    public string Name { get; set; } = "";
    public string Path { get; set; } = "";
}
