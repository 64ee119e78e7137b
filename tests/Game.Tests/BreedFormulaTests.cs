/*
 * Samples the breed roll two thousand times per parent star tier and checks each result range.
 * Tiers 9 and 10 stay in the upper ranks, tier 2 gives only 1 to 5, and tier 1 gives only 0.
 */
using System.Linq;
using Xunit;

public class BreedFormulaTests
{
    /// <summary>
    /// Two thousand draws make a missing rank unlikely, so the Contains(5) check on tier 10 is
    /// statistical rather than certain.
    /// </summary>
    static int[] Rolls(int stars) =>
        Enumerable.Range(0, 2000).Select(_ => BreedFormula.instance().getBreedResult(stars)).ToArray();

    [Fact]
    public void HighParentStarsNeverBreedALowFish()
    {
        Assert.All(Rolls(9), r => Assert.InRange(r, 3, 5));
        Assert.All(Rolls(10), r => Assert.InRange(r, 4, 5));
        Assert.Contains(5, Rolls(10));
    }

    [Fact]
    public void EveryRollOfAKnownTierHitsABranchAndUnknownTiersGiveNothing()
    {
        Assert.All(Rolls(2), r => Assert.InRange(r, 1, 5));
        Assert.All(Rolls(1), r => Assert.Equal(0, r));
    }
}
