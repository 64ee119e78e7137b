/*
 * Loads the car rank and unlock tables, then checks that one rank level reports its grade, upgrade
 * and score, and that every coin unlock rule's statement names its coin condition.
 */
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
        // Level 36 must come back as null rather than throwing.
        Assert.Null(CarLevelItem.GetCarLevel(36));
    }

    [Fact]
    public void EachCoinUnlockRuleStatesTheCoinsItAsks()
    {
        CarUnlockItem.LoadJson();
        foreach (CarUnlockItem item in CarUnlockItem.items.Where(i => i.unlocktype == 1))
            Assert.Equal(item.condition + " Coins to Unlock", item.statement);
    }
}
