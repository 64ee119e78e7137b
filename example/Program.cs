// The short start: plays the host's part. It builds the scene of one game (only the objects its
// scripts look up), applies the settings and runs the stand-in player on typed commands.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string game = args.Length > 0 ? args[0] : "";
        string prefs = "prefs.json";
        string server = null;
        for (int i = 1; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            if (args[i] == "--server") server = args[i + 1].TrimEnd('/') + "/";
        }
        if (game != "bubble" && game != "car")
        {
            Console.Error.WriteLine("usage: example bubble|car [--server URL] [--prefs FILE]");
            return 2;
        }
        PlayerPrefs.FilePath = prefs;
        if (game == "bubble") BubbleScene.Build(server);
        else CarScene.Build(server);
        Player.Run(Console.In, Console.Out);
        return 0;
    }
}
