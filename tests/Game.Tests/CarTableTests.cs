using Xunit;

public class CarTableTests
{
    [Fact]
    public void RankTableLoadsFromItsEmbeddedJsonAndScoresByTier()
    {
        CarLevelItem.LoadJson();
        CarLevelItem gold = CarLevelItem.GetCarLevel(11);
        Assert.Equal("Gold 5", gold.grade);
        Assert.Equal(1, gold.upgrade);
        Assert.Equal(180, gold.LevelScore());
        Assert.Null(CarLevelItem.GetCarLevel(36));
    }
}
