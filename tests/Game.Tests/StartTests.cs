using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class StartTests : IDisposable
{
	static string repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
	Process server;
	string home = Path.Combine(Path.GetTempPath(), "game-start-" + Guid.NewGuid().ToString("N"));

	static int freePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int p = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return p;
	}

	public void Dispose()
	{
		HeartBeat.stop();
		NPanelManager.hideAllPanel();
		EngineHost.Reset();
		if (server != null && !server.HasExited) {
			server.Kill();
		}
		Directory.Delete(home, true);
	}

	[Fact]
	public void StartLogsInANewPlayerAndOpensTheHomeVillage()
	{
		int http = freePort(), tcp = freePort();
		DirectoryInfo bin = new DirectoryInfo(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory));
		string dll = Path.Combine(repo, "stubs/GameServer/bin", bin.Parent.Name, bin.Name, "GameServer.dll");
		server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --http " + http + " --tcp " + tcp
			+ " --pbs \"" + Path.Combine(repo, "StreamingAssets/pbs") + "\"") { RedirectStandardOutput = true });
		server.StandardOutput.ReadLine();

		Program.setUp("127.0.0.1:" + http, Path.Combine(repo, "StreamingAssets"), home);
		StringWriter output = new StringWriter();
		Program.run(new StringReader("wait 2\nclick UI Root/PanelLoading/OnClickButtonLogin\nwait 5\nscreen UI Root/UIPMyAnchor\nquit\n"), output);

		Assert.Same(UIPMyAnchor.self, NPanelManager.topPanel);
		Assert.StartsWith("Chief", StorageStruct.my.name);
		Assert.Equal(9, STown.buildings.Count);
		Assert.Equal(3, StorageStruct.my.obstacles.Count);
		string screen = output.ToString();
		Assert.Contains("unameLab \"" + StorageStruct.my.name + "\"", screen);
		Assert.Contains("goldLab \"5000\"", screen);
		Assert.Contains("bsLab \"500\"", screen);
	}
}
