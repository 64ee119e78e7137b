/// <summary>
/// What the HUD overlay shows: a waiting spinner, a success or fail flash, or an alert box.
/// Waiting is the default an unshown HUDUI starts with.
/// </summary>
public enum HUDCategory
{
    HUDCategoryWaiting,
    HUDCategorySuccess,
    HUDCategoryFail,
    HUDCategoryAlert
}
