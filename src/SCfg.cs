/*
 * Scene configuration component: a static NetConfig block of server hosts, ports and built URLs, a
 * static self handle, global flags such as the channel, and references to the main scene objects
 * and object pools that gameplay code reaches through SCfg.self. The pools are created by field
 * initialisers when the component is constructed, so they exist before any Awake or Start runs.
 */
using UnityEngine;



public class SCfg:MonoBehaviour
{

	public const string version = "0.997";
	public const string versionCode = "17";  

	public static class NetConfig
	{
		public const string firstHost = "gate1.server.example";

        /// <summary>
        /// URL, URLRes and the ports are mutable statics, so other code can point the game and
        /// resource connections elsewhere at runtime; the constants stay fixed.
        /// </summary>
        public static string URL = "gate1.server.example";
        public static string URLRes = "gate1.server.example";

        public static int gatewayPort = 9999;
        public static int port = 10007;
        public static int portRes = 10007;

        public const int firstPort = 22237;

        public static string resDir = "10007";

        // The entry (gateway) server asked first for the resource and game addresses.
        public static string entryHost = "entry.example";
        public static int entryPort = 22237;

        /// <summary>
        /// These are const strings joined from firstHost at compile time, so they keep that host
        /// and the fixed port in the literal even when URL or gatewayPort change at runtime.
        /// </summary>
        public const string SelfMMURL = "http://" + NetConfig.firstHost + ":9999/mm?";
        public const string SelfAlipayURL = "http://" + NetConfig.firstHost + ":9999/p/zfb";
    }




	/// <summary>
	/// Assigned in the constructor, so it refers to the most recently constructed SCfg; any earlier
	/// instance is no longer reachable through it.
	/// </summary>
	public static SCfg self;
	public static string defaultText = string.Empty;
	public static bool isReduceResource = false;
	public TextAsset hz6k;
    /// <summary>
    /// Defaults to the same value as ChlType.ChlMI.
    /// </summary>
    public static string channel = "mi";
    public static bool isSandbox = true;

	public SBackGround background;
	public MyMainCamera mainCamera;
	public UICamera uiCamera;
	public STown town;
	public FBattle battle;
	public HUDText hudtxt;
	/// <summary>
	/// SBackGround activates this 0.3 s after a release and deactivates it on each repeat of a long
	/// press.
	/// </summary>
	public GameObject panelScreemProc;

	public static bool isLowResource = true;

	public BulletPool bulletPool=new BulletPool();
	public TombStonePool tombstonePool=new TombStonePool();
	public Explosion2Pool explosion2Pool=new Explosion2Pool();
	public EdgePool edgePool=new EdgePool();
	public WallPool wallPool=new WallPool();
	public AirDefensePool airDefensePool=new AirDefensePool();
	public AllianceCastlePool allianceCastlePool=new AllianceCastlePool();
	public ArcherTowerPool archerTowerPool=new ArcherTowerPool();
	public BarrackPool barrackPool=new BarrackPool();
	public BowPool bowPool=new BowPool();
	public CannonPool cannonPool=new CannonPool();
	public CommunicationsMastPool communicationsMastPool=new CommunicationsMastPool();
	public ElixirPumpPool elixirPumpPool=new ElixirPumpPool();
	public ElixirStoragePool elixirStoragePool=new ElixirStoragePool();
	public GoblinHutPool goblinHutPool=new GoblinHutPool();
	public GoblinMainPool goblinMainPool=new GoblinMainPool();
	public GoldMinePool goldMinePool=new GoldMinePool();
	public GoldStoragePool goldStoragePool=new GoldStoragePool();
	public LaboratoryPool laboratoryPool=new LaboratoryPool();
	public MortarPool mortarPool=new MortarPool();
	public SpellForgePool spellForgePool=new SpellForgePool();
	public TeslaTowerPool teslaTowerPool=new TeslaTowerPool();
	public TownHallPool townHallPool=new TownHallPool();
	public TroopHousingPool troopHousingPool=new TroopHousingPool();
	public WizardTowerPool wizardTowerPool=new WizardTowerPool();
	public WorkerBuildingPool workerBuildingPool=new WorkerBuildingPool();


    public GameObject emptyObj;
    public AnimationCurve paraCurve;

	public SCfg()
	{
		self = this;
	}
	
	private void Awake()
	{
	}
}
