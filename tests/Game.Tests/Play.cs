using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// Runs the game as a user does: a fresh server stand-in on free ports, the start program's scene
/// with a fresh home, and typed commands. A test class derives from it; Dispose ends both.
/// </summary>
public class Play : IDisposable
{
	public static readonly string repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
	Process server;
	public readonly string gateway;
	string home = Path.Combine(Path.GetTempPath(), "game-play-" + Guid.NewGuid().ToString("N"));
	readonly string homes;

	static int freePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int p = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return p;
	}

	public Play() : this(string.Empty)
	{
	}

	/// <summary>serverArgs: more options for the server stand-in (its --name list, versions, notice).</summary>
	public Play(string serverArgs)
	{
		int http = freePort(), tcp = freePort();
		DirectoryInfo bin = new DirectoryInfo(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory));
		string dll = Path.Combine(repo, "stubs/GameServer/bin", bin.Parent.Name, bin.Name, "GameServer.dll");
		server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --http " + http + " --tcp " + tcp
			+ " --pbs \"" + Path.Combine(repo, "StreamingAssets/pbs") + "\" " + serverArgs) { RedirectStandardOutput = true });
		server.StandardOutput.ReadLine();
		// The server prints a line a request: keep reading, so its output never fills up and stops it.
		server.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
		gateway = "127.0.0.1:" + http;
		homes = home;
		Program.setUp(gateway, Path.Combine(repo, "StreamingAssets"), home);
	}

	/// <summary>
	/// Starts the program again against the same server, on the same device (its home kept) or on
	/// a new one.
	/// </summary>
	public void restart(bool newDevice = false)
	{
		if (newDevice) {
			home = Path.Combine(homes, "device-" + Guid.NewGuid().ToString("N"));
		}
		HeartBeat.stop();
		Tcp.closeAll();
		Program.setUp(gateway, Path.Combine(repo, "StreamingAssets"), home);
	}

	public virtual void Dispose()
	{
		HeartBeat.stop();
		// Mail ids are the server's, and the next test's server counts them again: the player keeps none.
		StorageStruct.my.playerMails = null;
		StorageStruct.my.attackMails = null;
		NPanelManager.hideAllPanel();
		EngineHost.Reset();
		if (!server.HasExited) {
			server.Kill();
		}
		Directory.Delete(homes, true);
	}

	/// <summary>Runs the typed commands, one a line; returns what the program printed.</summary>
	public string run(string commands)
	{
		StringWriter output = new StringWriter();
		Program.run(new StringReader(commands), output);
		return output.ToString();
	}

	/// <summary>Runs the game until cond holds, at most seconds long; returns whether it held.</summary>
	public bool until(Func<bool> cond, double seconds = 10)
	{
		for (double t = 0; t < seconds; t += 0.1) {
			if (cond()) {
				return true;
			}
			run("wait 0.1");
		}
		return cond();
	}

	/// <summary>Buys the barbarian king on the server and raises him to level 5, where he holds his skill;
	/// the game reads him on its next way home.</summary>
	public static void kingOfLevelFive()
	{
		Net.Client().buyHero(1);
		for (int i = 0; i < 4; i++) {
			Net.Client().upgradeHero(1);
		}
	}

	/// <summary>Logs a new player in through the login button and waits for the home village.</summary>
	public void login()
	{
		run("wait 2\nclick UI Root/PanelLoading/OnClickButtonLogin\n");
		until(() => GLVar.isLogined && NPanelManager.topPanel == UIPMyAnchor.self && STown.buildings.Count > 0);
	}
}
