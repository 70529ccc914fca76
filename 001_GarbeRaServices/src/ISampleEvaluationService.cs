/*
 * Declares the SAMPLE_EVALUATION command. Execution returns a ParsedExecScriptSampleEvaluation,
 * the same type HandleSampleEvaluationOpenTab takes, alongside synchronous input validation and
 * temporary-file removal.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface ISampleEvaluationService : IBaseService
    {
        /// <summary>
        /// Thực thi lệnh SAMPLE_EVALUATION
        /// </summary>
        Task<ParsedExecScriptSampleEvaluation> ExecuteSampleEvaluation(SampleEvaluationModel sampleEvaluationModel, CallbackDelegate? callbackExecute = null);

        void ValidateInputParam(SampleEvaluationModel sampleEvaluationModel);

        void RemoveFileTemporary(ParsedScriptSampleEvaluation model);

        void HandleSampleEvaluationOpenTab(ParsedExecScriptSampleEvaluation model);
    }
}
