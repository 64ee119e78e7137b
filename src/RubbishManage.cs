/// <summary>
/// 垃圾的实体类, one entry of json/rubbishManage. LevelArrayJson keys them by rubbishId; style is also
/// the key of the rubbish in the player's items.
/// </summary>
public class RubbishManage
{
    /// <summary>
    /// 垃圾名
    /// </summary>
    public string name;

    /// <summary>
    /// ID, kept as text ("1" to "44").
    /// </summary>
    public string rubbishId;

    /// <summary>
    /// 图片名
    /// </summary>
    public string style;
}
