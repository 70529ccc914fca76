using System.Data;

namespace GarbeRa.Services.Models.API;

/// <summary>
/// The age result laid out as a display grid, with the row indexes of the stage headers, the
/// field-name rows, the key-field rows and the age rows, so the grid can style each kind.
/// </summary>
public class DataTableAgeModel
{
    public DataTable Data { get; set; }

    public List<int> IndexRowHeader { get; set; } = new List<int>();

    public List<int> IndexRowField { get; set; } = new List<int>();

    public List<int> IndexRowKeyField { get; set; } = new List<int>();

    public List<int> IndexRowAge { get; set; } = new List<int>();
}
