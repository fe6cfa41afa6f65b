// The start: `dotnet run --project examples/Play -- <scene>` lays out that game's scene as its scene
// file would, then plays it for a fixed number of frames with scripted input, printing what the
// scripts change.
using System;
using System.Collections.Generic;

public static class Program
{
    private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
    {
        { "prison", PrisonScene.Play },
        { "candy", CandyScene.Play },
        { "nails", NailsScene.Play },
        { "office", OfficeScene.Play },
        { "bubbles", BubblesScene.Play },
        { "zombie", ZombieScene.Play },
        { "platformer", PlatformerScene.Play },
    };

    public static int Main(string[] args)
    {
        if (args.Length != 1 || !scenes.ContainsKey(args[0]))
        {
            Console.Error.WriteLine("usage: Play <scene>, where scene is one of: " + string.Join(", ", scenes.Keys));
            return 2;
        }
        scenes[args[0]]();
        return 0;
    }
}
