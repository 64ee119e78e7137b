/// <summary>
/// 玩家所处的阶段. A new player is at stage 0; PassLevelStatistic sets 1 after the first level and 2
/// after level 6. MainMapScript shows more buttons the higher the stage, ChoosePropScript and
/// TujianInfo hold features back below stages 2 and 3. Saved with LitJson under "playerStage".
/// </summary>
public class PlayerStage
{
    /// <summary>
    /// 阶段
    /// </summary>
    public int stage = 0;
}
