/*
 * Adds nothing to BaseExecScript, so an import result carries only inherited members.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ImportExecResModel : BaseExecScript
    {
    }
}
