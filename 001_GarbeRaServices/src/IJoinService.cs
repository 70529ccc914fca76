/*
 * Declares plain and fuzzy joins: each Execute method returns a BaseExecScript, and a matching
 * Handle method takes that join's own exec result model.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IJoinService : IBaseService
    {
        /// <summary>
        /// The callback defaults to null here, while ExecuteFuzzyJoin gives it no default and needs
        /// it passed, even as null.
        /// </summary>
        Task<BaseExecScript> ExecuteJoin(JoinModel model, CallbackDelegate callbackExecute = null);
        Task HandleJoin(JoinExecResModel model);
        /// <summary>
        /// Takes dynamic, so the argument's type is checked only at run time.
        /// </summary>
        void RemoveFileTemporary(dynamic obj);
        Task<BaseExecScript> ExecuteFuzzyJoin(FuzzyJoinModel model,CallbackDelegate? callbackExecute);
        Task HandleFuzzyJoin(FuzzyJoinExecResModel model);
    }
}
