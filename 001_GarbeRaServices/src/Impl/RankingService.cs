/*
 * Reads a ranking CSV from an S3 bucket and returns the row whose user id matches
 * AppSettingUtils.UserID. The object's text is parsed by CsvHelper through the RankingRecordMap
 * mapping.
 */
using System.Globalization;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;


namespace GarbeRa.Services.Impl
{
    public class RankingService : IRankingService, IBaseService
    {
        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        public static RankingService _rankingService;
        private readonly IAWSServices _awsServices;
        private RankingService()
        {
        }

        public static RankingService Instance
        {
            get
            {
                if (_rankingService == null)
                {
                    _rankingService = new RankingService();
                }

                return _rankingService;
            }
        }
        public async Task<RankingModel?> GetRankingFromS3(string bucketName, string key)
        {
            try
            {
                var payload = await _awsServices.GetObjectS3(bucketName, key);
                using var reader = new StringReader(payload);
                // Missing fields and bad data are ignored rather than thrown, blank lines are
                // skipped, and each field is trimmed. Invariant culture keeps number parsing
                // independent of the user's locale.
                using var csvReader = new CsvHelper.CsvReader(reader, new CsvHelper.Configuration.CsvConfiguration(CultureInfo.InvariantCulture)
                {
                    Delimiter = ",",
                    MissingFieldFound = null,
                    BadDataFound = null,
                    IgnoreBlankLines = true,
                    TrimOptions = CsvHelper.Configuration.TrimOptions.Trim,
                }, false);
                
                csvReader.Context.RegisterClassMap<Utils.CsvMapper.RankingRecordMap>();
                var records = new List<RankingModel>(csvReader.GetRecords<RankingModel>());

                // The first record whose UserId equals the current user wins. No match gives null.
                return records.Where(s=>s.UserId == AppSettingUtils.UserID).FirstOrDefault();
            }
            catch (Exception)
            {
                // Any failure, whether fetching, parsing or mapping, also gives null, so callers
                // cannot tell a failure from a missing user.
                return null;
            }
        }
    }
}
