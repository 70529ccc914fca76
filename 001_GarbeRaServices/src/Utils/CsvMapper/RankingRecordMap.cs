/*
 * Tells CsvHelper how to map CSV columns to and from RankingModel. Each listed property is bound
 * to a header whose text is exactly that property's name, taken through nameof. The maps come in
 * blocks: group, region and world ranking values, each with its status columns, then login,
 * app-start and command counters and times. Because columns are matched by header name rather than
 * by position, the column order in an input file does not matter when reading.
 */
using CsvHelper.Configuration;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Utils.CsvMapper
{
    public class RankingRecordMap : ClassMap<RankingModel>
    {
        /// <summary>
        /// Every header comes from nameof, so renaming a property in RankingModel also renames its
        /// expected CSV header. Files written before such a rename no longer bind that column.
        /// Header spellings are exactly those of the property names.
        /// </summary>
        public RankingRecordMap()
        {
            // When writing, CsvHelper emits columns in the order the maps are registered, so
            // moving a Map line reorders the columns of the output file.
            Map(m => m.RankDay).Name(nameof(RankingModel.RankDay));
            Map(m => m.UserId).Name(nameof(RankingModel.UserId));
            Map(m => m.NickName).Name(nameof(RankingModel.NickName));
            Map(m => m.GroupName).Name(nameof(RankingModel.GroupName));
            Map(m => m.Region).Name(nameof(RankingModel.Region));
            Map(m => m.GroupRankAppStart).Name(nameof(RankingModel.GroupRankAppStart));
            Map(m => m.GroupRankAppStartStatus).Name(nameof(RankingModel.GroupRankAppStartStatus));
            Map(m => m.GroupRankExcuteCommand).Name(nameof(RankingModel.GroupRankExcuteCommand));
            Map(m => m.GroupRankExcuteCommandStatus).Name(nameof(RankingModel.GroupRankExcuteCommandStatus));
            Map(m => m.GroupRankAverageExcuteComand).Name(nameof(RankingModel.GroupRankAverageExcuteComand));
            Map(m => m.GroupRankAverageExcuteStatus).Name(nameof(RankingModel.GroupRankAverageExcuteStatus));

            Map(m => m.RegionRankAppStart).Name(nameof(RankingModel.RegionRankAppStart));
            Map(m => m.RegionRankAppStartStatus).Name(nameof(RankingModel.RegionRankAppStartStatus));
            Map(m => m.RegionRankExcuteCommand).Name(nameof(RankingModel.RegionRankExcuteCommand));
            Map(m => m.RegionRankExcuteCommandStatus).Name(nameof(RankingModel.RegionRankExcuteCommandStatus));
            Map(m => m.RegionRankAverageExcuteCommand).Name(nameof(RankingModel.RegionRankAverageExcuteCommand));
            Map(m => m.RegionRankAverageExcuteCommandStatus).Name(nameof(RankingModel.RegionRankAverageExcuteCommandStatus));

            Map(m => m.WorldRankAppStart).Name(nameof(RankingModel.WorldRankAppStart));
            Map(m => m.WorldRankAppStartStatus).Name(nameof(RankingModel.WorldRankAppStartStatus));
            Map(m => m.WorldRankExcuteCommand).Name(nameof(RankingModel.WorldRankExcuteCommand));
            Map(m => m.WorldRankExcuteCommandStatus).Name(nameof(RankingModel.WorldRankExcuteCommandStatus));
            Map(m => m.WorldRankAverageExcuteComand).Name(nameof(RankingModel.WorldRankAverageExcuteComand));
            Map(m => m.WorldRankAverageExcuteComandStatus).Name(nameof(RankingModel.WorldRankAverageExcuteComandStatus));

            // By default, CsvHelper's header validation fails when any mapped header, such as one
            // of these counters, is absent from an input file.
            Map(m => m.NumberOfConsecutiveLoginDays).Name(nameof(RankingModel.NumberOfConsecutiveLoginDays));
            Map(m => m.NumberOfConsecutiveLoginMonths).Name(nameof(RankingModel.NumberOfConsecutiveLoginMonths));
            Map(m => m.StartedAppThisMonthCount).Name(nameof(RankingModel.StartedAppThisMonthCount));
            Map(m => m.StartedAppCount).Name(nameof(RankingModel.StartedAppCount));
            Map(m => m.AverageStartedAppCount).Name(nameof(RankingModel.AverageStartedAppCount));
            Map(m => m.ExcuteCommandThisMonthCount).Name(nameof(RankingModel.ExcuteCommandThisMonthCount));
            Map(m => m.ExcuteCommandCount).Name(nameof(RankingModel.ExcuteCommandCount));
            Map(m => m.AverageExcuteCommandCount).Name(nameof(RankingModel.AverageExcuteCommandCount));
            Map(m => m.ExecutionCommandThisMonthTime).Name(nameof(RankingModel.ExecutionCommandThisMonthTime));
            Map(m => m.ExecutionCommandTime).Name(nameof(RankingModel.ExecutionCommandTime));
            Map(m => m.AverageExecutionCommandTime).Name(nameof(RankingModel.AverageExecutionCommandTime));
        }
    }
}
