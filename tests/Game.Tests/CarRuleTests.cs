using Xunit;

/// <summary>The season week helpers the lobby's season entry rests on.</summary>
public class CarRuleTests
{
    [Fact]
    public void SeasonWeekRunsFromMondayToSunday()
    {
        Assert.Equal(new DateTime(2024, 6, 3), TimeUtil.GetCurrentMonday(new DateTime(2024, 6, 9, 23, 0, 0)));
        Assert.Equal(new DateTime(2024, 6, 9), TimeUtil.GetCurrentSunday(new DateTime(2024, 6, 3, 0, 0, 1)));
        Assert.Equal(2, (int)TimeUtil.GetDateDiff("day", new DateTime(2024, 6, 3), new DateTime(2024, 6, 5, 13, 0, 0)));
        var noon = new DateTime(2024, 6, 3, 12, 0, 0);
        Assert.Equal(noon, TimeUtil.Unix2DateTime(TimeUtil.DateTime2Unix(noon)));
        int now = TimeUtil.GetNowUnixTime();
        Assert.True(TimeUtil.isToday(now.ToString()));
        Assert.False(TimeUtil.isToday((now - 2 * 86400).ToString()));
        Assert.False(TimeUtil.isToday("never"));
    }
}
