// The bubble game's scene: only the objects its scripts look up.
public static class BubbleScene
{
    public static void Build(string server)
    {
    }
}
