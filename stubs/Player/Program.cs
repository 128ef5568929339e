// The start: stands in for the Unity player that plays the game's scenes.
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
