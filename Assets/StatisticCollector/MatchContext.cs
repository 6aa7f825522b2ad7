/// <summary>
/// Keeps one shared match state in static properties. StartMatch marks a match active, stores its
/// id and player count, and resets day, cycle and floor. EndMatch restores every value to its
/// default. Callers may change day, cycle, floor and player count at any time.
/// </summary>
public static class MatchContext
{
    public static bool IsInMatch { get; private set; } = false;
    public static string MatchId { get; private set; } = string.Empty;
    public static int DayCount { get; set; } = 0;            // 第几天
    public static string CycleType { get; set; } = "day";    // day / night
    public static uint Floor { get; set; } = 0;              // 当前层数
    public static int PlayerCount { get; set; } = 0;         // 当前玩家数量
    public static void StartMatch(string matchId, int playerCount)
    {
        IsInMatch = true;
        MatchId = matchId;
        PlayerCount = playerCount;
        // A new match starts at day 0, not 1.
        DayCount = 0;
        CycleType = "day";
        Floor = 0;
    }
    public static void EndMatch()
    {
        // Unlike StartMatch, this also zeroes PlayerCount and empties MatchId.
        IsInMatch = false;
        MatchId = string.Empty;
        DayCount = 0;
        CycleType = "day";
        Floor = 0;
        PlayerCount = 0;
    }
}
