/// <summary>
/// 舞台的标准尺寸: the game is laid out for a 720x1280 portrait screen, and FitScreen scales from it
/// to the real one.
/// </summary>
public class StageConstant
{
    public const int STANDARD_WIDTH = 720;

    public const int STANDARD_HEIGHT = 1280;
}
