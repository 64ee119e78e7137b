using PureMVC.Patterns;

/// <summary>
/// Proxy name that BubbleCtrl looks up ("scoredata_proxy"). It holds nothing: the round's score is
/// kept in InGameStatisScript and GameData.
/// </summary>
public class ScoreData : Proxy
{
    public ScoreData() : base("scoredata_proxy")
    {
    }
}
