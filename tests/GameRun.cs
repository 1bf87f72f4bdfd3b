using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>
/// Plays the game as the host does, one game per process: a script of typed commands in, the output back.
/// </summary>
public class GameRun : IDisposable
{
    public string PrefsDir { get; } = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The system language the host reports (a SystemLanguage name), or null for its default.
    /// </summary>
    public string Language { get; set; }

    /// <summary>
    /// The folder of the config servers' answers the host reads (--server), or null for stubs/server.
    /// </summary>
    public string Server { get; set; }

    static DirectoryInfo Tfm()
    {
        return new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
    }

    /// <summary>
    /// The repository's root, from tests/bin/<Configuration>/<tfm>/.
    /// </summary>
    public static string Root()
    {
        return Tfm().Parent.Parent.Parent.Parent.FullName;
    }

    static string HostDll()
    {
        // tests/bin/<Configuration>/<tfm>/ -> host/bin/<Configuration>/<tfm>/Host.dll
        DirectoryInfo tfm = Tfm();
        return Path.Combine(Root(), "host", "bin", tfm.Parent.Name, tfm.Name, "Host.dll");
    }

    /// <summary>
    /// A fresh profile starts in level 1: play it through (a touch whenever the role sits in a
    /// cannon) and go home to the main menu.
    /// </summary>
    public static readonly string[] ToMainMenu = new[] { "wait 4" }
        .Concat(Enumerable.Repeat(new[] { "touch", "wait 1.2" }, 8).SelectMany(x => x))
        .Concat(new[] { "wait 2", "tap btn_Home", "wait 3" }).ToArray();

    /// <summary>
    /// Plays level 1 through, then these commands from the main menu.
    /// </summary>
    public string PlayFromMainMenu(params string[] commands)
    {
        return Play(ToMainMenu.Concat(commands).ToArray());
    }

    /// <summary>
    /// The last `show` in an output: its views line and its labels.
    /// </summary>
    public static string LastShow(string output)
    {
        int at = output.LastIndexOf("\nviews: ");
        return at < 0 ? "" : output.Substring(at + 1);
    }

    /// <summary>
    /// The texts of the labels named name in the last `show`.
    /// </summary>
    public static List<string> Labels(string output, string name)
    {
        return LastShow(output).Split('\n').Where(l => l.StartsWith("  " + name + ": "))
            .Select(l => l.Substring(name.Length + 4).TrimEnd('\r')).ToList();
    }

    /// <summary>
    /// The text of the first label named name in the last `show`, or null.
    /// </summary>
    public static string Label(string output, string name)
    {
        return Labels(output, name).FirstOrDefault();
    }

    /// <summary>
    /// The open views in the last `show`.
    /// </summary>
    public static List<string> Views(string output)
    {
        string show = LastShow(output);
        if (show.Length == 0)
        {
            return new List<string>();
        }
        string line = show.Split('\n')[0].TrimEnd('\r');
        return line.Substring("views: ".Length).Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries).ToList();
    }

    /// <summary>
    /// Runs the host with these commands (one a line) and returns what it printed.
    /// </summary>
    public string Play(params string[] commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + HostDll() + "\" --prefs \"" + PrefsDir + "\"" + (Language == null ? "" : " --lang " + Language) + (Server == null ? "" : " --server \"" + Server + "\""))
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

    /// <summary>
    /// Writes a profile before the first Play: these PlayerPrefs ints (levels cleared, props owned, stars ...).
    /// </summary>
    public void SeedPrefs(IDictionary<string, int> ints)
    {
        Directory.CreateDirectory(PrefsDir);
        File.WriteAllText(Path.Combine(PrefsDir, "playerprefs.json"), System.Text.Json.JsonSerializer.Serialize(new { ints = ints }));
    }

    public void Dispose()
    {
        if (Directory.Exists(PrefsDir))
        {
            Directory.Delete(PrefsDir, true);
        }
    }
}
