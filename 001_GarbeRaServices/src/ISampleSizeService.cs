/*
 * Declares the SAMPLE_SIZE command: execution returning a ParsedExecScriptSampleSize with an
 * optional callback, async handling of a SampleSizeExecResModel, and synchronous validation of the
 * SampleSizeModel.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface ISampleSizeService : IBaseService
    {
        /// <summary>
        /// Thực thi lệnh SAMPLE_SIZE
        /// </summary>
        Task<ParsedExecScriptSampleSize> ExecuteSampleSize(SampleSizeModel sampleSizeModel, CallbackDelegate? callbackExecute = null);

        Task HandleSampleSize(SampleSizeExecResModel model);

        void ValidateInputParam(SampleSizeModel sampleSizeModel);

    }
}
