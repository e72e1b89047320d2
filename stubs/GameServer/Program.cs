// Game-server stand-in: answers the game's open_api methods, file downloads (asset views, the language pack, pictures) and ad click reports on 127.0.0.1 from its Data, Assets and Images folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Settings: port = first argument, else PORT, else 8090; GAME_USER = new | returning (default
/// returning) picks the starting player; GAME_VERSION, when set, is answered as the server's client
/// version (with the data's forcUpgrade this asks an older client to upgrade). Progress lives in
/// memory only: a restart starts from the data files again.
/// </summary>
public class GameServer
{
	// Methods that change the player: the game applies the change itself once the server agrees.
	static readonly HashSet<string> changes = new HashSet<string> {
		"mapbasic.battleStart", "mapbasic.resurrectionHero", "userbasic.deleteUser",
		"shopbasic.gameCurrencyPay", "shopbasic.checkPropsPay", "shopbasic.buyGiftPack",
		"herobasic.buyWeapon", "herobasic.useWeapon", "herobasic.upgradeWeapon",
		"herobasic.buyArmor", "herobasic.useArmor", "herobasic.upgradeArmor",
		"herobasic.buyDecoration", "herobasic.useDecoration", "herobasic.upgradeDecoration",
		"herobasic.studySkill", "herobasic.useSkill", "herobasic.studyTalent",
		"herobasic.syntheticStone2", "herobasic.syntheticStone3", "herobasic.buyBuffer",
		"userbasic.getUserRewards", "userbasic.getTaskRewards" };

	static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	readonly string root;
	readonly string user;
	readonly string version;
	readonly byte[] key;
	// Maps with a star: those of the starting player and those won since the start.
	readonly HashSet<string> starred = new HashSet<string>();
	// Today's login prize once claimed (the player's conLoginPid).
	string claimedPrize = "";
	// This server's own address, for the ads' click reports.
	string self;
	HttpListener listener;

	public GameServer(string root, string user, string version)
	{
		this.root = root;
		this.user = user;
		this.version = version;
		key = Encoding.ASCII.GetBytes(File.ReadAllText(Path.Combine(root, "Resources", "Text", "keys.txt")));
		foreach (var star in Read("user_" + user)["hero"]["map_stars"].AsObject())
			starred.Add(star.Key);
	}

	public void Start(int port)
	{
		self = "http://127.0.0.1:" + port + "/";
		listener = new HttpListener();
		listener.Prefixes.Add(self);
		listener.Start();
		Task.Run(Serve);
	}

	public void Stop()
	{
		listener.Close();
	}

	static void Main(string[] args)
	{
		string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PORT");
		string user = Environment.GetEnvironmentVariable("GAME_USER");
		if (string.IsNullOrEmpty(port))
			port = "8090";
		var server = new GameServer(AppContext.BaseDirectory, string.IsNullOrEmpty(user) ? "returning" : user,
			Environment.GetEnvironmentVariable("GAME_VERSION"));
		server.Start(int.Parse(port));
		Console.WriteLine("game-server stand-in on http://127.0.0.1:" + port + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			try { Handle(context); }
			catch (Exception e) { Console.WriteLine(e); context.Response.StatusCode = 500; }
			context.Response.Close();
		}
	}

	void Handle(HttpListenerContext context)
	{
		var query = context.Request.QueryString;
		var response = context.Response;
		Console.WriteLine(context.Request.Url.PathAndQuery);
		byte[] body;
		if (context.Request.Url.AbsolutePath == "/open_api")
		{
			string payload = null;
			bool ok;
			try { ok = Answer(query["method"], query, out payload); }
			catch (Exception e) { Console.WriteLine(e.Message); ok = false; }
			body = Encoding.UTF8.GetBytes(new JsonObject { ["isSuccess"] = ok, ["resultObj"] = payload }.ToJsonString(plain));
			response.ContentType = "application/json";
		}
		else if (context.Request.Url.AbsolutePath == "/download" && (body = ReadFile(query["filename"])) != null)
			response.ContentType = "application/octet-stream";
		else if (context.Request.Url.AbsolutePath == "/adclick")
			body = new byte[0];
		else
		{
			response.StatusCode = 404;
			return;
		}
		response.ContentLength64 = body.Length;
		response.OutputStream.Write(body, 0, body.Length);
	}

