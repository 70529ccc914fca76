/*
 * Declares no members of its own, so it serializes exactly as BaseExecScript does.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
public class CreateDataChartExecResModel : BaseExecScript
{
}
