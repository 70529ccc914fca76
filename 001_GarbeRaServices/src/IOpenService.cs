/*
 * Declares table opening: building an open query from a name and optional type, opening from an
 * OpenExecResModel, and handling a parsed script.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IOpenService : IBaseService
    {
        void HandleOpenTable(BaseParsedScript model, string openModed = null);

        string CreateOpenQuery(string name, string type = null);

        TriggerExecResModel OpenTable(OpenExecResModel model);
    }
}
