/*
 * Static helpers for a Unity game. They build file paths, load and save game state files, scale to
 * the screen, convert coordinates, find enemies with physics overlap spheres, and list the art
 * assets that still have to be downloaded. Most load/save pairs serialize an object to JSON with
 * JsonFx, encode it as UTF-8 and write it through Encryptor with Constrant.SecKey. The matching
 * loaders read it back through Decrypt and deserialize it, and give null or an empty default when
 * the file is absent or decryption fails. Settings are the exception and are stored as plain JSON
 * text. Several methods read or fill shared static fields on Constrant, so call order matters.
 * initDeviceInfo fills the screen size used by the device branch of the screen-point conversion,
 * and Constrant.baseInfo must be loaded before getArtResource indexes its enemies.
 */
using UnityEngine;
using System.IO;
using System.Text;
using JsonFx.Json;
using System;
using System.Security.Cryptography;
using System.Net;
using System.Collections.Generic;
using SimpleRTS;

/// <summary>
/// 工程中常用的实用函数集合。
/// </summary>
public class Utility
{
    /// <summary>
    /// 判断游戏服务器是否可以连接
    /// </summary>
    public static bool isServerConnectable()
    {
        // Only resolves the host name in Constrant.SERVERIP over DNS and opens no connection, so
        // true means the name resolved, not that the server answers. The lookup blocks the calling
        // thread. A name that cannot be resolved surfaces as an exception from
        // Dns.GetHostAddresses rather than as false.
        IPAddress[] adds = Dns.GetHostAddresses(Constrant.SERVERIP);
        if (adds == null || adds.Length == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 获得某一个应用数据文件的完整路径。
    /// </summary>
    public static string getDataFilePath(string fileName)
    {
        // Joins the persistent data folder and fileName with "/". For example, "a.json" gives
        // "<persistentDataPath>/a.json". An empty fileName gives the folder path with a trailing
        // slash, which clearCurrentGameInfo uses to list the folder itself.
        StringBuilder sb = new StringBuilder();
        sb.Append(Application.persistentDataPath);
        sb.Append("/");
        return sb.Append(fileName).ToString();
    }

    public static string getStreamAssetPath(string fileName)
    {
        // Builds the path under streamingAssetsPath without checking that the file exists.
        return Application.streamingAssetsPath + "/" + fileName;
    }

    /// <summary>
    /// 获得某一个Asset文件路径
    /// </summary>
    public static string getAssetFilePath(string fileName)
    {
        // try first to load asset from streamingAssetsPath.
        string filePath = getStreamAssetPath(fileName);
        // The streaming assets copy wins whenever both locations hold the file.
        if (File.Exists(filePath))
        {
            return filePath;
        }
        // then try to load asset from persistentDataPath.
        filePath = getDataFilePath(fileName);
        if (File.Exists(filePath))
        {
            return filePath;
        }

        // The logged path is the persistent data path from the second probe. Callers must handle
        // the null returned after it.
        Debug.Log("The file:" + filePath + " not found!");

        return null;
    }

    public static bool isAssetFileExists(string fileName)
    {
        string filePath = getStreamAssetPath(fileName);
        FileInfo f = new FileInfo(filePath);
        // Checks the streaming assets path first. Both outcomes of this check are logged at error
        // level, the hit included.
        if (f.Exists)
        {
            Debug.LogError("The file:" + filePath + " found!");
            return true;
        }
        else
        {
            Debug.LogError("The file:" + filePath + " found!   sddsdsdsssdsddssd");
        }
        // Probes the same streaming path again through File.Exists. An existing file has already
        // returned above, so this line is reached only when FileInfo reported the file missing.
        if (File.Exists(filePath))
        {
            return true;
        }

        Debug.LogError("The file:" + filePath + " not found!");

        // Falls back to the persistent data folder, the same second location used by
        // getAssetFilePath.
        filePath = getDataFilePath(fileName);
        if (File.Exists(filePath))
        {
            return true;
        }
        Debug.LogError("The file:" + filePath + " not found!");
        return false;
    }

    /// <summary>
    /// clear Current Game Info(Base Info except User's info)
    /// </summary>
    public static void clearCurrentGameInfo()
    {
        // Lists only the top-level files of the persistent data folder, not subfolders. It deletes
        // every file whose full path contains ".Asset", with an ordinal, case-sensitive match.
        // Settings, user data and the other saved files stay unless their paths contain that text.
        DirectoryInfo dir = new DirectoryInfo(Utility.getDataFilePath(string.Empty));
        FileInfo[] fileinfos = dir.GetFiles();
        foreach (FileInfo info in fileinfos)
        {
            if (info.FullName.Contains(".Asset"))
            {
                info.Delete();
            }
        }
    }

    /// <summary>
    /// 载入游戏的设置信息
    /// </summary>
    public static void loadSettingInfo()
    {
        // On first run the file is missing. Defaults are built from the system language with all
        // four flags on and written at once, so later launches take the else branch. This file is
        // plain JSON, unlike the encrypted files below.
        string filePath = Utility.getDataFilePath(Constrant.GameSettingFileName);
        if (!File.Exists(filePath))
        {
            Constrant.settingInfo = new Setting();

            Constrant.settingInfo.language = Application.systemLanguage;
            Constrant.settingInfo.detail = true;
            Constrant.settingInfo.quality = true;
            Constrant.settingInfo.musicOn = true;
            Constrant.settingInfo.soundOn = true;
            saveSettingInfo();
        }
        else
        {
            // Nothing here catches exceptions, so a missing permission or malformed JSON
            // propagates to the caller.
            string content = File.ReadAllText(filePath);
            JsonReader reader = new JsonReader(content);
            Constrant.settingInfo = reader.Deserialize<Setting>();
        }
    }

    public static void loadLocalUserData()
    {
        // Loads the encrypted local user record into Constrant.localData.
        string filePath = Utility.getDataFilePath(Constrant.GameLocalUserDataName);
        if (!File.Exists(filePath))
        {
            // On first run an empty record is created with an empty uid, two empty talk lists and
            // an empty ad timestamp dictionary, then saved at once so the encrypted file exists on
            // the next launch.
            Constrant.localData = new LocalUserData();
            Constrant.localData.uid = string.Empty;
            Constrant.localData.talkDataBefore = new List<string>();
            Constrant.localData.talkDataAfter = new List<string>();
            Constrant.localData.ads = new Dictionary<string, DateTime>();
            saveLocalUserData();
        }
        else
        {
            // If Decrypt returns null because of a read or cipher failure, Constrant.localData
            // keeps whatever it held before, possibly null. A later saveLocalUserData then writes
            // nothing while it stays null.
            byte[] arr = Decrypt(filePath, Constrant.SecKey);
            if (arr != null)
            {
                string content = Encoding.UTF8.GetString(arr);

                JsonReader reader = new JsonReader(content);
                Constrant.localData = reader.Deserialize<LocalUserData>();
            }
        }
    }

    public static void saveLocalUserData()
    {
        // Skipped while localData is null. Otherwise Encryptor recreates the file with
        // FileMode.Create, so the whole previous content is replaced.
        if (Constrant.localData != null)
        {
            string output = JsonWriter.Serialize(Constrant.localData);
            Encryptor(Encoding.UTF8.GetBytes(output), Utility.getDataFilePath(Constrant.GameLocalUserDataName), Constrant.SecKey);
        }
    }

    public static Versions loadVersions()
    {
        string filePath = Utility.getDataFilePath(Constrant.GameVersionFileName);
        Versions v;
        // A missing file yields a Versions with empty strings and an empty resource map. It is
        // returned but not written to disk; only saveVersions persists it.
        if (!File.Exists(filePath))
        {
            v = new Versions();
            v.basic = string.Empty;
            v.map = string.Empty;
            v.conloginprize = string.Empty;
            v.resource = new Dictionary<string, string>();
            return v;

        }
        else
        {
            // A successful decryption returns whatever the JSON deserializes to.
            byte[] bytes = Decrypt(filePath, Constrant.SecKey);
            if (bytes != null)
            {
                string content = Encoding.UTF8.GetString(bytes);
                JsonReader reader = new JsonReader(content);
                v = reader.Deserialize<Versions>();
                return v;
            }
        }
        // Reached only when the file exists but Decrypt returned null. It yields the same empty
        // Versions as a missing file, so callers cannot tell the two apart.
        v = new Versions();
        v.basic = string.Empty;
        v.map = string.Empty;
        v.conloginprize = string.Empty;
        v.resource = new Dictionary<string, string>();
        return v;
    }

    public static void saveVersions(Versions v)
    {
        // A null argument is ignored and leaves the previous file untouched.
        if (v != null)
        {
            string output = JsonWriter.Serialize(v);
            Encryptor(Encoding.UTF8.GetBytes(output), Utility.getDataFilePath(Constrant.GameVersionFileName), Constrant.SecKey);
        }
    }

    /// <summary>
    /// 读取游戏签到活动数据
    /// </summary>
    /// <returns>返回读取的数据，没有则返回null</returns>
    public static Bonus[] loadBonusData()
    {
        // Stays null both when the file is missing and when decryption fails, so callers get null
        // for either cause.
        Bonus[] bonuses = null;
        string filePath = Utility.getDataFilePath(Constrant.BonusFileName);
        if (File.Exists(filePath))
        {
            byte[] contents = Decrypt(filePath, Constrant.SecKey);
            if (contents != null)
            {
                string content = Encoding.UTF8.GetString(contents);

                JsonReader reader = new JsonReader(content);
                bonuses = reader.Deserialize<Bonus[]>();
            }
        }
        return bonuses;
    }

    /// <summary>
    ///保存签到活动数据 
    /// </summary>
    public static void saveBonusData(Bonus[] bonuses)
    {
        // A null array leaves the old file in place. An empty array is serialized and written,
        // replacing it.
        if (bonuses != null)
        {
            string output = JsonWriter.Serialize(bonuses);
            Encryptor(Encoding.UTF8.GetBytes(output), Utility.getDataFilePath(Constrant.BonusFileName), Constrant.SecKey);
        }
    }

    /// <summary>
    /// 读取游戏广告数据
    /// </summary>
    /// <returns>返回读取的数据，没有则返回null</returns>
    public static AdsData[] loadAdsData()
    {
        // Same pattern as loadBonusData: null for a missing file or a failed decryption.
        AdsData[] datas = null;
        string filePath = Utility.getDataFilePath(Constrant.GameAdsFileName);
        if (File.Exists(filePath))
        {
            byte[] contents = Decrypt(filePath, Constrant.SecKey);
            if (contents != null)
            {
                string content = Encoding.UTF8.GetString(contents);
                JsonReader reader = new JsonReader(content);
                datas = reader.Deserialize<AdsData[]>();
            }
        }
        return datas;
    }

    public static void saveAdsData(AdsData[] datas)
    {
        if (datas != null)
        {
            // Serializes the whole array and replaces the previous ads file.
            string output = JsonWriter.Serialize(datas);
            Encryptor(Encoding.UTF8.GetBytes(output), Utility.getDataFilePath(Constrant.GameAdsFileName), Constrant.SecKey);
        }

    }

    /// <summary>
    /// 载入游戏的地图资源数据
    /// </summary>
    public static GameMaps loadMapData()
    {
        // Returns the maps instead of storing them. saveMapBaseInfo writes from Constrant.maps, so
        // a load followed by a save round-trips only if the caller stores the result there.
        GameMaps maps = null;

        string filePath = Utility.getDataFilePath(Constrant.GameMapFilenName);
        if (File.Exists(filePath))
        {
            byte[]  contents= Decrypt(filePath,Constrant.SecKey);
            if (contents != null)
            {
                string content = Encoding.UTF8.GetString(contents);

                JsonReader reader = new JsonReader(content);
                maps = reader.Deserialize<GameMaps>();
            }
        }

        return maps;

    }
    /// <summary>
    /// 保存游戏的地图资源数据
    /// </summary>
    public static void saveMapBaseInfo()
    {
        if (Constrant.maps != null)
        {
            string output = JsonWriter.Serialize(Constrant.maps);
            Encryptor(Encoding.UTF8.GetBytes(output), Utility.getDataFilePath(Constrant.GameMapFilenName), Constrant.SecKey);
        }
    }

    /// <summary>
    /// 读取游戏初始所有Data数据
    /// </summary>
    public static GameBaseInfo loadGameBasicData()
    {
        // Returns the base data instead of storing it. saveGameBaseInfo writes Constrant.baseInfo,
        // and getArtResource reads Constrant.baseInfo.enemies, so the caller is expected to assign
        // the result there.
        GameBaseInfo baseData = null;
        string filePath = Utility.getDataFilePath(Constrant.GameBaseFileName);
        if (File.Exists(filePath))
        {
            byte[] contents = Decrypt(filePath, Constrant.SecKey);
            if (contents != null)
            {
                string content = Encoding.UTF8.GetString(contents);

                JsonReader reader = new JsonReader(content);
                baseData = reader.Deserialize<GameBaseInfo>();
            }
        }

        return baseData;
    }
    /// <summary>
    /// 保存游戏的初始Data数据
    /// </summary>
    public static void saveGameBaseInfo()
    {
        // Ignored while Constrant.baseInfo is null, so the previous file is kept.
        if (Constrant.baseInfo != null)
        {
            string output = JsonWriter.Serialize(Constrant.baseInfo);
            Encryptor(Encoding.UTF8.GetBytes(output), Utility.getDataFilePath(Constrant.GameBaseFileName), Constrant.SecKey);
        }
    }
    /// <summary>
    /// 保存游戏的设置
    /// </summary>
    public static void saveSettingInfo()
    {
        if (Constrant.settingInfo != null)
        {
            string output = JsonWriter.Serialize(Constrant.settingInfo);
            // Written as plain text, matching the unencrypted read in loadSettingInfo.
            File.WriteAllText(Utility.getDataFilePath(Constrant.GameSettingFileName), output);
        }
    }


    public static void initDeviceInfo()
    {
        // Caches the current screen size on Constrant. The device branch of
        // switchWorldPointToScreenPoint reads it, so this must run before that branch is used and
        // again after the resolution changes.
        Constrant.SCREEN_WIDTH = Screen.width;
        Constrant.SCREEN_HEIGHT = Screen.height;
        float SCREEN_ASPECT = 1.5f;
        // The 1.0f factor forces float division. For example, 1024x768 gives 1.333, 960x640 gives
        // exactly 1.5, and 1136x640 gives 1.775. The reference aspect of 1.5 equals 960/640.
        float ASPECT = 1.0f * Constrant.SCREEN_WIDTH / Constrant.SCREEN_HEIGHT;
        if (SCREEN_ASPECT > ASPECT)
        {
            // A screen narrower than 3:2 scales by width. For example, 1024x768 gives 1024/960 ≈
            // 1.067.
            Constrant.DeviceScale = 1.0f * Constrant.SCREEN_WIDTH / 960;
        }
        else if (SCREEN_ASPECT == ASPECT)
        {
            // The exact-match branch and the wider branch compute the same height-based scale. For
            // example, 960x640 and 1136x640 both give 640/640 = 1.0. The float comparison is
            // exact, so a ratio off by rounding falls into one of the other branches.
            Constrant.DeviceScale = 1.0f * Constrant.SCREEN_HEIGHT / 640;
        }
        else
        {
            Constrant.DeviceScale = 1.0f * Constrant.SCREEN_HEIGHT / 640;
        }
    }


    public static Vector3  switchWorldPointToScreenPoint(Vector3 thePoint)
    {
        if (Camera.main == null)
        {
            // With no main camera a fixed point is returned. Its z of 8 differs from the 25 set on
            // the normal path.
            return new Vector3(0, 0, 8);
        }
        Vector3 center = Vector3.zero;
        if (Application.isEditor)
        {
            // The editor uses the camera's pixel size, while the device uses the cached Constrant
            // size. pixelWidth is an int, so /2 truncates, for example 1025 gives 512.
            center = new Vector3(Camera.main.pixelWidth / 2, Camera.main.pixelHeight / 2, 0);
        }
        else
        {
            center = new Vector3(Constrant.SCREEN_WIDTH / 2f, Constrant.SCREEN_HEIGHT / 2f, 0);
        }
        // WorldToScreenPoint gives pixels from the bottom-left corner, and subtracting the center
        // turns that into an offset from the screen middle. For example, on 1136x640 a point
        // projecting to (700, 400) becomes (132, 80).
        Vector3 ret_pos = Camera.main.WorldToScreenPoint(thePoint);
        // Screens wider than 2047 pixels halve the offset. For example, on 2048x1536 with center
        // (1024, 768), a point at (1524, 1000) gives (500, 232)/2 = (250, 116).
        if (Screen.width > 2047)
        {
            ret_pos = (ret_pos - center) / 2;
        }
        else
        {
            ret_pos = ret_pos - center;
        }
        // fix up the Z so that the cursor appears on the plane we clicked
        ret_pos.z = 25;
        return ret_pos;
    }
    /// <summary>
    /// Same computation against a caller-supplied camera. There is no null guard here, so camera
    /// must be non-null.
    /// </summary>
    public static Vector3 switchWorldPointToScreenPoint(Camera camera,Vector3 thePoint)
    {

        Vector3 center = Vector3.zero;
        if (Application.isEditor)
        {
            center = new Vector3(camera.pixelWidth / 2, camera.pixelHeight / 2, 0);
        }
        else
        {
            center = new Vector3(Constrant.SCREEN_WIDTH / 2f, Constrant.SCREEN_HEIGHT / 2f, 0);
        }
        Vector3 ret_pos = camera.WorldToScreenPoint(thePoint);
        if (Screen.width > 2047)
        {
            ret_pos = (ret_pos - center) / 2;
        }
        else
        {
            ret_pos = ret_pos - center;
        }
        // fix up the Z so that the cursor appears on the plane we clicked
        ret_pos.z = 25;
        return ret_pos;
    }

    public static Vector3 getDeltaDistanceFromScreenToWorldZ(Vector3 fromScreenPoint, Vector3 toScreenPoint, float offsetZ)
    {
        // ScreenToWorldPoint treats z as distance from the camera. Using offsetZ minus the
        // camera's z puts the point on the world plane z = offsetZ when the camera looks along
        // world +Z. For example, a camera at z = -10 with offsetZ = 0 uses a distance of 10.
        fromScreenPoint = new Vector3(fromScreenPoint.x, fromScreenPoint.y, offsetZ-Camera.mainCamera.transform.position.z);
        Vector3 fromWorldPoint = Camera.mainCamera.ScreenToWorldPoint(fromScreenPoint);
        Debug.Log("fromScreenPoint:" + fromScreenPoint + ",result:" + fromWorldPoint);

        toScreenPoint = new Vector3(toScreenPoint.x, toScreenPoint.y, offsetZ-Camera.mainCamera.transform.position.z);
        Vector3 toWorldPoint = Camera.mainCamera.ScreenToWorldPoint(toScreenPoint);
        Debug.Log("toScreenPoint:" + toScreenPoint + ",result:" + toWorldPoint);

        // The result is the world-space movement between the two screen points on that plane, for
        // example a drag delta. Both conversions are logged on every call.
        return toWorldPoint - fromWorldPoint;
    }

    public static int getSoldierLayer(Camp camp)
    {
        // Camp.CampA maps to the A layers, and any other Camp value falls through to the B layers.
        // These are layer indices, which callers shift into bit masks.
        if (camp == Camp.CampA)
        {
            return Constrant.CampASoldierLayer;
        }
        return Constrant.CampBSoldierLayer;
    }

    public static int getBuildLayer(Camp camp)
    {
        if (camp == Camp.CampA)
        {
            return Constrant.CampABuildLayer;
        }
        return Constrant.CampBBuildLayer;
    }

    public static int getBossLayer(Camp camp)
    {
        if (camp == Camp.CampA)
        {
            return Constrant.CampAHeroLayer;
        }
        return Constrant.CampBHeroLayer;
    }

    public struct HitObjectDistance
    {
        /// <summary>
        /// The constructor leaves distance at 0 for the caller to set after measuring.
        /// </summary>
        public HitObjectDistance(bool canOrNot, Vector3 p, GameObject obj)
        {
            canHit = canOrNot;
            point = p;
            target = obj;
            distance = 0;
        }
        public bool canHit;
        public Vector3 point;
        public float distance;
        public GameObject target;
    }

    /// <summary>
    /// 返回周围一个敌人目标的游戏物件对象
    /// </summary>
    /// <param name="point">目标点</param>
    /// <param name="radius">查询范围半径</param>
    /// <param name="camp">搜寻阵营</param>
    /// <returns>敌人游戏物件对象</returns>
    public static GameObject foundAttackEnemy(Vector3 point, float radius, Camp camp)
    {
        GameObject obj = null;

        // Searches three layer groups in a fixed priority order: soldiers, then heroes, then
        // buildings. Each group gets its own OverlapSphere query. An attackable soldier anywhere
        // in the radius therefore wins over a nearer building. Within a group the first match in
        // OverlapSphere order wins, not the nearest one.
        LayerMask layerMask = 1<<getSoldierLayer(camp);
        Collider[] colliders = Physics.OverlapSphere(point, radius,layerMask);
        foreach (Collider c in colliders)
        {
            // Only colliders that carry a FootPrintComponent whose canAttack() returns true
            // qualify.
            FootPrintComponent f = c.GetComponent<FootPrintComponent>();
            if(f!=null && f.canAttack())
            {
                obj = c.gameObject;
                return obj;
            }
        }

        layerMask = 1 << getBossLayer(camp);
        colliders = Physics.OverlapSphere(point, radius, layerMask);
        foreach (Collider c in colliders)
        {
            FootPrintComponent f = c.GetComponent<FootPrintComponent>();
            if (f != null && f.canAttack())
            {
                obj = c.gameObject;
                return obj;
            }
        }

        // Buildings are checked last. If no group has an attackable collider, obj is still null.
        layerMask = 1 << getBuildLayer(camp);
        colliders = Physics.OverlapSphere(point, radius, layerMask);
        foreach (Collider c in colliders)
        {
            FootPrintComponent f = c.GetComponent<FootPrintComponent>();
            if (f != null && f.canAttack())
            {
                obj = c.gameObject;
                return obj;
            }
        }

        return obj;
    }

    public struct ObjectAround
    {
        public GameObject aroundObj;
        public float distance;
        public Vector3 hitPoint;
    }

    public static List<GameObject> foundAttackEnemies(Vector3 point, float radius, Camp camp,int count)
    {
        List<GameObject> found = new List<GameObject>();
        // One combined mask over all three layers, so there is no priority between soldiers,
        // heroes and buildings.
        LayerMask layermask = 1 << getSoldierLayer(camp) | 1 << getBuildLayer(camp) | 1 << getBossLayer(camp);
        Collider[] colliders = Physics.OverlapSphere(point, radius, layermask);
        foreach (Collider c in colliders)
        {
            FootPrintComponent f = c.GetComponent<FootPrintComponent>();
            if (f != null && f.canAttack())
            {
                found.Add(c.gameObject);
                // Stops once count matches are collected. For example, count = 3 with five
                // candidates returns the first three in OverlapSphere order. A count of zero or
                // less never equals the list size, so every match is returned.
                if (found.Count == count)
                {
                    return found;
                }
            }
        }
        return found;
    }

    public static List<GameObject> foundAttackEnemies(Vector3 point, float radius, Camp camp)
    {
        List<GameObject> found = new List<GameObject>();
        LayerMask layermask = 1 << getSoldierLayer(camp) | 1 << getBuildLayer(camp) | 1 << getBossLayer(camp);
        Collider[] colliders = Physics.OverlapSphere(point, radius, layermask);
        int i = 0;
        foreach (Collider c in colliders)
        {
            // Attackable objects are added, and so are objects carrying a BoxComponent or
            // BucketComponent even when they are not attackable. A collider with a non-attacking
            // FootPrintComponent plus a BoxComponent is therefore still included.
            FootPrintComponent f = c.GetComponent<FootPrintComponent>();
            if (f != null && f.canAttack())
            {
                i++;
                found.Add(c.gameObject);
            }
            else if(c.GetComponent<BoxComponent>() != null || c.GetComponent<BucketComponent>() != null)
            {
                found.Add(c.gameObject);
            }
        }
        return found;
    }

    public static List<GameObject> foundAttrackEnemiesForRectangle(Vector3 point, Rect rt, Camp camp)
    {
        List<GameObject> found = new List<GameObject>();
        return found;
    }

    public static GameObject foundTargetEnemy(Vector3 point, float radius, Camp camp)
    {
        GameObject obj = null;

        // Like foundAttackEnemy, but with the single combined mask it returns the first attackable
        // object in OverlapSphere order, whatever its layer.
        LayerMask layermask = 1 << getSoldierLayer(camp) | 1 << getBuildLayer(camp) | 1 << getBossLayer(camp);
        Collider[] colliders = Physics.OverlapSphere(point, radius, layermask);
        foreach (Collider c in colliders)
        {
            FootPrintComponent f = c.GetComponent<FootPrintComponent>();
            if (f != null && f.canAttack())
            {
                obj = c.gameObject;
                return obj;
            }
        }

        return obj;
    }

    /// <summary>
    /// 发送脚本消息到挂结某一种类型脚本的游戏物件。
    /// </summary>
    /// <param name="type">脚本型类。</param>
    /// <param name="method">调用的方法名。</param>
    public static void sendMessageToObject(System.Type type, string method)
    {
        // FindObjectsOfType sees only active objects. SendMessage reaches every script on each
        // found gameObject. If two components of the type sit on one gameObject, that gameObject
        // is messaged twice.
        MonoBehaviour[] objs = UnityEngine.Object.FindObjectsOfType(type) as MonoBehaviour[];
        if (objs != null)
        {
            foreach (MonoBehaviour obj in objs)
            {
                obj.gameObject.SendMessage(method);
            }
        }
    }

    public static void sendMessageToObject(System.Type type, string method, object param)
    {
        MonoBehaviour[] objs = UnityEngine.Object.FindObjectsOfType(type) as MonoBehaviour[];
        if (objs != null)
        {
            foreach (MonoBehaviour obj in objs)
            {
                // Same as the overload above, but passes one argument to the named method.
                obj.gameObject.SendMessage(method, param);
            }
        }
    }

    //2014.4.16 加入一个uiListItem.该函数将obj及obj子对象加入容器的列表中
    public static void addObjectToUIListItemContainer(UIListItemContainer container, GameObject obj)
    {
        // Adds obj and only its direct children. Grandchildren are not visited here, unlike the
        // recursive removal below.
        container.AddChild(obj);
        foreach (Transform node in obj.transform)
        {
            container.AddChild(node.gameObject);
        }

    }
    
    //2014.4.16 加入一个uiListItem.该函数从容器的列表中移除obj及obj的子对象（包括多级的子对象）
    public static void removeObjectFromUIListItemContainer(UIListItemContainer container, GameObject obj)
    {
        // obj is removed first. Then each direct child is removed after any of its own children
        // have been handled recursively. For example, with obj→A→B→C the removals run obj, B, C,
        // A.
        container.RemoveChild(obj);

        foreach (Transform node in obj.transform)
        {
            if (node.childCount > 0)
            {
                foreach (Transform child in node)
                {
                    removeObjectFromUIListItemContainer(container, child.gameObject);
                }
            }
            container.RemoveChild(node.gameObject);
        }

    }

    // 加密函数
    private static void Encryptor(byte[] bytes, string path, string sKey)
    {
        // Key and IV are both the ASCII bytes of sKey. DES needs exactly 8 bytes, so any other
        // length throws when Key is set. The default CBC mode and PKCS7 padding apply. There is no
        // try/catch, so key and I/O errors reach the save methods' callers.
        DESCryptoServiceProvider sCryptoService = new DESCryptoServiceProvider();
        sCryptoService.Key = Encoding.ASCII.GetBytes(sKey);
        sCryptoService.IV = Encoding.ASCII.GetBytes(sKey);
        using (FileStream fs = new FileStream(path, FileMode.Create))
        using (CryptoStream cs = new CryptoStream(fs, sCryptoService.CreateEncryptor(), CryptoStreamMode.Write))
        {
            cs.Write(bytes, 0, bytes.Length);
            // FlushFinalBlock pads and writes the last cipher block. Without it the file would end
            // mid-block and Decrypt's padding check would fail.
            cs.FlushFinalBlock();
            fs.Flush();
            cs.Close();
            fs.Close();
        }
    }

    // 解密函数
    public static byte[] Decrypt(string path, string sKey)
    {
        try
        {
            // Mirrors Encryptor with the same key and IV derivation. Ciphertext is written through
            // a decrypting CryptoStream into memory.
            DESCryptoServiceProvider sCryptoService = new DESCryptoServiceProvider();
            sCryptoService.Key = Encoding.ASCII.GetBytes(sKey);
            sCryptoService.IV = Encoding.ASCII.GetBytes(sKey);
            MemoryStream ms = new MemoryStream(); CryptoStream cs = new CryptoStream(ms, sCryptoService.CreateDecryptor(), CryptoStreamMode.Write);
            if (File.Exists(path))
            {
                byte[] bytes = File.ReadAllBytes(path);
                cs.Write(bytes, 0, bytes.Length);
                // This checks and strips the padding. A truncated file, a tampered file or a wrong
                // key throws here, and the catch below turns that into null.
                cs.FlushFinalBlock();

                // The plaintext is copied out of the MemoryStream before the streams are closed.
                byte[] result = ms.ToArray();

                cs.Close();
                cs.Dispose();
                ms.Close();
                ms.Dispose();
                ms = null;
                cs = null;
                bytes = null;
                return result;
            }
            else
            {
                Debug.LogError("The Asset File :" + path + " not Found!");
            }

        }
        catch (Exception e)
        {
            // Any failure is logged with the path and mapped to the null below. Every loader
            // treats that null as no data.
            Debug.LogError(path + e.ToString());
        }
        return null;
    }

    public static bool srcCopyEnemyData(EnemyData des,EnemyData src)
    {
        // Copies only the members listed below into des. A member added to EnemyData is not
        // carried over until a line is added here. A false result means one of the arguments was
        // null and des was left unchanged.
        if (des != null && src != null)
        {
            des.ai = src.ai;
            des.asset = src.asset;
            des.attackaudio = src.attackaudio;
            des.attackperiod = src.attackperiod;
            des.attackradius = src.attackradius;
            des.attackspeed = src.attackspeed;
            des.backrange = src.backrange;
            des.backrate = src.backrate;
            des.blood = src.blood;
            des.critrate = src.critrate;
            des.defense = src.defense;
            des.dieaudio = src.dieaudio;
            des.dodge = src.dodge;
            des.dropid = src.dropid;
            des.droprate = src.droprate;
            des.force = src.force;
            des.hit = src.hit;
            des.isboss = src.isboss;
            des.key = src.key;
            des.level = src.level;
            des.name = src.name;
            des.posteffect = src.posteffect;
            des.postlevel = src.postlevel;
            des.postsolider = src.postsolider;
            des.speed = src.speed;
            des.type = src.type;
            des.waitrate = src.waitrate;
            des.watchradius = src.watchradius;
            des.Groove1blood = src.Groove1blood;
            des.Groove1DistanceArea = src.Groove1DistanceArea;
            des.Groove1rate = src.Groove1rate;
            des.Groove1skill = src.Groove1skill;
            des.Groove1skilllevel = src.Groove1skilllevel;
            des.Groove1Time = src.Groove1Time;
            des.Groove2blood = src.Groove2blood;
            des.Groove2DistanceArea = src.Groove2DistanceArea;
            des.Groove2rate = src.Groove2rate;
            des.Groove2skill = src.Groove2skill;
            des.Groove2skilllevel = src.Groove2skilllevel;
            des.Groove2Time = src.Groove2Time;
            des.Groove3blood = src.Groove3blood;
            des.Groove3DistanceArea = src.Groove3DistanceArea;
            des.Groove3rate = src.Groove3rate;
            des.Groove3skill = src.Groove3skill;
            des.Groove3skilllevel = src.Groove3skilllevel;
            des.Groove3Time = src.Groove3Time;
            des.Groove4blood = src.Groove4blood;
            des.Groove4DistanceArea = src.Groove4DistanceArea;
            des.Groove4rate = src.Groove4rate;
            des.Groove4skill = src.Groove4skill;
            des.Groove4skilllevel = src.Groove4skilllevel;
            des.Groove4Time = src.Groove4Time;
            return true;
        }
        Debug.Log("srcCopyEnemyData is erro,please check data is right");
        return false;
    }

    public static bool isAssetFileExistInLocal(string filename)
    {
        // Checks persistent data before streaming assets, the opposite order of getAssetFilePath.
        // For a yes/no answer the order only decides which probe runs first.
        string filePath = Utility.getDataFilePath(filename);
        if (File.Exists(filePath))
        {
            return true;
        }
        string streamingPath = Utility.getStreamAssetPath(filename);
        if (File.Exists(streamingPath))
        {
            return true;
        }

        return false;
    }

    public static List<string> getArtResource(ArtData artData)
    {
        // Collects asset names that the maps reference but that exist in neither local folder. The
        // list keeps first-seen order, and resource.Contains keeps out duplicates.
        // Constrant.baseInfo must already be loaded, and artData.maps and each map's waves must be
        // non-null, because only talks and doors are null-checked.
        List<string> resource = new List<string>();

        foreach (MapData mapData in artData.maps)
        {
            // The map's main asset and base asset are checked first.
            if (!string.IsNullOrEmpty(mapData.asset) && !isAssetFileExistInLocal(mapData.asset) && !resource.Contains(mapData.asset))
            {
                resource.Add(mapData.asset);
            }
            if (!string.IsNullOrEmpty(mapData.base_asset) && !isAssetFileExistInLocal(mapData.base_asset) && !resource.Contains(mapData.base_asset))
            {
                resource.Add(mapData.base_asset);
            }
            string[] arrCompse = null;
            // Each wave has four compose strings handled the same way. Entries are separated by
            // '&', and each entry has three '|' fields: an enemy key, a middle field that is not
            // read, and a level starting at 1. For example, "k|x|2" reads enemies["k"][1].
            foreach (WaveData waveData in mapData.waves)
            {
                if (!string.IsNullOrEmpty(waveData.compose1))
                {
                    arrCompse = waveData.compose1.Split('&');
                    foreach (string s in arrCompse)
                    {
                        string[] arr = s.Split('|');
                        // Entries without exactly three fields are skipped silently. Entries with
                        // an empty key or level are logged with the map and wave ids.
                        if (arr.Length == 3)
                        {
                            if (string.IsNullOrEmpty(arr[0]) || string.IsNullOrEmpty(arr[2]))
                            {
                                Debug.LogError(mapData.mapid + "-" + waveData.id + "-" + s);
                            }
                            else
                            {
                                // A level that is not a number makes int.Parse throw. Nothing
                                // catches it, so the whole call ends.
                                EnemyData army = Constrant.baseInfo.enemies[arr[0]][int.Parse(arr[2]) - 1];
                                if (!string.IsNullOrEmpty(army.asset) && !isAssetFileExistInLocal(army.asset) && !resource.Contains(army.asset))
                                {
                                    Debug.Log(army.key + ":" + army.asset);
                                    resource.Add(army.asset);
                                }
                                if (!string.IsNullOrEmpty(army.postsolider))
                                {
                                    // A set postsolider leads one step to that enemy at level
                                    // e_postlevel, counted from 1. Its asset is collected as well,
                                    // and the chain is not followed further.
                                    army = Constrant.baseInfo.enemies[army.postsolider][army.e_postlevel - 1];
                                    if (!string.IsNullOrEmpty(army.asset) && !isAssetFileExistInLocal(army.asset) && !resource.Contains(army.asset))
                                    {
                                        Debug.Log(army.key + ":" + army.asset);
                                        resource.Add(army.asset);
                                    }
                                }
                            }
                        }
                    }
                }
                // Same handling as compose1, applied to compose2.
                if (!string.IsNullOrEmpty(waveData.compose2))
                {
                    arrCompse = waveData.compose2.Split('&');
                    foreach (string s in arrCompse)
                    {
                        string[] arr = s.Split('|');
                        if (arr.Length == 3)
                        {
                            if (string.IsNullOrEmpty(arr[0]) || string.IsNullOrEmpty(arr[2]))
                            {
                                Debug.LogError(mapData.mapid + "-" + waveData.id + "-" + s);
                            }
                            else
                            {
                                EnemyData army = Constrant.baseInfo.enemies[arr[0]][int.Parse(arr[2]) - 1];
                                if (!string.IsNullOrEmpty(army.asset) && !isAssetFileExistInLocal(army.asset) && !resource.Contains(army.asset))
                                {
                                    Debug.Log(army.key + ":" + army.asset);
                                    resource.Add(army.asset);
                                }
                                if (!string.IsNullOrEmpty(army.postsolider))
                                {
                                    army = Constrant.baseInfo.enemies[army.postsolider][army.e_postlevel - 1];
                                    if (!string.IsNullOrEmpty(army.asset) && !isAssetFileExistInLocal(army.asset) && !resource.Contains(army.asset))
                                    {
                                        Debug.Log(army.key + ":" + army.asset);
                                        resource.Add(army.asset);
                                    }
                                }
                            }
                        }
                    }
                }
                // Same handling as compose1, applied to compose3.
                if (!string.IsNullOrEmpty(waveData.compose3))
                {
                    arrCompse = waveData.compose3.Split('&');
                    foreach (string s in arrCompse)
                    {
                        string[] arr = s.Split('|');
                        if (arr.Length == 3)
                        {
                            if (string.IsNullOrEmpty(arr[0]) || string.IsNullOrEmpty(arr[2]))
                            {
                                Debug.LogError(mapData.mapid + "-" + waveData.id + "-" + s);
                            }
                            else
                            {
                                EnemyData army = Constrant.baseInfo.enemies[arr[0]][int.Parse(arr[2]) - 1];
                                if (!string.IsNullOrEmpty(army.asset) && !isAssetFileExistInLocal(army.asset) && !resource.Contains(army.asset))
                                {
                                    Debug.Log(army.key + ":" + army.asset);
                                    resource.Add(army.asset);
                                }
                                if (!string.IsNullOrEmpty(army.postsolider))
                                {
                                    army = Constrant.baseInfo.enemies[army.postsolider][army.e_postlevel - 1];
                                    if (!string.IsNullOrEmpty(army.asset) && !isAssetFileExistInLocal(army.asset) && !resource.Contains(army.asset))
                                    {
                                        Debug.Log(army.key + ":" + army.asset);
                                        resource.Add(army.asset);
                                    }
                                }
                            }
                        }
                    }
                }
                // Same handling as compose1, applied to compose4.
                if (!string.IsNullOrEmpty(waveData.compose4))
                {
                    arrCompse = waveData.compose4.Split('&');
                    foreach (string s in arrCompse)
                    {
                        string[] arr = s.Split('|');
                        if (arr.Length == 3)
                        {
                            if (string.IsNullOrEmpty(arr[0]) || string.IsNullOrEmpty(arr[2]))
                            {
                                Debug.LogError(mapData.mapid + "-" + waveData.id + "-" + s);
                            }
                            else
                            {
                                EnemyData army = Constrant.baseInfo.enemies[arr[0]][int.Parse(arr[2]) - 1];
                                if (!string.IsNullOrEmpty(army.asset) && !isAssetFileExistInLocal(army.asset) && !resource.Contains(army.asset))
                                {
                                    Debug.Log(army.key + ":" + army.asset);
                                    resource.Add(army.asset);
                                }
                                if (!string.IsNullOrEmpty(army.postsolider))
                                {
                                    army = Constrant.baseInfo.enemies[army.postsolider][army.e_postlevel - 1];
                                    if (!string.IsNullOrEmpty(army.asset) && !isAssetFileExistInLocal(army.asset) && !resource.Contains(army.asset))
                                    {
                                        Debug.Log(army.key + ":" + army.asset);
                                        resource.Add(army.asset);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (mapData.talks != null)
            {
                foreach (MapTalkData talkData in mapData.talks)
                {
                    // A talk entry with an empty icon is logged and skipped. Other icons are
                    // queued when missing locally.
                    if (string.IsNullOrEmpty(talkData.icon))
                    {
                        Debug.LogError("The Map talk data:" + talkData.index + "'s icon not found!");
                    }
                    else
                    {
                        if (!isAssetFileExistInLocal(talkData.icon))
                        {
                            if (!resource.Contains(talkData.icon))
                            {
                                resource.Add(talkData.icon);
                            }
                        }
                    }
                }
            }
            if (mapData.doors != null)
            {
                foreach (DoorInfo doorInfo in mapData.doors)
                {
                    // A door with an empty asset is logged by map id and door name. Other door
                    // assets are queued when missing locally and not yet listed.
                    if (string.IsNullOrEmpty(doorInfo.asset))
                    {
                        Debug.LogError("The Map:" + mapData.mapid + "'s door :" + doorInfo.name + " not found!");
                    }
                    else
                    {
                        if (!isAssetFileExistInLocal(doorInfo.asset))
                        {
                            if (!resource.Contains(doorInfo.asset))
                            {
                                resource.Add(doorInfo.asset);
                            }
                        }
                    }
                }

            }
        }

        // An empty list means every referenced asset already exists locally or no map references
        // any asset.
        return resource;
    }
}
