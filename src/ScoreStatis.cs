/// <summary>
/// 一局结束时的统计. BubbleCtrl.gameOver fills it and it travels as the body of game_over to the
/// Settlement panel.
/// </summary>
public class ScoreStatis
{
    /// <summary>
    /// 得分
    /// </summary>
    public int scores;

    /// <summary>
    /// 收集到的鱼的数量
    /// </summary>
    public int fishNum;

    /// <summary>
    /// 吃到的星星数量
    /// </summary>
    public int starNum;

    /// <summary>
    /// 移动的距离
    /// </summary>
    public int moveDistance;
}
