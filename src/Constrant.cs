/*
 * Global game configuration and shared state, held as public static, non-readonly fields that any
 * code can read or reassign at runtime. It holds server and channel strings taken from
 * EternalPlugin when the class is first used, UI colours, string keys for shops, buffers, skills,
 * talents, FSM states and animation clips, scene and file names, layer indices, and references to
 * loaded game data. EnemyCamp is the only computed member, and it derives the opposing camp from
 * LocalCamp.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class Constrant {

    public static string Platform = "android";
    /// <summary>
    /// Static initialisers run once, at type initialisation, so these values are fixed at first use
    /// unless reassigned. SERVERAPI calls getServer again and appends "open_api".
    /// </summary>
    public static string SERVERIP = EternalPlugin.getServer();
    public static string Channel = EternalPlugin.getChannel();

    public static string SERVERAPI = EternalPlugin.getServer() + "open_api";
    public static string Version = EternalPlugin.getVersion();
    public static string GUIDMAP = "map00";
    /// <summary>
    /// Feature switches that default to on and can be turned off at runtime by assignment.
    /// </summary>
    public static bool showAds = true;
    public static bool showTapJoy = true; 
    public static bool CanQuit = true;



    //escape some ugly  code yes or no
    public static bool isFirstStart = true;

    /////////////////color const
    public static Color TitleColor = new Color(48f/255, 36f/255, 32f/255);
    /// <summary>
    /// Channels are given in 0 to 1 by dividing 0 to 255 values. The float literal forces float
    /// division: 240f/255 is about 0.94, while the integer expression 240/255 would be 0.
    /// </summary>
    public static Color PriceColor = new Color(1, 240f/255, 0);
    public static Color PropertyAdd = new Color(158f/255, 223f/255, 0);
    public static Color PropertyMinus = new Color(223f/255, 0, 0);
    public static Color SkillNameColor = new Color(0, 80f/255, 153f/255);

    /////////////////const string
    public static string TRUE = "1";
    /// <summary>
    /// Booleans that are stored as strings use "1" and "0", compared as text.
    /// </summary>
    public static string FALSE = "0";


    /// <summary>
    /// Keys that identify purchasable item kinds as plain strings.
    /// </summary>
    public static string Shop_Gold = "gold";
    public static string Shop_Diamond = "diamond";
    public static string Shop_Blood = "blood";
    public static string Shop_Magic = "magic";
    public static string Shop_Stone1 = "stone1";
    public static string Shop_Stone2 = "stone2";
    public static string Shop_Stone3 = "stone3";

    public static string SecKey = "12345678";
    ////////////////main const
    public static GameBaseInfo baseInfo;
    /// <summary>
    /// These have no initialiser, so they are null until something assigns the loaded data.
    /// </summary>
    public static GameMaps maps;
    public static LocalUserData localData;
    public static UserData currentInfo;
    public static Setting settingInfo;
    public static Bonus[] bonusInfo;
    public static AdsData[] adsInfo;

    /// <summary>
    /// Shared progress value that any code can read and write while loading.
    /// </summary>
    public static float LoadingProgressValue = 0;

    /// <summary>
    /// Level pass conditions, matched as strings: kill every enemy, or kill a set number.
    /// </summary>
    public static string PassCond_KILLALL = "KILLALL";
    public static string PassCond_KILLNUM = "KILLNUM";

    /// <summary>
    /// Baseline defence value, kept as a float so that arithmetic with it stays in floating point.
    /// </summary>
    public static float StandardDefense = 100f;

    /// <summary>
    /// Scene names given as strings to scene loading, so they must match the scene assets exactly.
    /// </summary>
    public static string LoadingSceneName = "LoadingScene";
    public static string MenuSceneName = "MenuScene";
    public static string PlayingSceneName = "PlayingScene";
    public static string GuideSceneName = "GuideScene";
    public static string UICameraTagName = "UICamera";

    /// <summary>
    /// Shader paths looked up by name, which must match the shader declarations.
    /// </summary>
    public static string SoldierPaintShaderName = "Empire/SoldierShaderTest";
    public static string HeroPaintShaderName = "Empire/HeroShaderTest";

    /// <summary>
    /// Reference resolution used for screen clamping: the health bars treat the screen as spanning
    /// -480 to 480 in x and -320 to 320 in y.
    /// </summary>
    public static int SCREEN_WIDTH = 960;
    public static int SCREEN_HEIGHT = 640;
    public static int SCREEN_FACTER = 1;

    /// <summary>
    /// Device scale factor, defaulting to 1.
    /// </summary>
    public static float DeviceScale = 1.0f;

    public static string MobClick_APPKEY_IOS = "YOUR_MOBCLICK_IOS_APPKEY";
    public static string MobClick_APPKEY_Android = "YOUR_MOBCLICK_ANDROID_APPKEY";

    /// <summary>
    /// Unity layer indices. Unity allows 0 to 31, and each camp's soldiers, buildings and heroes
    /// get their own layer, so one camp can be filtered from another.
    /// </summary>
    public static int UILayer = 20;
    public static int CampASoldierLayer = 10;
    public static int CampBSoldierLayer = 11;
    public static int CampBBuildLayer = 12;
    public static int CampABuildLayer = 13;
    public static int CampAHeroLayer = 14;
    public static int CampBHeroLayer = 15;
    public static int LandLayer = 16;

    /// <summary>
    /// Computed on each read from LocalCamp: CampA gives CampB and CampB gives CampA. Any other
    /// value, such as None, falls through to None.
    /// </summary>
    public static SimpleRTS.Camp EnemyCamp
    {
        get{
            switch (Constrant.LocalCamp)
            {
                case SimpleRTS.Camp.CampA:
                    return SimpleRTS.Camp.CampB;
                case SimpleRTS.Camp.CampB:
                    return SimpleRTS.Camp.CampA;
            }
            return SimpleRTS.Camp.None;
        }
    }

    /// <summary>
    /// File names for locally saved data. Changing one means existing saves under the old name are
    /// no longer found.
    /// </summary>
    public static string GameLocalUserDataName = "Local.Dat";
    public static string GameVersionFileName = "Versions.dat";
    public static string GameSettingFileName = "Setting.dat";
    public static string GameCurrentFileName = "GameCurrent.dat";
    public static string GameBaseFileName = "gamebasic.dat";
    public static string GameMapFilenName = "mapbasic.dat";
    public static string BonusFileName = "bonus.dat";
    public static string GameAdsFileName = "ads.dat";


    /// <summary>
    /// Element type names. The same strings reappear in the GameTypeRestraint set below.
    /// </summary>
    public static string Type_Wind = "wind";
    public static string Type_Fire = "fire";
    public static string Type_Electric = "electric";
    /// <summary>
    /// Camp colours: A is opaque red, and B is opaque blue with green 169/255, about 0.66.
    /// </summary>
    public static Color CampAColor = new Color(1, 0, 0, 1);
    public static Color CampBColor = new Color(0, 169f/255, 1, 1);

    /// <summary>
    /// Buffer identifiers are short codes rather than names, so matching depends on these exact
    /// strings.
    /// </summary>
    public static string Buffer_Attack = "b01";
    public static string Buffer_Defense = "b02";
    public static string Buffer_Blood = "b03";
    public static string Buffer_Magic = "b04";
    public static string Buffer_Cirt = "b06";
    public static string Buffer_Drop = "b05";



    /// <summary>
    /// Integer parameter for damage prevention, set to 50.
    /// </summary>
    public static int demagePreventArgument = 50;

    /// <summary>
    /// Hero skill names used as string identifiers.
    /// </summary>
    public static string SkillArmorUpName = "armorup";
    public static string SkillWhirlwindName = "whirlwind";
    public static string SkillLandChopName = "landchop";
    public static string SkillFlameName = "flame";
    public static string SkillBloodthirsty = "bloodthirsty";
    public static string SkillRapidflash = "rapidflash";
    public static string SkillGodMode = "godmode";
    public static string SkillArrowelEctricity = "arrowelectricity";
    public static string SkillRebound = "rebound";

   //enemy skill
     public static string EnemySkillAddDefense = "EnemySkillAddDefense";
     /// <summary>
     /// Enemy skill identifiers, compared as strings, so two entries holding the same text cannot
     /// be told apart.
     /// </summary>
     public static string EnemySkillAddForce = "EnemySkillAddForce";
     public static string EnemySkillAddAttackSpeed = "EnemySkillAddAttackSpeed";
     public static string EnemySkillAddMoveSpeed = "EnemySkillAddAttackSpeed";
     public static string EnemySkillAddHardening = "EnemySkillAddHardening";
     public static string EnemySkillAddVampire = "EnemySkillAddVampire"; 
     public static string EnemySkillMagicFireball = "EnemySkillMagicFireball";
     public static string EnemySkillMagicElectricity = "EnemySkillMagicElectricity";
     public static string EnemySkillMagicWind = "EnemySkillMagicWind";
     public static string EnemySkillTornado = "EnemySkillTornado";
     public static string EnemySkillArrowPhysical = "EnemySkillArrowPhysical";
     public static string EnemySkillArrowFire = "EnemySkillArrowFire";
     public static string EnemySkillArrowWind = "EnemySkillArrowFire";
     public static string EnemySkillArrowElectricity = "EnemySkillArrowElectricity";
   
    //buffer
     public static string EnemyFireDebuffer = "EnemyFireDebuffer";
     /// <summary>
     /// Buff and debuff names applied to enemies.
     /// </summary>
     public static string EnemyWindDebuffer = "EnemyWindDebuffer";
     public static string EnemyGroundLightningDebuffer = "EnemyGroundLightningDebuffer";
     public static string EnemyAddForcebuffer = "EnemyAddForcebuffer";
     public static string EnemyAddDefensebuffer = "EnemyAddDefensebuffer";
     public static string EnemyAddAttackSpeedbuffer = "EnemyAddAttackSpeedbuffer";
     public static string EnemyAddMoveSpeedbuffer = "EnemyAddMoveSpeedbuffer";
     public static string EnemyAddVampirebuffer = "EnemyAddVampirebuffer";
      
     /// <summary>
     /// Enemy skill trigger conditions, such as blood level or distance checks.
     /// </summary>
     public static string EnemySkillConditionBlood = "blood";
     public static string EnemySkillConditionDistanceArea = "distancearea";
     public static string EnemySkillConditionAttackDistance = "attackdistance";
     public static string EnemySkillOtherCondition = "othercondition";

    /// <summary>
    /// Enemy skill categories. "attack" is also the text of DropItemTypeAttack, so the meaning of
    /// the string depends on which field it is compared with.
    /// </summary>
    public static string EnemySkillTypeAddAttack = "attack";
    public static string EnemySkillTypeAddDefense = "defense";
    public static string EnemySkillTypeBuffer = "buffer";

    public static string EnemyAddHardeningbuffer = "EnemyAddHardeningbuffer";

    /// <summary>
    /// Kinds of items that can drop, as strings.
    /// </summary>
    public static string DropItemTypeAttack = "attack";
    public static string DropItemTypeBlood = "blood";
    public static string DropItemTypeMagic = "magic";
    public static string DropItemTypeCD = "cd";
    public static string DropItemTypeDefense = "defense";

    public static string DodgeTalentName = "dodge";

    /// <summary>
    /// Talent names, which are also plain string keys. "blood" and "magic" match Shop_Blood and
    /// Shop_Magic.
    /// </summary>
    public static string BloodTalentName = "blood";
    public static string BloodRecoverTalentName = "bloodrecover";
    public static string MagicTalentName = "magic";
    public static string MagicRecoverTalentName = "magicrecover";
    public static string AttackTelentName = "attack";
    public static string HitTalentName = "hit";
    public static string CritTalentName = "crit";
    public static string ArmorTalentName = "armor";

    /// <summary>
    /// Names of AI component types, given as strings.
    /// </summary>
    public static string Boss_AI_Name = "NewBossComponent";
    public static string Soldier_AI_Name = "SoldierCompontent";

    /// <summary>
    /// Names of finite state machine states, used as string keys for state lookup.
    /// </summary>
    public static string FSM_STATENAME_ATTRACK = "attrack";
    public static string FSM_STATENAME_ATTRACKED = "attracked";
    public static string FSM_STATENAME_NONE = "none";
    public static string FSM_STATENAME_STAY = "stay";
    public static string FSM_STATENAME_DIE = "die";
    public static string FSM_STATENAME_DEAD = "dead";
    public static string FSM_STATENAME_MOVE = "move";
    public static string FSM_STATENAME_AWAY = "away";
    public static string FSM_STATENAME_SKILL = "skill";
    public static string FSM_STATENAME_PATROLL = "patroll";


    /// <summary>
    /// Animation clip names, which must match the clips on the models exactly.
    /// </summary>
    public static string FSM_Base_StayAnimationName = "Stay";
    public static string FSM_Base_RunAnimationName = "Run";
    public static string FSM_Base_AttackAnimationName = "Attack1";
    public static string FSM_Base_DieAnimationName = "Die";
    public static string FSM_Base_VictoryAnimationName = "Victory";
    public static string FSM_Base_AttackedAnimationName = "Attacked1";

    /// <summary>
    /// The boss skill name and a timing value of 2 for it.
    /// </summary>
    public static string FSM_BossSkill_flame = "flame";
    public static float FSM_BossSkill_Time = 2;

    /// <summary>
    /// Names for external states, kept separate from the base FSM states.
    /// </summary>
    public static string FSM_Extern_Dead = "dead";
    public static string FSM_Extern_Attack = "ExternAttacked1";
    public static string FSM_Extern_None = "none";


    /// <summary>
    /// Type restraint categories: elements, ground and swimming movement, and pickups.
    /// </summary>
    public static string GameTypeRestraint_Wing = "wind";
    public static string GameTypeRestraint_Physic = "physic";
    public static string GameTypeRestraint_Fire = "fire";
    public static string GameTypeRestraint_Electric = "electric";
    public static string GameTypeRestraint_Dark = "dark";

    public static string GameTypeRestraint_Ground = "ground";
    public static string GameTypeRestraint_Swim = "swim";
    /// <summary>
    /// Name used for pickup items.
    /// </summary>
    public static string GameTypePickUp = "pickup";

    ///////////////////Pickup Item
    public static string PickUpItem = "Pick";

    ////////////////////////////////score
    public static float enemyInfoArgument = 1;

    /// <summary>
    /// Daily task data is created up front so it is never null, while dailyTaskFactor is left null
    /// until assigned.
    /// </summary>
    public static dailyTaskData dailyTaskData = new dailyTaskData();
    public static dailyTaskArgument dailyTaskFactor;
    public static bool isDailyTask = false;

    public static string DifficultyEasy = "easy";
    public static string DifficultyNormal = "normal";
    public static string DifficultyHard = "hard";

    /// <summary>
    /// Daily difficulty defaults to normal and is one of the three difficulty strings above.
    /// </summary>
    public static string dailyDifficultyFactor = DifficultyNormal;

    public static bool DownDailyMapSuccess = true;

    /// <summary>
    /// Start and end of an application pause, stored as TimeSpan.
    /// </summary>
    public static TimeSpan appPauseStartTime;
    public static TimeSpan appPauseEndTime;

    /// <summary>
    /// Shared dictionary of active buffers keyed by string. It is created once and mutated in
    /// place.
    /// </summary>
    public static Dictionary<string, BufferItemData> buffers = new Dictionary<string, BufferItemData>();

    public static MapData CurrentMap;

    public static string GoogleAppPubilcKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
    /// <summary>
    /// The local player's camp, which defaults to CampA. EnemyCamp is derived from it on every
    /// read.
    /// </summary>
    public static SimpleRTS.Camp LocalCamp = SimpleRTS.Camp.CampA;
    
}
