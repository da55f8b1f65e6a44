/*
 * Runs one level of a point-and-click game. It swaps scenario prefabs loaded from Resources, keeps
 * a fixed-size inventory of numbered squares, and applies the puzzle rules that fire when
 * ActivateObject is called with an event name, usually while an inventory square is selected. Each
 * piece of progress is written to PlayerPrefs as it changes: the item in each square, the stacking
 * counters and many per-object flags. Awake reads them back, so a reopened level resumes where it
 * stopped. Awake orders the squares, loads the sprite list and restores state; Start then builds
 * the scenario paths and instantiates the saved scenario, whose ScenariInitialization binds prefab
 * children by index and shows or hides them from the flags. The static selection fields link
 * ClickedSquare to the handlers that consume or combine the selected item.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CelManager : MonoBehaviour
{
    // Referencies i llistes dels objectes i quadrats
    private GameObject objectSprites;
    /// <summary>
    /// Holds two sprite arrays indexed by item id: objectCaught for the normal look of a square and
    /// lightenObject for its selected look. Every id stored in objects must therefore be a valid
    /// index into both arrays.
    /// </summary>
    private LlistesObjects objectSpritesList;
    /// <summary>
    /// Both arrays are indexed by square number. OrderSquares makes index k the square whose
    /// GameObject is named k, and squareObjectSprite[k] the SpriteRenderer on that square's first
    /// child.
    /// </summary>
    private GameObject[] squareObjects;
    private SpriteRenderer[] squareObjectSprite;
    /// <summary>
    /// Selection state shared by ClickedSquare and the handlers in ActivateObject.
    /// objectBeenClicked is true while a square is selected, squareClicked is that square's index
    /// and objectClicked the item id it holds, and -1 in both means no selection. These are static,
    /// so they keep their values across scene loads until Start clears them.
    /// </summary>
    public static int objectClicked;
    public static int squareClicked;
    public static bool objectBeenClicked;
    /// <summary>
    /// Number of occupied squares, persisted under NumberOfObjectsCel. A stacked group such as the
    /// botella or trueno pieces fills one square however many pieces it holds, so it adds one here
    /// only when it first opens its square.
    /// </summary>
    [HideInInspector]
    public int numberOfObjects;
    /// <summary>
    /// Count of objects tagged Square found in Awake. It sizes objects and squareObjectSprite and
    /// is the capacity every pickup checks numberOfObjects against.
    /// </summary>
    [HideInInspector]
    public int maxNumber;
    /// <summary>
    /// Result of the first-free-square scan in ObjectCaught and MultipleObjectCaught: the lowest
    /// index whose objects entry is -1. When no square is empty the scan leaves the previous value,
    /// which is why both methods test capacity before scanning.
    /// </summary>
    [HideInInspector]
    public int locationCorrect;
    /// <summary>
    /// Item id per square, -1 for empty. Each entry is mirrored in the square's sprite and in the
    /// PlayerPrefs key objectString plus the index (ObjectCel0, ObjectCel1, ...). Every writer in
    /// this class changes all three together so memory, screen and save agree.
    /// </summary>
    private int[] objects;

    /// <summary>
    /// Static flag read outside this class. Here it is cleared after inventory changes, popup
    /// closing and each scenario load, and Start sets it true once the first scenario has been
    /// built.
    /// </summary>
    public static bool moveHei;

    // Variables Scenari
    public int scenariNumber;
    /// <summary>
    /// The instantiated prefab of the current scenario. ChangeScenario destroys it before loading
    /// the next one, and ScenariInitialization reads its children by fixed index. A scenariNumber
    /// of -1 marks a fresh start, which InitialScenario turns into scenario 0.
    /// </summary>
    private GameObject actualScenario;
    [HideInInspector]
    public HeiMovement heiScript;
    private GameObject hei;
    public Transform scenariesParent;
    /// <summary>
    /// ClosePopup copies closeInitialTimer (0.1 s, set in Start) into closeTimer and Update counts
    /// it down, so heiOn returns to true about a tenth of a second after a popup closes rather than
    /// in the same frame.
    /// </summary>
    private float closeTimer;
    private float closeInitialTimer;
    [HideInInspector]
    public bool heiOnAgain;
    /// <summary>
    /// Set from the popup by each popup-opening case in ActivateObject just before OpenPopup, and
    /// set to null for the skin screens. OpenPopup and ClosePopup toggle colliders only when it is
    /// non-null, and it keeps its last value until the next assignment.
    /// </summary>
    private CollidersToDesactivate collidersScript;
    /// <summary>
    /// Set by the globo case once the full balloon is clicked. From then on Update advances
    /// theEndCounter (initialTimer 1, set in Start) and leaves the scene when the counter reports
    /// its end.
    /// </summary>
    private bool theEnd;
    /// <summary>
    /// Resources paths of the ten scenario prefabs. Start fills them as Cel/1 to Cel/10, so
    /// scenario index n loads Cel/(n+1).
    /// </summary>
    private string[] scenaries = new string[10];
    private CounterTimer theEndCounter = new CounterTimer();
    /// <summary>
    /// Static handle to this instance, assigned in Awake.
    /// </summary>
    public static CelManager managerLevel;
    private bool variable1;
    private GameObject gameObject1;

    // Cursor
    private Texture2D cursorTexture;
    /// <summary>
    /// A zero hotspot anchors the click point at the texture's top-left corner, as Cursor.SetCursor
    /// defines it.
    /// </summary>
    private Vector2 hotSpot = Vector2.zero;
    private CursorMode cursorMode = CursorMode.Auto;

    // Skins
    public GameObject screenCohet;
    public GameObject screenGoku;
    public GameObject screenOcell;

    // Variables Botelles
    private int truenoCounter, cordesCounter, fustesCounter, sacsCounter, botellaCounter;
    /// <summary>
    /// Each stacked group keeps two values: its counter (declared just above), which is the number
    /// of pieces held, and the index of the one square the stack occupies. MultipleObjectCaught
    /// sets the location when the counter is 0 and otherwise only raises the counter. TruenoManager
    /// and BotellaManager lower the counters again.
    /// </summary>
    private int locationTrueno, locationCordes, locationFustes, locationSacs, locationBotella;
    /// <summary>
    /// Second child of the player's parent. It is shown in place of the player only on a fresh
    /// start, when InitialScenario finds scenariNumber at -1.
    /// </summary>
    private GameObject heiEstirat;

    // Variabes bolaCracker
    private bool tBolaGroga, tBolaVerda, tBolaVermella, tBolaBlava;

    // Variables del globo
    private GameObject petitionHei;
    /// <summary>
    /// Fields ending in Out record the state of one scenario object and are persisted under their
    /// own names. There are two encodings. Flags that PlayerPrefsInitialization defaults to true
    /// are stored inverted: a key of 1 means the field is false. The others store 1 for true. Each
    /// writer in this class uses the same encoding as the loader, so RestartPlayerPrefs writing 0
    /// to every key restores each field to its default. The GameObject fields in this and the
    /// following blocks are bound when their scenario is instantiated.
    /// </summary>
    private bool trueno1Out;
    private bool bolaGrogaOut;
    private bool cordesOut;
    private bool sacsOut;
    private bool caixaOut;
    private bool plantaOut;
    private bool globoOut;
    private bool globoFullOut;
    private GameObject globo;
    private GameObject globofull;
    private GameObject caixa;
    private GameObject sacs;
    private GameObject cordes;
    private GameObject planta;
    private GameObject trueno1;
    private GameObject bolaGroga;

    // Variables de la Mare
    private bool trueno2Out;
    /// <summary>
    /// Bound by ScenariInitialization for scenario 1. The conill flags start true and become false
    /// as each rabbit is returned. Once all four are false, the lid (tapa) counts as open and the
    /// diamant can be taken.
    /// </summary>
    private bool nubGroc1Out;
    private bool tapaOut;
    private bool conill1Out;
    private bool conill2Out;
    private bool conill3Out;
    private bool conill4Out;
    private bool diamantOut;
    private bool tisoresOut;
    private GameObject trueno2;
    private GameObject conill1;
    private GameObject conill2;
    private GameObject conill3;
    private GameObject conill4;
    private GameObject tapa;
    private GameObject diamant;
    private GameObject nubGroc1;
    private GameObject tisores;
    private GameObject petitionMare;
    private GameObject colliderMare;

    // Variables del Manolo
    private bool trueno3Out;
    /// <summary>
    /// Bound for scenario 2. botellasDone, petition1Done and petition2Done chain the two requests
    /// of the manolo figures. The NewPosition components start their leaving animations, and the
    /// matching EndAnimation names finish them.
    /// </summary>
    private bool nubBlau1Out;
    private bool botellasDone;
    private bool tapaCapsaOut;
    private bool bolaVermellaOut;
    private bool petition1Done;
    private bool petition2Done;
    private GameObject trueno3;
    private GameObject nubBlau1;
    private GameObject tapaCapsa;
    private GameObject bolaVermella;
    private GameObject manolo1;
    private GameObject manolo2;
    private GameObject petitionManolo1;
    private GameObject petitionManolo2;
    private GameObject petitionManolo3;
    private GameObject colliderCapsa;
    private GameObject colliderManolo1;
    private GameObject colliderManolo2;
    private NewPosition manolo1Position;
    private NewPosition manolo2Position;

    // Variables del Mecanic
    private bool trueno4Out;
    /// <summary>
    /// Bound for scenario 3. part1Out and part2Out are true once each part is picked up.
    /// petitionMecDone closes the mecanic request after the diamant and full fustes stack are
    /// handed over.
    /// </summary>
    private bool rentadoraOut;
    private bool part1Out;
    private bool part2Out;
    private bool nubVerd1Out;
    private bool fusta1Out;
    private bool petitionMecDone;
    private GameObject part1;
    private GameObject part2;
    private GameObject trueno4;
    private GameObject rentadora1;
    private GameObject rentadora2;
    private GameObject fusta;
    private GameObject nubVerd1;
    private GameObject petitionMecanic;
    private GameObject colliderMecanic;
    private GameObject popupCartell;
    /// <summary>
    /// Square holding whichever part was picked first (id 37 or 38). The second part turns that
    /// same square into id 39, and bolaBlava later writes its combination there too, so this index
    /// follows the combined item.
    /// </summary>
    private int locationParts;
    /// <summary>
    /// Square where ObjectCaught placed the diamant (id 20). The mecanic case empties it on
    /// success.
    /// </summary>
    private int locationDiamant;

    // Variables del Toston
    private bool trueno5Out;
    /// <summary>
    /// Bound for scenario 4. The toston request is done when its animation has started. The frisbie
    /// and trueno5 changes are applied by EndAnimation.
    /// </summary>
    private bool nubVerd2Out;
    private bool fusta2Out;
    private bool petitionTostonDone;
    private GameObject trueno5;
    private GameObject nubVerd2;
    private GameObject fusta2;
    private GameObject toston;
    private GameObject tostonCau;
    private GameObject frisbie;
    private GameObject frisbieTrencat;
    private GameObject petitionToston;
    private GameObject colliderToston;
    private NewPosition tostonPosition;
    private NewPosition tostonCauPosition;
    private Patas patasToston;

    // Variables del Mineral
    private bool trueno6Out;
    /// <summary>
    /// Bound for scenario 5. The sac flags are set by MultipleObjectCaught for ids 33 to 36.
    /// bolaBlavaOut is set once the blue ball has been applied.
    /// </summary>
    private bool nubGroc2Out;
    private bool sac1Out;
    private bool sac2Out;
    private bool sac3Out;
    private bool sac4Out;
    private bool bolaBlavaOut;
    private GameObject trueno6;
    private GameObject nubGroc2;
    private GameObject petitionLila;
    private GameObject bolaBlava;
    private GameObject sac1;
    private GameObject sac2;
    private GameObject sac3;
    private GameObject sac4;
    private GameObject colliderLila;
    /// <summary>
    /// Square where ObjectCaught placed id 51. bolaBlava empties it when the ball is taken.
    /// </summary>
    private int locationMineral;

    // Variables del primer Conill
    private bool trueno7Out;
    /// <summary>
    /// Bound for scenario 6. The four cloud flags form a chain cleared in order, and
    /// firstTimeConill1 makes the rabbit's appearance in ClosePopup run once.
    /// </summary>
    private bool corda1Out;
    private bool palancaOut;
    private bool nubGroc3Out;
    private bool nubVermell1Out;
    private bool nubBlau2Out;
    private bool nubVerd3Out;
    private bool fusta3Out;
    private bool firstTimeConill1;
    private GameObject palanca;
    private GameObject nubGroc3;
    private GameObject nubVermell1;
    private GameObject nubBlau2;
    private GameObject nubVerd3;
    private GameObject fusta3;
    private GameObject corda1;
    private GameObject conill1joc;
    private GameObject popupOscuro;
    private GameObject trueno7;
    private GameObject conill1Mini;
    private NewPosition conill1Position;
    private Patas patasConill1;

    // Variables del segon conill
    private bool trueno8Out;
    /// <summary>
    /// Bound for scenario 7. The porteta and colours popup gate trueno8 and the second rabbit;
    /// firstTimeConill2 plays the same role as in scenario 6.
    /// </summary>
    private bool portetaOut;
    private bool nubGroc4Out;
    private bool fusta4Out;
    private bool firstTimeConill2;
    private bool corda2Out;
    private GameObject trueno8;
    private GameObject porteta;
    private GameObject nubGroc4;
    private GameObject colliderColors;
    private GameObject fusta4;
    private GameObject popupColors;
    private GameObject conill2joc;
    private GameObject corda2;
    private NewPosition conill2Position;
    private Patas patasConill2;

    // Variables del tercer conill
    private bool trueno9Out;
    /// <summary>
    /// Bound for scenario 8. popupJoc holds globoJoc and the rabbit's small figure; porteta2 hides
    /// the item with id 51.
    /// </summary>
    private bool nubVermell2Out;
    private bool firstTimeConill3;
    private bool globoJocOut;
    private bool carnetOut;
    private bool porteta2Out;
    private bool mineralOut;
    private bool corda3Out;
    private GameObject trueno9;
    private GameObject nubVermell2;
    private GameObject conill3joc;
    private GameObject globoJoc;
    private GameObject conill3Mini;
    private GameObject carnet;
    private GameObject porteta2;
    private GameObject mineral;
    private GameObject popupJoc;
    private GameObject corda3;
    private NewPosition conill3Position;
    private Patas patasConill3;

    // Variables del Cuart conill
    private bool trueno10Out;
    /// <summary>
    /// Bound for scenario 9. Clearing nubBlau3 reveals the whole plant, and the flower case then
    /// swaps it for plantaTerra.
    /// </summary>
    private bool nubVermell3Out;
    private bool nubBlau3Out;
    private bool plantaTerraOut;
    private bool fusta5Out;
    private bool bolaVerdaOut;
    private bool corda4Out;
    private GameObject cuaConill4;
    private GameObject trueno10;
    private GameObject nubVermell3;
    private GameObject nubBlau3;
    private GameObject plantaTerra;
    private GameObject plantaSencera;
    private GameObject fusta5;
    private GameObject bolaVerda;
    private GameObject corda4;
    private GameObject conill4joc;
    private NewPosition conill4Position;
    private Patas patasConill4;

    // Variables Skins
    private bool skinNubolOut;
    /// <summary>
    /// The three skin pickups, one in each of scenarios 2, 3 and 4. Each is hidden for good once
    /// its flag is true.
    /// </summary>
    private bool ocellOut;
    private bool cohetOut;
    private GameObject skinNubol;
    private GameObject ocell;
    private GameObject cohet;

    //Strings de variables
    public static string scenariNumberString = "ScenariNumberCel";
    /// <summary>
    /// Key prefixes and the Resources folder. A square's item is saved under objectString plus its
    /// index, for example ObjectCel3, and objectsDirection is the sprite-list prefab loaded in
    /// Awake. RestartPlayerPrefs writes the same keys as literals.
    /// </summary>
    private string prefabsDirectionString = "Cel/";
    private string objectsNumberString = "NumberOfObjectsCel";
    private string objectString = "ObjectCel";
    private string objectsDirection = "ObjectesCel";

    /// <summary>
    /// Builds the inventory and restores saved progress. Unity runs Awake before any Start in the
    /// scene, so Start can rely on the flags and squares set up here.
    /// </summary>
    void Awake()
    {
        // Mutes whichever AudioSource FindObjectOfType returns first when the global audio switch
        // is off.
        if (HeiManager.audioOff)
        {
            FindObjectOfType<AudioSource>().mute = true;
        }

        cursorTexture = Resources.Load("Pointer") as Texture2D;
        Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);

        // A pending restart wipes this level's saved progress before it is read back below. The
        // flag is cleared both in memory and in PlayerPrefs, so the wipe happens once.
        if (HeiManager.restartCel)
        {
            RestartPlayerPrefs();
            HeiManager.restartCel = false;
            PlayerPrefs.SetInt("restartCel", 0);
        }

        managerLevel = this.GetComponent<CelManager>();

        // Objects found by tag come back in no set order. OrderSquares rearranges them by name so
        // that index k is the square named k, which is what the ObjectCel keys refer to.
        GameObject[] objectesQuadrats = GameObject.FindGameObjectsWithTag("Square");
        maxNumber = objectesQuadrats.Length;
        squareObjects = new GameObject[maxNumber];
        squareObjectSprite = new SpriteRenderer[maxNumber];
        objects = new int[maxNumber];
        squareObjects = OrderSquares(objectesQuadrats);

        // All squares start empty. PlayerPrefsInitialization then fills the ones with a saved id.
        for (int k = 0; k < objects.Length; k++)
        {
            objects[k] = -1;
        }

        // The sprite list is a prefab instantiated under this object. It must exist before
        // PlayerPrefsInitialization, which sets the saved squares' sprites from it.
        objectSprites = Instantiate(Resources.Load(objectsDirection), transform) as GameObject;
        objectSpritesList = objectSprites.GetComponent<LlistesObjects>();

        // Must run after OrderSquares has filled squareObjectSprite and after the sprite list
        // exists; otherwise restoring a saved square would hit a null reference.
        PlayerPrefsInitialization();

        // The player is found by tag. petitionHei is the player's second child and heiEstirat the
        // second child of its parent, so this code depends on that child order.
        heiScript = GameObject.FindGameObjectWithTag("Player").GetComponent<HeiMovement>();
        hei = heiScript.gameObject;
        heiEstirat = hei.transform.parent.GetChild(1).gameObject;
        petitionHei = hei.transform.GetChild(1).gameObject;
    }

    void Start()
    {
        // Clears the static selection, which would otherwise carry its last value over from a
        // previous scene.
        objectBeenClicked = false;
        squareClicked = -1;
        objectClicked = -1;
        closeInitialTimer = 0.1f;
        heiOnAgain = false;

        // Builds the paths with 1-based numbers: j = 1 gives scenaries[0] = "Cel/1", and j = 10
        // gives scenaries[9] = "Cel/10".
        for (int j = 1; j <= scenaries.Length; j++)
        {
            scenaries[j - 1] = prefabsDirectionString + j;
        }

        // Has to follow the path loop because it loads prefabs from scenaries.
        // ScenariInitialization inside it sets moveHei false, and the assignment at the end of
        // Start overrides that.
        InitialScenario();

        theEndCounter.initialTimer = 1;

        heiScript.heiOn = true;
        moveHei = true;
    }

    /// <summary>
    /// Writes the starting value of every key this level reads: scenario -1 for a fresh start, zero
    /// items, ObjectCel0 through ObjectCel8 set to -1, and 0 for every counter, location and flag.
    /// Because of the two flag encodings, 0 restores each flag to its default whether it is stored
    /// straight or inverted. It is static, so Awake can call it before anything is restored.
    /// </summary>
    public static void RestartPlayerPrefs()
    {
        PlayerPrefs.SetInt(scenariNumberString, -1);

        PlayerPrefs.SetInt("NumberOfObjectsCel", 0);
        for (int k = 0; k < 9; k++)
        {
            PlayerPrefs.SetInt("ObjectCel" + k, -1);
        }

        PlayerPrefs.SetInt("truenoCounter", 0);
        PlayerPrefs.SetInt("locationTrueno", 0);

        PlayerPrefs.SetInt("cordesCounter", 0);
        PlayerPrefs.SetInt("locationCordes", 0);

        PlayerPrefs.SetInt("fustesCounter", 0);
        PlayerPrefs.SetInt("locationFustes", 0);

        PlayerPrefs.SetInt("sacsCounter", 0);
        PlayerPrefs.SetInt("locationSacs", 0);

        PlayerPrefs.SetInt("botellaCounter", 0);
        PlayerPrefs.SetInt("locationBotella", 0);

        PlayerPrefs.SetInt("tBolaGroga", 0);
        PlayerPrefs.SetInt("tBolaVerda", 0);
        PlayerPrefs.SetInt("tBolaVermella", 0);
        PlayerPrefs.SetInt("tBolaBlava", 0);

        PlayerPrefs.SetInt("trueno1Out", 0);
        PlayerPrefs.SetInt("bolaGrogaOut", 0);
        PlayerPrefs.SetInt("cordesOut", 0);
        PlayerPrefs.SetInt("sacsOut", 0);
        PlayerPrefs.SetInt("caixaOut", 0);
        PlayerPrefs.SetInt("plantaOut", 0);
        PlayerPrefs.SetInt("globoOut", 0);
        PlayerPrefs.SetInt("globoFullOut", 0);

        PlayerPrefs.SetInt("trueno2Out", 0);
        PlayerPrefs.SetInt("nubGroc1Out", 0);
        PlayerPrefs.SetInt("tapaOut", 0);
        PlayerPrefs.SetInt("conill1Out", 0);
        PlayerPrefs.SetInt("conill2Out", 0);
        PlayerPrefs.SetInt("conill3Out", 0);
        PlayerPrefs.SetInt("conill4Out", 0);
        PlayerPrefs.SetInt("diamantOut", 0);
        PlayerPrefs.SetInt("tisoresOut", 0);

        PlayerPrefs.SetInt("trueno3Out", 0);
        PlayerPrefs.SetInt("nubBlau1Out", 0);
        PlayerPrefs.SetInt("botellasDone", 0);
        PlayerPrefs.SetInt("tapaCapsaOut", 0);
        PlayerPrefs.SetInt("bolaVermellaOut", 0);
        PlayerPrefs.SetInt("petition1Done", 0);
        PlayerPrefs.SetInt("petition2Done", 0);
        PlayerPrefs.SetInt("skinNubolOut", 0);

        PlayerPrefs.SetInt("trueno4Out", 0);
        PlayerPrefs.SetInt("rentadoraOut", 0);
        PlayerPrefs.SetInt("part1Out", 0);
        PlayerPrefs.SetInt("part2Out", 0);
        PlayerPrefs.SetInt("nubVerd1Out", 0);
        PlayerPrefs.SetInt("fusta1Out", 0);
        PlayerPrefs.SetInt("petitionMecDone", 0);
        PlayerPrefs.SetInt("locationParts", 0);
        PlayerPrefs.SetInt("locationDiamant", 0);

        PlayerPrefs.SetInt("trueno5Out", 0);
        PlayerPrefs.SetInt("nubVerd2Out", 0);
        PlayerPrefs.SetInt("fusta2Out", 0);
        PlayerPrefs.SetInt("petitionTostonDone", 0);
        PlayerPrefs.SetInt("trueno6Out", 0);

        PlayerPrefs.SetInt("nubGroc2Out", 0);
        PlayerPrefs.SetInt("sac1Out", 0);
        PlayerPrefs.SetInt("sac2Out", 0);
        PlayerPrefs.SetInt("sac3Out", 0);
        PlayerPrefs.SetInt("sac4Out", 0);
        PlayerPrefs.SetInt("bolaBlavaOut", 0);
        PlayerPrefs.SetInt("locationMineral", 0);

        PlayerPrefs.SetInt("trueno7Out", 0);
        PlayerPrefs.SetInt("corda1Out", 0);
        PlayerPrefs.SetInt("palancaOut", 0);
        PlayerPrefs.SetInt("nubGroc3Out", 0);
        PlayerPrefs.SetInt("nubVermell1Out", 0);
        PlayerPrefs.SetInt("nubBlau2Out", 0);
        PlayerPrefs.SetInt("nubVerd3Out", 0);
        PlayerPrefs.SetInt("fusta3Out", 0);
        PlayerPrefs.SetInt("firstTimeConill1", 0);

        PlayerPrefs.SetInt("trueno8Out", 0);
        PlayerPrefs.SetInt("portetaOut", 0);
        PlayerPrefs.SetInt("nubGroc4Out", 0);
        PlayerPrefs.SetInt("fusta4Out", 0);
        PlayerPrefs.SetInt("firstTimeConill2", 0);
        PlayerPrefs.SetInt("corda2Out", 0);

        PlayerPrefs.SetInt("trueno9Out", 0);
        PlayerPrefs.SetInt("nubVermell2Out", 0);
        PlayerPrefs.SetInt("firstTimeConill3", 0);
        PlayerPrefs.SetInt("globoJocOut", 0);
        PlayerPrefs.SetInt("carnetOut", 0);
        PlayerPrefs.SetInt("porteta2Out", 0);
        PlayerPrefs.SetInt("mineralOut", 0);
        PlayerPrefs.SetInt("corda3Out", 0);

        PlayerPrefs.SetInt("trueno10Out", 0);
        PlayerPrefs.SetInt("nubVermell3Out", 0);
        PlayerPrefs.SetInt("nubBlau3Out", 0);
        PlayerPrefs.SetInt("plantaTerraOut", 0);
        PlayerPrefs.SetInt("fusta5Out", 0);
        PlayerPrefs.SetInt("bolaVerdaOut", 0);
        PlayerPrefs.SetInt("corda4Out", 0);

        PlayerPrefs.SetInt("ocellOut", 0);
        PlayerPrefs.SetInt("cohetOut", 0);
    }

    /// <summary>
    /// Reads back everything RestartPlayerPrefs or play has written. Counters, locations and the
    /// scenario number are read only when their key exists, so a missing key leaves the field as it
    /// is. Flags use GetInt, which returns 0 for a missing key, so an absent key behaves like a
    /// reset one.
    /// </summary>
    private void PlayerPrefsInitialization()
    {
        // Without this key, scenariNumber keeps the value set in the inspector.
        if (PlayerPrefs.HasKey(scenariNumberString))
        {
            scenariNumber = PlayerPrefs.GetInt(scenariNumberString);
        }

        if (PlayerPrefs.HasKey(objectsNumberString))
        {
            numberOfObjects = PlayerPrefs.GetInt(objectsNumberString);
            for (int k = 0; k < maxNumber; k++)
            {
                // GetInt returns 0 for a missing key, which alone would pass the != -1 test. The
                // HasKey test stops an unsaved square from being filled with item 0.
                if (PlayerPrefs.GetInt(objectString + k.ToString()) != -1 && PlayerPrefs.HasKey(objectString + k.ToString()))
                {
                    objects[k] = PlayerPrefs.GetInt(objectString + k.ToString());
                    // A saved square always comes back with its normal sprite, never the
                    // highlighted one, because the selection itself is not saved.
                    squareObjectSprite[k].sprite = objectSpritesList.objectCaught[objects[k]];
                }

            }

        }
        else
        {
            numberOfObjects = 0;
        }

        if (PlayerPrefs.HasKey("truenoCounter"))
        {
            truenoCounter = PlayerPrefs.GetInt("truenoCounter");
        }
        if (PlayerPrefs.HasKey("locationTrueno"))
        {
            locationTrueno = PlayerPrefs.GetInt("locationTrueno");
        }

        if (PlayerPrefs.HasKey("cordesCounter"))
        {
            cordesCounter = PlayerPrefs.GetInt("cordesCounter");
        }
        if (PlayerPrefs.HasKey("locationCordes"))
        {
            locationCordes = PlayerPrefs.GetInt("locationCordes");
        }

        if (PlayerPrefs.HasKey("fustesCounter"))
        {
            fustesCounter = PlayerPrefs.GetInt("fustesCounter");
        }
        if (PlayerPrefs.HasKey("locationFustes"))
        {
            locationFustes = PlayerPrefs.GetInt("locationFustes");
        }

        if (PlayerPrefs.HasKey("sacsCounter"))
        {
            sacsCounter = PlayerPrefs.GetInt("sacsCounter");
        }
        if (PlayerPrefs.HasKey("locationSacs"))
        {
            locationSacs = PlayerPrefs.GetInt("locationSacs");
        }

        if (PlayerPrefs.HasKey("botellaCounter"))
        {
            botellaCounter = PlayerPrefs.GetInt("botellaCounter");
        }
        if (PlayerPrefs.HasKey("locationBotella"))
        {
            locationBotella = PlayerPrefs.GetInt("locationBotella");
        }

        // Each tBola flag records that one of the four balls has been applied to the combined
        // item. The ball cases in ActivateObject read all four to choose the new combined id.
        tBolaGroga = false;
        if (PlayerPrefs.GetInt("tBolaGroga") == 1)
        {
            tBolaGroga = true;
        }
        tBolaVerda = false;
        if (PlayerPrefs.GetInt("tBolaVerda") == 1)
        {
            tBolaVerda = true;
        }
        tBolaVermella = false;
        if (PlayerPrefs.GetInt("tBolaVermella") == 1)
        {
            tBolaVermella = true;
        }
        tBolaBlava = false;
        if (PlayerPrefs.GetInt("tBolaBlava") == 1)
        {
            tBolaBlava = true;
        }

        trueno1Out = false;
        if (PlayerPrefs.GetInt("trueno1Out") == 1)
        {
            trueno1Out = true;
        }
        bolaGrogaOut = false;
        if (PlayerPrefs.GetInt("bolaGrogaOut") == 1)
        {
            bolaGrogaOut = true;
        }
        // cordesOut and every flag below that starts as true use the inverted encoding: a stored 1
        // clears the field.
        cordesOut = true;
        if (PlayerPrefs.GetInt("cordesOut") == 1)
        {
            cordesOut = false;
        }
        sacsOut = true;
        if (PlayerPrefs.GetInt("sacsOut") == 1)
        {
            sacsOut = false;
        }
        caixaOut = true;
        if (PlayerPrefs.GetInt("caixaOut") == 1)
        {
            caixaOut = false;
        }
        plantaOut = true;
        if (PlayerPrefs.GetInt("plantaOut") == 1)
        {
            plantaOut = false;
        }
        globoOut = true;
        if (PlayerPrefs.GetInt("globoOut") == 1)
        {
            globoOut = false;
        }
        globoFullOut = true;
        if (PlayerPrefs.GetInt("globoFullOut") == 1)
        {
            globoFullOut = false;
        }

        trueno2Out = false;
        if (PlayerPrefs.GetInt("trueno2Out") == 1)
        {
            trueno2Out = true;
        }
        nubGroc1Out = false;
        if (PlayerPrefs.GetInt("nubGroc1Out") == 1)
        {
            nubGroc1Out = true;
        }
        tapaOut = false;
        if (PlayerPrefs.GetInt("tapaOut") == 1)
        {
            tapaOut = true;
        }
        conill1Out = true;
        if (PlayerPrefs.GetInt("conill1Out") == 1)
        {
            conill1Out = false;
        }
        conill2Out = true;
        if (PlayerPrefs.GetInt("conill2Out") == 1)
        {
            conill2Out = false;
        }
        conill3Out = true;
        if (PlayerPrefs.GetInt("conill3Out") == 1)
        {
            conill3Out = false;
        }
        conill4Out = true;
        if (PlayerPrefs.GetInt("conill4Out") == 1)
        {
            conill4Out = false;
        }
        diamantOut = true;
        if (PlayerPrefs.GetInt("diamantOut") == 1)
        {
            diamantOut = false;
        }
        tisoresOut = true;
        if (PlayerPrefs.GetInt("tisoresOut") == 1)
        {
            tisoresOut = false;
        }

        // trueno3Out starts true and becomes false when nubBlau1 reveals trueno3, then true again
        // when it is caught. Stored 1 therefore means revealed but not yet caught.
        trueno3Out = true;
        if (PlayerPrefs.GetInt("trueno3Out") == 1)
        {
            trueno3Out = false;
        }
        nubBlau1Out = false;
        if (PlayerPrefs.GetInt("nubBlau1Out") == 1)
        {
            nubBlau1Out = true;
        }
        botellasDone = false;
        if (PlayerPrefs.GetInt("botellasDone") == 1)
        {
            botellasDone = true;
        }
        tapaCapsaOut = false;
        if (PlayerPrefs.GetInt("tapaCapsaOut") == 1)
        {
            tapaCapsaOut = true;
        }
        bolaVermellaOut = true;
        if (PlayerPrefs.GetInt("bolaVermellaOut") == 1)
        {
            bolaVermellaOut = false;
        }
        petition1Done = false;
        if (PlayerPrefs.GetInt("petition1Done") == 1)
        {
            petition1Done = true;
        }
        petition2Done = false;
        if (PlayerPrefs.GetInt("petition2Done") == 1)
        {
            petition2Done = true;
        }
        skinNubolOut = false;
        if (PlayerPrefs.GetInt("skinNubolOut") == 1)
        {
            skinNubolOut = true;
        }

        trueno4Out = true;
        if (PlayerPrefs.GetInt("trueno4Out") == 1)
        {
            trueno4Out = false;
        }
        rentadoraOut = false;
        if (PlayerPrefs.GetInt("rentadoraOut") == 1)
        {
            rentadoraOut = true;
        }
        part1Out = false;
        if (PlayerPrefs.GetInt("part1Out") == 1)
        {
            part1Out = true;
        }
        part2Out = false;
        if (PlayerPrefs.GetInt("part2Out") == 1)
        {
            part2Out = true;
        }
        nubVerd1Out = false;
        if (PlayerPrefs.GetInt("nubVerd1Out") == 1)
        {
            nubVerd1Out = true;
        }
        fusta1Out = true;
        if (PlayerPrefs.GetInt("fusta1Out") == 1)
        {
            fusta1Out = false;
        }
        petitionMecDone = false;
        if (PlayerPrefs.GetInt("petitionMecDone") == 1)
        {
            petitionMecDone = true;
        }
        // The part, diamant and mineral locations are plain indexes, so they are read only when
        // saved; otherwise they stay at 0.
        if (PlayerPrefs.HasKey("locationParts"))
        {
            locationParts = PlayerPrefs.GetInt("locationParts");
        }
        if (PlayerPrefs.HasKey("locationDiamant"))
        {
            locationDiamant = PlayerPrefs.GetInt("locationDiamant");
        }

        cohetOut = false;
        if (PlayerPrefs.GetInt("cohetOut") == 1)
        {
            cohetOut = true;
        }

        trueno5Out = true;
        if (PlayerPrefs.GetInt("trueno5Out") == 1)
        {
            trueno5Out = false;
        }
        nubVerd2Out = false;
        if (PlayerPrefs.GetInt("nubVerd2Out") == 1)
        {
            nubVerd2Out = true;
        }
        fusta2Out = true;
        if (PlayerPrefs.GetInt("fusta2Out") == 1)
        {
            fusta2Out = false;
        }
        petitionTostonDone = false;
        if (PlayerPrefs.GetInt("petitionTostonDone") == 1)
        {
            petitionTostonDone = true;
        }

        ocellOut = false;
        if (PlayerPrefs.GetInt("ocellOut") == 1)
        {
            ocellOut = true;
        }

        trueno6Out = true;
        if (PlayerPrefs.GetInt("trueno6Out") == 1)
        {
            trueno6Out = false;
        }
        nubGroc2Out = false;
        if (PlayerPrefs.GetInt("nubGroc2Out") == 1)
        {
            nubGroc2Out = true;
        }
        sac1Out = false;
        if (PlayerPrefs.GetInt("sac1Out") == 1)
        {
            sac1Out = true;
        }
        sac2Out = false;
        if (PlayerPrefs.GetInt("sac2Out") == 1)
        {
            sac2Out = true;
        }
        sac3Out = false;
        if (PlayerPrefs.GetInt("sac3Out") == 1)
        {
            sac3Out = true;
        }
        sac4Out = false;
        if (PlayerPrefs.GetInt("sac4Out") == 1)
        {
            sac4Out = true;
        }
        bolaBlavaOut = false;
        if (PlayerPrefs.GetInt("bolaBlavaOut") == 1)
        {
            bolaBlavaOut = true;
        }
        if (PlayerPrefs.HasKey("locationMineral"))
        {
            locationMineral = PlayerPrefs.GetInt("locationMineral");
        }

        // Non-inverted: trueno7Out only becomes true when that trueno is caught through
        // ActivateObject.
        trueno7Out = false;
        if (PlayerPrefs.GetInt("trueno7Out") == 1)
        {
            trueno7Out = true;
        }
        corda1Out = true;
        if (PlayerPrefs.GetInt("corda1Out") == 1)
        {
            corda1Out = false;
        }
        palancaOut = false;
        if (PlayerPrefs.GetInt("palancaOut") == 1)
        {
            palancaOut = true;
        }
        nubGroc3Out = false;
        if (PlayerPrefs.GetInt("nubGroc3Out") == 1)
        {
            nubGroc3Out = true;
        }
        nubVermell1Out = true;
        if (PlayerPrefs.GetInt("nubVermell1Out") == 1)
        {
            nubVermell1Out = false;
        }
        nubBlau2Out = true;
        if (PlayerPrefs.GetInt("nubBlau2Out") == 1)
        {
            nubBlau2Out = false;
        }
        nubVerd3Out = true;
        if (PlayerPrefs.GetInt("nubVerd3Out") == 1)
        {
            nubVerd3Out = false;
        }
        fusta3Out = false;
        if (PlayerPrefs.GetInt("fusta3Out") == 1)
        {
            fusta3Out = true;
        }
        // firstTimeConill1 and its two siblings start true; a stored 1 records that the rabbit's
        // appearance in ClosePopup has already run.
        firstTimeConill1 = true;
        if (PlayerPrefs.GetInt("firstTimeConill1") == 1)
        {
            firstTimeConill1 = false;
        }

        trueno8Out = true;
        if (PlayerPrefs.GetInt("trueno8Out") == 1)
        {
            trueno8Out = false;
        }
        portetaOut = false;
        if (PlayerPrefs.GetInt("portetaOut") == 1)
        {
            portetaOut = true;
        }
        nubGroc4Out = false;
        if (PlayerPrefs.GetInt("nubGroc4Out") == 1)
        {
            nubGroc4Out = true;
        }
        fusta4Out = true;
        if (PlayerPrefs.GetInt("fusta4Out") == 1)
        {
            fusta4Out = false;
        }
        firstTimeConill2 = true;
        if (PlayerPrefs.GetInt("firstTimeConill2") == 1)
        {
            firstTimeConill2 = false;
        }
        corda2Out = true;
        if (PlayerPrefs.GetInt("corda2Out") == 1)
        {
            corda2Out = false;
        }

        trueno9Out = false;
        if (PlayerPrefs.GetInt("trueno9Out") == 1)
        {
            trueno9Out = true;
        }
        nubVermell2Out = false;
        if (PlayerPrefs.GetInt("nubVermell2Out") == 1)
        {
            nubVermell2Out = true;
        }
        firstTimeConill3 = true;
        if (PlayerPrefs.GetInt("firstTimeConill3") == 1)
        {
            firstTimeConill3 = false;
        }
        globoJocOut = false;
        if (PlayerPrefs.GetInt("globoJocOut") == 1)
        {
            globoJocOut = true;
        }
        carnetOut = true;
        if (PlayerPrefs.GetInt("carnetOut") == 1)
        {
            carnetOut = false;
        }
        porteta2Out = false;
        if (PlayerPrefs.GetInt("porteta2Out") == 1)
        {
            porteta2Out = true;
        }
        mineralOut = true;
        if (PlayerPrefs.GetInt("mineralOut") == 1)
        {
            mineralOut = false;
        }
        corda3Out = true;
        if (PlayerPrefs.GetInt("corda3Out") == 1)
        {
            corda3Out = false;
        }

        trueno10Out = false;
        if (PlayerPrefs.GetInt("trueno10Out") == 1)
        {
            trueno10Out = true;
        }
        nubVermell3Out = false;
        if (PlayerPrefs.GetInt("nubVermell3Out") == 1)
        {
            nubVermell3Out = true;
        }
        nubBlau3Out = false;
        if (PlayerPrefs.GetInt("nubBlau3Out") == 1)
        {
            nubBlau3Out = true;
        }
        plantaTerraOut = false;
        if (PlayerPrefs.GetInt("plantaTerraOut") == 1)
        {
            plantaTerraOut = true;
        }
        fusta5Out = false;
        if (PlayerPrefs.GetInt("fusta5Out") == 1)
        {
            fusta5Out = true;
        }
        bolaVerdaOut = false;
        if (PlayerPrefs.GetInt("bolaVerdaOut") == 1)
        {
            bolaVerdaOut = true;
        }
        corda4Out = true;
        if (PlayerPrefs.GetInt("corda4Out") == 1)
        {
            corda4Out = false;
        }
    }

    /// <summary>
    /// On a fresh start (-1) it loads scenario 0 directly, shows the lying-down figure instead of
    /// the player, saves the scenario number and places the player at a fixed spot facing right.
    /// Otherwise it reloads the saved scenario through ChangeScenario with the center entry point,
    /// which also switches the music and plays the change sound.
    /// </summary>
    public void InitialScenario()
    {
        if (scenariNumber == -1)
        {
            heiEstirat.SetActive(true);
            hei.SetActive(false);
            // ScenariInitialization must follow the instantiation because it reads the new
            // prefab's children. The number is saved afterwards, so the next Awake no longer sees
            // -1.
            actualScenario = Instantiate(Resources.Load<GameObject>(scenaries[0]), scenariesParent);
            scenariNumber = 0;
            ScenariInitialization(scenariNumber);
            PlayerPrefs.SetInt(scenariNumberString, scenariNumber);
            hei.transform.localPosition = new Vector3(-0.32f, -1.02f, 0);
            heiScript.ChangeSprite("right");
        }
        else
        {
            ChangeScenario("down",scenariNumber, "center");
        }
    }

    /// <summary>
    /// Binds the fields of one scenario to children of the freshly instantiated prefab by fixed
    /// child index, then replays the saved flags by showing or hiding those children. Objects it
    /// does not touch keep the active state they have in the prefab. The switch uses the number
    /// passed in, so the caller must have loaded that scenario's prefab into actualScenario first.
    /// </summary>
    private void ScenariInitialization(int scenariNumber)
    {
        // Flushes every PlayerPrefs write made so far, so progress reaches storage at each
        // scenario load.
        PlayerPrefs.Save();
        moveHei = false;

        switch (scenariNumber)
        {
            // While globoFullOut is false, the full balloon stands in for everything. Otherwise
            // each of the five pieces already delivered (its flag false) is shown. Example: with
            // only cordes and globo delivered, those two become active, and caixa, sacs and planta
            // keep their prefab state.
            case 0:
                globo = actualScenario.transform.GetChild(6).gameObject;
                globofull = actualScenario.transform.GetChild(7).gameObject;
                caixa = actualScenario.transform.GetChild(2).gameObject;
                sacs = actualScenario.transform.GetChild(4).gameObject;
                cordes = actualScenario.transform.GetChild(5).gameObject;
                planta = actualScenario.transform.GetChild(3).gameObject;
                trueno1 = actualScenario.transform.GetChild(0).gameObject;
                bolaGroga = actualScenario.transform.GetChild(1).gameObject;

                if (trueno1Out)
                {
                    trueno1.SetActive(false);
                }
                if (bolaGrogaOut)
                {
                    bolaGroga.SetActive(false);
                }
                if (!globoFullOut)
                {
                    globofull.SetActive(true);
                }
                else
                {
                    if (!cordesOut)
                    {
                        cordes.SetActive(true);
                    }
                    if (!sacsOut)
                    {
                        sacs.SetActive(true);
                    }
                    if (!caixaOut)
                    {
                        caixa.SetActive(true);
                    }
                    if (!plantaOut)
                    {
                        planta.SetActive(true);
                    }
                    if (!globoOut)
                    {
                        globo.SetActive(true);
                    }
                }
                break;
            case 1:
                trueno2 = actualScenario.transform.GetChild(8).GetChild(0).gameObject;
                conill1 = actualScenario.transform.GetChild(2).gameObject;
                conill2 = actualScenario.transform.GetChild(3).gameObject;
                conill3 = actualScenario.transform.GetChild(4).gameObject;
                conill4 = actualScenario.transform.GetChild(5).gameObject;
                tapa = actualScenario.transform.GetChild(6).GetChild(1).gameObject;
                diamant = actualScenario.transform.GetChild(6).GetChild(0).gameObject;
                nubGroc1 = actualScenario.transform.GetChild(1).gameObject;
                tisores = actualScenario.transform.GetChild(0).gameObject;
                petitionMare = actualScenario.transform.GetChild(7).GetChild(1).gameObject;
                colliderMare = actualScenario.transform.GetChild(7).GetChild(0).gameObject;

                // The Mare scenario's trueno hides once caught. tisores appear only after nubGroc1
                // is gone and stay until they are picked up.
                if (trueno2Out)
                {
                    trueno2.SetActive(false);
                }
                if (nubGroc1Out)
                {
                    nubGroc1.SetActive(false);
                    if (!tisoresOut)
                    {
                        tisores.SetActive(true);
                    }
                }
                // The lid counts as open when tapaOut is saved or all four conill flags are false.
                // In that case the lid and the mother's collider are hidden, and the diamant shows
                // unless it has been taken.
                if (tapaOut || (!conill1Out && !conill2Out && !conill3Out && !conill4Out))
                {
                    tapa.SetActive(false);
                    if (!diamantOut)
                    {
                        diamant.SetActive(true);
                    }
                    colliderMare.SetActive(false);
                }
                // Each returned rabbit (its flag false) is shown in this scenario.
                if (!conill1Out)
                {
                    conill1.SetActive(true);
                }
                if (!conill2Out)
                {
                    conill2.SetActive(true);
                }
                if (!conill3Out)
                {
                    conill3.SetActive(true);
                }
                if (!conill4Out)
                {
                    conill4.SetActive(true);
                }
                break;
            case 2:
                trueno3 = actualScenario.transform.GetChild(0).gameObject;
                nubBlau1 = actualScenario.transform.GetChild(1).gameObject;
                tapaCapsa = actualScenario.transform.GetChild(2).GetChild(1).gameObject;
                bolaVermella = actualScenario.transform.GetChild(2).GetChild(0).gameObject;
                skinNubol = actualScenario.transform.GetChild(3).gameObject;
                manolo1 = actualScenario.transform.GetChild(4).gameObject;
                manolo2 = actualScenario.transform.GetChild(5).gameObject;
                petitionManolo1 = manolo1.transform.GetChild(1).gameObject;
                petitionManolo2 = manolo1.transform.GetChild(2).gameObject;
                petitionManolo3 = manolo2.transform.GetChild(0).gameObject;
                manolo1Position = manolo1.GetComponent<NewPosition>();
                manolo2Position = manolo2.GetComponent<NewPosition>();
                colliderCapsa = actualScenario.transform.GetChild(2).GetChild(2).gameObject;
                colliderManolo1 = manolo1.transform.GetChild(3).gameObject;
                colliderManolo2 = manolo2.transform.GetChild(1).gameObject;

                // Clearing nubBlau1 reveals trueno3 until it is caught.
                if (nubBlau1Out)
                {
                    nubBlau1.SetActive(false);
                    if (!trueno3Out)
                    {
                        trueno3.SetActive(true);
                    }
                }
                // After the bottles have been handed over and the first request is done, manolo1
                // is gone and manolo2 stays only until the second request is done. Before that,
                // both keep their prefab state.
                if (botellasDone && petition1Done)
                {
                    manolo1.SetActive(false);
                    if (petition2Done)
                    {
                        manolo2.SetActive(false);
                    }
                    else
                    {
                        manolo2.SetActive(true);
                    }
                }
                // An opened box keeps its lid and collider hidden, and shows bolaVermella until
                // that ball is applied.
                if (tapaCapsaOut)
                {
                    colliderCapsa.SetActive(false);
                    tapaCapsa.SetActive(false);
                    if (!bolaVermellaOut)
                    {
                        bolaVermella.SetActive(true);
                    }
                }
                if (skinNubolOut)
                {
                    skinNubol.SetActive(false);
                }
                break;
            case 3:
                part1 = actualScenario.transform.GetChild(1).gameObject;
                part2 = actualScenario.transform.GetChild(2).gameObject;
                trueno4 = actualScenario.transform.GetChild(0).gameObject;
                rentadora1 = actualScenario.transform.GetChild(3).gameObject;
                rentadora2 = actualScenario.transform.GetChild(4).gameObject;
                fusta = actualScenario.transform.GetChild(6).gameObject;
                nubVerd1 = actualScenario.transform.GetChild(5).gameObject;
                petitionMecanic = actualScenario.transform.GetChild(8).GetChild(0).gameObject;
                colliderMecanic = actualScenario.transform.GetChild(8).GetChild(1).gameObject;
                popupCartell = actualScenario.transform.GetChild(7).gameObject;
                cohet = actualScenario.transform.GetChild(9).gameObject;

                // trueno4 is visible only between the rentadora being opened and the trueno being
                // caught.
                if (!trueno4Out)
                {
                    trueno4.SetActive(true);
                }
                if (rentadoraOut)
                {
                    rentadora1.SetActive(false);
                    rentadora2.SetActive(true);
                }
                if (part1Out)
                {
                    part1.SetActive(false);
                }
                if (part2Out)
                {
                    part2.SetActive(false);
                }
                // nubVerd1 gone reveals the fusta here until it is picked up.
                if (nubVerd1Out)
                {
                    nubVerd1.SetActive(false);
                    if (!fusta1Out)
                    {
                        fusta.SetActive(true);
                    }
                }
                // Once the mecanic request is done, its collider stays off, so the mecanic can no
                // longer be clicked.
                if (petitionMecDone)
                {
                    colliderMecanic.SetActive(false);
                }
                if (cohetOut)
                {
                    cohet.SetActive(false);
                }
                break;
            case 4:
                trueno5 = actualScenario.transform.GetChild(0).gameObject;
                nubVerd2 = actualScenario.transform.GetChild(1).gameObject;
                fusta2 = actualScenario.transform.GetChild(2).gameObject;
                toston = actualScenario.transform.GetChild(6).gameObject;
                tostonCau = actualScenario.transform.GetChild(5).gameObject;
                frisbie = actualScenario.transform.GetChild(3).gameObject;
                frisbieTrencat = actualScenario.transform.GetChild(4).gameObject;
                petitionToston = toston.transform.GetChild(1).gameObject;
                patasToston = toston.transform.GetChild(2).GetComponent<Patas>();
                tostonPosition = toston.GetComponent<NewPosition>();
                tostonCauPosition = tostonCau.GetComponent<NewPosition>();
                colliderToston = toston.transform.GetChild(0).gameObject;
                ocell = actualScenario.transform.GetChild(7).gameObject;

                if (nubVerd2Out)
                {
                    nubVerd2.SetActive(false);
                    if (!fusta2Out)
                    {
                        fusta2.SetActive(true);
                    }
                }
                // A finished toston request replays the state left by its animation: toston gone,
                // the broken frisbie shown, and trueno5 shown until caught. tostonCau is not shown
                // again.
                if (petitionTostonDone)
                {
                    toston.SetActive(false);
                    frisbie.SetActive(false);
                    frisbieTrencat.SetActive(true);
                    if (!trueno5Out)
                    {
                        trueno5.SetActive(true);
                    }
                }
                if (ocellOut)
                {
                    ocell.SetActive(false);
                }
                break;
            case 5:
                trueno6 = actualScenario.transform.GetChild(0).gameObject;
                nubGroc2 = actualScenario.transform.GetChild(1).gameObject;
                bolaBlava = actualScenario.transform.GetChild(6).gameObject;
                sac1 = actualScenario.transform.GetChild(2).gameObject;
                sac2 = actualScenario.transform.GetChild(3).gameObject;
                sac3 = actualScenario.transform.GetChild(4).gameObject;
                sac4 = actualScenario.transform.GetChild(5).gameObject;
                colliderLila = bolaBlava.transform.GetChild(0).gameObject;
                petitionLila = bolaBlava.transform.GetChild(1).gameObject;

                // nubGroc2 gone reveals trueno6 until caught. The four sacs and bolaBlava hide
                // once taken.
                if (nubGroc2Out)
                {
                    nubGroc2.SetActive(false);
                    if (!trueno6Out)
                    {
                        trueno6.SetActive(true);
                    }
                }
                if (sac1Out)
                {
                    sac1.SetActive(false);
                }
                if (sac2Out)
                {
                    sac2.SetActive(false);
                }
                if (sac3Out)
                {
                    sac3.SetActive(false);
                }
                if (sac4Out)
                {
                    sac4.SetActive(false);
                }
                if (bolaBlavaOut)
                {
                    bolaBlava.SetActive(false);
                }
                break;
            case 6:
                palanca = actualScenario.transform.GetChild(1).gameObject;
                nubGroc3 = actualScenario.transform.GetChild(5).gameObject;
                nubVermell1 = actualScenario.transform.GetChild(6).gameObject;
                nubBlau2 = actualScenario.transform.GetChild(7).gameObject;
                nubVerd3 = actualScenario.transform.GetChild(8).gameObject;
                fusta3 = actualScenario.transform.GetChild(0).gameObject;
                corda1 = actualScenario.transform.GetChild(2).gameObject;
                conill1joc = actualScenario.transform.GetChild(3).gameObject;
                popupOscuro = actualScenario.transform.GetChild(9).gameObject;
                conill1Mini = popupOscuro.transform.GetChild(2).gameObject;
                trueno7 = popupOscuro.transform.GetChild(1).gameObject;
                conill1Position = conill1joc.GetComponent<NewPosition>();
                patasConill1 = conill1joc.transform.GetChild(0).GetComponent<Patas>();

                if (trueno7Out)
                {
                    trueno7.SetActive(false);
                }
                if (palancaOut)
                {
                    palanca.SetActive(false);
                }
                // The clouds here are cleared in a fixed chain: nubGroc3, then nubVermell1,
                // nubBlau2 and nubVerd3, each revealed by the one before. The nesting shows the
                // first cloud of the chain that has been revealed but not cleared, and fusta3 is
                // hidden only when all four are cleared and it was taken. Example: nubGroc3Out
                // true, nubVermell1Out true and nubBlau2Out false shows nubBlau2.
                if (nubGroc3Out)
                {
                    nubGroc3.SetActive(false);
                    if (nubVermell1Out)
                    {
                        if (nubBlau2Out)
                        {
                            if (nubVerd3Out)
                            {
                                if (fusta3Out)
                                {
                                    fusta3.SetActive(false);
                                }
                            }
                            else
                            {
                                nubVerd3.SetActive(true);
                            }
                        }
                        else
                        {
                            nubBlau2.SetActive(true);
                        }
                    }
                    else
                    {
                        nubVermell1.SetActive(true);
                    }
                }
                // After the rabbit has been returned, its small figure in the dark popup is hidden
                // and its rope shows until picked up.
                if (!conill1Out)
                {
                    conill1Mini.SetActive(false);
                    if (!corda1Out)
                    {
                        corda1.SetActive(true);
                    }
                }
                break;
            case 7:
                trueno8 = actualScenario.transform.GetChild(1).gameObject;
                porteta = actualScenario.transform.GetChild(0).gameObject;
                nubGroc4 = actualScenario.transform.GetChild(2).gameObject;
                colliderColors = actualScenario.transform.GetChild(5).gameObject;
                fusta4 = actualScenario.transform.GetChild(3).gameObject;
                popupColors = actualScenario.transform.GetChild(6).gameObject;
                conill2joc = actualScenario.transform.GetChild(7).gameObject;
                corda2 = actualScenario.transform.GetChild(4).gameObject;
                conill2Position = conill2joc.GetComponent<NewPosition>();
                patasConill2 = conill2joc.transform.GetChild(0).GetComponent<Patas>();

                // The opened porteta reveals trueno8 until caught, and nubGroc4 gone reveals
                // fusta4 until picked up.
                if (portetaOut)
                {
                    porteta.SetActive(false);
                    if (!trueno8Out)
                    {
                        trueno8.SetActive(true);
                    }
                }
                if (nubGroc4Out)
                {
                    nubGroc4.SetActive(false);
                    if (!fusta4Out)
                    {
                        fusta4.SetActive(true);
                    }
                }
                // A returned second rabbit disables the colours collider, so the colours popup
                // cannot be reopened.
                if (!conill2Out)
                {
                    colliderColors.SetActive(false);
                    if (!corda2Out)
                    {
                        corda2.SetActive(true);
                    }
                }
                break;
            case 8:
                trueno9 = actualScenario.transform.GetChild(0).gameObject;
                nubVermell2 = actualScenario.transform.GetChild(1).gameObject;
                conill3joc = actualScenario.transform.GetChild(6).gameObject;
                corda3 = actualScenario.transform.GetChild(4).gameObject;
                carnet = actualScenario.transform.GetChild(2).gameObject;
                porteta2 = actualScenario.transform.GetChild(5).gameObject;
                mineral = actualScenario.transform.GetChild(3).gameObject;
                popupJoc = actualScenario.transform.GetChild(7).gameObject;
                globoJoc = popupJoc.transform.GetChild(1).gameObject;
                conill3Mini = popupJoc.transform.GetChild(2).gameObject;
                conill3Position = conill3joc.GetComponent<NewPosition>();
                patasConill3 = conill3joc.transform.GetChild(0).GetComponent<Patas>();

                if (trueno9Out)
                {
                    trueno9.SetActive(false);
                }
                // nubVermell2 gone reveals the carnet (id 52) until ObjectCaught takes it.
                if (nubVermell2Out)
                {
                    nubVermell2.SetActive(false);
                    if (!carnetOut)
                    {
                        carnet.SetActive(true);
                    }
                }
                // As in scenario 6, the returned rabbit's small figure is hidden and its rope
                // shows until picked up.
                if (!conill3Out)
                {
                    conill3Mini.SetActive(false);
                    if (!corda3Out)
                    {
                        corda3.SetActive(true);
                    }
                }
                if (globoJocOut)
                {
                    globoJoc.SetActive(false);
                }
                // The opened porteta2 reveals the item with id 51 until it is picked up.
                if (porteta2Out)
                {
                    porteta2.SetActive(false);
                    if (!mineralOut)
                    {
                        mineral.SetActive(true);
                    }
                }
                break;
            case 9:
                cuaConill4 = actualScenario.transform.GetChild(9).GetChild(0).gameObject;
                trueno10 = actualScenario.transform.GetChild(0).gameObject;
                nubVermell3 = actualScenario.transform.GetChild(3).gameObject;
                nubBlau3 = actualScenario.transform.GetChild(4).gameObject;
                plantaTerra = actualScenario.transform.GetChild(7).gameObject;
                plantaSencera = actualScenario.transform.GetChild(6).gameObject;
                fusta5 = actualScenario.transform.GetChild(1).gameObject;
                bolaVerda = actualScenario.transform.GetChild(2).gameObject;
                corda4 = actualScenario.transform.GetChild(5).gameObject;
                conill4joc = actualScenario.transform.GetChild(8).gameObject;
                conill4Position = conill4joc.GetComponent<NewPosition>();
                patasConill4 = conill4joc.transform.GetChild(0).GetComponent<Patas>();

                if (trueno10Out)
                {
                    trueno10.SetActive(false);
                }
                if (nubVermell3Out)
                {
                    nubVermell3.SetActive(false);
                }
                // The fourth rabbit, once returned, no longer shows its tail, and its rope shows
                // until picked up.
                if (!conill4Out)
                {
                    cuaConill4.SetActive(false);
                    if (!corda4Out)
                    {
                        corda4.SetActive(true);
                    }
                }
                // After nubBlau3, the plant shows whole until the flower case has cut it; after
                // that, only the plantaTerra version shows.
                if (nubBlau3Out)
                {
                    nubBlau3.SetActive(false);
                    if (!plantaTerraOut)
                    {
                        plantaSencera.SetActive(true);
                    }
                    else
                    {
                        plantaTerra.SetActive(true);
                    }
                }
                if (fusta5Out)
                {
                    fusta5.SetActive(false);
                }
                if (bolaVerdaOut)
                {
                    bolaVerda.SetActive(false);
                }
                break;
                
        }
    }

    /// <summary>
    /// Drives two countdowns each frame: the delayed return of player control after a popup closes,
    /// and the delay before leaving the level at the ending.
    /// </summary>
    void Update()
    {

        // Started by ClosePopup. When closeTimer reaches zero, player control comes back through
        // heiOn.
        if (heiOnAgain)
        {
            closeTimer -= Time.deltaTime;
            if (closeTimer <= 0)
            {
                heiOnAgain = false;
                heiScript.heiOn = true;
            }
        }

        // After the ending starts, the level is marked done both in HeiManager and in PlayerPrefs.
        // restartCel is set so that the next Awake here wipes this level's progress, and scene 7
        // is loaded through ChangeScene.
        if (theEnd)
        {
            theEndCounter.UpdateTimer();
            if (theEndCounter.end)
            {
                print("THE END");
                HeiManager.levelCelDone = true;
                PlayerPrefs.SetInt("levelCelDone", 1);
                HeiManager.imageNum = 2;
                HeiManager.restartCel = true;
                PlayerPrefs.SetInt("restartCel", 1);
                ChangeScene.Change(7);
            }
        }
    }

    /// <summary>
    /// Puts one non-stacking item into the lowest empty square and saves it. At full capacity it
    /// only logs a message. Some ids also record where they landed or flag the scene object as
    /// taken: 20 and 51 for the squares that mecanic and bolaBlava later empty, 37 and 38 for the
    /// parts, and 21, 49, 50 and 52 for flags other cases test.
    /// </summary>
    public void ObjectCaught(int objectNumber)
    {
        if (numberOfObjects < maxNumber)
        {
            bool multipleObject = false;
            // Takes the lowest index holding -1. The capacity test above is what keeps this scan
            // from coming back empty.
            for (int k = 0; k < maxNumber; k++)
            {
                if (objects[k] == -1)
                {
                    locationCorrect = k;
                    break;
                }
            }

            switch (objectNumber)
            {
                // Id 20 plays its own sound. multipleObject is set here only to skip the default
                // pickup sound below, and the item does not join any stack.
                case 20:
                    diamantOut = true;
                    PlayerPrefs.SetInt("diamantOut", 0);
                    locationDiamant = locationCorrect;
                    PlayerPrefs.SetInt("locationDiamant", locationDiamant);
                    multipleObject = true;
                    AudioMar.myAudio.PlayOneShotSound(28);
                    break;
                case 21:
                    tisoresOut = true;
                    PlayerPrefs.SetInt("tisoresOut", 0);
                    break;
                // Both parts record their square, because the second part to arrive merges into
                // whichever one was stored first.
                case 37:
                    locationParts = locationCorrect;
                    PlayerPrefs.SetInt("locationParts", locationParts);
                    break;
                case 38:
                    locationParts = locationCorrect;
                    PlayerPrefs.SetInt("locationParts", locationParts);
                    break;
                case 49:
                    palancaOut = true;
                    PlayerPrefs.SetInt("palancaOut", 1);
                    break;
                case 50:
                    globoJocOut = true;
                    PlayerPrefs.SetInt("globoJocOut", 1);
                    break;
                case 51:
                    locationMineral = locationCorrect;
                    PlayerPrefs.SetInt("locationMineral", locationMineral);
                    mineralOut = true;
                    PlayerPrefs.SetInt("mineralOut", 0);
                    break;
                case 52:
                    carnetOut = true;
                    PlayerPrefs.SetInt("carnetOut", 0);
                    break;
            }

            if (!multipleObject)
            {
                AudioMar.myAudio.PlayOneShotSound(0);
            }

            // The id, its sprite and both PlayerPrefs keys are written together, so the inventory
            // on screen matches what the next Awake restores.
            objects[locationCorrect] = objectNumber;
            squareObjectSprite[locationCorrect].sprite = objectSpritesList.objectCaught[objectNumber];

            numberOfObjects++;
            PlayerPrefs.SetInt(objectsNumberString, numberOfObjects);
            PlayerPrefs.SetInt(objectString + locationCorrect.ToString(), objectNumber);
            moveHei = false;
        }
        else
        {
            print("Too many objects.");
        }
    }

    /// <summary>
    /// Adds one piece of a stacking group. Ids map to groups by range: 0–9 botella, 10–19 trueno,
    /// 23–27 fustes, 29–32 cordes, 33–36 sacs. A group occupies one square, its counter is the
    /// number of pieces held, and the square shows base + counter − 1, so the exact id passed only
    /// selects the group and the scene flag to update. The capacity test applies to every call,
    /// including calls that only grow an existing stack.
    /// </summary>
    public void MultipleObjectCaught(int objectNumber)
    {
        bool multipleObject = false;
        if (numberOfObjects < maxNumber)
        {
            // This switch only updates scene flags, hides the picked object where this code does
            // it, and decides the sound. Trueno ids play their own sound, and botella ids play
            // none from here.
            switch (objectNumber)
            {
                case 0:
                    multipleObject = true;
                    break;
                case 1:
                    multipleObject = true;
                    break;
                case 2:
                    multipleObject = true;
                    break;
                case 3:
                    multipleObject = true;
                    break;
                case 4:
                    multipleObject = true;
                    break;
                case 5:
                    multipleObject = true;
                    break;
                case 6:
                    multipleObject = true;
                    break;
                case 7:
                    multipleObject = true;
                    break;
                case 8:
                    multipleObject = true;
                    break;
                case 9:
                    multipleObject = true;
                    break;
                case 10:
                    trueno1Out = true;
                    PlayerPrefs.SetInt("trueno1Out", 1);
                    trueno1.SetActive(false);
                    multipleObject = true;
                    AudioMar.myAudio.PlayOneShotSound(54);
                    break;
                case 11:
                    trueno2Out = true;
                    PlayerPrefs.SetInt("trueno2Out", 1);
                    trueno2.SetActive(false);
                    multipleObject = true;
                    AudioMar.myAudio.PlayOneShotSound(54);
                    break;
                case 12:
                    trueno3Out = true;
                    PlayerPrefs.SetInt("trueno3Out", 0);
                    trueno3.SetActive(false);
                    multipleObject = true;
                    AudioMar.myAudio.PlayOneShotSound(54);
                    break;
                case 13:
                    trueno4Out = true;
                    PlayerPrefs.SetInt("trueno4Out", 0);
                    trueno4.SetActive(false);
                    multipleObject = true;
                    AudioMar.myAudio.PlayOneShotSound(54);
                    break; 
                case 14:
                    trueno5Out = true;
                    PlayerPrefs.SetInt("trueno5Out", 0);
                    trueno5.SetActive(false);
                    multipleObject = true;
                    AudioMar.myAudio.PlayOneShotSound(54);
                    break;
                case 15:
                    trueno6Out = true;
                    PlayerPrefs.SetInt("trueno6Out", 0);
                    trueno6.SetActive(false);
                    multipleObject = true;
                    AudioMar.myAudio.PlayOneShotSound(54);
                    break;
                case 16:
                    trueno7Out = true;
                    PlayerPrefs.SetInt("trueno7Out", 1);
                    trueno7.SetActive(false);
                    multipleObject = true;
                    AudioMar.myAudio.PlayOneShotSound(54);
                    break;
                case 17:
                    trueno8Out = true;
                    PlayerPrefs.SetInt("trueno8Out", 0);
                    trueno8.SetActive(false);
                    multipleObject = true;
                    AudioMar.myAudio.PlayOneShotSound(54);
                    break;
                case 18:
                    trueno9Out = true;
                    PlayerPrefs.SetInt("trueno9Out", 1);
                    trueno9.SetActive(false);
                    multipleObject = true;
                    AudioMar.myAudio.PlayOneShotSound(54);
                    break;
                case 19:
                    trueno10Out = true;
                    PlayerPrefs.SetInt("trueno10Out", 1);
                    trueno10.SetActive(false);
                    multipleObject = true;
                    AudioMar.myAudio.PlayOneShotSound(54);
                    break;
                case 23:
                    fusta1Out = true;
                    PlayerPrefs.SetInt("fusta1Out", 0);
                    break;
                case 24:
                    fusta2Out = true;
                    PlayerPrefs.SetInt("fusta2Out", 0);
                    fusta2.SetActive(false);
                    break; 
                case 25:
                    fusta3Out = true;
                    PlayerPrefs.SetInt("fusta3Out", 1);
                    break;
                case 26:
                    fusta4Out = true;
                    PlayerPrefs.SetInt("fusta4Out", 0);
                    break;
                case 27:
                    fusta5Out = true;
                    PlayerPrefs.SetInt("fusta5Out", 1);
                    fusta5.SetActive(false);
                    break;
                case 29:
                    corda1Out = true;
                    PlayerPrefs.SetInt("corda1Out", 0);
                    break;
                case 30:
                    corda2Out = true;
                    PlayerPrefs.SetInt("corda2Out", 0);
                    break;
                case 31:
                    corda3Out = true;
                    PlayerPrefs.SetInt("corda3Out", 0);
                    break;
                case 32:
                    corda4Out = true;
                    PlayerPrefs.SetInt("corda4Out", 0);
                    break;              
                case 33:
                    sac1Out = true;
                    PlayerPrefs.SetInt("sac1Out", 1);
                    break;
                case 34:
                    sac2Out = true;
                    PlayerPrefs.SetInt("sac2Out", 1);
                    break;
                case 35:
                    sac3Out = true;
                    PlayerPrefs.SetInt("sac3Out", 1);
                    break;
                case 36:
                    sac4Out = true;
                    PlayerPrefs.SetInt("sac4Out", 1);
                    break;
            }

            if (!multipleObject)
            {
                AudioMar.myAudio.PlayOneShotSound(0);
            }

            int positionVariable = -1;
            int objectMultipleNumber = -1;

            // Example of the display rule: the first botella (counter 0) takes a free square with
            // id 0 and the counter becomes 1. The second botella writes 0 + 1 = 1 and the counter
            // becomes 2, so ten bottles end at id 9 with a counter of 10.
            moveHei = false;

            // Picks the group's counter and base id. An id outside all five ranges leaves
            // positionVariable at -1, so the else branch runs with base -1 and its switch writes
            // nothing.
            if (objectNumber >= 0 && objectNumber <= 9)
            {
                positionVariable = botellaCounter;
                objectMultipleNumber = 0;
            }
            else if (objectNumber >= 10 && objectNumber <= 19)
            {
                positionVariable = truenoCounter;
                objectMultipleNumber = 10;
            }
            else if (objectNumber >= 23 && objectNumber <= 27)
            {
                positionVariable = fustesCounter;
                objectMultipleNumber = 23;
            }
            else if (objectNumber >= 29 && objectNumber <= 32)
            {
                positionVariable = cordesCounter;
                objectMultipleNumber = 29;
            }
            else if (objectNumber >= 33 && objectNumber <= 36)
            {
                positionVariable = sacsCounter;
                objectMultipleNumber = 33;
            }

            // A counter of 0 means the group has no square yet. The piece takes the lowest empty
            // square, counts as a new occupied square, and the square is remembered in the group's
            // location field.
            if (positionVariable == 0)
            {
                for (int k = 0; k < maxNumber; k++)
                {
                    if (objects[k] == -1)
                    {
                        locationCorrect = k;
                        break;
                    }
                }

                objects[locationCorrect] = objectMultipleNumber;
                squareObjectSprite[locationCorrect].sprite = objectSpritesList.objectCaught[objectMultipleNumber];

                numberOfObjects++;
                PlayerPrefs.SetInt(objectsNumberString, numberOfObjects);
                PlayerPrefs.SetInt(objectString + locationCorrect.ToString(), objectMultipleNumber);

                switch (objectMultipleNumber)
                {
                    case 0:
                        locationBotella = locationCorrect;
                        botellaCounter++;
                        PlayerPrefs.SetInt("botellaCounter", botellaCounter);
                        PlayerPrefs.SetInt("locationBotella", locationBotella);
                        break;
                    case 10:
                        locationTrueno = locationCorrect;
                        truenoCounter++;
                        PlayerPrefs.SetInt("truenoCounter", truenoCounter);
                        PlayerPrefs.SetInt("locationTrueno", locationTrueno);
                        break;
                    case 23:
                        locationFustes = locationCorrect;
                        fustesCounter++;
                        PlayerPrefs.SetInt("fustesCounter", fustesCounter);
                        PlayerPrefs.SetInt("locationFustes", locationFustes);
                        break;
                    case 29:
                        locationCordes = locationCorrect;
                        cordesCounter++;
                        PlayerPrefs.SetInt("cordesCounter", cordesCounter);
                        PlayerPrefs.SetInt("locationCordes", locationCordes);
                        break;
                    case 33:
                        locationSacs = locationCorrect;
                        sacsCounter++;
                        PlayerPrefs.SetInt("sacsCounter", sacsCounter);
                        PlayerPrefs.SetInt("locationSacs", locationSacs);
                        break;
                }
            }
            else
            {
                // Otherwise the stack's square is overwritten with base + current counter before
                // the counter rises. Example: with fustesCounter at 4, 23 + 4 = 27 is written to
                // locationFustes and the counter becomes 5, which is the state the mecanic case
                // requires.
                switch (objectMultipleNumber)
                {
                    case 0:
                        objects[locationBotella] = objectMultipleNumber + botellaCounter;
                        squareObjectSprite[locationBotella].sprite = objectSpritesList.objectCaught[objectMultipleNumber + botellaCounter];
                        PlayerPrefs.SetInt(objectString + locationBotella.ToString(), objectMultipleNumber + botellaCounter);
                        botellaCounter++;
                        PlayerPrefs.SetInt("botellaCounter", botellaCounter);
                        break;
                    case 10:
                        objects[locationTrueno] = objectMultipleNumber + truenoCounter;
                        squareObjectSprite[locationTrueno].sprite = objectSpritesList.objectCaught[objectMultipleNumber + truenoCounter];
                        PlayerPrefs.SetInt(objectString + locationTrueno.ToString(), objectMultipleNumber + truenoCounter);
                        truenoCounter++;
                        PlayerPrefs.SetInt("truenoCounter", truenoCounter);
                        break;
                    case 23:
                        objects[locationFustes] = objectMultipleNumber + fustesCounter;
                        squareObjectSprite[locationFustes].sprite = objectSpritesList.objectCaught[objectMultipleNumber + fustesCounter];
                        PlayerPrefs.SetInt(objectString + locationFustes.ToString(), objectMultipleNumber + fustesCounter);
                        fustesCounter++;
                        PlayerPrefs.SetInt("fustesCounter", fustesCounter);
                        break;
                    case 29:
                        objects[locationCordes] = objectMultipleNumber + cordesCounter;
                        squareObjectSprite[locationCordes].sprite = objectSpritesList.objectCaught[objectMultipleNumber + cordesCounter];
                        PlayerPrefs.SetInt(objectString + locationCordes.ToString(), objectMultipleNumber + cordesCounter);
                        cordesCounter++;
                        PlayerPrefs.SetInt("cordesCounter", cordesCounter);
                        break;
                    case 33:
                        objects[locationSacs] = objectMultipleNumber + sacsCounter;
                        squareObjectSprite[locationSacs].sprite = objectSpritesList.objectCaught[objectMultipleNumber + sacsCounter];
                        PlayerPrefs.SetInt(objectString + locationSacs.ToString(), objectMultipleNumber + sacsCounter);
                        sacsCounter++;
                        PlayerPrefs.SetInt("sacsCounter", sacsCounter);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Empties the selected square (squareClicked), clears the selection and lowers numberOfObjects
    /// by one. squareClicked must hold a valid index, so callers use it only while a square is
    /// selected. It does not touch the stack counters, so emptying a stack square removes the whole
    /// stack from view.
    /// </summary>
    public void DeleteObject(int objectInteract)
    {
        objectBeenClicked = false;
        squareObjectSprite[squareClicked].sprite = null;
        objects[squareClicked] = -1;
        PlayerPrefs.SetInt(objectString + squareClicked.ToString(), -1);

        bool audioDone = false;
        if (objectInteract == 999)
        {
            variable1 = true;
            PlayerPrefs.SetInt("variable1", 1);
            gameObject1.SetActive(false);
        }

        if (!audioDone)
        {
            AudioMar.myAudio.PlayOneShotSound(5);
        }

        squareClicked = -1;
        objectClicked = -1;
        numberOfObjects--;
        PlayerPrefs.SetInt(objectsNumberString, numberOfObjects);

        moveHei = false;
    }

    /// <summary>
    /// Returns an array in which index k holds the square whose name is the text of k ("0", "1",
    /// ...). As a side effect it fills squareObjectSprite[k] with the SpriteRenderer of that
    /// square's first child. A number with no matching name leaves null at that index, and names
    /// outside 0 to length − 1 are never placed. It uses a nested scan of n × n comparisons for n
    /// squares.
    /// </summary>
    private GameObject[] OrderSquares(GameObject[] squareObjects)
    {
        GameObject[] orderedSquares = new GameObject[squareObjects.Length];
        for (int k = 0; k < orderedSquares.Length; k++)
        {
            for (int j = 0; j < squareObjects.Length; j++)
            {
                if (squareObjects[j].name == k.ToString())
                {
                    orderedSquares[k] = squareObjects[j];
                    squareObjectSprite[k] = orderedSquares[k].transform.GetChild(0).GetComponent<SpriteRenderer>();
                    break;
                }
            }
        }

        return orderedSquares;
    }

    /// <summary>
    /// Takes control from the player and shows the popup. When a CollidersToDesactivate was
    /// assigned to collidersScript beforehand, it also turns those colliders off; ClosePopup turns
    /// them back on.
    /// </summary>
    public void OpenPopup(GameObject popup)
    {
        heiScript.heiOn = false;
        popup.SetActive(true);
        if (collidersScript != null)
        {
            collidersScript.DesactivateColliders();
        }
    }

    /// <summary>
    /// Reverses OpenPopup, but hands the return of control to Update through heiOnAgain and
    /// closeTimer. When restartMini is true, the mini player's position is reset through
    /// HeiMiniMovement. Afterwards, in scenarios 6, 7 and 8, it can trigger a rabbit's one-time
    /// appearance.
    /// </summary>
    public void ClosePopup(GameObject popup, bool restartMini)
    {
        moveHei = false;
        if (collidersScript != null)
        {
            collidersScript.ActivateColliders();
        }
        heiOnAgain = true;
        closeTimer = closeInitialTimer;
        popup.SetActive(false);
        if (restartMini)
        {
            HeiMiniMovement.RestartPosition();
        }

        AudioMar.myAudio.PlayOneShotSound(3);

        // Example: in scenario 6, once the rabbit has been returned (conill1Out false) and
        // firstTimeConill1 is still true, the first popup close saves firstTimeConill1 as used,
        // starts the rabbit's animation and leg motion, and shows its rope marked available
        // (inverted key, stored 1). Later closes skip this because the flag is now false.
        if (scenariNumber == 6 && !conill1Out && firstTimeConill1)
        {
            firstTimeConill1 = false;
            PlayerPrefs.SetInt("firstTimeConill1", 1);
            conill1joc.SetActive(true);
            conill1Position.StartAnimation();
            patasConill1.isPlauing = true;
            corda1.SetActive(true);
            corda1Out = false;
            PlayerPrefs.SetInt("corda1Out", 1);
        }
        else if (scenariNumber == 7 && !conill2Out && firstTimeConill2)
        {
            firstTimeConill2 = false;
            PlayerPrefs.SetInt("firstTimeConill2", 1);
            conill2joc.SetActive(true);
            conill2Position.StartAnimation();
            patasConill2.isPlauing = true;
            corda2.SetActive(true);
            corda2Out = false;
            PlayerPrefs.SetInt("corda2Out", 1);
        }
        else if (scenariNumber == 8 && !conill3Out && firstTimeConill3)
        {
            firstTimeConill3 = false;
            PlayerPrefs.SetInt("firstTimeConill3", 1);
            conill3joc.SetActive(true);
            conill3Position.StartAnimation();
            patasConill3.isPlauing = true;
            corda3.SetActive(true);
            corda3Out = false;
            PlayerPrefs.SetInt("corda3Out", 1);
        }
    }

    /// <summary>
    /// Applies the scene change that follows a finished animation, chosen by name; unknown names
    /// are ignored. Only the toston branch saves anything: it makes trueno5 available (inverted
    /// key, stored 1) and starts tostonCau's own NewPosition animation.
    /// </summary>
    public void EndAnimation(string evento)
    {
        switch (evento)
        {
            case "manolo1":
                manolo2.SetActive(true);
                manolo1.SetActive(false);
                break;
            case "manolo2":
                manolo2.SetActive(false);
                break;
            case "toston":
                frisbie.SetActive(false);
                frisbieTrencat.SetActive(true);
                toston.SetActive(false);
                tostonCau.SetActive(true);
                tostonCauPosition.StartAnimation();
                trueno5.SetActive(true);
                trueno5Out = false;
                PlayerPrefs.SetInt("trueno5Out", 1);
                AudioMar.myAudio.PlayOneShotSound(61);
                break;
            case "tostonCau":
                tostonCau.SetActive(false);
                AudioMar.myAudio.PlayOneShotSound(62);
                break;
            case "conejo1":
                conill1joc.SetActive(false);
                break;
            case "conejo2":
                conill2joc.SetActive(false);
                break;
            case "conejo3":
                conill3joc.SetActive(false);
                break;
            case "conejo4":
                conill4joc.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Dispatches a scene interaction by name. Most branches check the selection to decide whether
    /// the selected item fits. On a match they change scene objects, save flags and clear the
    /// selection; with a wrong or missing item they play sound 11 or show the character's request.
    /// Unknown names do nothing.
    /// </summary>
    public void ActivateObject(string evento)
    {
        switch (evento)
        {
            // trueno7 needs no selected item, only that the bottles were received and a square is
            // free. Like every caught trueno, it spends one bottle through BotellaManager.
            case "trueno7":
                if (botellasDone && numberOfObjects < maxNumber)
                {
                    MultipleObjectCaught(16);
                    BotellaManager();
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "trueno1":
            case "trueno2":
            case "trueno3":
            case "trueno4":
            case "trueno5":
            case "trueno6":
            case "trueno8":
            case "trueno9":
            case "trueno10":
                // The other truenos require a selected botella stack (ids 0–9). Testing capacity
                // here keeps the two stacks in step: with a full inventory MultipleObjectCaught
                // would add nothing, yet BotellaManager would still spend a bottle.
                if (objectBeenClicked && objectClicked >= 0 && objectClicked <= 9 && numberOfObjects < maxNumber)
                {
                    // Trueno n maps to id 9 + n; trueno7 (id 16) is handled in the case above.
                    int truenoNumber = 0;
                    switch (evento)
                    {
                        case "trueno1":
                            truenoNumber = 10;
                            break;
                        case "trueno2":
                            truenoNumber = 11;
                            break;
                        case "trueno3":
                            truenoNumber = 12;
                            break;
                        case "trueno4":
                            truenoNumber = 13;
                            break;
                        case "trueno5":
                            truenoNumber = 14;
                            break;
                        case "trueno6":
                            truenoNumber = 15;
                            break;
                        case "trueno8":
                            truenoNumber = 17;
                            break;
                        case "trueno9":
                            truenoNumber = 18;
                            break;
                        case "trueno10":
                            truenoNumber = 19;
                            break;
                    }
                    MultipleObjectCaught(truenoNumber);
                    BotellaManager();
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "nubGroc1":
                if (objectBeenClicked)
                {
                    // The ids accepted here are exactly those the bolaGroga case can write. The
                    // item is not used up: calling ClickedSquare on the selected square only
                    // restores its normal sprite and clears the selection, and the resets after it
                    // repeat that.
                    if (objectClicked == 40 || objectClicked == 41 || objectClicked == 42 || objectClicked == 43 || objectClicked == 48)
                    {
                        nubGroc1.SetActive(false);
                        nubGroc1Out = true;
                        PlayerPrefs.SetInt("nubGroc1Out", 1);
                        tisores.SetActive(true);
                        tisoresOut = false;
                        PlayerPrefs.SetInt("tisoresOut", 1);
                        AudioMar.myAudio.PlayOneShotSound(57);
                        ClickedSquare(squareClicked);
                        objectBeenClicked = false;
                        squareClicked = -1;
                        objectClicked = -1;
                        moveHei = false;
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(11);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                
                break;
            case "nubGroc2":
                if (objectBeenClicked)
                {
                    if (objectClicked == 40 || objectClicked == 41 || objectClicked == 42 || objectClicked == 43 || objectClicked == 48)
                    {
                        // nubGroc2 gone reveals trueno6, saved available under its inverted key.
                        nubGroc2.SetActive(false);
                        nubGroc2Out = true;
                        PlayerPrefs.SetInt("nubGroc2Out", 1);
                        trueno6.SetActive(true);
                        trueno6Out = false;
                        PlayerPrefs.SetInt("trueno6Out", 1);
                        AudioMar.myAudio.PlayOneShotSound(57);
                        ClickedSquare(squareClicked);
                        objectBeenClicked = false;
                        squareClicked = -1;
                        objectClicked = -1;
                        moveHei = false;
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(11);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }

                break;
            case "nubGroc3":
                if (objectBeenClicked)
                {
                    if (objectClicked == 40 || objectClicked == 41 || objectClicked == 42 || objectClicked == 43 || objectClicked == 48)
                    {
                        // First link of scenario 6's cloud chain: clearing it reveals nubVermell1.
                        nubGroc3.SetActive(false);
                        nubGroc3Out = true;
                        PlayerPrefs.SetInt("nubGroc3Out", 1);
                        nubVermell1.SetActive(true);
                        nubVermell1Out = false;
                        PlayerPrefs.SetInt("nubVermell1Out", 1);
                        AudioMar.myAudio.PlayOneShotSound(57);
                        ClickedSquare(squareClicked);
                        objectBeenClicked = false;
                        squareClicked = -1;
                        objectClicked = -1;
                        moveHei = false;
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(11);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }

                break;
            case "nubGroc4":
                if (objectBeenClicked)
                {
                    if (objectClicked == 40 || objectClicked == 41 || objectClicked == 42 || objectClicked == 43 || objectClicked == 48)
                    {
                        // nubGroc4 gone reveals fusta4, saved available under its inverted key.
                        nubGroc4.SetActive(false);
                        nubGroc4Out = true;
                        PlayerPrefs.SetInt("nubGroc4Out", 1);
                        fusta4.SetActive(true);
                        fusta4Out = false;
                        PlayerPrefs.SetInt("fusta4Out", 1);
                        AudioMar.myAudio.PlayOneShotSound(57);
                        ClickedSquare(squareClicked);
                        objectBeenClicked = false;
                        squareClicked = -1;
                        objectClicked = -1;
                        moveHei = false;
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(11);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "nubBlau1":
                if (objectBeenClicked)
                {
                    // The ids accepted here are exactly those the bolaBlava case can write.
                    if (objectClicked == 43 || objectClicked == 45 || objectClicked == 47 || objectClicked == 48)
                    {
                        nubBlau1.SetActive(false);
                        nubBlau1Out = true;
                        PlayerPrefs.SetInt("nubBlau1Out", 1);
                        trueno3.SetActive(true);
                        trueno3Out = false;
                        PlayerPrefs.SetInt("trueno3Out", 1);
                        AudioMar.myAudio.PlayOneShotSound(57);
                        ClickedSquare(squareClicked);
                        objectBeenClicked = false;
                        squareClicked = -1;
                        objectClicked = -1;
                        moveHei = false;
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(11);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "nubBlau2":
                if (objectBeenClicked)
                {
                    if (objectClicked == 43 || objectClicked == 45 || objectClicked == 47 || objectClicked == 48)
                    {
                        nubBlau2.SetActive(false);
                        nubBlau2Out = true;
                        // nubBlau2Out is stored inverted, so writing 0 saves true; nubVerd3
                        // becomes the next cloud of the chain.
                        PlayerPrefs.SetInt("nubBlau2Out", 0);
                        nubVerd3.SetActive(true);
                        nubVerd3Out = false;
                        PlayerPrefs.SetInt("nubVerd3Out", 1);
                        AudioMar.myAudio.PlayOneShotSound(57);
                        ClickedSquare(squareClicked);
                        objectBeenClicked = false;
                        squareClicked = -1;
                        objectClicked = -1;
                        moveHei = false;
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(11);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "nubBlau3":
                if (objectBeenClicked)
                {
                    if (objectClicked == 43 || objectClicked == 45 || objectClicked == 47 || objectClicked == 48)
                    {
                        nubBlau3.SetActive(false);
                        nubBlau3Out = true;
                        PlayerPrefs.SetInt("nubBlau3Out", 1);
                        // plantaSencera is only shown here. plantaTerraOut keeps its value until
                        // the flower case cuts the plant.
                        plantaSencera.SetActive(true);
                        AudioMar.myAudio.PlayOneShotSound(57);
                        ClickedSquare(squareClicked);
                        objectBeenClicked = false;
                        squareClicked = -1;
                        objectClicked = -1;
                        moveHei = false;
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(11);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "nubVerd1":
                if (objectBeenClicked)
                {
                    // The ids accepted here are exactly those the bolaVerda case can write.
                    if (objectClicked == 42 || objectClicked == 46 || objectClicked == 47 || objectClicked == 48)
                    {
                        nubVerd1.SetActive(false);
                        nubVerd1Out = true;
                        PlayerPrefs.SetInt("nubVerd1Out", 1);
                        fusta.SetActive(true);
                        fusta1Out = false;
                        PlayerPrefs.SetInt("fusta1Out", 1);
                        AudioMar.myAudio.PlayOneShotSound(57);
                        ClickedSquare(squareClicked);
                        objectBeenClicked = false;
                        squareClicked = -1;
                        objectClicked = -1;
                        moveHei = false;
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(11);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "nubVerd2":
                if (objectBeenClicked)
                {
                    if (objectClicked == 42 || objectClicked == 46 || objectClicked == 47 || objectClicked == 48)
                    {
                        nubVerd2.SetActive(false);
                        nubVerd2Out = true;
                        PlayerPrefs.SetInt("nubVerd2Out", 1);
                        fusta2.SetActive(true);
                        fusta2Out = false;
                        PlayerPrefs.SetInt("fusta2Out", 1);
                        AudioMar.myAudio.PlayOneShotSound(57);
                        ClickedSquare(squareClicked);
                        objectBeenClicked = false;
                        squareClicked = -1;
                        objectClicked = -1;
                        moveHei = false;
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(11);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "nubVerd3":
                if (objectBeenClicked)
                {
                    if (objectClicked == 42 || objectClicked == 46 || objectClicked == 47 || objectClicked == 48)
                    {
                        nubVerd3.SetActive(false);
                        nubVerd3Out = true;
                        // Last cloud of scenario 6's chain. It reveals nothing new, and with all
                        // four clouds cleared ScenariInitialization starts checking fusta3.
                        PlayerPrefs.SetInt("nubVerd3Out", 0);
                        AudioMar.myAudio.PlayOneShotSound(57);
                        ClickedSquare(squareClicked);
                        objectBeenClicked = false;
                        squareClicked = -1;
                        objectClicked = -1;
                        moveHei = false;
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(11);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "nubVermell1":
                // 41 to 48 are exactly the ids the bolaVermella case can write.
                if (objectBeenClicked && objectClicked >= 41 && objectClicked <= 48)
                {
                    nubVermell1.SetActive(false);
                    nubVermell1Out = true;
                    PlayerPrefs.SetInt("nubVermell1Out", 0);
                    nubBlau2.SetActive(true);
                    nubBlau2Out = false;
                    PlayerPrefs.SetInt("nubBlau2Out", 1);
                    AudioMar.myAudio.PlayOneShotSound(57);
                    ClickedSquare(squareClicked);
                    objectBeenClicked = false;
                    squareClicked = -1;
                    objectClicked = -1;
                    moveHei = false;
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "nubVermell2":
                if (objectBeenClicked && objectClicked >= 41 && objectClicked <= 48)
                {
                    nubVermell2.SetActive(false);
                    nubVermell2Out = true;
                    PlayerPrefs.SetInt("nubVermell2Out", 1);
                    carnet.SetActive(true);
                    carnetOut = false;
                    PlayerPrefs.SetInt("carnetOut", 1);
                    AudioMar.myAudio.PlayOneShotSound(57);
                    ClickedSquare(squareClicked);
                    objectBeenClicked = false;
                    squareClicked = -1;
                    objectClicked = -1;
                    moveHei = false;
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "nubVermell3":
                if (objectBeenClicked && objectClicked >= 41 && objectClicked <= 48)
                {
                    nubVermell3.SetActive(false);
                    nubVermell3Out = true;
                    PlayerPrefs.SetInt("nubVermell3Out", 1);
                    AudioMar.myAudio.PlayOneShotSound(57);
                    ClickedSquare(squareClicked);
                    objectBeenClicked = false;
                    squareClicked = -1;
                    objectClicked = -1;
                    moveHei = false;
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            // Only shows the mother's request bubble; nothing is saved.
            case "madre":
                petitionMare.SetActive(true);
                AudioMar.myAudio.PlayOneShotSound(47);
                break;

            // Opening the box needs no item. It reveals bolaVermella, saved available under its
            // inverted key, and disables the box collider so the box cannot be opened twice.
            case "capsa":
                tapaCapsa.SetActive(false);
                tapaCapsaOut = true;
                PlayerPrefs.SetInt("tapaCapsaOut", 1);
                bolaVermella.SetActive(true);
                bolaVermellaOut = false;
                PlayerPrefs.SetInt("bolaVermellaOut", 1);
                colliderCapsa.SetActive(false);
                AudioMar.myAudio.PlayOneShotSound(58);
                break;

            case "manolo1":
                // With every square taken, the bottles wait for a free one.
                if (!botellasDone && numberOfObjects >= maxNumber)
                {
                    break;
                }
                // The first talk hands over the ten botella pieces: ids 0 to 9 each go through
                // MultipleObjectCaught, the first opening a square and the rest raising
                // botellaCounter. When all ten are accepted, the square ends at id 9 with a
                // counter of 10.
                if (!botellasDone)
                {
                    botellasDone = true;
                    PlayerPrefs.SetInt("botellasDone", 1);
                    petitionManolo1.SetActive(true);
                    for (int k = 0; k < 10; k++)
                    {
                        MultipleObjectCaught(k);
                    }
                    AudioMar.myAudio.PlayOneShotSound(48);
                }
                else if (objectBeenClicked && objectClicked >= 14 && objectClicked <= 19)
                {
                    petition1Done = true;
                    PlayerPrefs.SetInt("petition1Done", 1);
                    colliderManolo1.SetActive(false);
                    manolo1Position.StartAnimation();
                    for (int k = 0; k < 5; k++)
                    {
                        TruenoManager();
                    }
                    AudioMar.myAudio.PlayOneShotSound(48);
                }
                else if (!petition1Done)
                {
                    petitionManolo2.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(49);
                }
                break;
            case "manolo2":
                // Same payment as manolo1's second request: five truenos taken from a stack of at
                // least five. The leaving animation's end arrives through EndAnimation with
                // "manolo2".
                if (objectBeenClicked && objectClicked >= 14 && objectClicked <= 19)
                {
                    petition2Done = true;
                    PlayerPrefs.SetInt("petition2Done", 1);
                    manolo2Position.StartAnimation();
                    colliderManolo2.SetActive(false);
                    for (int k = 0; k < 5; k++)
                    {
                        TruenoManager();
                    }

                }
                else if (!petition2Done)
                {
                    petitionManolo3.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(48);
                }
                break;
            case "part1":
                // With every square taken, the part stays unless it joins the one already held.
                if (!part2Out && numberOfObjects >= maxNumber)
                {
                    break;
                }
                part1.SetActive(false);
                part1Out = true;
                PlayerPrefs.SetInt("part1Out", 1);
                // If the other part is already held, its square (locationParts) becomes id 39 and
                // numberOfObjects does not change, because both parts share one square. Otherwise
                // ObjectCaught(37) stores the part and sets locationParts.
                if (part2Out)
                {
                    objects[locationParts] = 39;
                    squareObjectSprite[locationParts].sprite = objectSpritesList.objectCaught[39];
                    PlayerPrefs.SetInt(objectString + locationParts.ToString(), 39);
                    moveHei = false;
                    AudioMar.myAudio.PlayOneShotSound(51);
                }
                else
                {
                    ObjectCaught(37);
                }
                break;
            case "part2":
                // With every square taken, the part stays unless it joins the one already held.
                if (!part1Out && numberOfObjects >= maxNumber)
                {
                    break;
                }
                part2.SetActive(false);
                part2Out = true;
                PlayerPrefs.SetInt("part2Out", 1);
                // Mirror of part1: whichever part is picked second merges into the square at
                // locationParts.
                if (part1Out)
                {
                    objects[locationParts] = 39;
                    squareObjectSprite[locationParts].sprite = objectSpritesList.objectCaught[39];
                    PlayerPrefs.SetInt(objectString + locationParts.ToString(), 39);
                    moveHei = false;
                    AudioMar.myAudio.PlayOneShotSound(51);
                }
                else
                {
                    ObjectCaught(38);
                }
                break;
            case "rentadora":
                // Requires id 49, the item whose pickup sets palancaOut. It reveals trueno4, saved
                // available under its inverted key, and the item stays in its square for the two
                // portetas.
                if (objectBeenClicked && objectClicked == 49)
                {
                    rentadora1.SetActive(false);
                    rentadora2.SetActive(true);
                    rentadoraOut = true;
                    PlayerPrefs.SetInt("rentadoraOut", 1);
                    trueno4.SetActive(true);
                    trueno4Out = false;
                    PlayerPrefs.SetInt("trueno4Out", 1);
                    AudioMar.myAudio.PlayOneShotSound(58);
                    ClickedSquare(squareClicked);
                    objectBeenClicked = false;
                    squareClicked = -1;
                    objectClicked = -1;
                    moveHei = false;
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "porteta1":
                // Same item 49 as the rentadora; opening this porteta reveals trueno8.
                if (objectBeenClicked && objectClicked == 49)
                {
                    porteta.SetActive(false);
                    portetaOut = true;
                    PlayerPrefs.SetInt("portetaOut", 1);
                    trueno8.SetActive(true);
                    trueno8Out = false;
                    PlayerPrefs.SetInt("trueno8Out", 1);
                    ClickedSquare(squareClicked);
                    objectBeenClicked = false;
                    squareClicked = -1;
                    objectClicked = -1;
                    moveHei = false;
                    AudioMar.myAudio.PlayOneShotSound(58);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "porteta2":
                // Same item 49; opening porteta2 reveals the item with id 51.
                if (objectBeenClicked && objectClicked == 49)
                {
                    porteta2.SetActive(false);
                    porteta2Out = true;
                    PlayerPrefs.SetInt("porteta2Out", 1);
                    mineral.SetActive(true);
                    mineralOut = false;
                    PlayerPrefs.SetInt("mineralOut", 1);
                    ClickedSquare(squareClicked);
                    objectBeenClicked = false;
                    squareClicked = -1;
                    objectClicked = -1;
                    moveHei = false;
                    AudioMar.myAudio.PlayOneShotSound(58);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "flower":
                // Requires the scissors (id 21, stored when ObjectCaught took tisores). The whole
                // plant is swapped for plantaTerra, the scissors leave through DeleteObject, and
                // the cut plant (22) is stored for delivery in the globo case.
                if (objectBeenClicked && objectClicked == 21)
                {
                    plantaSencera.SetActive(false);
                    plantaTerraOut = true;
                    PlayerPrefs.SetInt("plantaTerraOut", 1);
                    plantaTerra.SetActive(true);
                    // The scissors' square is freed first, so a full inventory takes the plant.
                    DeleteObject(21);
                    ObjectCaught(22);
                    objectBeenClicked = false;
                    squareClicked = -1;
                    objectClicked = -1;
                    moveHei = false;
                    AudioMar.myAudio.PlayOneShotSound(65);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            // Each popup case assigns collidersScript from the popup before opening it, so the
            // later ClosePopup turns the same colliders back on.
            case "cartell":
                collidersScript = popupCartell.GetComponent<CollidersToDesactivate>();
                OpenPopup(popupCartell);
                break;
            case "cova":
                collidersScript = popupOscuro.GetComponent<CollidersToDesactivate>();
                OpenPopup(popupOscuro);
                break;
            case "colors":
                collidersScript = popupColors.GetComponent<CollidersToDesactivate>();
                OpenPopup(popupColors);
                break;
            // Closes the colours popup without resetting the mini player.
            case "colorsEnd":
                ClosePopup(popupColors, false);
                break;
            case "joc":
                collidersScript = popupJoc.GetComponent<CollidersToDesactivate>();
                OpenPopup(popupJoc);
                break;
            // Accepts the diamant (20) or the full fustes stack (27), and then needs diamantOut,
            // tapaOut and fustesCounter at 5. On success both squares are emptied at once, two
            // squares are subtracted, and ObjectCaught(28) puts the new item in the lowest empty
            // square, which can be one of the two just freed. With 20 or 27 selected but the other
            // conditions unmet, nothing happens and the selection stays.
            case "mecanic":
                if (objectBeenClicked)
                {
                    if (objectClicked == 20 || objectClicked == 27)
                    {
                        if (diamantOut && tapaOut && fustesCounter == 5)
                        {
                            colliderMecanic.SetActive(false);
                            petitionMecDone = true;
                            PlayerPrefs.SetInt("petitionMecDone", 1);
                            objectBeenClicked = false;
                            squareObjectSprite[locationDiamant].sprite = null;
                            squareObjectSprite[locationFustes].sprite = null;
                            objects[locationDiamant] = -1;
                            objects[locationFustes] = -1;
                            PlayerPrefs.SetInt(objectString + locationDiamant.ToString(), -1);
                            PlayerPrefs.SetInt(objectString + locationFustes.ToString(), -1);
                            squareClicked = -1;
                            objectClicked = -1;
                            numberOfObjects -= 2;
                            PlayerPrefs.SetInt(objectsNumberString, numberOfObjects);
                            moveHei = false;
                            ObjectCaught(28);
                            AudioMar.myAudio.PlayOneShotSound(63);
                        }
                    }
                    else
                    {
                        petitionMecanic.SetActive(true);
                        AudioMar.myAudio.PlayOneShotSound(50);
                        moveHei = false;
                    }
                }
                else
                {
                    petitionMecanic.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(50);
                    moveHei = false;
                }
                break;
            // Needs item 52, the carnet stored by ObjectCaught. Its square is emptied through
            // DeleteObject, and the frisbie and trueno5 changes are made by EndAnimation with
            // "toston".
            case "toston":
                if (objectBeenClicked && objectClicked == 52)
                {
                    tostonPosition.StartAnimation();
                    patasToston.isPlauing = true;
                    petitionTostonDone = true;
                    PlayerPrefs.SetInt("petitionTostonDone", 1);
                    colliderToston.SetActive(false);
                    DeleteObject(objectClicked);
                }
                else
                {
                    petitionToston.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(60);
                    moveHei = false;
                }
                break;
            // Returning a rabbit saves its flag under the inverted key. When all four flags are
            // false, the lid of scenario 1 counts as open and the diamant becomes available,
            // marked by sound 9; any other return plays sound 7.
            case "conejo1":
                conill1Mini.SetActive(false);
                conill1Out = false;
                PlayerPrefs.SetInt("conill1Out", 1);
                if (!conill1Out && !conill2Out && !conill3Out && !conill4Out)
                {
                    tapaOut = true;
                    PlayerPrefs.SetInt("tapaOut", 1);
                    diamantOut = false;
                    PlayerPrefs.SetInt("diamantOut", 1);
                    AudioMar.myAudio.PlayOneShotSound(9);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(7);
                }
                break;
            case "conejo2":
                conill2Out = false;
                PlayerPrefs.SetInt("conill2Out", 1);
                colliderColors.SetActive(false);
                if (!conill1Out && !conill2Out && !conill3Out && !conill4Out)
                {
                    tapaOut = true;
                    PlayerPrefs.SetInt("tapaOut", 1);
                    diamantOut = false;
                    PlayerPrefs.SetInt("diamantOut", 1);
                    AudioMar.myAudio.PlayOneShotSound(9);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(7);
                }
                break;
            case "conejo3":
                conill3Out = false;
                PlayerPrefs.SetInt("conill3Out", 1);
                conill3Mini.SetActive(false);
                if (!conill1Out && !conill2Out && !conill3Out && !conill4Out)
                {
                    tapaOut = true;
                    PlayerPrefs.SetInt("tapaOut", 1);
                    diamantOut = false;
                    PlayerPrefs.SetInt("diamantOut", 1);
                    AudioMar.myAudio.PlayOneShotSound(9);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(7);
                }
                break;
            // Unlike the other three, this rabbit's animation and rope start here directly rather
            // than through ClosePopup.
            case "conejo4":
                conill4Out = false;
                PlayerPrefs.SetInt("conill4Out", 1);
                cuaConill4.SetActive(false);
                conill4joc.SetActive(true);
                conill4Position.StartAnimation();
                patasConill4.isPlauing = true;
                corda4.SetActive(true);
                corda4Out = false;
                PlayerPrefs.SetInt("corda4Out", 1);
                if (!conill1Out && !conill2Out && !conill3Out && !conill4Out)
                {
                    tapaOut = true;
                    PlayerPrefs.SetInt("tapaOut", 1);
                    diamantOut = false;
                    PlayerPrefs.SetInt("diamantOut", 1);
                    AudioMar.myAudio.PlayOneShotSound(9);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(7);
                }

                break;
            // Three stages share this click target. While the full balloon shows (globoFullOut
            // false), a click starts the ending. Once all five pieces are in place, a click swaps
            // them for the full balloon. Before that, a selected item is delivered if it is one of
            // the five piece ids; otherwise the character's request shows.
            case "globo":
                if (!globoFullOut)
                {
                    heiScript.heiOn = false;
                    theEnd = true;
                    theEndCounter.StartTimer();
                }
                else
                {
                    // The five flags are inverted and start true. Each delivery sets one false, so
                    // this branch runs only after all five pieces are in place.
                    if (!caixaOut && !sacsOut && !cordesOut && !plantaOut && !globoOut)
                    {
                        caixa.SetActive(false);
                        caixaOut = true;
                        PlayerPrefs.SetInt("caixaOut", 0);
                        cordes.SetActive(false);
                        cordesOut = true;
                        PlayerPrefs.SetInt("cordesOut", 0);
                        sacs.SetActive(false);
                        sacsOut = true;
                        PlayerPrefs.SetInt("sacsOut", 0);
                        planta.SetActive(false);
                        plantaOut = true;
                        PlayerPrefs.SetInt("plantaOut", 0);
                        globo.SetActive(false);
                        globoOut = true;
                        PlayerPrefs.SetInt("globoOut", 0);
                        globofull.SetActive(true);
                        globoFullOut = false;
                        PlayerPrefs.SetInt("globoFullOut", 1);
                        AudioMar.myAudio.PlayOneShotSound(65);
                    }
                    else if (objectBeenClicked)
                    {
                        // Required ids: 28 from the mecanic, 32 a cordes stack of four (29 + 4 −
                        // 1), 36 a sacs stack of four (33 + 4 − 1), 22 the cut plant, and 50 the
                        // item whose pickup sets globoJocOut. DeleteObject empties the selected
                        // square before the piece is shown.
                        if (objectClicked == 28)
                        {
                            DeleteObject(objectClicked);
                            caixa.SetActive(true);
                            caixaOut = false;
                            PlayerPrefs.SetInt("caixaOut", 1);
                        }
                        else if (objectClicked == 32)
                        {
                            DeleteObject(objectClicked);
                            cordes.SetActive(true);
                            cordesOut = false;
                            PlayerPrefs.SetInt("cordesOut", 1);
                        }
                        else if (objectClicked == 36)
                        {
                            DeleteObject(objectClicked);
                            sacs.SetActive(true);
                            sacsOut = false;
                            PlayerPrefs.SetInt("sacsOut", 1);
                        }
                        else if (objectClicked == 22)
                        {
                            DeleteObject(objectClicked);
                            planta.SetActive(true);
                            plantaOut = false;
                            PlayerPrefs.SetInt("plantaOut", 1);
                        }
                        else if (objectClicked == 50)
                        {
                            DeleteObject(objectClicked);
                            globo.SetActive(true);
                            globoOut = false;
                            PlayerPrefs.SetInt("globoOut", 1);
                        }
                        else
                        {
                            AudioMar.myAudio.PlayOneShotSound(53);
                            petitionHei.SetActive(true);
                            // A wrong item is not consumed: its normal sprite replaces the
                            // highlighted one before the selection is cleared.
                            squareObjectSprite[squareClicked].sprite = objectSpritesList.objectCaught[objects[squareClicked]];
                        }
                        objectBeenClicked = false;
                        squareClicked = -1;
                        objectClicked = -1;
                        moveHei = false;
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(53);
                        petitionHei.SetActive(true);
                    }
                }
                break;
            case "bolaGroga":
                // Balls apply only to the combined parts (39) or an item already combined (up to
                // 48). The new id depends on which balls are already applied, and the selected
                // square is overwritten in place, so the item count does not change. Example:
                // tBolaVermella and tBolaVerda set, tBolaBlava not, gives 42.
                if (objectBeenClicked && objectClicked >= 39 && objectClicked <= 48)
                {
                    bolaGroga.SetActive(false);
                    tBolaGroga = true;
                    PlayerPrefs.SetInt("tBolaGroga", 1);
                    bolaGrogaOut = true;
                    PlayerPrefs.SetInt("bolaGrogaOut", 1);
                    int combinationNumber;

                    if (tBolaVermella)
                    {
                        if (tBolaBlava && tBolaVerda)
                        {
                            combinationNumber = 48;
                        }
                        else if (tBolaBlava)
                        {
                            combinationNumber = 43;
                        }
                        else if (tBolaVerda)
                        {
                            combinationNumber = 42;
                        }
                        else
                        {
                            combinationNumber = 41;
                        }
                    }
                    else
                    {
                        combinationNumber = 40;
                    }

                    objects[squareClicked] = combinationNumber;
                    squareObjectSprite[squareClicked].sprite = objectSpritesList.objectCaught[combinationNumber];
                    PlayerPrefs.SetInt(objectString + squareClicked.ToString(), combinationNumber);
                    objectBeenClicked = false;
                    squareClicked = -1;
                    objectClicked = -1;
                    moveHei = false;
                    AudioMar.myAudio.PlayOneShotSound(52);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "bolaVermella":
                // Trace of a full run starting from 39: bolaVermella first gives 44; bolaGroga
                // next gives 41; bolaVerda then gives 42; bolaBlava last gives 48. The cloud cases
                // accept exactly the ids their matching ball case can produce.
                if (objectBeenClicked && objectClicked >= 39 && objectClicked <= 48)
                {
                    bolaVermella.SetActive(false);
                    tBolaVermella = true;
                    PlayerPrefs.SetInt("tBolaVermella", 1);
                    bolaVermellaOut = true;
                    PlayerPrefs.SetInt("bolaVermellaOut", 0);
                    int combinationNumber;

                    if (tBolaGroga)
                    {
                        if (tBolaBlava && tBolaVerda)
                        {
                            combinationNumber = 48;
                        }
                        else if (tBolaBlava)
                        {
                            combinationNumber = 43;
                        }
                        else if (tBolaVerda)
                        {
                            combinationNumber = 42;
                        }
                        else
                        {
                            combinationNumber = 41;
                        }
                    }
                    else
                    {
                        if (tBolaVerda)
                        {
                            if (tBolaBlava)
                            {
                                combinationNumber = 47;
                            }
                            else
                            {
                                combinationNumber = 46;
                            }
                        }
                        else
                        {
                            if (tBolaBlava)
                            {
                                combinationNumber = 45;
                            }
                            else
                            {
                                combinationNumber = 44;
                            }
                        }
                    }

                    objects[squareClicked] = combinationNumber;
                    squareObjectSprite[squareClicked].sprite = objectSpritesList.objectCaught[combinationNumber];
                    PlayerPrefs.SetInt(objectString + squareClicked.ToString(), combinationNumber);
                    objectBeenClicked = false;
                    squareClicked = -1;
                    objectClicked = -1;
                    moveHei = false;
                    AudioMar.myAudio.PlayOneShotSound(52);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "bolaVerda":
                // Without tBolaVermella, the result is 48 whatever the other flags are.
                if (objectBeenClicked && objectClicked >= 39 && objectClicked <= 48)
                {
                    bolaVerda.SetActive(false);
                    tBolaVerda = true;
                    PlayerPrefs.SetInt("tBolaVerda", 1);
                    bolaVerdaOut = true;
                    PlayerPrefs.SetInt("bolaVerdaOut", 1);
                    int combinationNumber;

                    if (tBolaVermella)
                    {
                        if (tBolaBlava && tBolaGroga)
                        {
                            combinationNumber = 48;
                        }
                        else if (tBolaBlava)
                        {
                            combinationNumber = 47;
                        }
                        else if (tBolaGroga)
                        {
                            combinationNumber = 42;
                        }
                        else
                        {
                            combinationNumber = 46;
                        }
                    }
                    else
                    {
                        combinationNumber = 48;
                    }

                    objects[squareClicked] = combinationNumber;
                    squareObjectSprite[squareClicked].sprite = objectSpritesList.objectCaught[combinationNumber];
                    PlayerPrefs.SetInt(objectString + squareClicked.ToString(), combinationNumber);
                    objectBeenClicked = false;
                    squareClicked = -1;
                    objectClicked = -1;
                    moveHei = false;
                    AudioMar.myAudio.PlayOneShotSound(52);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            // Accepts a combined item or the item with id 51. The ball is taken only once 51 has
            // been picked up, porteta2 opened and both parts collected. The square of 51 is then
            // emptied, and the new id goes to locationParts rather than the selected square, so
            // selecting either item gives the same result.
            case "bolaBlava":
                if (objectBeenClicked)
                {
                    if (objectClicked >= 39 && objectClicked <= 48 || objectClicked == 51)
                    {
                        if (mineralOut && porteta2Out && part1Out && part2Out)
                        {
                            bolaBlava.SetActive(false);
                            tBolaBlava = true;
                            PlayerPrefs.SetInt("tBolaBlava", 1);
                            bolaBlavaOut = true;
                            PlayerPrefs.SetInt("bolaBlavaOut", 1);
                            colliderLila.SetActive(false);
                            squareObjectSprite[locationMineral].sprite = null;
                            objects[locationMineral] = -1;
                            PlayerPrefs.SetInt(objectString + locationMineral.ToString(), -1);
                            numberOfObjects--;
                            PlayerPrefs.SetInt(objectsNumberString, numberOfObjects);
                            int combinationNumber;

                            // As in bolaVerda, without tBolaVermella the result is 48. Example:
                            // tBolaVermella and tBolaGroga set, tBolaVerda not, gives 43.
                            if (tBolaVermella)
                            {
                                if(tBolaVerda && tBolaGroga)
                                {
                                    combinationNumber = 48;
                                }
                                else if (tBolaVerda)
                                {
                                    combinationNumber = 47;
                                }
                                else if (tBolaGroga)
                                {
                                    combinationNumber = 43;
                                }
                                else
                                {
                                    combinationNumber = 45;
                                }
                            }
                            else
                            {
                                combinationNumber = 48;
                            }

                            objects[locationParts] = combinationNumber;
                            squareObjectSprite[locationParts].sprite = objectSpritesList.objectCaught[combinationNumber];
                            PlayerPrefs.SetInt(objectString + locationParts.ToString(), combinationNumber);
                            objectBeenClicked = false;
                            squareClicked = -1;
                            objectClicked = -1;
                            moveHei = false;
                            AudioMar.myAudio.PlayOneShotSound(52);
                        }
                    }
                    else
                    {
                        petitionLila.SetActive(true);
                        AudioMar.myAudio.PlayOneShotSound(64);
                    }
                }
                else
                {
                    petitionLila.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(64);
                }
                break;
            // Each of the three skin pickups saves its has-flag, opens its skin screen with
            // collidersScript set to null so no colliders are toggled, and hides the pickup for
            // good. ChangeSkin closes the screen.
            case "ocell":
                PlayerPrefs.SetInt("hasOcell", 1);
                collidersScript = null;
                OpenPopup(screenOcell);
                ocellOut = true;
                PlayerPrefs.SetInt("ocellOut", 1);
                ocell.SetActive(false);
                break;
            case "cohet":
                PlayerPrefs.SetInt("hasCohet", 1);
                collidersScript = null;
                OpenPopup(screenCohet);
                cohetOut = true;
                PlayerPrefs.SetInt("cohetOut", 1);
                cohet.SetActive(false);
                break;
            case "goku":
                PlayerPrefs.SetInt("hasGoku", 1);
                collidersScript = null;
                OpenPopup(screenGoku);
                skinNubolOut = true;
                PlayerPrefs.SetInt("skinNubolOut", 1);
                skinNubol.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Spends one trueno from the stack at locationTrueno and clears the selection. At zero the
    /// square is emptied and numberOfObjects drops by one; otherwise the square shows 10 + counter
    /// − 1. Example: counter 3 becomes 2, and the square shows id 11.
    /// </summary>
    private void TruenoManager()
    {
        truenoCounter--;
        PlayerPrefs.SetInt("truenoCounter", truenoCounter);
        if (truenoCounter <= 0)
        {
            objectBeenClicked = false;
            squareObjectSprite[locationTrueno].sprite = null;
            objects[locationTrueno] = -1;
            PlayerPrefs.SetInt(objectString + locationTrueno.ToString(), -1);
            squareClicked = -1;
            objectClicked = -1;
            numberOfObjects--;
            PlayerPrefs.SetInt(objectsNumberString, numberOfObjects);
            moveHei = false;
        }
        else
        {
            objects[locationTrueno] = 10 + truenoCounter - 1;
            squareObjectSprite[locationTrueno].sprite = objectSpritesList.objectCaught[10 + truenoCounter - 1];
            PlayerPrefs.SetInt(objectString + locationTrueno.ToString(), 10 + truenoCounter - 1);
            objectBeenClicked = false;
            squareClicked = -1;
            objectClicked = -1;
            moveHei = false;
        }
    }

    /// <summary>
    /// Spends one bottle from the stack at locationBotella and clears the selection. Example:
    /// counter 10 becomes 9 and the square shows id 8. A counter of 1 becomes 0, which empties the
    /// square and drops numberOfObjects by one.
    /// </summary>
    private void BotellaManager()
    {
        botellaCounter--;
        PlayerPrefs.SetInt("botellaCounter", botellaCounter);
        if (botellaCounter <= 0)
        {
            objectBeenClicked = false;
            squareObjectSprite[locationBotella].sprite = null;
            objects[locationBotella] = -1;
            PlayerPrefs.SetInt(objectString + locationBotella.ToString(), -1);
            squareClicked = -1;
            objectClicked = -1;
            numberOfObjects--;
            PlayerPrefs.SetInt(objectsNumberString, numberOfObjects);
            moveHei = false;
        }
        else
        {
            objects[locationBotella] = botellaCounter - 1;
            squareObjectSprite[locationBotella].sprite = objectSpritesList.objectCaught[botellaCounter - 1];
            PlayerPrefs.SetInt(objectString + locationBotella.ToString(), botellaCounter - 1);
            objectBeenClicked = false;
            squareClicked = -1;
            objectClicked = -1;
            moveHei = false;
        }
    }

    /// <summary>
    /// Toggles the inventory selection, and clicks on empty squares are ignored. With nothing
    /// selected, the clicked square becomes the selection and shows its lightenObject sprite. With
    /// a square already selected, that square's normal sprite returns first; then either a
    /// different square becomes the selection or the same square deselects. The handlers call it on
    /// squareClicked to drop the highlight after using an item.
    /// </summary>
    public void ClickedSquare(int squareNumber)
    {
        if (objects[squareNumber] != -1)
        {
            AudioMar.myAudio.PlayOneShotSound(4);
            if (!objectBeenClicked)
            {
                objectBeenClicked = true;
                squareClicked = squareNumber;
                objectClicked = objects[squareNumber];

                squareObjectSprite[squareNumber].sprite = objectSpritesList.lightenObject[objects[squareNumber]];
            }
            else
            {
                squareObjectSprite[squareClicked].sprite = objectSpritesList.objectCaught[objects[squareClicked]];

                if (squareNumber != squareClicked)
                {
                    squareClicked = squareNumber;
                    objectClicked = objects[squareNumber];

                    squareObjectSprite[squareNumber].sprite = objectSpritesList.lightenObject[objects[squareNumber]];
                }
                else
                {
                    objectBeenClicked = false;
                    squareClicked = -1;
                    objectClicked = -1;
                }
            }
        }
    }

    /// <summary>
    /// Skins 4, 5 and 6 close the screen opened by the cohet, goku and ocell pickups, and other
    /// numbers only apply the skin. The number is stored in HeiManager, HeiMovement and PlayerPrefs
    /// under SkinNumber, and the player is then recoloured and turned to face down.
    /// </summary>
    public void ChangeSkin(int skinNum)
    {
        switch (skinNum)
        {
            case 4:
                ClosePopup(screenCohet, false);
                break;
            case 5:
                ClosePopup(screenGoku, false);
                break;
            case 6:
                ClosePopup(screenOcell, false);
                break;
        }
        HeiManager.skinNumber = skinNum;
        PlayerPrefs.SetInt("SkinNumber", skinNum);
        HeiMovement.skinNumber = skinNum;
        heiScript.ChangeColor();
        heiScript.ChangeSprite("down");
    }

    /// <summary>
    /// Replaces the loaded scenario. It destroys actualScenario, instantiates
    /// scenaries[newScenari], binds and restores it through ScenariInitialization, saves the
    /// number, switches the music and plays the change sound. The player is then placed according
    /// to where, the side it enters from, and turned away from that side. newScenari must be 0 to
    /// 9.
    /// </summary>
    public void ChangeScenario(string direction, int newScenari, string where)
    {
        moveHei = false;
        // The sprite set from direction here is overridden by the position switch whenever that
        // switch has a case for where.
        heiScript.ChangeSprite(direction);
        Destroy(actualScenario);
        print(scenaries[newScenari] + "   " + newScenari);
        actualScenario = Instantiate(Resources.Load<GameObject>(scenaries[newScenari]), scenariesParent);
        scenariNumber = newScenari;
        ScenariInitialization(scenariNumber);
        PlayerPrefs.SetInt(scenariNumberString, scenariNumber);
        AudioMar.myAudio.ChangeMainSong();
        AudioMar.myAudio.PlayOneShotSound(1);
        heiScript.ChangeColor();

        // Each scenario lists only the entry points it has. A where value a scenario does not list
        // leaves the player at its previous local position. Example: scenario 2 has only center
        // and right.
        switch (newScenari)
        {
            case 0:
                switch (where)
                {
                    // This center spot is the same one InitialScenario uses on a fresh start.
                    case "center":
                        hei.transform.localPosition = new Vector3(-0.32f, -1.02f, 0);
                        heiScript.ChangeSprite("down");
                        break;
                    case "up":
                        hei.transform.localPosition = new Vector3(0.71f, 0.52f, 0);
                        heiScript.ChangeSprite("down");
                        break;
                    case "down":
                        hei.transform.localPosition = new Vector3(1.04f, -3.37f, 0);
                        heiScript.ChangeSprite("up");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-1.74f, -3.37f, 0);
                        heiScript.ChangeSprite("right");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(4.4f, -2.3f, 0);
                        heiScript.ChangeSprite("left");
                        break;
                }

                break;
            case 1:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(0.03f, -2.27f, 0);
                        heiScript.ChangeSprite("down");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.45f, -0.81f, 0);
                        heiScript.ChangeSprite("right");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(4.41f, -2.37f, 0);
                        heiScript.ChangeSprite("left");
                        break;
                    case "down":
                        hei.transform.localPosition = new Vector3(0.73f, -3.33f, 0);
                        heiScript.ChangeSprite("up");
                        break;
                }

                break;
            case 2:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(3f, -2.78f, 0);
                        heiScript.ChangeSprite("down");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(4.38f, -3.29f, 0);
                        heiScript.ChangeSprite("left");
                        break;
                }

                break;
            case 3:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-2.65f, -1.83f, 0);
                        heiScript.ChangeSprite("down");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.44f, -1.11f, 0);
                        heiScript.ChangeSprite("right");
                        break;
                }

                break;
            case 4:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-1.21f, -1.62f, 0);
                        heiScript.ChangeSprite("down");
                        break;
                    case "down":
                        hei.transform.localPosition = new Vector3(-4.38f, -2.36f, 0);
                        heiScript.ChangeSprite("up");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(0.31f, 0.69f, 0);
                        heiScript.ChangeSprite("right");
                        break;
                    case "up":
                        hei.transform.localPosition = new Vector3(2.26f, 0.15f, 0);
                        heiScript.ChangeSprite("down");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(4.49f, -0.39f, 0);
                        heiScript.ChangeSprite("left");
                        break;
                }

                break;
            case 5:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(2.14f, -1.49f, 0);
                        heiScript.ChangeSprite("down");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(4.37f, -0.96f, 0);
                        heiScript.ChangeSprite("left");
                        break;
                }
                break;
            case 6:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(2.43f, -0.37f, 0);
                        heiScript.ChangeSprite("down");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.43f, -1.45f, 0);
                        heiScript.ChangeSprite("right");
                        break;
                    case "down":
                        hei.transform.localPosition = new Vector3(1.13f, -3.34f, 0);
                        heiScript.ChangeSprite("up");
                        break;
                }

                break;
            case 7:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-1.09f, -1.24f, 0);
                        heiScript.ChangeSprite("down");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.42f, 0.52f, 0);
                        heiScript.ChangeSprite("right");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(4.36f, -1.63f, 0);
                        heiScript.ChangeSprite("left");
                        break;
                    case "up":
                        hei.transform.localPosition = new Vector3(-3.37f, 1.93f, 0);
                        heiScript.ChangeSprite("down");
                        break;
                    case "down":
                        hei.transform.localPosition = new Vector3(0.45f, -3.32f, 0);
                        heiScript.ChangeSprite("up");
                        break;
                }

                break;
            case 8:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-1.34f, 0.59f, 0);
                        heiScript.ChangeSprite("down");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.41f, -0.28f, 0);
                        heiScript.ChangeSprite("right");
                        break;
                }

                break;
            // Scenario 9 loads the last path built in Start, Cel/10.
            case 9:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-0.34f, -2.76f, 0);
                        heiScript.ChangeSprite("down");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.38f, -0.91f, 0);
                        heiScript.ChangeSprite("right");
                        break;
                }

                break;

        }
    }
}
