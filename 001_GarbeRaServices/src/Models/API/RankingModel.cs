/*
 * Holds one user's ranking snapshot for a day. Rank positions for app starts, executed commands
 * and average commands are kept at group, region and world scope, and each rank has a nullable
 * RANKING_STATUS. Login streaks and usage counts, averages and execution times follow. The string
 * fields start empty rather than null, and an unset rank reads as 0.
 */
using GarbeRa.Services.Constants;

namespace GarbeRa.Services.Models.API;
public class RankingModel
{
    public string UserId { get; set; } = string.Empty;

    public string NickName { get; set; } = string.Empty;

    public string GroupName { get; set; } = string.Empty;

    public string Region { get; set; } = string.Empty;

    /// <summary>
    /// RankDay has no default, so an unset value is DateTime.MinValue.
    /// </summary>
    public DateTime RankDay { get; set; }

    public int GroupRankAppStart { get; set; }

    /// <summary>
    /// A null status means no status was given, which is distinct from every RANKING_STATUS value.
    /// </summary>
    public RANKING_STATUS? GroupRankAppStartStatus { get; set; }

    public int GroupRankExcuteCommand { get; set; }

    public RANKING_STATUS? GroupRankExcuteCommandStatus { get; set; }

    public int GroupRankAverageExcuteComand { get; set; }

    public RANKING_STATUS? GroupRankAverageExcuteStatus { get; set; }

    public int RegionRankAppStart { get; set; }

    public RANKING_STATUS? RegionRankAppStartStatus { get; set; }

    public int RegionRankExcuteCommand { get; set; }

    public RANKING_STATUS? RegionRankExcuteCommandStatus { get; set; }

    public int RegionRankAverageExcuteCommand { get; set; }

    public RANKING_STATUS? RegionRankAverageExcuteCommandStatus { get; set; }

    public int WorldRankAppStart { get; set; }

    public RANKING_STATUS? WorldRankAppStartStatus { get; set; }

    public int WorldRankExcuteCommand { get; set; }

    public RANKING_STATUS? WorldRankExcuteCommandStatus { get; set; }

    public int WorldRankAverageExcuteComand { get; set; }

    public RANKING_STATUS? WorldRankAverageExcuteComandStatus { get; set; }

    public int NumberOfConsecutiveLoginDays { get; set; }

    public int NumberOfConsecutiveLoginMonths { get; set; }

    public int StartedAppThisMonthCount { get; set; }

    public int StartedAppCount { get; set; }

    public double AverageStartedAppCount { get; set; }

    public int ExcuteCommandThisMonthCount { get; set; }

    /// <summary>
    /// ExcuteCommandCount is a double, while the monthly count above it is an int.
    /// </summary>
    public double ExcuteCommandCount { get; set; }

    public double AverageExcuteCommandCount { get; set; }

    public double ExecutionCommandThisMonthTime { get; set; }

    public double ExecutionCommandTime { get; set; }

    public double AverageExecutionCommandTime { get; set; }
}
