using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Plays the game as the host does, one game per process: a script of typed commands in, the output back.
/// </summary>
public class GameRun : IDisposable
{
    public string PrefsDir { get; } = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    static string HostDll()
    {
        // tests/bin/<Configuration>/<tfm>/ -> host/bin/<Configuration>/<tfm>/Host.dll
        DirectoryInfo tfm = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        DirectoryInfo configuration = tfm.Parent;
        DirectoryInfo root = configuration.Parent.Parent.Parent;
        return Path.Combine(root.FullName, "host", "bin", configuration.Name, tfm.Name, "Host.dll");
    }

    /// <summary>
    /// Runs the host with these commands (one a line) and returns what it printed.
    /// </summary>
    public string Play(params string[] commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + HostDll() + "\" --prefs \"" + PrefsDir + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        using (Process process = Process.Start(info))
        {
            process.ErrorDataReceived += (s, e) => { };
            process.BeginErrorReadLine();
            process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    public void Dispose()
    {
        if (Directory.Exists(PrefsDir))
        {
            Directory.Delete(PrefsDir, true);
        }
    }
}
