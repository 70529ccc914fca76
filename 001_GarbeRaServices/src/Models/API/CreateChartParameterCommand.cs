/*
 * Holds the options for a chart-creation command as nullable properties: chart type, lists of
 * AxisField for each axis role, output path, tab page, axis rotations, data label, legend and
 * title settings, size and position, slicer style, chart id, and axis minimum and maximum values.
 * Nothing is validated here, and any option left out stays null. The constructor sets the
 * inherited Type to the runtime class name.
 */
namespace GarbeRa.Services.Models.API;
public class CreateChartParameterCommand : BaseParameterCommand
{
    public string? ChartType { get; set; }
    public List<AxisField>? XAxisFields { get; set; }
    public List<AxisField>? YAxisFields { get; set; }
    public List<AxisField>? CategoryAxisFields { get; set; }
    public List<AxisField>? ColumnAxisFields { get; set; }
    public List<AxisField>? ColumnLegendAxisFields { get; set; }
    public List<AxisField>? ColumnYAxisFields { get; set; }
    public List<AxisField>? DetailAxisFields { get; set; }
    public List<AxisField>? FieldAxisFields { get; set; }
    public List<AxisField>? LegendAxisFields { get; set; }
    public List<AxisField>? LineYAxisFields { get; set; }
    public List<AxisField>? ValueAxisFields { get; set; }
    public string? OutputPath { get; set; }
    public int? Tabpage { get; set; }
    public int? XAxisRotate { get; set; }
    public int? YAxisRotate { get; set; }
    public int? SecondaryYAxisRotate { get; set; }
    public string? DataLabel { get; set; }
    public string? DataLabelType { get; set; }
    public string? LegendPosition { get; set; }
    public string? TitlePosition { get; set; }
    public string? TitleText { get; set; }
    public int? ChartWidth { get; set; }
    public int? ChartHeight { get; set; }
    public int? ChartX { get; set; }
    public int? ChartY { get; set; }

    public string? SlicerStyle { get; set; }
    public bool? DefaultJson { get; set; }
    public string? ChartId { get; set; }
    /// <summary>
    /// The axis bounds are strings, not numbers, so this class does no range check or parsing; a
    /// null leaves that bound with no value.
    /// </summary>
    public string? AxisXValueMin { get; set; }
    public string? AxisXValueMax { get; set; }
    public string? AxisYValueMin { get; set; }
    public string? AxisYValueMax { get; set; }
    public string? SecondaryAxisYValueMin { get; set; }
    public string? SecondaryAxisYValueMax { get; set; }

    public CreateChartParameterCommand()
    {
        // GetType().Name returns the runtime class name, so a direct instance records
        // "CreateChartParameterCommand", and a derived class would record its own name instead.
        Type = GetType().Name;
    }
}