	/// <summary>Asset views (.Asset) are sent DES-encrypted as the game stores them; language packs (.dat) and pictures are sent as they are.</summary>
	byte[] ReadFile(string name)
	{
		if (string.IsNullOrEmpty(name) || Path.GetFileName(name) != name)
			return null;
		string asset = Path.Combine(root, "Assets", name), image = Path.Combine(root, "Images", name);
		if (File.Exists(image))
			return File.ReadAllBytes(image);
		if (!File.Exists(asset))
			return null;
		if (!name.EndsWith(".Asset"))
			return File.ReadAllBytes(asset);
		using (var des = DES.Create())
		{
			des.Key = key;
			des.IV = key;
			byte[] plain = File.ReadAllBytes(asset);
			return des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
		}
	}

	bool Answer(string method, System.Collections.Specialized.NameValueCollection query, out string payload)
	{
		JsonNode result = null;
		switch (method)
		{
			case "gamebasic.getVersions":
				result = Read("versions");
				if (!string.IsNullOrEmpty(version))
					result["version"] = version;
				break;
			case "userbasic.getUserData":
				result = Read("user_" + user);
				if (claimedPrize != "")
					result["conLoginPid"] = claimedPrize;
				break;
			case "gamebasic.getConLoginPrizes": result = Read("bonus"); break;
			case "gamebasic.getAds":
				// A click report path in the data (adclick?...) is sent as a full address on this server.
				result = Read("ads");
				foreach (var ad in result.AsArray())
					if (ad["bak_url"].ToString().StartsWith("adclick"))
						ad["bak_url"] = self + ad["bak_url"];
				break;
			case "gamebasic.getMapBaseInfo": result = Read("maps"); break;
			case "gamebasic.getGameBaseInfo": result = Read("gamebasic"); break;
			case "gamebasic.getChannelGiftPack": result = Read("giftpacks"); break;
			case "userbasic.userRewards": result = Read("rewards"); break;
			case "userbasic.getUserTask": result = Read("tasks"); break;
			case "userbasic.conLoginPrize":
				// Today's prize is the one for the player's count of login days.
				string day = Read("user_" + user)["conLogin"].ToString();
				foreach (var bonus in Read("bonus").AsArray())
					if (bonus["day"].ToString() == day)
						result = bonus;
				claimedPrize = result?["_id"].ToString() ?? "";
				break;
			case "mapbasic.dailyChallengeMapdata":
				if (Read("daily")["factors"][query["difficulty"]] != null)
					result = new JsonObject { ["mapdata"] = FindMap(Read("daily")["mapid"].ToString()), ["enemies"] = Read("gamebasic")["enemies"].DeepClone() };
				break;
			case "mapbasic.dailyChallengeStart": result = Read("daily")["factors"][query["difficulty"]]?.DeepClone(); break;
			case "mapbasic.commitBattleResult":
			case "mapbasic.commitDailyChallengeResult":
				result = Commit(FindMap(query["mapid"]), int.Parse(query["time"]), int.Parse(query["lostblood"]));
				break;
			default:
				payload = null;
				return changes.Contains(method);
		}
		payload = result?.ToJsonString(plain);
		return result != null;
	}

	/// <summary>
	/// The map's first rewards on its first win, its next rewards after that; three stars, one
	/// less for a time over startime and one less for blood lost over starblood.
	/// </summary>
	JsonNode Commit(JsonNode map, int time, int lostblood)
	{
		if (map == null)
			return null;
		string mapid = map["mapid"].ToString(), kind = starred.Contains(mapid) ? "next" : "first";
		int score = 3;
		if (Number(map, "startime") > 0 && time > Number(map, "startime"))
			score--;
		if (Number(map, "starblood") > 0 && lostblood > Number(map, "starblood"))
			score--;
		var goods = new JsonObject();
		if (!string.IsNullOrEmpty(map["extraid"]?.ToString()))
			goods[map["extraid"].ToString()] = Number(map, "extranum");
		starred.Add(mapid);
		return new JsonObject {
			["own_gold"] = Number(map, kind + "gold"), ["own_diamond"] = Number(map, kind + "diamond"),
			["own_exp"] = Number(map, kind + "exp"), ["own_goods"] = goods, ["own_score"] = score };
	}

	JsonNode FindMap(string mapid)
	{
		var maps = Read("maps");
		if (maps["guide"]["mapid"].ToString() == mapid)
			return maps["guide"].DeepClone();
		foreach (var art in maps["arts"].AsArray())
			foreach (var map in art["maps"].AsArray())
				if (map["mapid"].ToString() == mapid)
					return map.DeepClone();
		return null;
	}

	static int Number(JsonNode node, string name)
	{
		string text = node[name]?.ToString();
		return string.IsNullOrEmpty(text) ? 0 : int.Parse(text);
	}

	JsonNode Read(string name)
	{
		return JsonNode.Parse(File.ReadAllText(Path.Combine(root, "Data", name + ".json")));
	}
}
