/// <summary>
/// A plain record for one breeding entry: owner id, timing values, item type, style and a breeding
/// flag.
/// </summary>
public class BreedFish
{

    public string user_id;
    public int rm_time;
    public int itemType = 0;
    public string rs_style;
    public int start_time = 0;
    public bool breeding = false;

}
