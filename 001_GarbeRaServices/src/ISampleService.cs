/*
 * Declares the SAMPLE command: execution returning a ParsedExecScriptSample with an optional
 * callback, synchronous validation of the SampleModel, and async handling of a SampleExecResModel.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface ISampleService : IBaseService
    {
        /// <summary>
        /// Thực thi lệnh SAMPLE
        /// </summary>
        Task<ParsedExecScriptSample> ExecuteSample(SampleModel sampleModel, CallbackDelegate? callbackExecute = null);

        void ValidateInputParam(SampleModel sampleModel);

        Task HandleSample(SampleExecResModel model);

    }
}
