/*
 * Builds an endless road from pooled piece models and fills each piece with pooled pickups and
 * hazards. Start instantiates every piece and item once, and ManualInit lays the first two pieces.
 * When the car's trigger reports a finished piece, ProcessTrackPassedByTrigger advances
 * runningTrack, gives its waypoint path to the car and returns an old piece and its items to the
 * parking parents. About 0.2 seconds later it appends one new piece. A mode-chosen delegate names
 * each new piece by counting pieces per level, and that name picks both the pooled model and the
 * routine that lays out its items. Items are placed by a fraction along a 350-unit piece and a
 * lane of -1, 0 or 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RunTrackLogic : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake so other scripts can reach this component statically; if several instances
    /// exist, the last one to wake wins.
    /// </summary>
    public static RunTrackLogic self = null;

    /// <summary>
    /// Heading of a piece's exit. CreateNextTrack turns it into an offset of one trackSize and a Y
    /// rotation of 0, 90, 180 or 270 degrees for the following piece.
    /// </summary>
    public enum DIRECTION { North, East, South, West, }

    /// <summary>
    /// Receives the running piece's path through SetPath each time the car moves onto another piece
    /// or play continues.
    /// </summary>
    public RunCarLogic carLogic;

    /// <summary>
    /// Index into TrackCountByLevel. It rises when a level's piece count is reached, and CreateItem
    /// reads it to choose which traps appear in the centre lane.
    /// </summary>
    public int trackLevel = 0;
    /// <summary>
    /// Selects which of the three prefab sets (0, 1 or 2) pieces and bolts come from. GetTrack and
    /// CreateBolt index the pools with it, so changing it mid-run switches pools at the next
    /// request.
    /// </summary>
    public int trackType = 0;

    /// <summary>
    /// Returns the name of the next piece. Start binds it to MakeTrackName or
    /// MakeTrackNameForMaximun depending on the run mode.
    /// </summary>
    private delegate string DelegateMakeNameByMode();
    private DelegateMakeNameByMode delegateMakeNameByMode;
    
    /// <summary>
    /// Static counter shared by every Track. It gives each instantiated path object a distinct name
    /// suffix.
    /// </summary>
    private static int cloneIndex = 0;

    /// <summary>
    /// Arrays of three hold one prefab per trackType. Single fields are used for every type.
    /// </summary>
    public GameObject[] prefabBolt = new GameObject[3];
	public GameObject prefabBattery;
	public GameObject prefabXBox1;
	public GameObject prefabBlock1;
	public GameObject prefabWing;
	public GameObject prefabBomb;
	public GameObject prefabCloud;
	public GameObject prefabTire;
    public GameObject prefabTrap0;
    public GameObject prefabTrap1;
    public GameObject prefabTrap2;
    public GameObject prefabTrap3;
    public GameObject prefabTrap4;
    public GameObject prefabTrap5;
    public GameObject prefabBus;
    public GameObject prefabCoin0;
    public GameObject prefabMotor;

    /// <summary>
    /// Two tile choices for special_tile_point children. FindAndSetTrack places index 1 with a
    /// chance that grows with runLevel and places index 0 otherwise.
    /// </summary>
    public GameObject[] prefabSpecialTiles = new GameObject[2];

    public GameObject prefabXBattery2L;
    public GameObject prefabXBattery2R;
    public GameObject prefabXBatteryMoveC;
    public GameObject prefabXBatteryMoveL;
    public GameObject prefabXBatteryMoveR;

    /// <summary>
    /// Piece prefabs. In names such as N00, the letter is the turn that Track.SetPosition applies:
    /// N keeps the heading, E turns clockwise in compass terms, and W turns counter-clockwise. The
    /// first digit picks the item layout in CreateTrackModel, and the last digit is one of two
    /// variants.
    /// </summary>
    public GameObject prefabTrackPitin;
    public GameObject[] prefabTrackStart = new GameObject[3];
    public GameObject prefabTrackStartTutorial;
    public GameObject prefabTrackE0Tutorial;
    public GameObject[] prefabTrackN00 = new GameObject[3];
    public GameObject[] prefabTrackN01 = new GameObject[3];
    public GameObject[] prefabTrackN10 = new GameObject[3];
    public GameObject[] prefabTrackN11 = new GameObject[3];
    public GameObject[] prefabTrackN20 = new GameObject[3];
    public GameObject[] prefabTrackN21 = new GameObject[3];
    public GameObject[] prefabTrackE00 = new GameObject[3];
    public GameObject[] prefabTrackE01 = new GameObject[3];
    public GameObject[] prefabTrackW00 = new GameObject[3];
    public GameObject[] prefabTrackW01 = new GameObject[3];

    /// <summary>
    /// One instance each. Start, pitin and tutorial pieces are not cycled through several clones.
    /// </summary>
    private GameObject[] cloneTrackStart = new GameObject[3];
    private GameObject cloneTrackPitin;
    private GameObject cloneTrackStartTutorial;
    private GameObject cloneTrackE0Tutorial;

    /// <summary>
    /// Five clones of each piece kind per trackType. Each clone is also wrapped in a Track inside
    /// trackRealList, which is where GetTrack finds it.
    /// </summary>
    private GameObject[][] cloneTrackN00List = new GameObject[3][];
    private GameObject[][] cloneTrackN01List = new GameObject[3][];
    private GameObject[][] cloneTrackN10List = new GameObject[3][];
    private GameObject[][] cloneTrackN11List = new GameObject[3][];
    private GameObject[][] cloneTrackN20List = new GameObject[3][];
    private GameObject[][] cloneTrackN21List = new GameObject[3][];
    private GameObject[][] cloneTrackE00List = new GameObject[3][];
    private GameObject[][] cloneTrackE01List = new GameObject[3][];
    private GameObject[][] cloneTrackW00List = new GameObject[3][];
    private GameObject[][] cloneTrackW01List = new GameObject[3][];

    /// <summary>
    /// Parking parents for pieces and items that are not in use. A piece in play is parented to
    /// this component's transform, and its items are parented to the piece's model.
    /// </summary>
    public Transform parentCloneTrack;
    public Transform parentCloneItem;

    /// <summary>
    /// Round-robin cursors into the five clones of each piece kind. GetTrack advances them, and
    /// ResetTrackIndex zeroes them when trackType changes.
    /// </summary>
    private int n00Index = 0;
    private int n01Index = 0;
    private int n10Index = 0;
    private int n11Index = 0;
    private int n20Index = 0;
    private int n21Index = 0;
    private int w00Index = 0;
    private int w01Index = 0;
    private int e00Index = 0;
    private int e01Index = 0;

	/// <summary>
	/// trackList holds the pieces currently laid, in driving order. trackRealList holds every
	/// pooled piece and is searched linearly by GetTrack.
	/// </summary>
	private List<Track> trackList = new List<Track>();
    private List<Track> trackRealList = new List<Track>();

	/// <summary>
	/// With maxTracks at 1, each CreateNextTrack call appends exactly one piece.
	/// </summary>
	private int maxTracks = 1;
	/// <summary>
	/// Length of a piece in world units. Item positions are fractions of it, so a fraction of 0.5
	/// lands on the piece's centre.
	/// </summary>
	private float trackSize = 350;

	/// <summary>
	/// Counts pieces given items. CreateItem stops at fraction 1.0 when this count modulo
	/// MaxTrackToEvent equals 1, which is every other piece.
	/// </summary>
	private int trackCreatedCount = 1;
	private readonly int MaxTrackToEvent = 2;

	/// <summary>
	/// The piece the car is on. ManualInit and SetPathForContinuePlay set it to the first laid
	/// piece, and ProcessTrackPassedByTrigger moves it along the next links.
	/// </summary>
	private Track runningTrack;

	/// <summary>
	/// Slot counter within one item loop. straitCount % coinline decides what each slot holds, and
	/// every item routine resets it to 0 when it finishes.
	/// </summary>
	private int straitCount = 0;
    /// <summary>
    /// Slots per lane run. Start sets it to MaxCoinByLine (8); it is a modulus in every item loop,
    /// so it must not be zero.
    /// </summary>
    private int coinline = 0;
	private readonly int MaxCoinByLine = 8;

	/// <summary>
	/// Both gaps are fractions of trackSize. 0.014 × 350 gives 4.9 units between items in a lane,
	/// and 0.04 × 350 gives 14 units added when the lane changes.
	/// </summary>
	private readonly float coingap = 0.014f;
	private readonly float linegap = 0.04f;

	/// <summary>
	/// Current lane, -1, 0 or 1, taken from Random.Range(-1, 2), whose integer upper bound is
	/// exclusive. It is multiplied by 0.9 for the sideways offset and keeps its value from one
	/// piece to the next.
	/// </summary>
	private int line = 0;

	/// <summary>
	/// Pieces per level, indexed by trackLevel. Reaching the count ends a level, and the 15 entries
	/// cap trackLevel at 14.
	/// </summary>
	public int[] TrackCountByLevel = { 9, 9, 14, 14, 14, 19, 19, 19, 19, 24, 24, 24, 24, 24, 24 };

	/// <summary>
	/// Every fifth piece counted since the last level boundary is an event piece: a turn, an N1 or
	/// N2 piece, or the tutorial turn.
	/// </summary>
	private readonly int EventTrackIndexByLevel = 5;
    /// <summary>
    /// Pieces named since the last level boundary. Both name makers increment it, and CreateItem
    /// reads it to end the layout early on the piece just before a boundary.
    /// </summary>
    private int noramlTrackCountAfterPitin = 0;
    /// <summary>
    /// Holds the most recently produced name. The name makers build the new name in it and return
    /// it.
    /// </summary>
    private string lastTrackName = "TrackStart";

    public bool RequestPitin { get { return requestPitin; } set { requestPitin = value; } }

	private bool requestPitin = false;

	/// <summary>
	/// Round-robin cursors into the item pools. Each Create method returns the item at its cursor
	/// and wraps to 0 at the pool's end, so a pool that is used up hands back its oldest item even
	/// if that item still sits on a laid piece.
	/// </summary>
	private int boltIndex = 0;
	private int wingIndex = 0;
	private int bombIndex = 0;
	private int cloudIndex = 0;
	private int tireIndex = 0;
    private int motorIndex = 0;
    private int coin0Index = 0;
    private int trap0Index = 0;
    private int trap1Index = 0;
    private int trap2Index = 0;
    private int trap3Index = 0;
    private int trap4Index = 0;
    private int trap5Index = 0;
    private int busIndex = 0;
	private int batteryIndex = 0;

	private int xbattery2LIndex = 0;
    private int xbattery2RIndex = 0;

    private int xbatteryMoveLIndex = 0;
    private int xbatteryMoveCIndex = 0;
    private int xbatteryMoveRIndex = 0;

	/// <summary>
	/// One 220-bolt pool per trackType. The other pools are shared by all types.
	/// </summary>
	private GameObject[][] cloneBoltList = null;
	private GameObject[] cloneWingList = null;
	private GameObject[] cloneBombList = null;
	private GameObject[] cloneCloudList = null;
	private GameObject[] cloneBatteryList = null;
	private GameObject[] cloneBattery1List = null;
	private GameObject[] cloneTireList = null;
    private GameObject[] cloneMotorList = null;
    private GameObject[] cloneCoin0List = null;
    private GameObject[] cloneTrap0List = null;
    private GameObject[] cloneTrap1List = null;
    private GameObject[] cloneTrap2List = null;
    private GameObject[] cloneTrap3List = null;
    private GameObject[] cloneTrap4List = null;
    private GameObject[] cloneTrap5List = null;
    private GameObject[] cloneBusList = null;
    private GameObject[] cloneXBattery2LList = null;
    private GameObject[] cloneXBattery2RList = null;
    private GameObject[] cloneXBatteryMoveLList = null;
    private GameObject[] cloneXBatteryMoveCList = null;
    private GameObject[] cloneXBatteryMoveRList = null;

    /// <summary>
    /// End fraction of the last item run, carried into the next piece. A value above 1 is the
    /// overshoot past the previous piece's end, and CreateItem and CreateItemForBegin subtract 1
    /// from it before they start.
    /// </summary>
    private float itemLastPosition = 0;

    /// <summary>
    /// Set true at the end of Start once every pool exists. InitTrack and ContinuePlay draw from
    /// those pools, so they need it.
    /// </summary>
    public bool trackLoad = false;

    void Awake()
    {
        // Set in Awake rather than Start so other components can use self in their own Start.
        self = this;
    }

	// Use this for initialization
	void Start ()
    {
        // Seeds Unity's generator with the current millisecond, 0 to 999, so lanes, piece variants
        // and item rolls differ between runs.
        Random.seed = System.DateTime.Now.Millisecond;
        // The first lane is random. coinline must be set before any item routine, because it is
        // the modulus that chooses slots.
        line = Random.Range(-1, 2);
        coinline = MaxCoinByLine;

        // For each of the three trackTypes, five clones of each of the ten piece kinds are made.
        // Each clone is wrapped in a Track tagged with type and uniqueIndex, which GetTrack
        // matches later, and each Track constructor also instantiates the clone's waypoint path.
        for (int j = 0; j < 3; j++)
        {
            cloneTrackN00List[j] = new GameObject[5];

            for (int i = 0; i < cloneTrackN00List[j].Length; i++)
            {
                cloneTrackN00List[j][i] = (GameObject)Instantiate(prefabTrackN00[j], Vector3.zero, Quaternion.identity);
                cloneTrackN00List[j][i].transform.parent = parentCloneTrack;

                Track track = new Track("TrackN00");
                track.model = cloneTrackN00List[j][i];
                track.AttachPath();
                track.type = j;
                track.uniqueIndex = i;
                trackRealList.Add(track);
            }

            cloneTrackN01List[j] = new GameObject[5];

            for (int i = 0; i < cloneTrackN01List[j].Length; i++)
            {
                cloneTrackN01List[j][i] = (GameObject)Instantiate(prefabTrackN01[j], Vector3.zero, Quaternion.identity);
                cloneTrackN01List[j][i].transform.parent = parentCloneTrack;

                Track track = new Track("TrackN01");
                track.model = cloneTrackN01List[j][i];
                track.AttachPath();
                track.type = j;
                track.uniqueIndex = i;
                trackRealList.Add(track);
            }

            cloneTrackN10List[j] = new GameObject[5];

            for (int i = 0; i < cloneTrackN10List[j].Length; i++)
            {
                cloneTrackN10List[j][i] = (GameObject)Instantiate(prefabTrackN10[j], Vector3.zero, Quaternion.identity);
                cloneTrackN10List[j][i].transform.parent = parentCloneTrack;

                Track track = new Track("TrackN10");
                track.model = cloneTrackN10List[j][i];
                track.AttachPath();
                track.type = j;
                track.uniqueIndex = i;
                trackRealList.Add(track);
            }

            cloneTrackN11List[j] = new GameObject[5];

            for (int i = 0; i < cloneTrackN11List[j].Length; i++)
            {
                cloneTrackN11List[j][i] = (GameObject)Instantiate(prefabTrackN11[j], Vector3.zero, Quaternion.identity);
                cloneTrackN11List[j][i].transform.parent = parentCloneTrack;

                Track track = new Track("TrackN11");
                track.model = cloneTrackN11List[j][i];
                track.AttachPath();
                track.type = j;
                track.uniqueIndex = i;
                trackRealList.Add(track);
            }

            cloneTrackN20List[j] = new GameObject[5];

            for (int i = 0; i < cloneTrackN10List[j].Length; i++)
            {
                cloneTrackN20List[j][i] = (GameObject)Instantiate(prefabTrackN20[j], Vector3.zero, Quaternion.identity);
                cloneTrackN20List[j][i].transform.parent = parentCloneTrack;

                Track track = new Track("TrackN20");
                track.model = cloneTrackN20List[j][i];
                track.AttachPath();
                track.type = j;
                track.uniqueIndex = i;
                trackRealList.Add(track);
            }

            cloneTrackN21List[j] = new GameObject[5];

            for (int i = 0; i < cloneTrackN21List[j].Length; i++)
            {
                cloneTrackN21List[j][i] = (GameObject)Instantiate(prefabTrackN21[j], Vector3.zero, Quaternion.identity);
                cloneTrackN21List[j][i].transform.parent = parentCloneTrack;

                Track track = new Track("TrackN21");
                track.model = cloneTrackN21List[j][i];
                track.AttachPath();
                track.type = j;
                track.uniqueIndex = i;
                trackRealList.Add(track);
            }

            cloneTrackE00List[j] = new GameObject[5];

            for (int i = 0; i < cloneTrackE00List[j].Length; i++)
            {
                cloneTrackE00List[j][i] = (GameObject)Instantiate(prefabTrackE00[j], Vector3.zero, Quaternion.identity);
                cloneTrackE00List[j][i].transform.parent = parentCloneTrack;

                Track track = new Track("TrackE00");
                track.model = cloneTrackE00List[j][i];
                track.AttachPath();
                track.type = j;
                track.uniqueIndex = i;
                trackRealList.Add(track);
            }

            cloneTrackE01List[j] = new GameObject[5];

            for (int i = 0; i < cloneTrackE01List[j].Length; i++)
            {
                cloneTrackE01List[j][i] = (GameObject)Instantiate(prefabTrackE01[j], Vector3.zero, Quaternion.identity);
                cloneTrackE01List[j][i].transform.parent = parentCloneTrack;

                Track track = new Track("TrackE01");
                track.model = cloneTrackE01List[j][i];
                track.AttachPath();
                track.type = j;
                track.uniqueIndex = i;
                trackRealList.Add(track);
            }

            cloneTrackW00List[j] = new GameObject[5];

            for (int i = 0; i < cloneTrackW00List[j].Length; i++)
            {
                cloneTrackW00List[j][i] = (GameObject)Instantiate(prefabTrackW00[j], Vector3.zero, Quaternion.identity);
                cloneTrackW00List[j][i].transform.parent = parentCloneTrack;

                Track track = new Track("TrackW00");
                track.model = cloneTrackW00List[j][i];
                track.AttachPath();
                track.type = j;
                track.uniqueIndex = i;
                trackRealList.Add(track);
            }

            cloneTrackW01List[j] = new GameObject[5];

            for (int i = 0; i < cloneTrackW01List[j].Length; i++)
            {
                cloneTrackW01List[j][i] = (GameObject)Instantiate(prefabTrackW01[j], Vector3.zero, Quaternion.identity);
                cloneTrackW01List[j][i].transform.parent = parentCloneTrack;

                Track track = new Track("TrackW01");
                track.model = cloneTrackW01List[j][i];
                track.AttachPath();
                track.type = j;
                track.uniqueIndex = i;
                trackRealList.Add(track);
            }
        }

        // Pitin and the tutorial turn exist once, keeping the default type 0 and uniqueIndex 0.
        // GetTrack finds them by name alone.
        cloneTrackPitin = Instantiate(prefabTrackPitin);
        cloneTrackPitin.transform.parent = parentCloneTrack;
        Track trackPitin = new Track("TrackPitin");
        trackPitin.model = cloneTrackPitin;
        trackPitin.AttachPath();
        trackRealList.Add(trackPitin);

        cloneTrackE0Tutorial = Instantiate(prefabTrackE0Tutorial);
        cloneTrackE0Tutorial.transform.parent = parentCloneTrack;
        Track track_E0_Tutorial = new Track("TrackE0Tutorial");
        track_E0_Tutorial.model = cloneTrackE0Tutorial;
        track_E0_Tutorial.AttachPath();
        trackRealList.Add(track_E0_Tutorial);

		// One start piece per trackType, all with uniqueIndex 0. GetTrack's general test, with
		// index left at 0, finds the one for the current type.
		for(int j = 0; j < 3; j++)
        {
            cloneTrackStart[j] = Instantiate(prefabTrackStart[j]);
            cloneTrackStart[j].transform.parent = parentCloneTrack;
            Track track = new Track("TrackStart");
            track.model = cloneTrackStart[j];
            track.AttachPath();
            track.type = j;
            track.uniqueIndex = 0;
            trackRealList.Add(track);
        }

        // The single tutorial start keeps type 0 and uniqueIndex 0, so GetTrack's general test
        // matches it while trackType is 0.
        cloneTrackStartTutorial = Instantiate(prefabTrackStartTutorial);
        cloneTrackStartTutorial.transform.parent = parentCloneTrack;
        Track track_Tutorial = new Track("TrackStartTutorial");
        track_Tutorial.model = cloneTrackStartTutorial;
        track_Tutorial.AttachPath();
        trackRealList.Add(track_Tutorial);
        
		// Item pools. Each clone is renamed after its prefab, and the pool size is how many of
		// that kind can be placed before the oldest is taken back.
		cloneBombList = new GameObject[10];
		for(int i = 0; i < cloneBombList.Length; i++)
		{
            cloneBombList[i] = (GameObject)Instantiate(prefabBomb, Vector3.zero, Quaternion.identity);
            cloneBombList[i].transform.parent = parentCloneItem;
		    cloneBombList[i].name = prefabBomb.name;
		}
        
		cloneCloudList = new GameObject[10];
		for(int i = 0; i < cloneCloudList.Length; i++)
		{
            cloneCloudList[i] = (GameObject)Instantiate(prefabCloud, Vector3.zero, Quaternion.identity);
            cloneCloudList[i].transform.parent = parentCloneItem;
		    cloneCloudList[i].name = prefabCloud.name;
		}

		cloneBatteryList = new GameObject[100];
		for(int i = 0; i < cloneBatteryList.Length; i++)
		{
            cloneBatteryList[i] = (GameObject)Instantiate(prefabBattery, Vector3.zero, Quaternion.identity);
            cloneBatteryList[i].transform.parent = parentCloneItem;
		    cloneBatteryList[i].name = prefabBattery.name;
		}
        
		cloneXBattery2LList = new GameObject[10];
		for(int i = 0; i < cloneXBattery2LList.Length; i++)
		{
            cloneXBattery2LList[i] = (GameObject)Instantiate(prefabXBattery2L, Vector3.zero, Quaternion.identity);
            cloneXBattery2LList[i].transform.parent = parentCloneItem;
		    cloneXBattery2LList[i].name = prefabXBattery2L.name;
		}

        cloneXBattery2RList = new GameObject[10];
        for (int i = 0; i < cloneXBattery2RList.Length; i++)
        {
            cloneXBattery2RList[i] = (GameObject)Instantiate(prefabXBattery2R, Vector3.zero, Quaternion.identity);
            cloneXBattery2RList[i].transform.parent = parentCloneItem;
            cloneXBattery2RList[i].name = prefabXBattery2R.name;
        }

        cloneXBatteryMoveLList = new GameObject[10];
        for (int i = 0; i < cloneXBatteryMoveLList.Length; i++)
        {
            cloneXBatteryMoveLList[i] = (GameObject)Instantiate(prefabXBatteryMoveL, Vector3.zero, Quaternion.identity);
            cloneXBatteryMoveLList[i].transform.parent = parentCloneItem;
            cloneXBatteryMoveLList[i].name = prefabXBatteryMoveL.name;
        }

        cloneXBatteryMoveCList = new GameObject[10];
        for (int i = 0; i < cloneXBatteryMoveCList.Length; i++)
        {
            cloneXBatteryMoveCList[i] = (GameObject)Instantiate(prefabXBatteryMoveC, Vector3.zero, Quaternion.identity);
            cloneXBatteryMoveCList[i].transform.parent = parentCloneItem;
            cloneXBatteryMoveCList[i].name = prefabXBatteryMoveC.name;
        }

        cloneXBatteryMoveRList = new GameObject[10];
        for (int i = 0; i < cloneXBatteryMoveRList.Length; i++)
        {
            cloneXBatteryMoveRList[i] = (GameObject)Instantiate(prefabXBatteryMoveR, Vector3.zero, Quaternion.identity);
            cloneXBatteryMoveRList[i].transform.parent = parentCloneItem;
            cloneXBatteryMoveRList[i].name = prefabXBatteryMoveR.name;
        }

		cloneWingList = new GameObject[20];
		for(int i = 0; i < cloneWingList.Length; i++)
		{
            cloneWingList[i] = (GameObject)Instantiate(prefabWing, Vector3.zero, Quaternion.identity);
            cloneWingList[i].transform.parent = parentCloneItem;
		    cloneWingList[i].name = prefabWing.name;
		}
        
		cloneTireList = new GameObject[30];
		for(int i = 0; i < cloneTireList.Length; i++)
		{
            cloneTireList[i] = (GameObject)Instantiate(prefabTire, Vector3.zero, Quaternion.identity);
            cloneTireList[i].transform.parent = parentCloneItem;
		    cloneTireList[i].name = prefabTire.name;
		}

		cloneMotorList = new GameObject[30];
		for(int i = 0; i < cloneMotorList.Length; i++)
		{
            cloneMotorList[i] = (GameObject)Instantiate(prefabMotor, Vector3.zero, Quaternion.identity);
            cloneMotorList[i].transform.parent = parentCloneItem;
		    cloneMotorList[i].name = prefabMotor.name;
		}

		cloneCoin0List = new GameObject[150];
		for(int i = 0; i < cloneCoin0List.Length; i++)
		{
            cloneCoin0List[i] = (GameObject)Instantiate(prefabCoin0, Vector3.zero, Quaternion.identity);
            cloneCoin0List[i].transform.parent = parentCloneItem;
		    cloneCoin0List[i].name = prefabCoin0.name;
		}

		cloneTrap0List = new GameObject[70];
		for(int i = 0; i < cloneTrap0List.Length; i++)
		{
            cloneTrap0List[i] = (GameObject)Instantiate(prefabTrap0, Vector3.zero, Quaternion.identity);
            cloneTrap0List[i].transform.parent = parentCloneItem;
		    cloneTrap0List[i].name = prefabTrap0.name;
		}

		cloneTrap1List = new GameObject[70];
		for(int i = 0; i < cloneTrap1List.Length; i++)
		{
            cloneTrap1List[i] = (GameObject)Instantiate(prefabTrap1, Vector3.zero, Quaternion.identity);
            cloneTrap1List[i].transform.parent = parentCloneItem;
		    cloneTrap1List[i].name = prefabTrap1.name;
		}

		cloneTrap2List = new GameObject[50];
		for(int i = 0; i < cloneTrap2List.Length; i++)
		{
            cloneTrap2List[i] = (GameObject)Instantiate(prefabTrap2, Vector3.zero, Quaternion.identity);
            cloneTrap2List[i].transform.parent = parentCloneItem;
		    cloneTrap2List[i].name = prefabTrap2.name;
		}

		cloneTrap3List = new GameObject[20];
		for(int i = 0; i < cloneTrap3List.Length; i++)
		{
            cloneTrap3List[i] = (GameObject)Instantiate(prefabTrap3, Vector3.zero, Quaternion.identity);
            cloneTrap3List[i].transform.parent = parentCloneItem;
		    cloneTrap3List[i].name = prefabTrap3.name;
		}

		cloneTrap4List = new GameObject[20];
		for(int i = 0; i < cloneTrap4List.Length; i++)
		{
            cloneTrap4List[i] = (GameObject)Instantiate(prefabTrap4, Vector3.zero, Quaternion.identity);
            cloneTrap4List[i].transform.parent = parentCloneItem;
		    cloneTrap4List[i].name = prefabTrap4.name;
		}

		cloneTrap5List = new GameObject[20];
		for(int i = 0; i < cloneTrap5List.Length; i++)
		{
            cloneTrap5List[i] = (GameObject)Instantiate(prefabTrap5, Vector3.zero, Quaternion.identity);
            cloneTrap5List[i].transform.parent = parentCloneItem;
		    cloneTrap5List[i].name = prefabTrap5.name;
		}

		cloneBusList = new GameObject[5];
		for(int i = 0; i < cloneBusList.Length; i++)
		{
            cloneBusList[i] = (GameObject)Instantiate(prefabBus, Vector3.zero, Quaternion.identity);
            cloneBusList[i].transform.parent = parentCloneItem;
		    cloneBusList[i].name = prefabBus.name;
		}

		// Bolts fill every lane slot and every row of pitin, fever and turn layouts, so each
		// trackType gets 220 of them.
		cloneBoltList = new GameObject[3][];

		for(int j = 0; j < 3; j++)
		{
			cloneBoltList[j] = new GameObject[220];

			for(int i = 0; i < cloneBoltList[j].Length; i++)
			{
				cloneBoltList[j][i] = (GameObject)Instantiate(prefabBolt[j], Vector3.zero, Quaternion.identity);
				cloneBoltList[j][i].transform.parent = parentCloneItem;
				cloneBoltList[j][i].name = prefabBolt[j].name;
			}
		}

        // The name maker sets the run's structure. PITIN inserts pitin and tutorial pieces. BATTLE
        // and other modes never name a pitin and raise runLevel and scoreMultiple per level
        // instead. Only the final branch randomises trackType; otherwise it keeps its current
        // value.
        if (RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.PITIN)
        {
            delegateMakeNameByMode = new DelegateMakeNameByMode(MakeTrackName);
        }
        else if (RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.BATTLE)
        {
            delegateMakeNameByMode = new DelegateMakeNameByMode(MakeTrackNameForMaximun);
        }
        else
        {
            trackType = Random.Range(0, 3);
            delegateMakeNameByMode = new DelegateMakeNameByMode(MakeTrackNameForMaximun);
        }

        // Raised last, after the delegate is bound, because CreateNextTrack calls that delegate.
        trackLoad = true;
	}

    /// <summary>
    /// Lays the first piece at the position and rotation stored in its Track, which are zero and
    /// identity for a never-placed Track, with exit heading North by default. CreateTrack then
    /// appends a second piece, so the car starts with one piece ahead.
    /// </summary>
    void InitTrack(RunMainLogic.RUSH_MODE mode)
    {
        string trackname = "TrackStart";

        // The tutorial start is used only in PITIN mode while runLevel is below 3 and the tutorial
        // step is 2 or less.
        if (mode == RunMainLogic.RUSH_MODE.PITIN && RunMainLogic.self.runLevel < 3 && AppGlobal.self.TutorialStep <= 2)
        {
            trackname = "TrackStartTutorial";
        }

        Track track = GetTrack(trackname);
        trackList.Add(track);

        // Runs before CreateTrack because CreateNextTrack reads the first piece's stored position
        // and direction to place the second.
        CreateTrackModel(track);

        CreateTrack();
    }

    /// <summary>
    /// Must run after Start has filled the pools. It sets runningTrack but gives no path to the
    /// car.
    /// </summary>
    public void ManualInit(RunMainLogic.RUSH_MODE mode)
    {
        InitTrack(mode);

        runningTrack = trackList[0];
    }

    /// <summary>
    /// For the ten N, E and W kinds, first advances that kind's cursor, so repeated requests cycle
    /// through clones 0 to 4; the index argument is overwritten in that case. Other names keep the
    /// passed index, which callers leave at 0. The pooled Track is then found by a linear search,
    /// and null is returned and logged if nothing matches. Example: in trackType 1, three TrackN00
    /// requests get clones 0, 1 and 2, and the sixth request gets clone 0 again.
    /// </summary>
    private Track GetTrack(string name, int index = 0)
    {
        switch (name)
        {
            case "TrackN00":
                index = n00Index;
                n00Index++;

                // The cursor wraps at the length of the current type's array. Every type has five
                // clones, so the cursor stays within 0 to 4 even after trackType changes.
                if (n00Index >= cloneTrackN00List[trackType].Length)
                {
                    n00Index = 0;
                }
                break;

            case "TrackN01":
                index = n01Index;
                n01Index++;

                if (n01Index >= cloneTrackN01List[trackType].Length)
                {
                    n01Index = 0;
                }
                break;

            case "TrackN10":
                index = n10Index;
                n10Index++;

                if (n10Index >= cloneTrackN10List[trackType].Length)
                {
                    n10Index = 0;
                }
                break;

            case "TrackN11":
                index = n11Index;
                n11Index++;

                if (n11Index >= cloneTrackN11List[trackType].Length)
                {
                    n11Index = 0;
                }
                break;

            case "TrackN20":
                index = n20Index;
                n20Index++;

                if (n20Index >= cloneTrackN20List[trackType].Length)
                {
                    n20Index = 0;
                }
                break;

            case "TrackN21":
                index = n21Index;
                n21Index++;

                if (n21Index >= cloneTrackN21List[trackType].Length)
                {
                    n21Index = 0;
                }
                break;

            case "TrackE00":
                index = e00Index;
                e00Index++;

                if (e00Index >= cloneTrackE00List[trackType].Length)
                {
                    e00Index = 0;
                }
                break;

            case "TrackE01":
                index = e01Index;
                e01Index++;

                if (e01Index >= cloneTrackE01List[trackType].Length)
                {
                    e01Index = 0;
                }
                break;

            case "TrackW00":
                index = w00Index;
                w00Index++;

                if (w00Index >= cloneTrackW00List[trackType].Length)
                {
                    w00Index = 0;
                }
                break;

            case "TrackW01":
                index = w01Index;
                w01Index++;

                if (w01Index >= cloneTrackW01List[trackType].Length)
                {
                    w01Index = 0;
                }
                break;
        }

        // The loop tests the requested name on every pass. A Pitin or TrackE0Tutorial request
        // therefore returns the first Track with that name, whatever its type or index.
        foreach (Track track in trackRealList)
        {
            if (name.Equals("TrackPitin"))
            {
                if (track.trackName.Equals(name))
                {
                    return track;
                }
            }
            else if (name.Equals("TrackE0Tutorial"))
            {
                if (track.trackName.Equals(name))
                {
                    return track;
                }
            }
            else if (track.type == trackType && track.uniqueIndex == index && track.trackName.Equals(name))
            {
                // Reached when the type, the clone index and the name all match, which is how a
                // specific clone of the current type is picked.
                return track;
            }
        }

		Debug.Log("!GetTrack Error! " + name);

        return null;
    }

    /// <summary>
    /// Returns every laid piece and its items to the parking parents, then restarts with one
    /// randomly chosen N00 or N01 piece plus one appended piece. That first piece is placed at
    /// whatever position, rotation and direction its pooled Track last stored.
    /// SetPathForContinuePlay must be called afterwards to set runningTrack and the car's path.
    /// </summary>
    public void ContinuePlay()
    {
        for (int j = 0; j < trackList.Count; j++)
        {
            for (int i = trackList[j].itemList.Count - 1; i >= 0; i--)
            {
                // Reparenting to parentCloneItem stops the items from following the model. The
                // list is cleared because the same Track is reused later with new items.
                trackList[j].itemList[i].transform.parent = parentCloneItem;
            }

            trackList[j].itemList.Clear();
            trackList[j].itemList.TrimExcess();

            trackList[j].model.transform.parent = parentCloneTrack;
        }

        trackList.Clear();

        int variant = Random.Range(0, 2);
        string trackname = variant == 0 ? "TrackN00" : "TrackN01";

        Track track = GetTrack(trackname);
        trackList.Add(track);

        // Reset before CreateTrackModel, because CreateItem compares this count against the
        // level's boundary to decide where to stop.
        noramlTrackCountAfterPitin = 0;

        CreateTrackModel(track);

        CreateTrack();
    }

	/// <summary>
	/// Points runningTrack at the first piece ContinuePlay laid and hands its path to the car. The
	/// flag passed here is false, while ProcessTrackPassedByTrigger passes true.
	/// </summary>
	public void SetPathForContinuePlay()
	{
		runningTrack = trackList[0];
		carLogic.SetPath(runningTrack.pathManager, false);
	}

    /// <summary>
    /// Appends one piece when runningTrack is the last laid piece, or whenever isAuto is false. In
    /// auto mode it also returns one passed piece at least two places behind the runner. Example:
    /// with three pieces and runningTrack at index 2, a fourth piece is laid at index 3.
    /// </summary>
    void CreateTrackByAuto(bool isAuto = true)
    {
        if ((trackList.IndexOf(runningTrack) >= trackList.Count - 1) || isAuto == false)
        {
            // Every piece added by CreateNextTrack gets its model and items; with maxTracks at 1
            // that is one piece.
            int prevCount = trackList.Count;

            CreateNextTrack(trackList[trackList.Count - 1]);

            for (int i = prevCount; i < trackList.Count; i++)
            {
                CreateTrackModel(trackList[i]);
            }

            if (isAuto)
            {
                // Same removal rule as RemovePassedTrack: only pieces at index below
                // runningTrack's index minus 1 are considered, and at most one is removed.
                int index = trackList.IndexOf(runningTrack);
                for (int i = 0; i < index - 1; i++)
                {
                    if (trackList[i].passed)
                    {
                        for (int j = trackList[i].itemList.Count - 1; j >= 0; j--)
                        {
                            trackList[i].itemList[j].transform.parent = parentCloneItem;
                        }

                        trackList[i].itemList.Clear();
                        trackList[i].itemList.TrimExcess();

                        trackList[i].model.transform.parent = parentCloneTrack;

                        trackList.RemoveAt(i);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Appends one piece after the last. The order matters: CreateNextTrack computes the position
    /// and rotation that CreateTrackModel then applies to the model.
    /// </summary>
    void CreateTrack()
    {
        CreateNextTrack(trackList[trackList.Count - 1]);
        CreateTrackModel(trackList[trackList.Count - 1]);
    }

    /// <summary>
    /// Returns at most one passed piece, and only one lying at least two places behind
    /// runningTrack, so the piece just left stays laid. Example: with runningTrack at index 3,
    /// indices 0 and 1 are checked. The loop breaks after RemoveAt because removal shifts the
    /// indices of later pieces.
    /// </summary>
    private void RemovePassedTrack()
    {
        int index = trackList.IndexOf(runningTrack);
        for (int i = 0; i < index - 1; i++)
        {
            if (trackList[i].passed)
            {
                for (int j = trackList[i].itemList.Count - 1; j >= 0; j--)
                {
                    trackList[i].itemList[j].transform.parent = parentCloneItem;
                }

                trackList[i].itemList.Clear();
                trackList[i].itemList.TrimExcess();

                // Parenting the model back under parentCloneTrack takes it out of play. Its Track
                // stays in trackRealList for GetTrack to hand out again.
                trackList[i].model.transform.parent = parentCloneTrack;

                trackList.RemoveAt(i);
                break;
            }
        }
    }


	/// <summary>
	/// Zeroes only the piece cursors, so the new trackType's clones are used from index 0. The item
	/// cursors keep running.
	/// </summary>
	private void ResetTrackIndex()
	{
		n00Index = 0;
		n01Index = 0;
		n10Index = 0;
		n11Index = 0;
		n20Index = 0;
		n21Index = 0;
		w00Index = 0;
		w01Index = 0;
        e00Index = 0;
        e01Index = 0;
	}

	/// <summary>
	/// PITIN-mode name maker. It counts pieces since the last level boundary. When the count hits
	/// the level's total it returns TrackPitin and moves to the next level; otherwise every fifth
	/// piece is an event piece and the rest are TrackN00 or TrackN01. Example for level 0 (total
	/// 9): counts 1 to 4 give N0x, count 5 an event piece, counts 6 to 8 N0x, and count 9
	/// TrackPitin, after which counting restarts at level 1.
	/// </summary>
	string MakeTrackName()
	{
        noramlTrackCountAfterPitin++;

		if(noramlTrackCountAfterPitin == TrackCountByLevel[trackLevel])
		{
			// trackLevel never exceeds 14, the last index of TrackCountByLevel.
			if(trackLevel < TrackCountByLevel.Length - 1)
			{
                if (trackLevel < 15)
				    trackLevel++;

				// trackType follows the level in PITIN mode: reaching level 2 switches to type 1
				// and reaching level 4 switches to type 2. Each switch resets the piece cursors.
				if(trackType < 2 && trackLevel == 2)
				{
					trackType = 1;

					ResetTrackIndex();
				}
				else if(trackType < 2 && trackLevel == 4)
				{
					trackType = 2;

					ResetTrackIndex();
				}
			}

			noramlTrackCountAfterPitin = 0;

			lastTrackName = "TrackPitin";
		}
		else
		{
			int type = 0;

			// Every fifth piece is either the tutorial turn, while TutorialStep is below 5 and
			// runLevel is 1 or less, or one of four equally likely kinds: N1x, N2x, E0x or W0x.
			if(noramlTrackCountAfterPitin % EventTrackIndexByLevel == 0)
			{
                if (AppGlobal.self.TutorialStep < 5 && RunMainLogic.self.runLevel <= 1)
                {
                    lastTrackName = "TrackE0Tutorial";
                }
                else
                {
                    int index = Random.Range(0, 4);

                    if (index == 0)
                    {
                        lastTrackName = "TrackN";
                        type = 1;
                    }
                    else if (index == 1)
                    {
                        lastTrackName = "TrackN";
                        type = 2;
                    }
                    else if (index == 2)
                    {
                        lastTrackName = "TrackE";
                    }
                    else
                    {
                        lastTrackName = "TrackW";
                    }

                    int variant = Random.Range(0, 2);

                    // Built as letter, type digit, variant digit. Example: index 0 with variant 1
                    // gives TrackN11, and index 2 with variant 0 gives TrackE00.
                    lastTrackName = lastTrackName + type.ToString() + variant.ToString();
                }
			}
			else
			{
                // type stays 0 here, so the name is TrackN00 or TrackN01.
                lastTrackName = "TrackN";

                int variant = Random.Range(0, 2);

                lastTrackName = lastTrackName + type.ToString() + variant.ToString();
			}
		}

		return lastTrackName;
	}

    /// <summary>
    /// Name maker for modes other than PITIN. It uses the same five-piece event cadence but never
    /// yields a pitin. At each level boundary it raises trackLevel, raises runLevel up to 15, and
    /// doubles scoreMultiple while it is below 32.
    /// </summary>
    string MakeTrackNameForMaximun()
    {
        noramlTrackCountAfterPitin++;

        if (noramlTrackCountAfterPitin == TrackCountByLevel[trackLevel])
        {
            if (trackLevel < TrackCountByLevel.Length - 1)
            {
                if (trackLevel < 15)
                    trackLevel++;

                if (RunMainLogic.self.runLevel < 15)
                    RunMainLogic.self.runLevel++;

                // Example: a multiplier of 16 becomes 32, and after that it stays at 32.
                if (RunMainLogic.self.scoreMultiple < 32)
                    RunMainLogic.self.scoreMultiple = RunMainLogic.self.scoreMultiple * 2;
            }

            // The count returns to 0, and 0 % 5 is 0, so the piece that ends a level is itself an
            // event piece.
            noramlTrackCountAfterPitin = 0;
        }

        int type = 0;

        if (noramlTrackCountAfterPitin % EventTrackIndexByLevel == 0)
        {
            int index = Random.Range(0, 4);

            if (index == 0)
            {
                lastTrackName = "TrackN";
                type = 1;
            }
            else if (index == 1)
            {
                lastTrackName = "TrackN";
                type = 2;
            }
            else if (index == 2)
            {
                lastTrackName = "TrackE";
            }
            else
            {
                lastTrackName = "TrackW";
            }

            int variant = Random.Range(0, 2);

            lastTrackName = lastTrackName + type.ToString() + variant.ToString();
        }
        else
        {
            lastTrackName = "TrackN";

            int variant = Random.Range(0, 2);

            lastTrackName = lastTrackName + type.ToString() + variant.ToString();
        }

        return lastTrackName;
    }

    /// <summary>
    /// Asks the name maker for the next piece, derives that piece's exit heading from the last
    /// piece's exit, and places it one trackSize along the last piece's exit, rotated to face that
    /// way. It then links the two pieces and appends the new one. Example: the last piece at (0, 0,
    /// 350) exiting East gives the next at (350, 0, 350), rotated 90 degrees. The recursive call
    /// passes trackList.Count, which is at least maxTracks after the Add, so it returns at once.
    /// </summary>
    private void CreateNextTrack(Track lastTrack, int tracksCount = 0)
    {
        if (tracksCount >= maxTracks)
            return;
        
		// The name maker is called here, so every appended piece advances the level counters
		// exactly once.
		Track nextTrack = GetTrack(delegateMakeNameByMode(), 0);
        nextTrack.SetPosition(lastTrack.direction);

        Vector3 position = lastTrack.position;
		// Height is dropped, so every piece sits at y 0 whatever the previous piece stored.
		position.y = 0;

        Quaternion rotation = Quaternion.identity;

        switch (lastTrack.direction)
        {
            case DIRECTION.North:
                position.z += trackSize;
                break;

            case DIRECTION.East:
                rotation = Quaternion.Euler(0, 90, 0);
                position.x += trackSize;
                break;

            case DIRECTION.South:
                rotation = Quaternion.Euler(0, 180, 0);
                position.z -= trackSize;
                break;

            case DIRECTION.West:
                rotation = Quaternion.Euler(0, 270, 0);
                position.x -= trackSize;
                break;
        }

        nextTrack.position = position;
        nextTrack.rotation = rotation;
        lastTrack.next = nextTrack;
        nextTrack.prev = lastTrack;
        trackList.Add(nextTrack);

        CreateNextTrack(nextTrack, trackList.Count);
    }

	/// <summary>
	/// Sets every descendant on the "Collider" layer that has zero scale back to unit scale.
	/// CreateItem calls it on each reused bus after placing it.
	/// </summary>
	private void FindAndResetColliders(Transform parent)
	{
		Transform[] children = parent.GetComponentsInChildren<Transform>();

		foreach(Transform child in children)
		{
			// GetComponentsInChildren includes the parent itself, so the parent is skipped.
			if(child == parent) continue;

			if(LayerMask.LayerToName(child.gameObject.layer).Equals("Collider"))
			{
				if(child.localScale.Equals(Vector3.zero))
				{
					child.localScale = Vector3.one;
				}
			}
		}
	}

    /// <summary>
    /// Prepares a piece that has just been laid. Zero-scaled collider children are set back to unit
    /// scale and skip the tile check. Each child named special_tile_point gets a freshly
    /// instantiated tile, placed at the prefab's own local position and unrotated.
    /// </summary>
    private void FindAndSetTrack(Transform parent)
    {
        bool bfind = false;
        Transform[] children = parent.GetComponentsInChildren<Transform>();

        foreach (Transform child in children)
        {
            if (child == parent) continue;

            if (LayerMask.LayerToName(child.gameObject.layer).Equals("Collider"))
            {
				if(child.localScale.Equals(Vector3.zero))
                {
                    child.localScale = Vector3.one;
                    continue;
                }
            }

            if(child.name.Equals("special_tile_point"))
            {
                // The tile choice rolls a chance of runLevel × 10 percent, capped at 50; runLevel
                // 3 gives 30. After a hit, the next point in hierarchy order is forced to index 1
                // without rolling and the following point rolls again, so index-1 tiles come in
                // pairs unless the hit was the last point.
                int index = 0;
                if (bfind == true)
                {
                    index = 1;
                    bfind = false;
                }
                else
                {
                    int randomAppreance = RunMainLogic.self.runLevel * 10;
					if(randomAppreance > 50) randomAppreance = 50;
					
					int rand = Random.Range(0, 100);
                    if (rand < randomAppreance)
                    {
                        index = 1;
                        bfind = true;
                    }
                }
                // A new tile is created each time rather than taken from a pool, so the tile the
                // point held from the piece's last placement is destroyed first.
                foreach (Transform oldTile in child) Destroy(oldTile.gameObject);
                GameObject newObj = Instantiate(prefabSpecialTiles[index]);
                newObj.name = prefabSpecialTiles[index].name;

                newObj.transform.parent = child;
                newObj.transform.localPosition = prefabSpecialTiles[index].transform.localPosition;
                newObj.transform.localRotation = Quaternion.identity;
            }
        }
    }


    /// <summary>
    /// Moves the pooled model to its Track's stored placement, parents it under this component to
    /// put it in play, aligns the path again, and sets up its tiles (skipped for the tutorial
    /// turn). It then picks the item layout from characters 5 and 6 of the name. Examples: TrackN00
    /// gives "N0", TrackE0Tutorial gives "E0", TrackStartTutorial gives "St" and TrackPitin gives
    /// "Pi".
    /// </summary>
    private void CreateTrackModel(Track newTrack)
    {        
        newTrack.model.transform.position = newTrack.position;
        newTrack.model.transform.rotation = newTrack.rotation;
        newTrack.model.transform.parent = transform;
        // Called after the model has moved, so the path takes the model's new transform.
        newTrack.AttachPath();

        if (newTrack.trackName.Equals("TrackE0Tutorial") == false)
        {
            FindAndSetTrack(newTrack.model.transform);
        }

        // N0 pieces get the full item layout. N1, N2, E0 and W0 pieces get a short lead-in of
        // bolts followed by a bolt run near their far end, laid out along or across the piece to
        // match the turn.
        if (newTrack.trackName.Substring(5, 2).Equals("N0"))
        {
            CreateItem(newTrack);
        }
        else if (newTrack.trackName.Substring(5, 2).Equals("N1"))
        {
            CreateItemForBegin(newTrack);
            CreateItemForN(newTrack);
        }
        else if (newTrack.trackName.Substring(5, 2).Equals("N2"))
        {
            CreateItemForBegin(newTrack);
            CreateItemForN(newTrack);
        }
        else if (newTrack.trackName.Substring(5, 2).Equals("E0"))
        {
            CreateItemForBegin(newTrack);
            CreateItemForE(newTrack);
        }
        else if (newTrack.trackName.Substring(5, 2).Equals("W0"))
        {
            CreateItemForBegin(newTrack);
            CreateItemForW(newTrack);
        }
        else if (newTrack.trackName.Substring(5, 2).Equals("Pi")) // pitin
        {
            CreateItemForFever(newTrack);
            
            // Pitin and fever layouts end inside the piece, so the carry-over is cleared and the
            // next piece starts its items from its own beginning.
            itemLastPosition = 0;
        }
        else if (newTrack.trackName.Substring(5, 2).Equals("St")) // start
        {
            CreateItemStart(newTrack);
        }
        else if (newTrack.trackName.Substring(5, 2).Equals("Fe")) // fever
        {
            CreateItemForFever(newTrack);

            itemLastPosition = 0;
        }
        else
        {
            itemLastPosition = 0;
        }

        // Incremented after the layout, so CreateItem tested the count as it stood before this
        // piece.
        trackCreatedCount++;
    }

    /// <summary>
    /// Walks forward from the carried-over start, advancing the position and dropping one item per
    /// slot in cycles of eight. Slot 0 picks a new lane, and slots 0 to 4 get a bolt or coin,
    /// possibly with a bus. Slot 5 gets a hazard or pickup, and slots 6 and 7 each jump to a random
    /// lane for a pickup, battery or trap. The loop ends on a slot-4 item at or past 1.0, or
    /// earlier at the stops described below, and the end position is saved for the next piece.
    /// </summary>
    private void CreateItem(Track track)
    {
        float angle = 0;

        bool requestBus = false;

        bool request = false;

        int nextLine = Random.Range(-1, 2);
        float lineGap = this.linegap;
        float coinGap = this.coingap;

        int coinValue = 0;

        // Example: the previous piece ended at 1.06, which becomes 0.06, and adding 0.04 starts
        // this piece at 0.10.
        if (itemLastPosition > 1)
        {
            itemLastPosition -= 1;
        }

        float position = itemLastPosition + 0.04f;

        while (true)
        {
            // A jump straight from lane -1 to lane 1, or back, adds a second lineGap. Example:
            // going from lane -1 to lane 1 advances 0.08, while moving to the adjacent lane
            // advances 0.04.
            if (straitCount % coinline == 0)
            {
                nextLine = Random.Range(-1, 2);

                if (Mathf.Abs(line - nextLine) == 2)
                {
                    position += lineGap;
                }
                
                position += lineGap;
                
                line = nextLine;
                
                coinValue = 0;

                // Only PITIN mode rolls coinValue, getting 0 to 9. Values 8 and 9 (20 percent)
                // turn the bolts of this eight-slot run into coins; in other modes coinValue stays
                // 0, so only bolts are placed.
                if (RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.PITIN)
                {
                    coinValue = Random.Range(0, 10);
                }
            }
            else if (straitCount % coinline == coinline - 1)
            {
                // Slots 7 and 6 each move to a random lane and add lineGap, so these items sit
                // apart from the bolt run.
                nextLine = Random.Range(-1, 2);
                line = nextLine;
                position += lineGap;
            }
            else if (straitCount % coinline == coinline - 2)
            {
                nextLine = Random.Range(-1, 2);
                line = nextLine;
                position += lineGap;
            }
            else
            {
                position += coinGap;
            }

            // On the piece named just before the level's last one (the pitin in PITIN mode), the
            // layout stops at 0.9 regardless of slot.
            if (noramlTrackCountAfterPitin == TrackCountByLevel[trackLevel] - 1)
            {
                if (position >= 0.9f)
                {
                    break;
                }
            }
            else
            {
                // On every other piece the layout stops at 1.0 regardless of slot. On the
                // remaining pieces only the slot-4 exit below applies, which can run past 1.0 and
                // leaves an overshoot for the next piece.
                if (trackCreatedCount % MaxTrackToEvent == MaxTrackToEvent - 1)
                {
                    if (position >= 1.0f)
                    {
                        break;
                    }
                }
            }


            Vector3 createPoint = track.position;

            createPoint.y = 0.2f;
            GameObject item = null;

		    // Converts the fraction into a distance from the piece's centre. Example: 0.5 gives 0,
		    // 0.9 gives 140 units ahead of the centre and 0.04 gives 161 units behind it.
		    float createPos = position * trackSize - (trackSize * 0.5f);

		    // The piece's Y rotation decides which world axis runs forward and which is sideways
		    // for the lane offset. The 90-degree test allows 0.1 degrees and the others allow 1
		    // degree, and angle turns hazards to face along the piece.
		    if (Mathf.Abs(track.rotation.eulerAngles.y - 90) < 0.1f)
		    {
		        createPoint.x += createPos;
		        createPoint.z -= line * 0.9f;
		        angle = 90;
		    }
		    else if (Mathf.Abs(track.rotation.eulerAngles.y - 270) < 1)
		    {
		        createPoint.x -= createPos;
		        createPoint.z += line * 0.9f;
		        angle = 270;
		    }
		    else if (Mathf.Abs(track.rotation.eulerAngles.y) < 1)
		    {
		        createPoint.z += createPos;
		        createPoint.x += line * 0.9f;
		        angle = 0;
		    }
		    else if (Mathf.Abs(track.rotation.eulerAngles.y - 180f) < 1)
		    {
		        createPoint.z -= createPos;
		        createPoint.x -= line * 0.9f;
		        angle = 180;
		    }
			
            if (straitCount % coinline == coinline - 1)
            {
                int traffic = Random.Range(0, 100);

                // Slot 7 gives a battery when traffic is at most 30 − 2 × runLevel; runLevel 5
                // allows 0 to 20, which is 21 percent. Otherwise a centre-lane slot from
                // trackLevel 1 on gets a trap, and side lanes get a battery.
                if(traffic <= 30 - RunMainLogic.self.runLevel*2)
                {
                    item = CreateBattery();
                }
				else if(trackLevel >= 1 && line == 0)
				{
					// At trackLevel 1 to 3, Trap2 needs traffic above 90, 60 or 30 respectively,
					// and anything lower becomes Trap0. From level 4 on, a second roll gives Trap3
					// below 30 + runLevel, Trap4 below 60 + runLevel, and Trap2 otherwise.
					if(trackLevel == 1 && traffic > 90)
					{
						item = CreateTrap2();
					}
					else if(trackLevel == 2 && traffic > 60)
					{
						item = CreateTrap2();
					}
					else if(trackLevel == 3 && traffic > 30)
					{
						item = CreateTrap2();
					}
					else if(trackLevel > 3)
					{
						int rand2 = Random.Range(0, 100);
						
						if(rand2 < 30 + RunMainLogic.self.runLevel)
						{
							item = CreateTrap3();
						}
						else if(rand2 < 60 + RunMainLogic.self.runLevel)
						{
							item = CreateTrap4();
						}
						else
						{
							item = CreateTrap2();
						}
					}
					else
					{
						item = CreateTrap0();
					}
				}
                else
                {
                    item = CreateBattery();
                }

                // The item is parented before it is positioned and recorded in itemList, which is
                // how ContinuePlay and piece removal find it again.
                if (item != null)
                {
                    item.transform.parent = track.model.transform;
                    item.transform.position = createPoint;
                    item.transform.rotation = Quaternion.Euler(0, angle, 0);
                    track.itemList.Add(item);
                }
            }
            else if (straitCount % coinline == coinline - 2)
            {
                // Slot 6 gives a tire 40 percent of the time, a motor 40 percent and a battery 20
                // percent.
                int traffic = Random.Range(0, 100);

                if(traffic < 40)
                {
                    item = CreateTire();
                }
                else if(traffic < 80)
                {
                    item = CreateMotor();
                }
                else
                {
                    item = CreateBattery();
                }

                if (item != null)
                {
                    item.transform.parent = track.model.transform;
                    item.transform.position = createPoint;
                    item.transform.rotation = Quaternion.Euler(0, angle, 0);
                    track.itemList.Add(item);
                }
            }
            else if (straitCount % coinline == coinline - 3)
            {
                int obstacle = Random.Range(0, 100);

                // Slot 5 places a hazard with a chance of (runLevel − 2) × 6 percent, so none at
                // runLevel 2 or below, and 30 percent at runLevel 7. A hazard is a bomb 30 percent
                // of the time, a cloud 30 percent, and a trap 40 percent: Trap5 in the centre
                // lane, Trap0 elsewhere.
                if (obstacle < (RunMainLogic.self.runLevel - 2) * 6)
                {
                    obstacle = Random.Range(0, 100);

                    if (obstacle < 30)
                    {
                        item = CreateBomb();
                    }
                    else if (obstacle < 60)
                    {
                        item = CreateCloud();
                    }
                    else
                    {
                        if(line == 0)
                        {
                            item = CreateTrap5();
                        }
                        else
                        {
                            item = CreateTrap0();
                        }
                    }
                }
                else
                {
                    // Without a hazard, slot 5 gives a wing 30 percent of the time, a tire 20
                    // percent, a motor 20 percent and a battery 30 percent.
                    obstacle = Random.Range(0, 100);

                    if (obstacle < 30)
                    {
                        item = CreateWing();
                    }
                    else if (obstacle < 50)
                    {
                        item = CreateTire();
                    }
                    else if (obstacle < 70)
                    {
                        item = CreateMotor();
                    }
                    else
                    {
                        item = CreateBattery();
                    }
                }

                if (item != null)
                {
                    item.transform.parent = track.model.transform;
                    item.transform.position = createPoint;
                    item.transform.rotation = Quaternion.Euler(0, angle, 0);
                    track.itemList.Add(item);
                }
            }
            else
            {
                int rand = Random.Range(10, 100);

                // At most one bus per call, placed at the same point as the bolt that follows.
                // rand runs from 10 to 99, so runLevel 1 never places a bus, runLevel 2 places one
                // with a chance of 10 in 90, and from runLevel 10 on the first bolt slot always
                // gets one.
                if (requestBus == false && rand < RunMainLogic.self.runLevel * 10)
                {
                    requestBus = true;

                    item = CreateBus();

                    item.transform.parent = track.model.transform;
                    item.transform.position = createPoint;
                    item.transform.rotation = Quaternion.Euler(0, angle, 0);
                    FindAndResetColliders(item.transform);
                    track.itemList.Add(item);
                }

                if (coinValue < 8)
                {
                    item = CreateBolt();
                }
                else
                {
                    item = CreateCoin();
                }

                item.transform.parent = track.model.transform;
                item.transform.position = createPoint;
                track.itemList.Add(item);

                // Only slot 4 may end the loop, so a layout that runs past 1.0 still finishes its
                // bolt run before the hazard slots.
                if (straitCount % coinline == coinline - 4)
                {
                    request = true;
                }
                else
                {
                    request = false;
                }
            }

            if (position >= 1.0f && request)
            {
                break;
            }


            straitCount++;
        }

        // The slot counter resets so the next piece's layout starts at slot 0. The position is
        // saved as the carry-over.
        straitCount = 0;
        itemLastPosition = position;
    }

    /// <summary>
    /// Lays a short lead-in of bolts from the carried-over start up to fraction 0.1 on turn and N1
    /// or N2 pieces, with no hazards. Example: a carry-over of 1.05 becomes 0.05; slot 0 moves to
    /// 0.09 and places a bolt, and slot 1 reaches 0.104, places a second bolt and stops.
    /// </summary>
    private void CreateItemForBegin(Track track)
    {
        int nextLine = Random.Range(-1, 2);
        float lineGap = this.linegap;
        float coinGap = this.coingap;

        // The overshoot past the previous piece's end carries over, as in CreateItemForN.
        if (itemLastPosition > 1)
        {
            itemLastPosition -= 1;
        }

        float position = itemLastPosition;

        while (true)
        {
            if (straitCount % coinline == 0)
            {
                nextLine = Random.Range(-1, 2);

                if (Mathf.Abs(line - nextLine) == 2)
                {
                    position += lineGap;
                }

                position += lineGap;
                line = nextLine;
            }
            else
            {
                position += coinGap;
            }

            Vector3 createPoint = track.position;

            createPoint.y = 0.2f;

            float createPos = position * trackSize - (trackSize * 0.5f);

            if (Mathf.Abs(track.rotation.eulerAngles.y - 90) < 0.1f)
            {
                createPoint.x += createPos;
                createPoint.z -= line * 0.9f;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y - 270) < 1)
            {
                createPoint.x -= createPos;
                createPoint.z += line * 0.9f;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y) < 1)
            {
                createPoint.z += createPos;
                createPoint.x += line * 0.9f;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y - 180f) < 1)
            {
                createPoint.z -= createPos;
                createPoint.x -= line * 0.9f;
            }

            GameObject item = CreateBolt();

            item.transform.parent = track.model.transform;
            item.transform.position = createPoint;
            track.itemList.Add(item);

            if (position >= 0.1f)
            {
                break;
            }


            straitCount++;
        }

        straitCount = 0;
        // Cleared, because the routine that follows starts at a fixed 0.9 and the carry-over has
        // already been used up.
        itemLastPosition = 0;
    }

    /// <summary>
    /// Lays a bolt run starting at 0.9 along the axis perpendicular to the piece's heading, which
    /// is the exit leg after a clockwise turn. It places only bolts, ends on a slot-7 bolt at or
    /// past 1.0, and saves that position, which is above 1, as the carry-over.
    /// </summary>
    private void CreateItemForE(Track track)
    {
        bool request = false;
        
        int nextLine = Random.Range(-1, 2);
        float lineGap = this.linegap;
        float coinGap = this.coingap;

        float position = 0.9f;

        while (true)
        {
            if (straitCount % coinline == 0)
            {
                nextLine = Random.Range(-1, 2);

                if (Mathf.Abs(line - nextLine) == 2)
                {
                    position += lineGap;
                }
                
                position += lineGap;
                
                line = nextLine;
                
            }
            else
            {
                position += coinGap;
            }
            
            Vector3 createPoint = track.position;

            createPoint.y = 0.2f;

            // Measured from the piece's centre without the half-length shift, so 0.9 lands 157.5
            // units sideways and 1.0 lands 175 units sideways.
            float createPos = position * trackSize * 0.5f;

            // Example: for a piece at rotation 0 (heading north), bolts go toward +x, which is
            // east, and the lane offset is along z.
            if (Mathf.Abs(track.rotation.eulerAngles.y - 90) < 0.1f)
            {
                createPoint.z -= createPos;
                createPoint.x -= line * 0.9f;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y - 270) < 1)
            {
                createPoint.z -= createPos;
                createPoint.x += line * 0.9f;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y) < 1)
            {
                createPoint.x += createPos;
                createPoint.z += line * 0.9f;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y - 180f) < 1)
            {
                createPoint.x -= createPos;
                createPoint.z -= line * 0.9f;
            }

                GameObject item = CreateBolt();

                    item.transform.parent = track.model.transform;
                    item.transform.position = createPoint;
                    track.itemList.Add(item);

                if (straitCount % coinline == coinline - 1)
                {
                    request = true;

                }
                else
                {
                    request = false;
                }

            if (position >= 1.0f && request)
            {
                break;
            }


            straitCount++;
        }

        straitCount = 0;
        itemLastPosition = position;
    }

    /// <summary>
    /// Mirror of CreateItemForE for the counter-clockwise exit leg. For a piece at rotation 0,
    /// bolts go toward −x.
    /// </summary>
    private void CreateItemForW(Track track)
    {
        bool request = false;
        
        int nextLine = Random.Range(-1, 2);
        float lineGap = this.linegap;
        float coinGap = this.coingap;

        float position = 0.9f;

        while (true)
        {
            if (straitCount % coinline == 0)
            {
                nextLine = Random.Range(-1, 2);

                if (Mathf.Abs(line - nextLine) == 2)
                {
                    position += lineGap;
                }
                
                position += lineGap;
                
                line = nextLine;
                
            }
            else
            {
                position += coinGap;
            }
            
            Vector3 createPoint = track.position;

            createPoint.y = 0.2f;

            float createPos = position * trackSize * 0.5f;

            if (Mathf.Abs(track.rotation.eulerAngles.y - 90) < 0.1f)
            {
                createPoint.z += createPos;
                createPoint.x += line * 0.9f;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y - 270) < 1)
            {
                createPoint.z -= createPos;
                createPoint.x -= line * 0.9f;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y) < 1)
            {
                createPoint.x -= createPos;
                createPoint.z += line * 0.9f;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y - 180f) < 1)
            {
                createPoint.x += createPos;
                createPoint.z -= line * 0.9f;
            }

                GameObject item = CreateBolt();

                    item.transform.parent = track.model.transform;
                    item.transform.position = createPoint;
                    track.itemList.Add(item);

                if (straitCount % coinline == coinline - 1)
                {
                    request = true;

                }
                else
                {
                    request = false;
                }

            if (position >= 1.0f && request)
            {
                break;
            }


            straitCount++;
        }

        straitCount = 0;
        itemLastPosition = position;
    }

    /// <summary>
    /// Bolt-only run starting at 0.9 along the piece's heading, with the same axis mapping as
    /// CreateItem. It ends on a slot-7 bolt at or past 1.0 and saves the overshoot for the next
    /// piece.
    /// </summary>
    private void CreateItemForN(Track track)
    {
        bool request = false;
        
        int nextLine = Random.Range(-1, 2);
        float lineGap = this.linegap;
        float coinGap = this.coingap;

        float position = 0.9f;

        while (true)
        {
            if (straitCount % coinline == 0)
            {
                nextLine = Random.Range(-1, 2);

                if (Mathf.Abs(line - nextLine) == 2)
                {
                    position += lineGap;
                }
                
                position += lineGap;
                
                line = nextLine;
                
            }
            else
            {
                position += coinGap;
            }
            
            Vector3 createPoint = track.position;

            createPoint.y = 0.2f;

            float createPos = position * trackSize - (trackSize * 0.5f);

            if (Mathf.Abs(track.rotation.eulerAngles.y - 90) < 0.1f)
            {
                createPoint.x += createPos;
                createPoint.z -= line * 0.9f;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y - 270) < 1)
            {
                createPoint.x -= createPos;
                createPoint.z += line * 0.9f;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y) < 1)
            {
                createPoint.z += createPos;
                createPoint.x += line * 0.9f;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y - 180f) < 1)
            {
                createPoint.z -= createPos;
                createPoint.x -= line * 0.9f;
            }

                GameObject item = CreateBolt();

                    item.transform.parent = track.model.transform;
                    item.transform.position = createPoint;
                    track.itemList.Add(item);

                if (straitCount % coinline == coinline - 1)
                {
                    request = true;

                }
                else
                {
                    request = false;
                }

            if (position >= 1.0f && request)
            {
                break;
            }


            straitCount++;
        }

        straitCount = 0;
        itemLastPosition = position;
    }

    /// <summary>
    /// Bolt-only run for start pieces that begins 0.2 past the carry-over. A fresh run begins at
    /// 0.2, so its first bolt falls at 0.24, which is 91 units behind the centre. It ends on a
    /// slot-7 bolt at or past 1.0.
    /// </summary>
    private void CreateItemStart(Track track)
    {
        bool request = false;

        int nextLine = Random.Range(-1, 2);
        float lineGap = this.linegap;
        float coinGap = this.coingap;

        float position = itemLastPosition + 0.2f;

        while (true)
        {
            if (straitCount % coinline == 0)
            {
                nextLine = Random.Range(-1, 2);

                if (Mathf.Abs(line - nextLine) == 2)
                {
                    position += lineGap;
                }

                position += lineGap;
                line = nextLine;
            }
            else
            {
                position += coinGap;
            }

            Vector3 createPoint = track.position;

            createPoint.y = 0.2f;

            float createPos = position * trackSize - (trackSize * 0.5f);

            if (Mathf.Abs(track.rotation.eulerAngles.y - 90) < 0.1f)
            {
                createPoint.x += createPos;
                createPoint.z -= line * 0.9f;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y - 270) < 1)
            {
                createPoint.x -= createPos;
                createPoint.z += line * 0.9f;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y) < 1)
            {
                createPoint.z += createPos;
                createPoint.x += line * 0.9f;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y - 180f) < 1)
            {
                createPoint.z -= createPos;
                createPoint.x -= line * 0.9f;
            }

                GameObject item = CreateBolt();

                    item.transform.parent = track.model.transform;
                    item.transform.position = createPoint;
                    track.itemList.Add(item);

                if (straitCount % coinline == coinline - 1)
                {
                    request = true;

                }
                else
                {
                    request = false;
                }

            if (position >= 1.0f && request)
            {
                break;
            }


            straitCount++;
        }

        straitCount = 0;
        itemLastPosition = position;
    }

    /// <summary>
    /// Fills a pitin or fever piece with rows of three items, one in the centre lane and one 0.9 to
    /// each side. Rows run from 0.3 while below 0.95 in steps of coinGap, which gives 47 rows (0.3
    /// up to 0.944) and 141 items. The centre item is a pickup 30 percent of the time and a bolt
    /// otherwise, and pickups are turned to the piece's heading.
    /// </summary>
    private void CreateItemForFever(Track track)
    {
        bool vertical = true;

        float coinGap = this.coingap;

        float position = 0.3f;

        while (position < 0.95f)
        {
            Vector3 createPoint = track.position;

            createPoint.y = 0.2f;

            float createPos = position * trackSize - (trackSize * 0.5f);

            // Pieces at 90 or 270 degrees run along x, so vertical is set and the side slots are
            // offset in z; for 0 and 180 degrees the side slots are offset in x.
            if (Mathf.Abs(track.rotation.eulerAngles.y - 90) < 0.1f)
            {
                vertical = true;
                createPoint.x += createPos;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y - 270) < 1)
            {
                vertical = true;
                createPoint.x -= createPos;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y) < 1)
            {
                vertical = false;
                createPoint.z += createPos;
            }
            else if (Mathf.Abs(track.rotation.eulerAngles.y - 180f) < 1)
            {
                vertical = false;
                createPoint.z -= createPos;
            }

            int randomItem = Random.Range(0, 100);

            GameObject item;

            if (randomItem < 30)
            {
                randomItem = Random.Range(0, 100);

                if (randomItem < 30)
                {
                    item = CreateTire();
                }
                else if (randomItem < 60)
                {
                    item = CreateMotor();
                }
                else
                {
                    item = CreateBattery();
                }

                if (item != null)
                {
                    item.transform.parent = track.model.transform;
                    item.transform.position = createPoint;
                    item.transform.rotation = Quaternion.Euler(0, track.rotation.eulerAngles.y, 0);
                    track.itemList.Add(item);
                }
            }
            else
            {
                {
                    item = CreateBolt();
                }

                item.transform.parent = track.model.transform;
                item.transform.position = createPoint;
                track.itemList.Add(item);
            }

            // The centre point is saved here so the opposite side slot can be built from it after
            // the first side slot changes createPoint.
            Vector3 createPoint2 = createPoint;

            if (vertical)
            {
                createPoint.z += 0.0f - 0.9f;
            }
            else
            {
                createPoint.x += 0.0f - 0.9f;
            }

            // The side slots test the same randomItem. After a pickup, it holds the last re-roll,
            // so a side slot gets a pickup only while the previous re-roll stayed below 30; after
            // a centre bolt all three items are bolts.
            if (randomItem < 30)
            {
                randomItem = Random.Range(0, 100);

                if (randomItem < 30)
                {
                    item = CreateTire();
                }
                else if (randomItem < 60)
                {
                    item = CreateMotor();
                }
                else
                {
                    item = CreateBattery();
                }

                if (item != null)
                {
                    item.transform.parent = track.model.transform;
                    item.transform.position = createPoint;
                    item.transform.rotation = Quaternion.Euler(0, track.rotation.eulerAngles.y, 0);
                    track.itemList.Add(item);
                }
            }
            else
            {
                {
                    item = CreateBolt();
                }

                item.transform.parent = track.model.transform;
                item.transform.position = createPoint;
                track.itemList.Add(item);
            }

            createPoint = createPoint2;

            if (vertical)
            {
                createPoint.z += 0.0f + 0.9f;
            }
            else
            {
                createPoint.x += 0.0f + 0.9f;
            }

            if (randomItem < 30)
            {
                randomItem = Random.Range(0, 100);

                if (randomItem < 30)
                {
                    item = CreateTire();
                }
                else if (randomItem < 60)
                {
                    item = CreateMotor();
                }
                else
                {
                    item = CreateBattery();
                }

                if (item != null)
                {
                    item.transform.parent = track.model.transform;
                    item.transform.position = createPoint;
                    item.transform.rotation = Quaternion.Euler(0, track.rotation.eulerAngles.y, 0);
                    track.itemList.Add(item);
                }
            }
            else
            {
                {
                    item = CreateBolt();
                }

                item.transform.parent = track.model.transform;
                item.transform.position = createPoint;
                track.itemList.Add(item);
            }

            position += coinGap;
        }

        // The loop ends near 0.958. CreateTrackModel then sets the carry-over to 0 for pitin and
        // fever pieces.
        itemLastPosition = position;
    }

    /// <summary>
    /// Called when the car finishes a piece. runningTrack advances before RemovePassedTrack because
    /// removal is measured from its index. runningTrack.next must already be laid; each call
    /// schedules one more piece so the road stays ahead of the car.
    /// </summary>
    public void ProcessTrackPassedByTrigger()
    {
        runningTrack.passed = true;
        runningTrack = runningTrack.next;
        
        // The map window is optional; it moves its slider only when an instance exists.
        if(MapWindowLogic.self != null)
        {
            MapWindowLogic.self.MoveSlider();
        }

        carLogic.SetPath(runningTrack.pathManager, true);

        RemovePassedTrack();

        // Started by name, so renaming TaskCreateTrackDelay stops this call from finding it.
        StartCoroutine("TaskCreateTrackDelay");
    }

    private IEnumerator TaskCreateTrackDelay()
    {
        // WaitForSeconds uses scaled time, so the new piece is appended 0.2 seconds of game time
        // after the piece change.
        yield return new WaitForSeconds(0.2f);

        CreateTrack();
    }

    /// <summary>
    /// Scans only the direct children of the running piece's model for the tag "trackMesh" and
    /// returns that mesh's normal at the given vertex index. It falls back to Vector3.up when no
    /// such child exists or the index is past the end of the normals array.
    /// </summary>
    public Vector3 GetNormal(int index)
    {
        int childCount = runningTrack.model.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform t = runningTrack.model.transform.GetChild(i);

            if (t.tag.Equals("trackMesh"))
            {
                Mesh bigMesh = t.GetComponent<MeshFilter>().mesh;

                if (bigMesh != null && index < bigMesh.normals.Length)
                {
                    return bigMesh.normals[index];
                }
            }
        }

        return Vector3.up;
    }

    /// <summary>
    /// Returns the world position of a direct child named CameraPivot on the running piece, or
    /// Vector3.zero if there is none.
    /// </summary>
    public Vector3 GetCameraPivot()
    {
        int childCount = runningTrack.model.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform t = runningTrack.model.transform.GetChild(i);

            if (t.name.Equals("CameraPivot"))
            {
                return t.position;
            }
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Pool helpers such as this one return the item at the cursor, set its scale to one and
    /// advance the cursor with wraparound. With 20 wings, the 21st call returns the first wing
    /// again, wherever it sits.
    /// </summary>
    private GameObject CreateWing()
    {
        GameObject item;

        item = cloneWingList[wingIndex];
        item.transform.localScale = Vector3.one;

        wingIndex++;
        if (wingIndex >= cloneWingList.Length)
        {
            wingIndex = 0;
        }

        return item;
    }

    private GameObject CreateBomb()
    {
        GameObject item;

        item = cloneBombList[bombIndex];
        item.transform.localScale = Vector3.one;

        bombIndex++;
        if (bombIndex >= cloneBombList.Length)
        {
            bombIndex = 0;
        }

        return item;
    }

    private GameObject CreateCloud()
    {
        GameObject item;

        item = cloneCloudList[cloudIndex];
        item.transform.localScale = Vector3.one;

        cloudIndex++;
        if (cloudIndex >= cloneCloudList.Length)
        {
            cloudIndex = 0;
        }

        return item;
    }

    private GameObject CreateTire()
    {
        GameObject item;

        item = cloneTireList[tireIndex];
        item.transform.localScale = Vector3.one;

        tireIndex++;
        if (tireIndex >= cloneTireList.Length)
        {
            tireIndex = 0;
        }

        return item;
    }

    private GameObject CreateMotor()
    {
        GameObject item;

        item = cloneMotorList[motorIndex];
        item.transform.localScale = Vector3.one;

        motorIndex++;
        if (motorIndex >= cloneMotorList.Length)
        {
            motorIndex = 0;
        }

        return item;
    }

    /// <summary>
    /// The 100-battery pool is shared by every layout that places batteries.
    /// </summary>
    private GameObject CreateBattery()
    {
        GameObject item;

        item = cloneBatteryList[batteryIndex];
        item.transform.localScale = Vector3.one;

        batteryIndex++;
        if (batteryIndex >= cloneBatteryList.Length)
        {
            batteryIndex = 0;
        }

        return item;
    }

    /// <summary>
    /// Drawn from the 10-item pool of its own kind, with the same round-robin rule.
    /// </summary>
    private GameObject CreateBattery2R()
    {
        GameObject item;

        item = cloneXBattery2RList[xbattery2RIndex];
        item.transform.localScale = Vector3.one;

        xbattery2RIndex++;
        if (xbattery2RIndex >= cloneXBattery2RList.Length)
        {
            xbattery2RIndex = 0;
        }

        return item;
    }

    private GameObject CreateBattery2L()
    {
        GameObject item;

        item = cloneXBattery2LList[xbattery2LIndex];
        item.transform.localScale = Vector3.one;

        xbattery2LIndex++;
        if (xbattery2LIndex >= cloneXBattery2LList.Length)
        {
            xbattery2LIndex = 0;
        }

        return item;
    }

    private GameObject CreateBatteryMoveR()
    {
        GameObject item;

        item = cloneXBatteryMoveRList[xbatteryMoveRIndex];
        item.transform.localScale = Vector3.one;

        xbatteryMoveRIndex++;
        if (xbatteryMoveRIndex >= cloneXBatteryMoveRList.Length)
        {
            xbatteryMoveRIndex = 0;
        }

        return item;
    }

    private GameObject CreateBatteryMoveL()
    {
        GameObject item;

        item = cloneXBatteryMoveLList[xbatteryMoveLIndex];
        item.transform.localScale = Vector3.one;

        xbatteryMoveLIndex++;
        if (xbatteryMoveLIndex >= cloneXBatteryMoveLList.Length)
        {
            xbatteryMoveLIndex = 0;
        }

        return item;
    }

    private GameObject CreateBatteryMoveC()
    {
        GameObject item;

        item = cloneXBatteryMoveCList[xbatteryMoveCIndex];
        item.transform.localScale = Vector3.one;

        xbatteryMoveCIndex++;
        if (xbatteryMoveCIndex >= cloneXBatteryMoveCList.Length)
        {
            xbatteryMoveCIndex = 0;
        }

        return item;
    }

    /// <summary>
    /// trackType 0 draws from the Trap0 pool, and types 1 and 2 draw from the Trap1 pool. Each pool
    /// has its own cursor.
    /// </summary>
    private GameObject CreateTrap0()
    {
        GameObject item;
        
        if(trackType == 0)
        {
            item = cloneTrap0List[trap0Index];
            item.transform.localScale = Vector3.one;

            trap0Index++;
            if (trap0Index >= cloneTrap0List.Length)
            {
                trap0Index = 0;
            }
        }
        else
        {
            item = cloneTrap1List[trap1Index];
            item.transform.localScale = Vector3.one;

            trap1Index++;
            if (trap1Index >= cloneTrap1List.Length)
            {
                trap1Index = 0;
            }
        }

        return item;
    }

    private GameObject CreateTrap2()
    {
        GameObject item;

        item = cloneTrap2List[trap2Index];
        item.transform.localScale = Vector3.one;

        trap2Index++;
        if (trap2Index >= cloneTrap2List.Length)
        {
            trap2Index = 0;
        }

        return item;
    }

    private GameObject CreateTrap3()
    {
        GameObject item;

        item = cloneTrap3List[trap3Index];
        item.transform.localScale = Vector3.one;

        trap3Index++;
        if (trap3Index >= cloneTrap3List.Length)
        {
            trap3Index = 0;
        }

        return item;
    }

    private GameObject CreateTrap4()
    {
        GameObject item;

        item = cloneTrap4List[trap4Index];
        item.transform.localScale = Vector3.one;

        trap4Index++;
        if (trap4Index >= cloneTrap4List.Length)
        {
            trap4Index = 0;
        }

        return item;
    }

    private GameObject CreateTrap5()
    {
        GameObject item;

        item = cloneTrap5List[trap5Index];
        item.transform.localScale = Vector3.one;

        trap5Index++;
        if (trap5Index >= cloneTrap5List.Length)
        {
            trap5Index = 0;
        }

        return item;
    }

    /// <summary>
    /// Unlike the other helpers it leaves the scale untouched; CreateItem instead sets zero-scaled
    /// collider children back to unit scale after placing a bus.
    /// </summary>
    private GameObject CreateBus()
    {
        GameObject item;

        item = cloneBusList[busIndex];

        busIndex++;
        if (busIndex >= cloneBusList.Length)
        {
            busIndex = 0;
        }

        return item;
    }


    /// <summary>
    /// A single cursor serves all three bolt pools. After trackType changes, bolts continue from
    /// the same cursor in the new type's pool, wrapping at that pool's 220 entries.
    /// </summary>
    private GameObject CreateBolt()
    {
        GameObject item;

        item = cloneBoltList[trackType][boltIndex];
        item.transform.localScale = Vector3.one;

        boltIndex++;
        if (boltIndex >= cloneBoltList[trackType].Length)
        {
            boltIndex = 0;
        }

        return item;
    }

    /// <summary>
    /// 150 coins, used only when coinValue rolls 8 or 9 in PITIN mode.
    /// </summary>
    private GameObject CreateCoin()
    {
        GameObject item;

        item = cloneCoin0List[coin0Index];
        item.transform.localScale = Vector3.one;

        coin0Index++;
        if (coin0Index >= cloneCoin0List.Length)
        {
            coin0Index = 0;
        }

        return item;
    }

    /// <summary>
    /// Pairs one pooled piece model with its own waypoint path, the placement computed for it,
    /// links to its neighbours in the laid chain, and the items placed on it. passed marks a piece
    /// the car has left, so a removal pass can return it to the pool.
    /// </summary>
    public class Track
    {
        /// <summary>
        /// uniqueIndex and type are the clone number and prefab set that GetTrack matches on.
        /// </summary>
        public int uniqueIndex;
        public int type;
        public GameObject model;
        public Track prev;
        public Track next;
        public DIRECTION direction;
        public bool passed;
        public string trackName;
        public string pathName;
        public string realPathName;
        public DallatraPathManager pathManager;

        public Vector3 position = Vector3.zero;
        public Quaternion rotation = Quaternion.identity;
        /// <summary>
        /// Items currently placed on this piece. They are emptied whenever the piece is taken out
        /// of play.
        /// </summary>
        public List<GameObject> itemList = new List<GameObject>();

        /// <summary>
        /// Loads the path prefab from Resources using the name's first seven characters plus
        /// "Path": TrackN00 gives TrackN0Path and TrackPitin gives TrackPiPath. If no prefab exists
        /// it falls back to TrackN0Path. The instance gets a cloneIndex suffix, such as
        /// TrackN0Path12, and its DallatraPathManager is kept.
        /// </summary>
        public Track(string trackName)
        {
            this.trackName = trackName;
            pathName = trackName.Substring(0, 7) + "Path";

            GameObject pathPrefab = Resources.Load("Dalligo/Waypoint/" + pathName) as GameObject;

            if (pathPrefab == null)
            {
                pathName = "TrackN0Path";
                pathPrefab = Resources.Load("Dalligo/Waypoint/" + pathName) as GameObject;
            }

            GameObject pathObject = (GameObject)Object.Instantiate(pathPrefab, Vector3.zero, Quaternion.identity);
            pathObject.name = pathName + cloneIndex.ToString();
            realPathName = pathObject.name;
            pathManager = pathObject.GetComponent<DallatraPathManager>();

            cloneIndex++;
        }

        /// <summary>
        /// Sets this piece's exit heading from the heading it is entered with, using character 5 of
        /// the name. N, T, P and S keep the heading, E turns it clockwise and W turns it
        /// counter-clockwise. Example: entering East on an E piece exits South, and entering East
        /// on a W piece exits North.
        /// </summary>
        public void SetPosition(DIRECTION prevDirection = DIRECTION.North)
        {
            switch (trackName.Substring(5, 1))
            {
                case "N":
                case "T":
                case "P":
                case "S":
                    direction = prevDirection;
                    break;

                case "E":
                    switch (prevDirection)
                    {
                        case DIRECTION.North:
                            direction = DIRECTION.East;
                            break;

                        case DIRECTION.East:
                            direction = DIRECTION.South;
                            break;

                        case DIRECTION.South:
                            direction = DIRECTION.West;
                            break;

                        case DIRECTION.West:
                            direction = DIRECTION.North;
                            break;
                    }
                    break;

                case "W":
                    switch (prevDirection)
                    {
                        case DIRECTION.North:
                            direction = DIRECTION.West;
                            break;

                        case DIRECTION.East:
                            direction = DIRECTION.North;
                            break;

                        case DIRECTION.South:
                            direction = DIRECTION.East;
                            break;

                        case DIRECTION.West:
                            direction = DIRECTION.South;
                            break;
                    }
                    break;

                // Names with any other character at index 5 reach this branch. One exact name
                // turns clockwise like E, and all others keep the entry heading.
                default:
                    if (trackName.Equals("TrackTutorial"))
                    {
                        switch (prevDirection)
                        {
                            case DIRECTION.North:
                                direction = DIRECTION.East;
                                break;

                            case DIRECTION.East:
                                direction = DIRECTION.South;
                                break;

                            case DIRECTION.South:
                                direction = DIRECTION.West;
                                break;

                            case DIRECTION.West:
                                direction = DIRECTION.North;
                                break;
                        }
                    }
                    else
                    {
                        direction = prevDirection;
                    }
                    break;
            }
        }

        /// <summary>
        /// Copies the model's rotation and position onto the path before parenting it, so the path
        /// lines up with the piece and follows it afterwards. CreateTrackModel calls it again after
        /// moving the model.
        /// </summary>
        public void AttachPath()
        {
            pathManager.transform.rotation = model.transform.rotation;
            pathManager.transform.position = model.transform.position;
            pathManager.transform.parent = model.transform;
        }
    }
}
