// Tests of the game-server stand-in: the game's own GameAPIComponent calls answered by it on a free loopback port.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ServerTests
{
	[Fact]
	public void VersionsAndUserComeFromTheStandIn()
	{
		var server = new GameServer(AppContext.BaseDirectory, "returning", null);
		server.Start(GameRun.Port);
		try
		{
			string data = Directory.CreateTempSubdirectory().FullName;
			Host.SetDataFolders(data, data);
			Constrant.localData = new LocalUserData();
			Constrant.localData.uid = "";
			var api = new GameAPIComponent();

			Run(api.getVersionsData());
			Assert.True(api.isSuccess);
			Assert.Equal(Constrant.Version, ((Versions)api.result).version);
			Assert.NotNull(((Versions)api.result).basic);

			Run(api.getUserData());
			Assert.True(api.isSuccess);
			var user = (UserData)api.result;
			Assert.Equal("player-returning", user.uid);
			Assert.True(user.hero.map_stars.ContainsKey(Constrant.GUIDMAP));
		}
		finally
		{
			server.Stop();
			Directory.Delete(Application.persistentDataPath, true);
		}
	}

	// Steps the call's coroutine as a frame loop would, waiting while it yields a WWW in flight.
	static void Run(IEnumerator routine)
	{
		var clock = Stopwatch.StartNew();
		while (routine.MoveNext())
		{
			var www = routine.Current as WWW;
			while (www != null && !www.isDone && clock.Elapsed.TotalSeconds < 10)
				Thread.Sleep(10);
		}
	}
}
