/*
 * Wraps each call to the game server in a Unity coroutine. The coroutine builds a GET URL from a
 * parameter dictionary, waits on a WWW request, and reports back through public fields rather than
 * a return value. A caller starts one of the IEnumerator methods, waits for it to end, then reads
 * isSuccess and, for the query methods, result. Responses are read as text by getStringFromWWW and
 * parsed twice with JsonFx: first into an APIResult envelope, then, when the envelope reports
 * success, its resultObj text into the method's own type. All requests share the single www field
 * that progress reads, so one instance serves one request at a time. Two further methods fetch
 * files over WWW and write their bytes to the local data path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using JsonFx.Json;
using System.Text;


/// <summary>
/// There is no request queue: each coroutine overwrites www, isSuccess and result. Starting a
/// second call on the same instance before the first ends mixes their outcomes.
/// </summary>
public class GameAPIComponent
{
	/// <summary>
	/// Outcome of the last coroutine to finish. Some methods clear it to false when they start, and
	/// others leave the previous value in place until their response arrives, so it is meaningful
	/// only once the coroutine has completed.
	/// </summary>
	public bool isSuccess;
	/// <summary>
	/// Only commitBattleResult and commitDailyBattleResult set this to true, and nothing in this
	/// class sets it back to false. After the first battle commit it stays true for the life of the
	/// instance.
	/// </summary>
	public bool isFinished;
	/// <summary>
	/// Deserialized payload of the last query, typed per method (UserData, Versions, GameMaps,
	/// BattleResult, arrays and so on), so callers must cast it. Several methods clear it before
	/// sending, but getGameBasicData, getAds and the bonus, reward, task and gift-pack queries do
	/// not, so after a failure it can still hold an earlier call's object.
	/// </summary>
	public object result;
	
	/// <summary>
	/// The request in flight or last started. Methods that finish with Dispose set it back to null,
	/// while the action methods leave the completed request assigned here.
	/// </summary>
	private WWW www;
	/// <summary>
	/// Reader settings shared by the action and list methods; the first five queries and
	/// battleDailyStart build their own local settings instead.
	/// </summary>
	private JsonReaderSettings setting = new JsonReaderSettings();
	public GameAPIComponent()
	{
	}
	
	/// <summary>
	/// Download progress from 0 to 1 for the request held in www, or 1 when none is held, so a
	/// progress bar reads full between calls. downLoadLocalAsset uses a local WWW and is not
	/// reflected here.
	/// </summary>
	public float progress
	{
		get
		{
			if(www!=null)
				return www.progress;
			return 1.0f;
		}
	}
	/// <summary>
	/// Fetches the player's UserData. Unlike the other calls it identifies the player through
	/// Constrant.localData.uid, and it also sends the device identifier, channel and platform.
	/// </summary>
	public IEnumerator getUserData()
	{
		isSuccess = false;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","userbasic.getUserData");
		parameters.Add("deviceid",SystemInfo.deviceUniqueIdentifier);
		parameters.Add("uid",Constrant.localData.uid);
		parameters.Add("channel",Constrant.Channel);
		parameters.Add("platform",Constrant.Platform);
		
		string url = getUrl(parameters);
		result = null;
		www = new WWW(url);
		
		// Yielding the WWW suspends the coroutine until the download completes or fails; Unity
		// then resumes here with error and text filled in.
		yield return www;
		// A transport error skips parsing entirely, leaving isSuccess false and result null.
		if(www.error==null)
		{
			string resultStr = getStringFromWWW(www);
			JsonReaderSettings setting = new JsonReaderSettings();
			JsonReader jsonReader = new JsonReader (resultStr, setting);
			try{
				// The envelope is parsed first. If its isSuccess is false, the payload is ignored
				// and isSuccess stays false with nothing logged. A malformed body throws and lands
				// in the catch.
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				if(apiResult.isSuccess)
				{
					// resultObj carries the payload as its own JSON text, so a second reader
					// parses it into the concrete type. isSuccess becomes true only after that
					// parse succeeds.
					jsonReader = new JsonReader (apiResult.resultObj, setting);
					result = jsonReader.Deserialize<UserData>();
					isSuccess = true;
				}
			}catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
		
		// Disposing and nulling www releases the request and makes progress report 1 again.
		www.Dispose();
		www = null;
		yield break;
	}


    /// <summary>
    /// Asks for Versions data for this client's channel, platform and version. It follows the same
    /// two-step parse as getUserData but sends no uid.
    /// </summary>
    public IEnumerator getVersionsData()
    {
        isSuccess = false;
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("method", "gamebasic.getVersions");

        parameters.Add("channel", Constrant.Channel);
        parameters.Add("platform", Constrant.Platform);
		parameters.Add("version", Constrant.Version);

		

        string url = getUrl(parameters);
        result = null;
        www = new WWW(url);

        yield return www;
        if (www.error == null)
        {
            string resultStr = getStringFromWWW(www);
            JsonReaderSettings setting = new JsonReaderSettings();
            JsonReader jsonReader = new JsonReader(resultStr, setting);
            try {
                APIResult apiResult = jsonReader.Deserialize<APIResult>();
                if (apiResult.isSuccess)
                {
                    jsonReader = new JsonReader(apiResult.resultObj, setting);
                    result = jsonReader.Deserialize<Versions>();
                    isSuccess = true;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                isSuccess = false;
            }
        }

        www.Dispose();
        www = null;
        yield break;
    }


	/// <summary>
	/// Fetches GameMaps for the current user with the same envelope-then-payload parse.
	/// </summary>
	public IEnumerator getMapData()
	{
		isSuccess = false;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","gamebasic.getMapBaseInfo");
		parameters.Add("uid",Constrant.currentInfo.uid);
		
		string url = getUrl(parameters);
		result = null;
		www = new WWW(url);
		
		yield return www;
		if(www.error==null)
		{
			string resultStr = getStringFromWWW(www);
			JsonReaderSettings setting = new JsonReaderSettings();
			JsonReader jsonReader = new JsonReader (resultStr, setting);
			try{
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				if(apiResult.isSuccess)
				{
					jsonReader = new JsonReader (apiResult.resultObj, setting);
					result = jsonReader.Deserialize<GameMaps>();
					isSuccess = true;
				}
			}catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
		
		www.Dispose();
		www = null;
		yield break;
	}

	/// <summary>
	/// Fetches dailyTaskData for the current user at the difficulty held in
	/// Constrant.dailyDifficultyFactor.
	/// </summary>
	public IEnumerator getDailyTaskMap(){
		isSuccess = false;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","mapbasic.dailyChallengeMapdata");
		parameters.Add("uid",Constrant.currentInfo.uid);
		// The difficulty string goes into the URL exactly as stored, since getUrl does no
		// escaping.
		parameters.Add("difficulty",Constrant.dailyDifficultyFactor);
		
		string url = getUrl(parameters);
		result = null;
		www = new WWW(url);
		
		yield return www;
		if(www.error==null)
		{
			string resultStr = getStringFromWWW(www);
			JsonReaderSettings setting = new JsonReaderSettings();
			JsonReader jsonReader = new JsonReader (resultStr, setting);
			try{
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				if(apiResult.isSuccess)
				{
					jsonReader = new JsonReader (apiResult.resultObj, setting);
					result = jsonReader.Deserialize<dailyTaskData>();
					isSuccess = true;
				}
			}catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
		
		www.Dispose();
		www = null;
		yield break;
	}

	/// <summary>
	/// Reports whether filename exists in either the writable data path or the streaming-assets
	/// path, checking the data path first and stopping at the first hit.
	/// </summary>
	private bool isAssetFileExistInLocal(string filename){
		string path = Utility.getDataFilePath (filename);		
		if (File.Exists (path)) {
			return true;
		}		
		string path2 = Utility.getStreamAssetPath(filename);
		if (File.Exists(path2)) {
			return true;
		}				
		return false;		
	}
	
	/// <summary>
	/// Fetches GameBaseInfo for the current user. result is not cleared beforehand, so a failed
	/// call leaves the previous object in place.
	/// </summary>
	public IEnumerator getGameBasicData(){
		isSuccess = false;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","gamebasic.getGameBaseInfo");	
		parameters.Add("uid",Constrant.currentInfo.uid);
		
		string url = getUrl(parameters);		
		www = new WWW(url);
		
		yield return www;
		
		if(www.error==null)
		{
			string resultStr = getStringFromWWW(www);
			JsonReaderSettings setting = new JsonReaderSettings();
			JsonReader jsonReader = new JsonReader (resultStr, setting);
			try{
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				if(apiResult.isSuccess)
				{
					jsonReader = new JsonReader (apiResult.resultObj, setting);
					result = jsonReader.Deserialize<GameBaseInfo>();
					isSuccess = true;
				}
			}catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
		
		www.Dispose();
		www = null;
		yield break;
	}

	/// <summary>
	/// Action pattern, shared by the buy, use, upgrade, study and reward methods below. It sends
	/// one request and copies the envelope's isSuccess straight into isSuccess, with no payload
	/// read. isSuccess is not reset at the start, so until the response arrives it keeps the
	/// previous call's value.
	/// </summary>
	public IEnumerator deleteUser()
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","userbasic.deleteUser");
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		// Any transport error counts as failure; the body is not inspected.
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}
	/// <summary>
	/// Spends in-game currency on the shop item shopid, using the action pattern.
	/// </summary>
	public IEnumerator buyItem(string shopid)
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","shopbasic.gameCurrencyPay");
		parameters.Add("shopid",shopid);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}


	/// <summary>
	/// Adds method and uid to the caller's dictionary and sends every other entry as given.
	/// Dictionary.Add throws on a duplicate key, so the caller must not already include method or
	/// uid. The dictionary is left changed afterward, so passing the same one again throws before
	/// any request is sent.
	/// </summary>
	public IEnumerator checkPurchase(Dictionary<string,string> parameters)
	{
		// This throw happens on the coroutine's first step, not when checkPurchase is called,
		// because the iterator body runs only when Unity advances it.
		parameters.Add("method","shopbasic.checkPropsPay");
		parameters.Add("uid",Constrant.currentInfo.uid);
        string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}


	/// <summary>
	/// Sends herobasic.buyWeapon for weaponid, using the action pattern.
	/// </summary>
	public IEnumerator buyWeapon(string weaponid)
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","herobasic.buyWeapon");
		parameters.Add("weaponid",weaponid);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}

	/// <summary>
	/// Sends herobasic.useWeapon for weaponid, using the action pattern.
	/// </summary>
	public IEnumerator useWeapon(string weaponid)
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","herobasic.useWeapon");
		parameters.Add("weaponid",weaponid);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}

	/// <summary>
	/// Sends herobasic.upgradeWeapon for weaponid, using the action pattern after a one-frame
	/// delay.
	/// </summary>
	public IEnumerator upgradeWeapon(string weaponid)
	{
		// Unity waits one frame for any yielded value that is not a yield instruction, so the uid
		// and URL are read a frame after the coroutine starts.
		yield return 1;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","herobasic.upgradeWeapon");
		parameters.Add("weaponid",weaponid);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}


	/// <summary>
	/// Same one-frame delay and action pattern as upgradeWeapon, for herobasic.buyArmor.
	/// </summary>
	public IEnumerator buyArmor(string armorid)
	{
		yield return 1;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","herobasic.buyArmor");
		parameters.Add("armorid",armorid);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}

	/// <summary>
	/// Same one-frame delay and action pattern, for herobasic.useArmor.
	/// </summary>
	public IEnumerator useArmor(string armorid)
	{
		yield return 1;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","herobasic.useArmor");
		parameters.Add("armorid",armorid);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}

	/// <summary>
	/// Same one-frame delay and action pattern, for herobasic.upgradeArmor.
	/// </summary>
	public IEnumerator upgradeArmor(string armor)
	{
		yield return 1;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","herobasic.upgradeArmor");
		// The parameter is named armor but is sent under the key armorid, matching buyArmor and
		// useArmor.
		parameters.Add("armorid",armor);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}

	

	/// <summary>
	/// Sends herobasic.buyDecoration for decorationid, with no initial delay, using the action
	/// pattern.
	/// </summary>
	public IEnumerator buyDecoration(string decorationid)
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","herobasic.buyDecoration");
		parameters.Add("decorationid",decorationid);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}

	/// <summary>
	/// Sends herobasic.useDecoration for decorationid, using the action pattern.
	/// </summary>
	public IEnumerator useDecoration(string decorationid)
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","herobasic.useDecoration");
		parameters.Add("decorationid",decorationid);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}

	/// <summary>
	/// Sends herobasic.upgradeDecoration for decorationid, using the action pattern.
	/// </summary>
	public IEnumerator upgradeDecoration(string decorationid)
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","herobasic.upgradeDecoration");
		parameters.Add("decorationid",decorationid);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}


	/// <summary>
	/// Sends herobasic.studySkill for skillid, using the action pattern.
	/// </summary>
	public IEnumerator studySkill(string skillid)
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","herobasic.studySkill");
		parameters.Add("skillid",skillid);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}

	/// <summary>
	/// Sends herobasic.useSkill with both the skill and a slot index.
	/// </summary>
	public IEnumerator useSkill(string skillid,int index)
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","herobasic.useSkill");
		parameters.Add("skillid",skillid);
		// The index is sent as its decimal text, so 2 becomes index=2 in the query string.
		parameters.Add("index",index.ToString());
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}

	/// <summary>
	/// Sends herobasic.studyTalent, using the action pattern.
	/// </summary>
	public IEnumerator studyTalent(string talentid)
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","herobasic.studyTalent");
		parameters.Add("talentid",talentid);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		// result is cleared here, and since only the envelope is read afterward, it is null after
		// this call whatever the outcome.
		result = null;
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			} catch (Exception e) {
				Debug.LogError (e.Message);
				isSuccess = false;
			}
		}
		yield break;
	}

	/// <summary>
	/// Reports a finished battle on mapid, sending time and lostblood as decimal text; for example,
	/// time 95 and lostblood 3 become time=95&amp;lostblood=3.
	/// </summary>
	public IEnumerator commitBattleResult(string mapid,int time,int lostblood)
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","mapbasic.commitBattleResult");
		parameters.Add("mapid",mapid);
		parameters.Add("time",time.ToString());
		parameters.Add("lostblood",lostblood.ToString());
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		result = null;
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
				// isSuccess already took the envelope value above. If the BattleResult payload
				// then fails to parse, the catch turns it back to false and result stays null.
				if(apiResult.isSuccess)
				{
					jsonReader = new JsonReader(apiResult.resultObj, setting);
					result = jsonReader.Deserialize<BattleResult>();
				}
			} catch (Exception e) {
				Debug.LogError (e.Message);
				isSuccess = false;
			}
		}
		// Reached after success, transport error and parse error alike, so a poller can rely on it
		// to see that the call ended.
		isFinished = true;
	}

	/// <summary>
	/// Daily-challenge counterpart of commitBattleResult, with the same flow and the same
	/// BattleResult payload type.
	/// </summary>
	public IEnumerator commitDailyBattleResult(string mapid,int time,int lostblood)
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","mapbasic.commitDailyChallengeResult");
		parameters.Add("mapid",mapid);
		parameters.Add("time",time.ToString());
		parameters.Add("lostblood",lostblood.ToString());
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		result = null;
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
				if(apiResult.isSuccess)
				{
					jsonReader = new JsonReader(apiResult.resultObj, setting);
					result = jsonReader.Deserialize<BattleResult>();
				}
			} catch (Exception e) {
				Debug.LogError (e.Message);
				isSuccess = false;
			}
		}
		isFinished = true;
	}

	/// <summary>
	/// Sends herobasic.syntheticStone2 with only the uid. result is cleared and stays null, since
	/// only the envelope is read.
	/// </summary>
	public IEnumerator syntheticStone2()
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","herobasic.syntheticStone2");
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		result = null;
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			} catch (Exception e) {
				Debug.LogError (e.Message);
				isSuccess = false;
			}
		}
		yield break;
	}

	/// <summary>
	/// Same flow as syntheticStone2, for herobasic.syntheticStone3.
	/// </summary>
	public IEnumerator syntheticStone3()
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","herobasic.syntheticStone3");
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		result = null;
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			} catch (Exception e) {
				Debug.LogError (e.Message);
				isSuccess = false;
			}
		}
		yield break;
	}

	/// <summary>
	/// Sends mapbasic.battleStart for mapid, envelope only. result is cleared and stays null.
	/// </summary>
	public IEnumerator battleStart(string mapid)
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","mapbasic.battleStart");
		parameters.Add("uid",Constrant.currentInfo.uid);
		parameters.Add("mapid",mapid);
		string url = getUrl(parameters);
		result = null;
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			} catch (Exception e) {
				Debug.LogError (e.Message);
				isSuccess = false;
			}
		}
		yield break;
	}

	/// <summary>
	/// Starts a daily challenge on mapid at difficulty factor and parses the payload as
	/// dailyTaskArgument.
	/// </summary>
	public IEnumerator battleDailyStart(string mapid, string factor)
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","mapbasic.dailyChallengeStart");
		parameters.Add("uid",Constrant.currentInfo.uid);
		parameters.Add("mapid",mapid);
		parameters.Add("difficulty",factor);

		string url = getUrl(parameters);
		result = null;
		www = new WWW(url);

		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string resultStr = getStringFromWWW(www);
			JsonReaderSettings setting = new JsonReaderSettings();
			JsonReader jsonReader = new JsonReader (resultStr, setting);
			try{
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				// isSuccess is not set false at the start, so when the envelope reports failure it
				// keeps whatever value it held before this call.
				if(apiResult.isSuccess)
				{
					jsonReader = new JsonReader(apiResult.resultObj,setting);
					result = jsonReader.Deserialize<dailyTaskArgument>();
					isSuccess = true;
				}
			}catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
		yield break;
	}

	/// <summary>
	/// Sends mapbasic.resurrectionHero for mapid, envelope only; result is cleared and stays null.
	/// </summary>
	public IEnumerator resurrectionHero(string mapid)
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","mapbasic.resurrectionHero");
		parameters.Add("uid",Constrant.currentInfo.uid);
		parameters.Add("mapid",mapid);
		string url = getUrl(parameters);
		result = null;
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			} catch (Exception e) {
				Debug.LogError (e.Message);
				isSuccess = false;
			}
		}
		yield break;
	}


	/// <summary>
	/// Sends herobasic.buyBuffer for bufferid, using the action pattern.
	/// </summary>
	public IEnumerator buyBuffer(string bufferid)
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","herobasic.buyBuffer");
		parameters.Add("bufferid",bufferid);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}

	/// <summary>
	/// Fetches the ad list as AdsData[] with the two-step parse. isSuccess is reset first, so a
	/// failed envelope leaves it false.
	/// </summary>
	public IEnumerator getAds()
	{
		isSuccess = false;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","gamebasic.getAds");
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				if(apiResult.isSuccess)
				{
					jsonReader = new JsonReader (apiResult.resultObj, setting);
					result = jsonReader.Deserialize<AdsData[]>();
					isSuccess = true;
				}
			} catch (Exception e) {
				Debug.LogError (e.Message);
				isSuccess = false;
			}
		}
	}


	/// <summary>
	/// Fetches the list of consecutive-login prizes as Bonus[].
	/// </summary>
	public IEnumerator getDailyBonusList(){
		isSuccess = false;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","gamebasic.getConLoginPrizes");
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				if(apiResult.isSuccess)
				{
					jsonReader = new JsonReader (apiResult.resultObj, setting);
					result = jsonReader.Deserialize<Bonus[]>();
					isSuccess = true;
				}
			} catch (Exception e) {
				Debug.LogError (e.Message);
				isSuccess = false;
			}
		}		
	}

	/// <summary>
	/// Sends userbasic.conLoginPrize and parses the returned single Bonus.
	/// </summary>
	public IEnumerator getDailyBonus(){
		isSuccess = false;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","userbasic.conLoginPrize");
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				if(apiResult.isSuccess)
				{
					jsonReader = new JsonReader (apiResult.resultObj, setting);
					result = jsonReader.Deserialize<Bonus>();
					isSuccess = true;
				}
			} catch (Exception e) {
				Debug.LogError (e.Message);
				isSuccess = false;
			}
		}
	}

	/// <summary>
	/// Fetches the user's rewards as RewardData[].
	/// </summary>
	public IEnumerator userRewards(){
		isSuccess = false;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","userbasic.userRewards");
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				if(apiResult.isSuccess)
				{
					jsonReader = new JsonReader (apiResult.resultObj, setting);
					result = jsonReader.Deserialize<RewardData[]>();
					isSuccess = true;
				}
			} catch (Exception e) {
				Debug.LogError (e.Message);
				isSuccess = false;
			}
		}
	}


	/// <summary>
	/// Fetches the user's tasks as UserTaskData[].
	/// </summary>
	public IEnumerator getUserTasks(){
		isSuccess = false;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","userbasic.getUserTask");
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				if(apiResult.isSuccess)
				{
					jsonReader = new JsonReader (apiResult.resultObj, setting);
					result = jsonReader.Deserialize<UserTaskData[]>();
					isSuccess = true;
				}
			} catch (Exception e) {
				Debug.LogError (e.Message);
				isSuccess = false;
			}
		}
	}

	/// <summary>
	/// Fetches the gift packs offered for this channel and the device language as
	/// GiftPackageData[].
	/// </summary>
	public IEnumerator getGiftPacks(){
		isSuccess = false;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","gamebasic.getChannelGiftPack");
		// The language is the lower-cased name of Unity's SystemLanguage value; for example,
		// SystemLanguage.ChineseSimplified becomes chinesesimplified.
		string language = Application.systemLanguage.ToString().ToLower();
		
		parameters.Add("language",language);
		parameters.Add("channel",Constrant.Channel);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				if(apiResult.isSuccess)
				{
					jsonReader = new JsonReader (apiResult.resultObj, setting);
					result = jsonReader.Deserialize<GiftPackageData[]>();
					isSuccess = true;
				}
			} catch (Exception e) {
				Debug.LogError (e.Message);
				isSuccess = false;
			}
		}
	}

	/// <summary>
	/// Buys gift pack id. isSuccess is cleared first and set true only when the envelope succeeds;
	/// any payload is ignored.
	/// </summary>
	public IEnumerator buyGiftPack(string id){
		isSuccess = false;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","shopbasic.buyGiftPack");
		parameters.Add("id",id);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				if(apiResult.isSuccess)
				{
					isSuccess = true;
				}
			} catch (Exception e) {
				Debug.LogError (e.Message);
				isSuccess = false;
			}
		}
	}

	/// <summary>
	/// Sends userbasic.getUserRewards for id, using the action pattern.
	/// </summary>
	public IEnumerator getUserRewards(string id){
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","userbasic.getUserRewards");
		parameters.Add("id",id);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}

	/// <summary>
	/// Sends userbasic.getTaskRewards for id, using the action pattern.
	/// </summary>
	public IEnumerator getTaskRewards(string id){
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("method","userbasic.getTaskRewards");
		parameters.Add("id",id);
		parameters.Add("uid",Constrant.currentInfo.uid);
		string url = getUrl(parameters);
		www = new WWW(url);
		yield return www;
		if(www.error!=null)
		{
			isSuccess = false;
		}else
		{
			string stringResult = getStringFromWWW (www);
			JsonReader jsonReader = new JsonReader (stringResult, setting);
			try {
				APIResult apiResult = jsonReader.Deserialize<APIResult>();
				isSuccess = apiResult.isSuccess;
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
				isSuccess = false;
			}
		}
	}


	/// <summary>
	/// Requests the given url directly, not through getUrl, and never reads the response. A null or
	/// empty url skips the request.
	/// </summary>
	public IEnumerator commitAdsClicked(string url){
		isSuccess = false;		
		if(!string.IsNullOrEmpty(url)){			
			www = new WWW(url);
			yield return www;		
		}		
		// Set on every path, including a transport error or a skipped request.
		isSuccess = true;
	}

	/// <summary>
	/// Builds Constrant.SERVERAPI plus a query string, joining parameters in the dictionary's
	/// enumeration order. For example, {method=userbasic.deleteUser, uid=42} gives SERVERAPI
	/// followed by ?method=userbasic.deleteUser&amp;uid=42. Keys and values are appended as given,
	/// with no URL escaping, so a value containing &amp;, = or a space is sent as raw characters.
	/// </summary>
	private string getUrl(Dictionary<string,string> parameters)
	{
		StringBuilder urlbuilder = new StringBuilder(Constrant.SERVERAPI);
		// count only tells the first pair, which gets a question mark, from the rest, which get an
		// ampersand. An empty dictionary returns SERVERAPI unchanged.
		int count = 0;
		foreach(string key in parameters.Keys)
		{
			if(count==0)
			{
				urlbuilder.Append("?");
				urlbuilder.Append(key);
				urlbuilder.Append("=");
				urlbuilder.Append(parameters[key]);
			}else
			{
				urlbuilder.Append("&");
				urlbuilder.Append(key);
				urlbuilder.Append("=");
				urlbuilder.Append(parameters[key]);
			}
			count++;
		}
		// Every request URL, including the uid and any device identifier, is written to the Unity
		// log.
		Debug.Log (urlbuilder.ToString());
		return urlbuilder.ToString();
	}

	//download map package and save to local file system. 
	public IEnumerator downLoadMapPackage(string name){
		// Fetches the named file for this platform from the download endpoint under
		// Constrant.SERVERIP rather than SERVERAPI. The name is concatenated without escaping.
		isSuccess = false;
		www = new WWW(Constrant.SERVERIP + "download?filename=" + name +"&platform=" + Constrant.Platform);
		Debug.Log(www.url);
		yield return www;
		
		// The shared field can be cleared by another coroutine on this instance while this one
		// waits. In that case this one stops with isSuccess false.
		if(www == null){
			Debug.LogError("www is null!");
			yield break;
		}

		if(www.isDone && www.error == null){			

			// The body is saved only when the server labels it exactly application/octet-stream. A
			// text/html error page, or that type with a parameter such as a charset, counts as
			// failure and nothing is written.
			if(www.responseHeaders.ContainsKey("CONTENT-TYPE") && "application/octet-stream".Equals(www.responseHeaders["CONTENT-TYPE"]))
			{
				string targetPath = Utility.getDataFilePath(name);	
				// WriteAllBytes replaces any existing file of that name in the data path. An IO
				// exception here is not caught and ends the coroutine before www is disposed.
				File.WriteAllBytes(targetPath,www.bytes);
				isSuccess = true;
			}else
			{
				isSuccess = false;
			}
			
		}else
		{
			isSuccess = false;
		}
		www.Dispose();www = null;
		yield break;
	}


	public IEnumerator downLoadLocalAsset(string filename){	
		isSuccess = false;
		string targetPath = Utility.getDataFilePath(filename);
		string path2 = Utility.getStreamAssetPath(filename);	
		
		// This check is a plain substring test, so the prefix may appear anywhere in the path.
		if (path2.Contains("jar:file://")) {
			// A local WWW, separate from the field, so progress does not track this copy and other
			// calls on the instance cannot replace it.
			WWW www = new WWW(path2);
			
			if(www == null){
				Debug.LogError("ERROR");
				yield break;
			}				
			yield return www;
			// Success needs both no error and a byte array. Otherwise only the error text is
			// logged, and isSuccess stays false.
			if (www.error == null && www.bytes!=null) {
						
				Debug.LogError ("Try to copy file from " + path2 + " -> " + targetPath);
				File.WriteAllBytes (targetPath, www.bytes);
				isSuccess = true;	
				www.Dispose();www=null;			
			} else
				Debug.LogError (www.error);
		}
		yield break;
	}
	
	

	
	/// <summary>
	/// Returns the body as text only when the CONTENT-ENCODING header is absent, null or gzip in
	/// any letter case. Any other encoding, such as deflate, leaves the empty string. An exception
	/// while reading headers or text is logged and also yields the empty string, which the callers
	/// then hand to JsonReader.
	/// </summary>
	private string getStringFromWWW(WWW www)
	{
		string response = string.Empty;
		try{
			// The header key is looked up in upper case; a header stored under another spelling
			// counts as absent and the text is returned.
			if(!www.responseHeaders.ContainsKey("Content-Encoding".ToUpper())
			               ||www.responseHeaders["Content-Encoding".ToUpper()]==null)
			{
			    response = www.text;
			}else if(www.responseHeaders["Content-Encoding".ToUpper()].ToUpper().Equals("GZIP"))
			{
			    response = www.text;
			}
			
		}catch(Exception e)
		{
			Debug.LogError (e.ToString ());
		}
		// The returned text is logged even when it is empty.
		Debug.Log ("Response Result:"+response);
		return response;
	}
}
