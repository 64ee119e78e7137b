/// <summary>
/// A car's side in season mode. The values match the saved team flag (1 cop, 2 mobster); Unknow is
/// every car outside season mode.
/// </summary>
public enum GameSeasonRole
{
    Unknow = 0,
    Cop = 1,
    Mobster = 2
}
