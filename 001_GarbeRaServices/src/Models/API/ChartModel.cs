
/*
 * Holds chart parameters, an export path and a page number.
 */
namespace GarbeRa.Services.Models.API;

public class ChartModel
{
    public ParamChartModel Params { get; set; }

    public string PathExport { get; set; }

    public int Page { get; set; }
}
