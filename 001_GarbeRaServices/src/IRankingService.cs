/*
 * Declares one async read of a RankingModel from an S3 bucket name and key.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IRankingService : IBaseService
    {
        Task<RankingModel> GetRankingFromS3(string bucketName, string key);
    }
}
