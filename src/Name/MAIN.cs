/*
 * Sets up a game script for a heist mission: the constructor reads loot values from an ini file,
 * calls one native, and attaches handlers for ticks, key presses and script abort. Field
 * initializers run before the constructor body. So the scaleform movies and the relationship group
 * below are requested or created as soon as the object exists, before the ini is read. The rest of
 * the class is state kept alive between ticks: counters, timers, flags, cameras, props, blips and
 * entity lists. Public static fields hold values any class can reach, such as the per-pile loot
 * values and the running take.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using GTA;
using GTA.Native;
using GTA.Math;

namespace Name
{
	public partial class MAIN : Script
	{
		
		/// <summary>
		/// Reads the settings first and attaches the handlers last, so the loot values are already
		/// set when the first tick or key press arrives. The loot fields are static, so each
		/// construction overwrites the values for every user of the class.
		/// </summary>
		public MAIN()
		{
			Scriptsettingsdata = ScriptSettings.Load("scripts//LostMCClubhouseHeist.ini");
           			
			// ScriptSettings.GetValue falls back to its third argument when the key is absent. An
			// ini without Money_1_Pile_Add_Value under [MONEY] gives a stack value of 6000.
			MoneyAmmountStack = Scriptsettingsdata.GetValue<int>("MONEY", "Money_1_Pile_Add_Value", 6000);
			CocaineStackAmmount = Scriptsettingsdata.GetValue<int>("COCAINE", "Cocaine_1_Pile_Add_Value", 3000);
			// Uses a different key pattern from the stack entries, with the number first. The
			// trolley money fields further down are not read here and start at 0.
			CocaineAmmountTrolly = Scriptsettingsdata.GetValue<int>("COCAINE", "1_Cocaine_Pile_Value_Trolly", 2550);
		        WeedAmmountStack = Scriptsettingsdata.GetValue<int>("WEED", "Weed_1_Pile_Add_Value", 1750);
			
			// Calls a native by its raw hash, with no arguments, and ignores the result. It runs
			// once per construction, before any handler is attached.
			Function.Call((Hash)0x0888C3502DBBEEF5);
			
			// KeyDown delivers Windows Forms key events, which is why System.Windows.Forms is
			// imported.
			Tick += onTick;
			KeyDown += onKeyDown;
			// onAborted runs when the script is stopped or reloaded. Any entity, camera or
			// blip created later should be released there, since the lists and fields below are
			// the only references held to them.
			Aborted += onAborted;
			
		}
		
		public static int SECURITYCAMSCALE;
		public static int MORGUE_LAPTOP;
		private bool scaleformshowing = false;
		
		/// <summary>
		/// ShardTimer and shardtimer differ only in case, and C# treats them as two separate
		/// fields.
		/// </summary>
		private int ShardTimer;
		private int shardtimer;
		private int Display;
		private string MissionStartstring;
		private bool disablewalking = false;
		private bool blipsdisappear = false;
		private bool blipsappear = false;
		private bool takebar = false;
		private bool deleteall = false;
		private int fadeStartTime;
		private int fadeDuration = 5000;
		private int Alarm_Sounds;
		private Scaleform scaleform;
		private Blip vanblip;
		private int lockbreakscene;
		private int cutterscene;
		private bool themessagebool = false;
		/// <summary>
		/// Wall_In_Progress belongs to this instance, while WallInProgress is static. Setting one
		/// leaves the other unchanged.
		/// </summary>
		private bool Wall_In_Progress = false;
		public static bool WallInProgress;
		/// <summary>
		/// Starts true, unlike the other flags here, which start false.
		/// </summary>
		private bool ShardPassed = true;
		private bool playerdeath = false;
		private int playerdeathint = -10;
		private bool areaLoaded = false;
		private bool textSent;
		private int MissionStartswitch1 = 0;
		private int check2 = 0;
		
		/// <summary>
		/// A static int that is separate from the instance handle MISSIONPASSED declared below,
		/// despite the similar name.
		/// </summary>
		public static int MISSIONPASSED1;
		/// <summary>
		/// The mission runs from load: stage 0 puts up the map blip on the first tick.
		/// </summary>
		private bool MissionActive = true;
		private int MissionIndex = 0;
		/// <summary>
		/// The heist's running take, added to by the looting scripts and paid out at stage 8.
		/// </summary>
		public static int take;
		/// <summary>
		/// Counts every finished grab of a stack or trolley; stage 4 moves on at 1.
		/// </summary>
		public static int animsfinishedcheck;
		public static string[] CutscenePed1Comp = new string[12];
		public static string[] CutscenePed6Comp = new string[12];
		/// <summary>
		/// Each request returns a movie handle at once, and the movie may still be loading when the
		/// handle is first used. The three celebration movies (background, foreground and main) are
		/// requested together as the object is built.
		/// </summary>
		private int MISSIONPASSED = Function.Call<int>(Hash.REQUEST_SCALEFORM_MOVIE_WITH_IGNORE_SUPER_WIDESCREEN, "MP_CELEBRATION_BG");
	  	private int MISSIONPASSED2 = Function.Call<int>(Hash.REQUEST_SCALEFORM_MOVIE_WITH_IGNORE_SUPER_WIDESCREEN, "MP_CELEBRATION_FG");
	  	private int MISSIONPASSED3 = Function.Call<int>(Hash.REQUEST_SCALEFORM_MOVIE_WITH_IGNORE_SUPER_WIDESCREEN, "MP_CELEBRATION");
		private int missionpassedscreen = 0;
		private int missionfailedscreen = 0;
		/// <summary>
		/// Uses the plain request call rather than the super-widescreen variant used for the
		/// celebration movies.
		/// </summary>
		private int ShardMissionStartPass = Function.Call<int>(Hash.REQUEST_SCALEFORM_MOVIE, "MIDSIZED_MESSAGE");
		private bool ifdead = false;
		private int ifdeadint = 0;
		private int deleteallint = 0;
		private int themessagefail = 0;
		private int alarmssoundint = 0;
		private bool startAlarms = false;
		private int startalarmsint = 0;
		private int alarmstimer = 0;
		private int takebarint = 0;
		private int alarmsoundint1 = 0;
		private int theshardtimer = 0;
		private int blipsappearint = 0;
		private int blipsdisappearint = 0;
		private int disablewalkingint = 0;
		private int randomspray = 0;
		private int instuctionalbuttonint = 0;
		public static float fVar1;
		private int lockbreakanim1int = 0;
		public static float fVar9;
		public static float fVar10;
		public static float fVar20;
		public static float fVar21;
		public static float fVar22;
		private int drawShardSwitch = 0;
		private int randomscenario = 0;
		
		
		public static int alpha;
		private bool enemyandcarspawns = false;
		private int enemyandcarspawnsint = 0;
		private int kickdoortimer1 = 0;
		private int kickdoor1;
		private Camera kickcam1;
		private Camera kickcam2;
		private int doors1and2kicked = 0;
		private int doors3and4kicked = 0;
		private int doors5and6kicked = 0;
		private bool cashtakenbar = false;
		private int cashtakenbarint = 0;
		private bool victimssavedbar = false;
		private int victimssavedbarint = 0;
		
		private int _labels = 0;
		private int _entries = 0;
		private int prostitutrsfoundnumber = 0;
		private int flashgreencashtaken = 0;
		private int flashgreenprostfound = 0;
		private int flashgreentimer = 0;
		private int flashgreentimer2 = 0;
		private int exitcowertimer1 = 0;
		private int exitcowertimer2 = 0;
		private int exitcowertimer3 = 0;
		private int exitcowertimer4 = 0;
		private Blip radiusblip1;
		private Blip radiusblip2;
		private Blip radiusblip3;
		private Blip radiusblip4;
		private Blip questionmark1;
		private Blip questionmark2;
		private Blip questionmark3;
		private Blip questionmark4;
		private int saveprostitute1;
		private int saveprostitute2;
		private int saveprostitute3;
		private int saveprostitute4;
		
		private bool respawnstuff = false;
		private int respawnstuffint = 0;
		private int randrespawn;
		private int camtimer1 = 0;
		private int camtimer2 = 0;
		private Camera cam1;
		private Camera cam2;
		private Camera cam3;
		private Camera cam4;
		private Prop chair;
		private int Credits;
		private int timeTest = 0;
		private int cop1MoveAround = 0;
		private int cop2MoveAround = 0;
		private int cop1MoveAroundTimer = 0;
		private int cop2MoveAroundTimer = 0;
		public static int TestCutsceneAnim;
		private int LosSwitch = 0;
		private int HackCapComputerSwithc = 0;
		
		private int testingVoid = 0;
		private bool AlarmTriggerMissionRow = false;
		private Prop PropTest;
		private Prop PropTest2;
		private Blip GeraldBlip;
		
		private List<Vehicle> carlist = new List<Vehicle>();
		private List<Vehicle> enemycarlist = new List<Vehicle>();
		private List<Prop> proplist = new List<Prop>();
		private List<Prop> trollylist = new List<Prop>();
		private List<Prop> stacklist = new List<Prop>();
		private List<Blip> bliplist = new List<Blip>();
		private List<Blip> trollybliplist = new List<Blip>();
		private List<Blip> stackbliplist = new List<Blip>();
		private List<Ped> pedlist = new List<Ped>();
		private List<Ped> enemylist = new List<Ped>();
		
		
		
		private int sendTextTimer = 0;
		private bool IsInHeist = false;
		private int CutsceneFinishTimer = 0;
		private int voiceStartTimer = 0;
		private bool ExplosivesCollectedBool = false;
		private int ExplosivesCollectedInt = 0;
		private bool ShardActive = false;
		private bool explosivesleft = false;
		private int explosivesleftint = 0;
		private int explosivesleftintnum = 3;
		private int HeistTimeCheck = 0;
		private bool HeistTimeCheckBool = false;
		
		/// <summary>
		/// Read once, when the object is created, from the character the player controls at that
		/// moment; it is not looked up again on later ticks.
		/// </summary>
		WeaponCollection playerWeapons = Game.Player.Character.Weapons;
		/// <summary>
		/// Starts empty.
		/// </summary>
		List<WeaponHash> removedWeaponsList = new List<WeaponHash>();
		
		private Prop iLocal_910;
		private ScriptSettings Scriptsettingsdata;
		public static int MoneyAmmountTrolly;
		public static int MoneyAmmountTrolly2;
		public static int MoneyAmmountTrolly3;

		private int interiorUnfreezeDoor;
		private Prop epsilonDoor;
		private int CutsceneCam1Timer = 0;
		private int CutsceneTimer2 = 0;
		private int deathtimer = 0;
		private Blip blastradiusblip;
		private int alarmcheck = 0;
		private int interior3;
		/// <summary>
		/// Creates a relationship group named "aiteam" during construction and keeps only its hash.
		/// </summary>
		public int AiTeam = World.AddRelationshipGroup("aiteam").Hash;
		/// <summary>
		/// The game's hash of the string "PLAYER", computed once at construction.
		/// </summary>
		public int playersTeam = Function.Call<int>(Hash.GET_HASH_KEY, "PLAYER");
		
		/// <summary>
		/// These three lists have no initializer, so they stay null until assigned. The lists above
		/// are created empty.
		/// </summary>
		public List<string> TLights;
		public List<string> design;
		public List<string> color;

		public static bool tweapons;
		public static int tcolor;
		public static int tdesign;
		public static int tlights;
		public static bool tbike;
		public static bool tdrone;
		public static bool tpad;
		/// <summary>
		/// Both default to the zero vector. The rotation is held as a Vector3 of angles.
		/// </summary>
		Vector3 PlayersOldPosition;
		Vector3 PlayersOldRotation;
		
		public static Prop HideOutBoard2;
		
		public int CrateInt = 0;
		public bool CratePlaceBool = true;
		private Camera CutsceneCamera1;
		private Camera CutsceneCamera2;
		private Camera CutsceneCamera3;
		private Camera CutsceneCamera4;
		private Camera CutsceneCamera5;
		private Camera CutsceneCamera6;
		private Prop bombmodelprop;
		private Prop bombmodelprop2;
		private Prop bagprop6;
		private Prop bagprop7;
		private int f1;
		private int thealarm;
		private Prop explosiveprop1;
		private Prop explosiveprop2;
		private Prop explosiveprop3;
		private Camera CutsceneCamera7;
		private Camera CutsceneCamera8;
		private Camera CutsceneCamera9;
		private Camera CutsceneCamera10;
		private int RandomWarehouse;
		private int RandomInteriorOption;
		
		private Prop boltcutteranim;
		
		private bool EnterExitBasementBool = false;
		private int EnterExitBasementInt = 0;

		private Ped cutsceneped2;
		private Ped cutsceneped3;
		private Ped cutsceneped4;

		private Prop compounddoors;
		private Prop compounddoors2;
		private Prop compounddoors3;
		private Prop compounddoors4;
		private Prop compounddoors5;
		private Prop compounddoors6;
		

		
		
		public static int CocaineStackAmmount;
		public static int CocaineAmmountTrolly;
		private int getCurrentHoursLoop = 0;
		
		int rndtrolly;
		string rndstringtrolly;
		string trollyblipstring;
		
		int rndstack;
		string rndstringstack;
		string stackblipstring;
		public static int MoneyAmmountStack;
		
		
		private int OpenDoorSub1Switch;
		private int RandomSubDoorVarInt;
		/// <summary>
		/// All three strings are declared in one statement and start null.
		/// </summary>
		private string RandomSubDoorAction, RandomSubDoorDoor, RandomSubDoorBlowtorch;
		private Prop SubDoorBlowtorch;
		private Prop SubDoor1;
		public Prop TheNewSubDoor1;
		public Prop TheNewSubDoorOpen1;
		private int OpenDoorSub2Switch;
		private Prop SubDoor2;
		public Prop TheNewSubDoor2;
		public Prop TheNewSubDoorOpen2;
		private int OpenDoorSub3Switch;
		private Prop SubDoor3;
		public Prop TheNewSubDoor3;
		public Prop TheNewSubDoorOpen3;
		private int OpenDoorSub4Switch;
		private Prop SubDoor4;
		public Prop TheNewSubDoor4;
		public Prop TheNewSubDoorOpen4;
		private int OpenDoorSub5Switch;
		private Prop SubDoor5;
		public Prop TheNewSubDoor5;
		public Prop TheNewSubDoorOpen5;
		private int OpenDoorSub6Switch;
		private Prop SubDoor6;
		public Prop TheNewSubDoor6;
		public Prop TheNewSubDoorOpen6;
		/// <summary>
		/// Starts empty and is created with the object, like the other entity lists.
		/// </summary>
		private List<Prop> SubDoorCleanupList = new List<Prop>();
		
		public static int WeedAmmountStack;
		
		/// <summary>
		/// Declared without an initializer, so it is null until assigned.
		/// </summary>
		private LanviTec.Entity.EnemyPool EnemyPool1;
		
		/// <summary>
		/// Each int here defaults to 0 and sa8 defaults to false. The block covers D0 to D14 and T0
		/// to T14, with some pairs listed out of numeric order.
		/// </summary>
		private int D0;  private int T13;
		private int D1;  private int D2;
		private int D3;  private int D4;
		private int D14; private bool sa8;
		private int D5;  
		private int D12; private int T12;
		private int D6;  private int D7;
		private int D8;  private int D13;
		private int D9;  private int D10;
		private int T14; private int D11;
		private int T0;  private int T1;
		private int T2;  private int T3;
		private int T4;  private int T5;
		private int T6;  private int T7;
		private int T8;  private int T9;
		private int T10; private int T11;
		
		/// <summary>
		/// Repeats the block above name for name with a D prefix. These are separate fields, so
		/// changing one block leaves the other untouched.
		/// </summary>
		private int DD0;  private int DT13;
		private int DD1;  private int DD2;
		private int DD3;  private int DD4;
		private int DD14; private bool Dsa8;
		private int DD5;  
		private int DD12; private int DT12;
		private int DD6;  private int DD7;
		private int DD8;  private int DD13;
		private int DD9;  private int DD10;
		private int DT14; private int DD11;
		private int DT0;  private int DT1;
		private int DT2;  private int DT3;
		private int DT4;  private int DT5;
		private int DT6;  private int DT7;
		private int DT8;  private int DT9;
		private int DT10; private int DT11;
	}
}
