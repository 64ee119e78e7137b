using System.Diagnostics;

/// <summary>Runs the built example in a child process (the games keep static state) with its
/// commands on standard input and a temporary prefs file, and returns what it printed.</summary>
public static class PlayerRun
{
    public static string NewPrefs() => Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

    public static string Run(string game, string commands, string prefs = null, string server = null)
    {
        var psi = new ProcessStartInfo("dotnet")
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
        psi.ArgumentList.Add(game);
        psi.ArgumentList.Add("--prefs");
        psi.ArgumentList.Add(prefs ?? NewPrefs());
        if (server != null)
        {
            psi.ArgumentList.Add("--server");
            psi.ArgumentList.Add(server);
        }
        using var p = Process.Start(psi);
        var err = p.StandardError.ReadToEndAsync();
        var output = p.StandardOutput.ReadToEndAsync();
        p.StandardInput.Write(commands.Replace("; ", "\n") + "\nquit\n");
        p.StandardInput.Close();
        if (!p.WaitForExit(180000)) { p.Kill(true); throw new TimeoutException(output.Result); }
        return output.Result + err.Result;
    }
}
