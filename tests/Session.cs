using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

// A player's session: the start in its own process, with its own data folder, fed commands on
// standard input.
public sealed class Session : IDisposable
{
    static readonly string Dir = Path.GetDirectoryName(typeof(Session).Assembly.Location);
    readonly Process process;
    readonly StringBuilder output = new StringBuilder();
    public readonly string Data;

    public Session(string data = null, string args = "")
    {
        Data = data ?? NewDataFolder();
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(Dir, "Host.dll") + "\" " + args)
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
        };
        start.Environment["PERSISTENT_DATA_PATH"] = Data;
        process = Process.Start(start);
    }

    // A data folder whose settings file (the game's own format: base64 XML and an Adler-32 checksum)
    // holds what a player who has played before would have.
    public static string Played(Action<App.XSettings> change = null)
    {
        App.XSettings settings = new App.XSettings { IntroductionPlayed = true, LastPlayedVersion = App.Version, AppRun = 1, LastPlayedTime = DateTime.Now };
        change?.Invoke(settings);
        StringWriter xml = new StringWriter();
        new XmlSerializer(typeof(App.XSettings)).Serialize(xml, settings);
        string folder = NewDataFolder();
        File.WriteAllText(Path.Combine(folder, "set1"), com.crypto.encodeStringBase64(xml.ToString()));
        File.WriteAllBytes(Path.Combine(folder, "csa1"), BitConverter.GetBytes(com.crypto.generateAdler32Checksum(xml.ToString())));
        return folder;
    }

    // The settings that the game saved, as XML.
    public string Settings() { return SettingsIn(Data); }

    public static string SettingsIn(string data) { return com.crypto.decodeStringBase64(File.ReadAllText(Path.Combine(data, "set1"))); }

    public static string NewDataFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "flapgame-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    // All that was read so far.
    public string Output { get { return output.ToString(); } }

    public Session Do(params string[] commands)
    {
        foreach (string c in commands) process.StandardInput.WriteLine(c);
        return this;
    }

    // The screen now, and what was printed before it since the last read.
    public string Screen()
    {
        Do("screen");
        StringBuilder part = new StringBuilder();
        string line;
        while ((line = process.StandardOutput.ReadLine()) != null)
        {
            part.AppendLine(line);
            if (line == "(end of screen)") break;
        }
        output.Append(part);
        return part.ToString();
    }

    // Ends the input and returns all that the session printed.
    public string End()
    {
        process.StandardInput.Close();
        output.Append(process.StandardOutput.ReadToEnd());
        process.WaitForExit();
        return output.ToString();
    }

    // Ends the process and removes the data folder (a later launch on the same folder ends first).
    public void Dispose()
    {
        if (!process.HasExited) process.Kill();
        process.WaitForExit();
        process.Dispose();
        if (Directory.Exists(Data)) Directory.Delete(Data, true);
    }

    // The text or texture shown by the first object at the end of the path, or null.
    public static string Shown(string screen, string path)
    {
        string[] all = AllShown(screen, path);
        return all.Length > 0 ? all[0] : null;
    }

    public static string[] AllShown(string screen, string path)
    {
        MatchCollection m = Regex.Matches(screen, "^  (?:\\S*/)?" + Regex.Escape(path) + " -?\\d+,-?\\d+ (.*)$", RegexOptions.Multiline);
        return m.Select(x => x.Groups[1].Value.Trim('"', '[', ']')).ToArray();
    }

    // The pixel of the first object at the end of the path, or null.
    public static int[] Position(string screen, string path) { return Positions(screen, path).FirstOrDefault(); }

    public static int[][] Positions(string screen, string path)
    {
        MatchCollection m = Regex.Matches(screen, "^  (?:\\S*/)?" + Regex.Escape(path) + " (-?\\d+),(-?\\d+) ", RegexOptions.Multiline);
        return m.Select(x => new[] { int.Parse(x.Groups[1].Value), int.Parse(x.Groups[2].Value) }).ToArray();
    }

    // Plays a flight as a player does: a tap on the right of the screen whenever the bird is below
    // the height it keeps to (the middle). Returns the last screen, once the time is
    // up, the bird is gone, or what was awaited was printed.
    public string Fly(float seconds, int height = 400, string awaited = null)
    {
        string screen = Screen();
        for (int step = 0; step < seconds * 30; step++)
        {
            int[] bird = Position(screen, "Body/BodySprite");
            if (bird == null || awaited != null && Output.Contains(awaited)) break;
            Do(bird[1] < height ? "tap 400 60" : "wait 0.03");
            screen = Screen();
        }
        // A touch ends on the frame after it began, and a frame with two touches counts as no tap: one
        // frame more lets the next command's tap count.
        Do("wait 0.01");
        return screen;
    }

    // How many times a line was printed alone.
    public int Count(string line) { return Regex.Matches(Output, "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count; }

    // The number a counter's digits show (its blank digits left out).
    public static string Counter(string screen, string counter)
    {
        string number = "";
        for (int i = 0; ; i++)
        {
            string digit = Shown(screen, counter + "/Digits/Digit" + i + "/Planes/Plane0");
            if (digit == null) return number;
            if (digit != "blank") number = digit + number;
        }
    }
}
