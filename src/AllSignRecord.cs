/// <summary>
/// Holds one sign-in record: a reward level and a state, both starting at zero.
/// </summary>
public class AllSignRecord
{
    public int rewardLevel = 0;
    public int state = 0;
}
