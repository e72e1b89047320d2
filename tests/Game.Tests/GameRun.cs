// Test helper: the game-server stand-in on one loopback port for the whole test run, and the player started on a fresh data folder.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Player;
using UnityEngine;

public sealed class GameRun : IDisposable
{
	public static readonly int Port = FreePort();
	public static readonly string Server = "http://127.0.0.1:" + Port + "/";

	public readonly StringWriter Output = new StringWriter();
	public readonly GamePlayer Player;
	readonly GameServer server;
	bool serving;
	readonly string data = Directory.CreateTempSubdirectory().FullName;

	// The game reads its server from GAME_SERVER once, when Constrant is first touched: set it before any test runs.
	[ModuleInitializer]
	internal static void PointTheGameAtTheServer()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", Server);
	}

	// user: "returning" or "new"; version: the version the server answers (null: the client's own).
	public GameRun(string user = "returning", string version = null, bool startServer = true)
	{
		Constrant.isDailyTask = false;
		server = new GameServer(AppContext.BaseDirectory, user, version);
		if (startServer)
			StartServer();
		Host.Reset();
		Host.LogHandler = (type, text) => Output.WriteLine(type + ": " + text);
		Player = new GamePlayer(Output);
		Player.Start(data, "LoadingScene");
	}

	public void StartServer()
	{
		server.Start(Port);
		serving = true;
	}

	// Applies the commands in order and returns what they printed.
	public string Do(params string[] commands)
	{
		int from = Output.GetStringBuilder().Length;
		foreach (string line in commands)
			Player.Apply(line);
		return Output.ToString().Substring(from);
	}

	// From the start to the menu, the daily bonus closed, then the commands.
	public string ToMenu(params string[] commands)
	{
		return Do(new[] { "wait 8", "click UICamera/DailyBonusView/Close", "wait 1" }.Concat(commands).ToArray());
	}

	public void Dispose()
	{
		if (serving)
			server.Stop();
		Host.Reset();
		Directory.Delete(data, true);
	}

	static int FreePort()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}
}
