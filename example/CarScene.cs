// The car game's scene: only the objects its scripts look up.
public static class CarScene
{
    public static void Build(string server)
    {
    }
}
