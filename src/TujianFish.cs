/// <summary>
/// Plain record for one catalogue fish, filled by LevelArrayJson.getTujian, including the localized
/// name and desc.
/// </summary>
public class TujianFish
{
    public int fishId = 0;
    public string style = null;
    public string name = null;
    public int getDiff = 0;
    public string desc = null;
    public string sex = null;
    public int appearLevel = 0;
    public int sort = 0;
}
