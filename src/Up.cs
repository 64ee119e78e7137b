/// <summary>
/// The part an upgrade applies to, named after the SaveManager level it reads: engine sets speed,
/// tire the extra tire speed, armor the collision speed.
/// </summary>
public enum Up
{
    devEngineLevel,
    devTireLevel,
    devArmorLevel
}
