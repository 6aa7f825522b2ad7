/*
 * Checks that EndMatch resets everything StartMatch and the later setters changed. The id goes
 * back to empty, the counts and Floor to zero, and CycleType to "day".
 */
using Xunit;

public class MatchContextTests
{
    [Fact]
    public void EndMatchResetsWhatStartMatchSet()
    {
        MatchContext.StartMatch("match", 3);
        MatchContext.DayCount = 2;
        MatchContext.CycleType = "night";
        MatchContext.Floor = 4;
        Assert.True(MatchContext.IsInMatch);
        Assert.Equal(("match", 3), (MatchContext.MatchId, MatchContext.PlayerCount));

        MatchContext.EndMatch();

        Assert.False(MatchContext.IsInMatch);
        // Floor compares as 0u, so it is an unsigned value.
        Assert.Equal(("", 0, 0, "day", 0u), (MatchContext.MatchId, MatchContext.PlayerCount, MatchContext.DayCount, MatchContext.CycleType, MatchContext.Floor));
    }
}
