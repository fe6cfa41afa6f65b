/// <summary>
/// Holds one global score that bubble hits and caught fish add to.
/// </summary>
public static class Scoreboard
{
    public static int Score;
}
