using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class JsonTests
	{
		[Fact]
		public void GameDataRoundTripsThroughWriterAndReader()
		{
			Equipment sword = new Equipment();
			sword.id = "w01";
			sword.level = "2";
			GameBaseInfo info = new GameBaseInfo();
			info.weapons = new Dictionary<string, Equipment[]> { { "w01", new Equipment[] { sword } } };
			Setting setting = new Setting();
			setting.language = SystemLanguage.Chinese;
			setting.musicOn = false;
			LocalUserData local = new LocalUserData();
			DateTime shown = new DateTime(2013, 5, 1, 8, 30, 0, DateTimeKind.Utc);
			local.ads = new Dictionary<string, DateTime> { { "ad1", shown } };

			string infoText = JsonWriter.Serialize(info);
			Assert.Contains("\"level\":\"2\"", infoText);
			Assert.Contains("\"e_level\":2", infoText);
			Equipment readSword = new JsonReader(infoText).Deserialize<GameBaseInfo>().weapons["w01"][0];
			Setting readSetting = new JsonReader(JsonWriter.Serialize(setting), new JsonReaderSettings()).Deserialize<Setting>();
			LocalUserData readLocal = new JsonReader(JsonWriter.Serialize(local)).Deserialize<LocalUserData>();

			Assert.Equal("w01", readSword.id);
			Assert.Equal(2, readSword.e_level);
			Assert.Equal(SystemLanguage.Chinese, readSetting.language);
			Assert.False(readSetting.musicOn);
			Assert.Equal(shown, readLocal.ads["ad1"]);
			Assert.Equal(DateTimeKind.Utc, readLocal.ads["ad1"].Kind);
		}

		[Fact]
		public void ReaderCoercesNumbersAndTextAndMatchesNamesExactly()
		{
			Equipment read = new JsonReader("{\"id\":7,\"e_level\":\"3\",\"unlock\":4,\"Unlock\":9,\"unknown\":1}").Deserialize<Equipment>();

			Assert.Equal("7", read.id);
			Assert.Equal(3, read.e_level);
			Assert.Equal(4, read.e_unlock);
		}
	}
}
