using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

// Runs the built Player in a working directory of its own (the game keeps its state in statics and PlayerPrefs.txt).
static class Player {
	/// <summary>
	/// A fresh temp directory per run, so no PlayerPrefs.txt carries over unless RunIn is given the
	/// same one.
	/// </summary>
	public static string NewDirectory () => Directory.CreateTempSubdirectory("trade").FullName;

	public static string[] Run (params string[] commands) => RunIn(NewDirectory(), commands);

	// Plays the commands, then end of input quits; returns what the Player printed, a line each.
	public static string[] RunIn (string directory, params string[] commands) {
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll")) {
			WorkingDirectory = directory, RedirectStandardInput = true, RedirectStandardOutput = true,
		};
		using Process player = Process.Start(start);
		player.StandardInput.Write(string.Join("\n", commands) + "\n");
		// Closing input is the end of input that quits the game; without it ReadToEnd never
		// returns.
		player.StandardInput.Close();
		// Read everything before WaitForExit, or a full output pipe stalls both processes.
		string output = player.StandardOutput.ReadToEnd();
		player.WaitForExit();
		// Blank printed lines are dropped too, not only the trailing newline.
		return output.Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	// As if the game had been closed that many seconds longer: moves the saved LogOutTime back.
	public static void Away (string directory, int seconds) {
		string file = Path.Combine(directory, "PlayerPrefs.txt");
		const string key = "LogOutTimeString=";
		// Seconds = 100 moves 12:00:00 back to 11:58:20.
		File.WriteAllLines(file, File.ReadAllLines(file).Select(line => !line.StartsWith(key) ? line
			: key + DateTime.Parse(line.Substring(key.Length), CultureInfo.InvariantCulture).AddSeconds(-seconds).ToString(CultureInfo.InvariantCulture)));
	}
}
