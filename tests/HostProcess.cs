// Test helper: the host example run as its own program, as a user runs it, fed typed commands.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public sealed class HostProcess : IDisposable
{
	readonly Process process;
	public string screen;

	public HostProcess(string prefsFile)
	{
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
		};
		start.Environment["PLAYERPREFS_FILE"] = prefsFile;
		process = Process.Start(start);
		screen = Read(null);
	}

	/// <summary>A prefs file holding a profile that owns and has selected car 1.</summary>
	public static string Profile(string name)
	{
		string file = Path.Combine(Path.GetTempPath(), "bet-race-" + name + ".prefs");
		File.WriteAllText(file, "i\tPlayer\t1\ni\tPlayer1Money\t1000\ni\tPlayer1FirstMoney\t1\ni\tPlayer1Car1Buyed\t1\ni\tCarSelectedPlayer1\t1\n");
		return file;
	}

	public static int FreePort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	string Read(string end)
	{
		var text = new StringBuilder();
		string line;
		while ((line = process.StandardOutput.ReadLine()) != null && line != end && !(end == null && line == ""))
			text.AppendLine(line);
		return text.ToString();
	}

	public string Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			process.StandardInput.WriteLine(command);
			screen = command == "quit" ? process.StandardOutput.ReadToEnd() : Read("----");
		}
		return screen;
	}

	/// <summary>Lets time pass until the screen shows the text, at most the given seconds.</summary>
	public bool WaitFor(string text, float seconds)
	{
		for (float waited = 0; waited < seconds && !screen.Contains(text); waited += 0.25f) Do("wait 0.25");
		return screen.Contains(text);
	}

	public bool Exited { get { return process.WaitForExit(10000); } }

	public void Dispose()
	{
		if (!process.HasExited) process.Kill();
		process.Dispose();
	}
}
