/// <summary>
/// How an AI car picks its next destination: a random point on the map or another car it chases.
/// Random is the default, so a new AI car wanders first.
/// </summary>
public enum AICarMoveType
{
    AICarMoveTypeRandom,
    AICarMoveTypeFollow
}
