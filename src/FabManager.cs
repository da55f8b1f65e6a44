/*
 * Runs one level built from ten scenario prefabs. It loads the current scenario, restores from
 * PlayerPrefs which collectibles are taken and which puzzle steps are done, and reacts to player
 * events. Collected items sit in numbered inventory squares: ClickedSquare selects one,
 * ActivateObject checks that selection against the puzzle named by an event string, and
 * DeleteObject empties the square. Most changes are written to PlayerPrefs at once, so reloading a
 * scenario through ChangeScenario and ScenariInitialization rebuilds the same state. Awake must
 * finish before Start, because InitialScenario relies on the squares, the prefs and the hei
 * references that Awake sets up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds all state for the level. Awake stores the live instance in the static managerLevel, so one
/// instance per scene is assumed.
/// </summary>
public class FabManager : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key for the current scenario index. RestartPlayerPrefs writes the same key as a
    /// literal, so the two must stay equal.
    /// </summary>
    public static string scenariNumberString = "ScenariNumberFab";
    /// <summary>
    /// Resources folder prefix for the scenario prefabs. Start appends 1 to 10 to it.
    /// </summary>
    private string prefabsDirectionString = "Fab/";
    /// <summary>
    /// PlayerPrefs key for how many inventory squares are filled. It is also written as a literal
    /// in RestartPlayerPrefs.
    /// </summary>
    private string objectsNumberString = "NumberOfObjectsFab";
    /// <summary>
    /// Prefix for per-square PlayerPrefs keys. Square i is stored under this prefix followed by i,
    /// with -1 meaning empty.
    /// </summary>
    private string objectString = "ObjectFab";
    /// <summary>
    /// Instance of the prefab loaded from objectsDirection. Only its LlistesObjects component is
    /// used afterwards.
    /// </summary>
    private GameObject objectSprites;
    /// <summary>
    /// Provides two sprite arrays indexed by item id: objectCaught for the normal look and
    /// lightenObject for the selected look.
    /// </summary>
    private LlistesObjects objectSpritesList;
    /// <summary>
    /// Ten resource paths, so valid scenario indices are 0 to 9. These match the cases in
    /// ScenariInitialization and ChangeScenario.
    /// </summary>
    private string[] scenaries = new string[10];

    /// <summary>
    /// Inventory squares ordered so that index i is the object named "i" (see OrderSquares).
    /// </summary>
    private GameObject[] squareObjects;
    /// <summary>
    /// Child SpriteRenderer of each square. OrderSquares fills it, so it must be allocated before
    /// OrderSquares runs.
    /// </summary>
    private SpriteRenderer[] squareObjectSprite;

    /// <summary>
    /// Item id in the selected square, or -1 when nothing is selected. Set by ClickedSquare and
    /// cleared by DeleteObject.
    /// </summary>
    public static int objectClicked;
    /// <summary>
    /// Index of the selected square, or -1. DeleteObject empties this square, so it must be valid
    /// whenever DeleteObject runs.
    /// </summary>
    public static int squareClicked;
    /// <summary>
    /// True while a square is selected. Every puzzle branch in ActivateObject tests it before
    /// looking at objectClicked.
    /// </summary>
    public static bool objectBeenClicked;

    [HideInInspector]
    public int numberOfObjects;
    [HideInInspector]
    public int maxNumber;
    [HideInInspector]
    public int locationCorrect;

    /// <summary>
    /// Item id held in each square, with -1 for empty. Its length equals maxNumber.
    /// </summary>
    private int[] objects;

    /// <summary>
    /// Cleared after pickups, deletions and scenario changes, and set in Start.
    /// </summary>
    public static bool moveHei;
    /// <summary>
    /// Current scenario index. Loaded from PlayerPrefs when the key exists; a value of -1 makes
    /// InitialScenario load the opening scenario.
    /// </summary>
    public int scenariNumber;

    /// <summary>
    /// Live instance of the current scenario prefab. Child indices into it are fixed per scenario
    /// in ScenariInitialization.
    /// </summary>
    GameObject actualScenario;

    [HideInInspector]
    public HeiMovement heiScript;
    private GameObject hei;
    /// <summary>
    /// Parent transform for every instantiated scenario prefab.
    /// </summary>
    public Transform scenariesParent;

    /// <summary>
    /// Countdown, in seconds, before hei is re-enabled after ClosePopup.
    /// </summary>
    private float closeTimer;
    /// <summary>
    /// Start sets this to 0.1 s, so hei stays off for at least one frame and about 0.1 s after a
    /// popup closes.
    /// </summary>
    private float closeInitialTimer;

    [HideInInspector]
    public bool heiOnAgain;

    /// <summary>
    /// Colliders to switch off while a popup is open. Set only for the colors popup; set to null
    /// before the reward popups so nothing is toggled.
    /// </summary>
    private CollidersToDesactivate collidersScript;

    /// <summary>
    /// One-second delay between the "manzana" event and leaving the scene, driven from Update.
    /// </summary>
    private CounterTimer theEndCounter = new CounterTimer();
    /// <summary>
    /// Set by the "manzana" event. Once it is true, Update ticks theEndCounter every frame.
    /// </summary>
    private bool theEnd;



    //esto para inicializar
    private string objectsDirection = "ObjectesFab";
    /// <summary>
    /// Static handle to this manager, assigned in Awake.
    /// </summary>
    public static FabManager managerLevel;

    /// <summary>
    /// Second child of hei's parent. It is shown instead of hei only when the level starts fresh in
    /// InitialScenario.
    /// </summary>
    GameObject heiEstirat;

    /// <summary>
    /// Loaded from Resources "Pointer" in Awake and set as the system cursor.
    /// </summary>
    private Texture2D cursorTexture;
    /// <summary>
    /// Never assigned, so it keeps the enum default, CursorMode.Auto.
    /// </summary>
    private CursorMode cursorMode;
    /// <summary>
    /// Zero hotspot, so the click point is the texture's top-left corner.
    /// </summary>
    private Vector2 hotSpot = Vector2.zero;



    /// <summary>
    /// Per-collectible flag, true once the collectible has been taken. Index = collectible number,
    /// 158 entries, matching the 158 keys cleared in RestartPlayerPrefs.
    /// </summary>
    private bool[] chuchesOut;
    /// <summary>
    /// Cached PlayerPrefs keys "chuche{i}Out", built once in Awake so they are not rebuilt on every
    /// lookup.
    /// </summary>
    string[] chuchesStrings;
    /// <summary>
    /// Scene objects for the collectibles of the current scenario only. Entries from earlier
    /// scenarios stay in the array after those scenarios are destroyed.
    /// </summary>
    private GameObject[] chuchesObject;

    /// <summary>
    /// Reward popups opened by ActivateObject. ChangeSkin closes them with skin numbers 10, 11 and
    /// 12.
    /// </summary>
    public GameObject screenOsito;
    public GameObject screenGold;
    public GameObject screenPiña;


    //Irradia!
    private bool dofiBlauDone;
    private bool dofiVerdDone;
    private bool dofiGrocDone;

    /// <summary>
    /// Children 17 to 19 of scenario 1. A raig is hidden when its flag becomes true.
    /// </summary>
    private GameObject raigBlau, raigVerd, raigGroc;
    /// <summary>
    /// Children 20 to 22 of scenario 1, in reverse colour order compared with the raig objects.
    /// </summary>
    private GameObject llumBlava, llumVerda, llumGroga;
    /// <summary>
    /// Child 23 of scenario 1. It is disabled once all three flags are true.
    /// </summary>
    private GameObject colliderDofins;


    //RAIGS! Fruites
    private bool fruita1Done;
    private bool fruita2Done;
    private bool fruita3Done;
    private bool fruita4Done;

    /// <summary>
    /// Children 14 to 17 of scenario 3. Each is paired by number with a llumRosa object at children
    /// 18 to 21.
    /// </summary>
    private GameObject raigRosa1, raigRosa2, raigRosa3, raigRosa4;
    private GameObject llumRosa1, llumRosa2, llumRosa3, llumRosa4;
    /// <summary>
    /// Child 22 of scenario 3. It is disabled when all four fruita flags are set.
    /// </summary>
    private GameObject colliderFruites;




    //PILARS Formes i colors
    private bool cors1Done;
    private bool cors2Done;
    private bool cors3Done;

    private bool triangle1Done;
    private bool triangle2Done;
    private bool triangle3Done;

    private bool gragea1Done;
    private bool gragea2Done;
    private bool gragea3Done;

    /// <summary>
    /// Children 20, 22 and 21 of scenario 4 respectively.
    /// </summary>
    private GameObject pilarVerd, pilarVermell, pilarGroc;

    private GameObject llumVerda1, llumVerda2, llumVerda3;
    private GameObject llumGroga1, llumGroga2, llumGroga3;
    private GameObject llumVermella1, llumVermella2, llumVermella3;

    /// <summary>
    /// The first child of scenario 4's children 35, 34 and 33 respectively, not direct children of
    /// the scenario.
    /// </summary>
    private GameObject colliderCors;
    private GameObject colliderGrageas;
    private GameObject colliderTriangles;
    /// <summary>
    /// Child 32 of scenario 4. Its sprite is picked at random from spritesDesigner each time the
    /// scenario loads.
    /// </summary>
    private GameObject designer;

    /// <summary>
    /// Set in the Inspector. It must hold at least one sprite for scenario 4 to initialise.
    /// </summary>
    public Sprite[] spritesDesigner;


    //Colors3
    private bool colors3Done;
    private GameObject paquetAdalt;
    private GameObject colliderColors;
    private GameObject popupColors;


    //Segon GRAM! Huma
    private bool huma1Done;
    private bool huma2Done;
    private bool huma3Done;
    private bool huma4Done;

    private GameObject raigTaronja1, raigTaronja2, raigTaronja3, raigTaronja4;
    private GameObject llumTaronja1, llumTaronja2, llumTaronja3, llumTaronja4;
    private GameObject colliderHuma;

    /// <summary>
    /// Child 23 of scenario 7. It is activated only once all four huma flags are set.
    /// </summary>
    private GameObject downCollider;




    //Random
    private bool random1Done;
    private bool random2Done;
    private bool random3Done;
    private bool random4Done;
    private bool random5Done;

    private GameObject colliderNoia;
    /// <summary>
    /// First child of scenario 8's child 10. Its five children are the creu markers.
    /// </summary>
    private GameObject petitionNoia;

    private GameObject pirus1, pirus2, pirus3, pirus4;

    private GameObject creu1, creu2, creu3, creu4, creu5;

    /// <summary>
    /// Number of random flags set, recounted from the five flags on each load and each accepted
    /// item, so it never drifts from the saved state.
    /// </summary>
    private int randomCounter;



    //King corona!
    private bool corona1Done;
    private bool corona2Done;
    private bool corona3Done;

    private GameObject corona1, corona2, corona3;

    private GameObject petitionKing;
    private GameObject colliderKing;

    /// <summary>
    /// Persisted reward states. erizoOut shows the erizo in scenario 4; goldOut hides the gold in
    /// scenario 9.
    /// </summary>
    private bool erizoOut, goldOut;

    private GameObject erizo;
    private GameObject gold;

    private GameObject colliderDesigner;
    /// <summary>
    /// Number of items 147 to 156 burned since the last reward. At 10 the osito popup opens and the
    /// count resets.
    /// </summary>
    private int ositosCounter;





    /// <summary>
    /// Order matters here: prefs may be reset first, then the collectible flags are read, the
    /// squares are ordered, and the sprite lists are loaded before PlayerPrefsInitialization uses
    /// them.
    /// </summary>
    private void Awake()
    {
        // Mutes only the first AudioSource that FindObjectOfType returns.
        if (HeiManager.audioOff == true)
        {
            AudioSource audio = GameObject.FindObjectOfType<AudioSource>();
            audio.mute = true;
        }


        //RESTART FOR THE LOGIC PUZLES!

        if (HeiManager.restartFab == true)
        {
            RestartPlayerPrefs();
            HeiManager.restartFab = false;
            PlayerPrefs.SetInt("restartFab", 0);
        }



        //AQUI PONDREMOS PARA VER SI ESTA ACTIVO O NO DE LOS OSITOS:
        chuchesOut = new bool[158];
        chuchesObject = new GameObject[158];
        chuchesStrings = new string[158];


        // Each slot starts as not taken and becomes taken only if its key holds exactly 1. A
        // missing key reads as 0.
        for (int i = 0; i < chuchesOut.Length; i++)
        {
            chuchesOut[i] = false;
            chuchesStrings[i] = "chuche" + i + "Out";

            //Esto es por si acaso debido a las pruebas
            if (PlayerPrefs.GetInt(chuchesStrings[i]) == 1)
            {
                chuchesOut[i] = true;
            }
        }

        // Cursor with the top-left hotspot and the default mode from the fields above.
        cursorTexture = Resources.Load("Pointer") as Texture2D;
        Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);

        managerLevel = GetComponent<FabManager>();

        //Inicialización de los cuadrados
        GameObject[] squareObjectsIni = GameObject.FindGameObjectsWithTag("Square");

        maxNumber = squareObjectsIni.Length;
        squareObjects = new GameObject[maxNumber];
        // Allocated before OrderSquares, which writes into it.
        squareObjectSprite = new SpriteRenderer[maxNumber];

        objects = new int[maxNumber];

        // The unordered array allocated just above is replaced by the ordered one.
        squareObjects = OrderSquares(squareObjectsIni);

        // Every square starts empty (-1). PlayerPrefsInitialization then refills the saved ones.
        for (int i = 0; i < objects.Length; i++)
        {
            objects[i] = -1;
        }


        // Instantiated under this object so that its LlistesObjects lists exist before saved
        // squares are given sprites.
        objectSprites = Instantiate(Resources.Load(objectsDirection), transform) as GameObject;
        objectSpritesList = objectSprites.GetComponent<LlistesObjects>();

        PlayerPrefsInitialization();

        heiScript = GameObject.FindGameObjectWithTag("Player").GetComponent<HeiMovement>();
        hei = heiScript.gameObject;
        // Takes the sibling at child index 1 of hei's parent, so the prefab hierarchy must keep
        // that order.
        heiEstirat = hei.transform.parent.GetChild(1).gameObject;
    }



    // Start is called before the first frame update
    void Start()
    {

        // Selection state is static, so it is cleared here to avoid carrying a selection over from
        // a previous load.
        objectBeenClicked = false;
        squareClicked = -1;
        objectClicked = -1;
        closeInitialTimer = 0.1f;

        heiOnAgain = false;

        // Builds "Fab/1" to "Fab/10". Scenario index n loads "Fab/" + (n+1), so index 3 loads
        // "Fab/4".
        for (int i = 1; i <= scenaries.Length; i++)
        {
            scenaries[i - 1] = prefabsDirectionString + i;
        }

        // Must come after the scenaries paths are built, because it loads one of them.
        InitialScenario();

        theEndCounter.initialTimer = 1f;

        // hei is enabled only after the scenario is placed.
        heiScript.heiOn = true;
        moveHei = true;
    }


    /// <summary>
    /// Static, so it can be called without an instance. Awake calls it when restartFab is set.
    /// </summary>
    public static void RestartPlayerPrefs()
    {
        // Scenario 0 is stored, so after a reset InitialScenario takes the ChangeScenario path to
        // scenario 0 rather than the -1 fresh start.
        PlayerPrefs.SetInt("ScenariNumberFab", 0);

        PlayerPrefs.SetInt("NumberOfObjectsFab", 0);
        // Clears inventory keys for squares 0 to 8.
        for (int i = 0; i < 9; i++)
        {
            PlayerPrefs.SetInt("ObjectFab" + i, -1);
        }

        PlayerPrefs.SetInt("variable1", 0);

        // Marks all 158 collectibles as not taken, so they reappear when their scenarios next
        // load.
        for (int i = 0; i < 158; i++)
        {
            PlayerPrefs.SetInt("chuche" + i + "Out", 0);
        }

        //Restart for the logic puzles!
        PlayerPrefs.SetInt("dofiBlauDone", 0);
        PlayerPrefs.SetInt("dofiVerdDone", 0);
        PlayerPrefs.SetInt("dofiGrocDone", 0);

        PlayerPrefs.SetInt("fruita1Done", 0);
        PlayerPrefs.SetInt("fruita2Done", 0);
        PlayerPrefs.SetInt("fruita3Done", 0);
        PlayerPrefs.SetInt("fruita4Done", 0);

        PlayerPrefs.SetInt("cors1Done", 0);
        PlayerPrefs.SetInt("cors2Done", 0);
        PlayerPrefs.SetInt("cors3Done", 0);

        PlayerPrefs.SetInt("triangle1Done", 0);
        PlayerPrefs.SetInt("triangle2Done", 0);
        PlayerPrefs.SetInt("triangle3Done", 0);

        PlayerPrefs.SetInt("gragea1Done", 0);
        PlayerPrefs.SetInt("gragea2Done", 0);
        PlayerPrefs.SetInt("gragea3Done", 0);

        PlayerPrefs.SetInt("colors3Done", 0);

        PlayerPrefs.SetInt("huma1Done", 0);
        PlayerPrefs.SetInt("huma2Done", 0);
        PlayerPrefs.SetInt("huma3Done", 0);
        PlayerPrefs.SetInt("huma4Done", 0);

        PlayerPrefs.SetInt("random1Done", 0);
        PlayerPrefs.SetInt("random2Done", 0);
        PlayerPrefs.SetInt("random3Done", 0);
        PlayerPrefs.SetInt("random4Done", 0);
        PlayerPrefs.SetInt("random5Done", 0);

        PlayerPrefs.SetInt("corona1Done", 0);
        PlayerPrefs.SetInt("corona2Done", 0);
        PlayerPrefs.SetInt("corona3Done", 0);

        PlayerPrefs.SetInt("erizoOut", 0);
        PlayerPrefs.SetInt("goldOut", 0);

        PlayerPrefs.SetInt("ositosCounter", 0);
    }

    /// <summary>
    /// Copies saved progress into the fields. The scenario index and inventory are read only when
    /// their keys exist; the flags read missing keys as 0, which means not done.
    /// </summary>
    private void PlayerPrefsInitialization()
    {
        //ESCENARIO
        if (PlayerPrefs.HasKey(scenariNumberString))
        {
            scenariNumber = PlayerPrefs.GetInt(scenariNumberString);
        }


        //OBJETOS
        if (PlayerPrefs.HasKey(objectsNumberString))
        {
            // Squares are restored from their own keys. A square counts as filled only if its key
            // exists and is not -1, because GetInt returns 0 for a missing key and 0 is a valid
            // item id.
            numberOfObjects = PlayerPrefs.GetInt(objectsNumberString);

            for (int i = 0; i < maxNumber; i++)
            {
                if (PlayerPrefs.GetInt(objectString + i) != -1 && PlayerPrefs.HasKey(objectString + i))
                {
                    objects[i] = PlayerPrefs.GetInt(objectString + i);
                    // Shows the saved item in its square using the normal (not selected) sprite.
                    squareObjectSprite[i].sprite = objectSpritesList.objectCaught[objects[i]];
                }
            }
        }
        else
        {
            numberOfObjects = 0;
        }




        //========================OJITOS!==========================
        for (int i = 0; i < chuchesOut.Length; i++)
        {
            chuchesOut[i] = false;
            if (PlayerPrefs.GetInt(chuchesStrings[i]) == 1)
            {
                chuchesOut[i] = true;
            }
        }


        ositosCounter = 0;
        // A missing or zero key leaves the counter at 0.
        if (PlayerPrefs.GetInt("ositosCounter") != 0)
        {
            ositosCounter = PlayerPrefs.GetInt("ositosCounter");
        }

        //========================Logic Puzles!======================
        dofiBlauDone = false;
        if (PlayerPrefs.GetInt("dofiBlauDone") == 1)
        {
            dofiBlauDone = true;
        }

        dofiVerdDone = false;
        if (PlayerPrefs.GetInt("dofiVerdDone") == 1)
        {
            dofiVerdDone = true;
        }

        dofiGrocDone = false;
        if (PlayerPrefs.GetInt("dofiGrocDone") == 1)
        {
            dofiGrocDone = true;
        }

        fruita1Done = false;
        if (PlayerPrefs.GetInt("fruita1Done") == 1)
        {
            fruita1Done = true;
        }

        fruita2Done = false;
        if (PlayerPrefs.GetInt("fruita2Done") == 1)
        {
            fruita2Done = true;
        }

        fruita3Done = false;
        if (PlayerPrefs.GetInt("fruita3Done") == 1)
        {
            fruita3Done = true;
        }

        fruita4Done = false;
        if (PlayerPrefs.GetInt("fruita4Done") == 1)
        {
            fruita4Done = true;
        }


        cors1Done = false;
        if (PlayerPrefs.GetInt("cors1Done") == 1)
        {
            cors1Done = true;
        }

        cors2Done = false;
        if (PlayerPrefs.GetInt("cors2Done") == 1)
        {
            cors2Done = true;
        }

        cors3Done = false;
        if (PlayerPrefs.GetInt("cors3Done") == 1)
        {
            cors3Done = true;
        }

        triangle1Done = false;
        if (PlayerPrefs.GetInt("triangle1Done") == 1)
        {
            triangle1Done = true;
        }

        triangle2Done = false;
        if (PlayerPrefs.GetInt("triangle2Done") == 1)
        {
            triangle2Done = true;
        }

        triangle3Done = false;
        if (PlayerPrefs.GetInt("triangle3Done") == 1)
        {
            triangle3Done = true;
        }

        gragea1Done = false;
        if (PlayerPrefs.GetInt("gragea1Done") == 1)
        {
            gragea1Done = true;
        }

        gragea2Done = false;
        if (PlayerPrefs.GetInt("gragea2Done") == 1)
        {
            gragea2Done = true;
        }

        gragea3Done = false;
        if (PlayerPrefs.GetInt("gragea3Done") == 1)
        {
            gragea3Done = true;
        }

        colors3Done = false;
        if (PlayerPrefs.GetInt("colors3Done") == 1)
        {
            colors3Done = true;
        }

        huma1Done = false;
        if (PlayerPrefs.GetInt("huma1Done") == 1)
        {
            huma1Done = true;
        }

        huma2Done = false;
        if (PlayerPrefs.GetInt("huma2Done") == 1)
        {
            huma2Done = true;
        }

        huma3Done = false;
        if (PlayerPrefs.GetInt("huma3Done") == 1)
        {
            huma3Done = true;
        }

        huma4Done = false;
        if (PlayerPrefs.GetInt("huma4Done") == 1)
        {
            huma4Done = true;
        }

        random1Done = false;
        if (PlayerPrefs.GetInt("random1Done") == 1)
        {
            random1Done = true;
        }

        random2Done = false;
        if (PlayerPrefs.GetInt("random2Done") == 1)
        {
            random2Done = true;
        }

        random3Done = false;
        if (PlayerPrefs.GetInt("random3Done") == 1)
        {
            random3Done = true;
        }

        random4Done = false;
        if (PlayerPrefs.GetInt("random4Done") == 1)
        {
            random4Done = true;
        }

        random5Done = false;
        if (PlayerPrefs.GetInt("random5Done") == 1)
        {
            random5Done = true;
        }


        corona1Done = false;
        if (PlayerPrefs.GetInt("corona1Done") == 1)
        {
            corona1Done = true;
        }

        corona2Done = false;
        if (PlayerPrefs.GetInt("corona2Done") == 1)
        {
            corona2Done = true;
        }

        corona3Done = false;
        if (PlayerPrefs.GetInt("corona3Done") == 1)
        {
            corona3Done = true;
        }

        goldOut = false;
        if (PlayerPrefs.GetInt("goldOut") == 1)
        {
            goldOut = true;
        }

        erizoOut = false;
        if (PlayerPrefs.GetInt("erizoOut") == 1)
        {
            erizoOut = true;
        }
    }

    /// <summary>
    /// A scenario number of -1 starts the level with heiEstirat at a fixed spot in scenario 0. Any
    /// other value reloads the saved scenario with hei at that scenario's "center" spot, which
    /// every scenario defines.
    /// </summary>
    public void InitialScenario()
    {
        if (scenariNumber == -1)
        {
            heiEstirat.SetActive(true);
            hei.SetActive(false);

            actualScenario = Instantiate(Resources.Load(scenaries[0]), scenariesParent) as GameObject;
            scenariNumber = 0;
            ScenariInitialization(scenariNumber);
            // Stored at once, so later loads skip the fresh-start branch.
            PlayerPrefs.SetInt(scenariNumberString, scenariNumber);

            hei.transform.localPosition = new Vector3(-3.40f, -2.44f, 0);
            heiScript.ChangeSprite("right");
        }
        else
        {
            // The "down" facing is replaced by the "front" sprite that the "center" placement
            // sets.
            this.ChangeScenario("down", scenariNumber, "center");
        }
    }



    /// <summary>
    /// The first chuchesInActual children of the scenario root must be collectibles named by their
    /// global number; int.Parse throws on any other name. For example, a child named "42" is
    /// registered as chuchesObject[42] and hidden if chuchesOut[42] is true.
    /// </summary>
    public void ChucheInitialization(int chuchesInActual)
    {
        int chucheNum = 0;
        for (int i=0; i<chuchesInActual; i++)
        {
            chucheNum = int.Parse(actualScenario.transform.GetChild(i).name);
            chuchesObject[chucheNum] = actualScenario.transform.GetChild(i).gameObject;

            if (chuchesOut[chucheNum])
            {
                chuchesObject[chucheNum].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Marks the collectible as available again in memory and in PlayerPrefs. The scene object is
    /// not re-enabled here; it reappears the next time its scenario loads.
    /// </summary>
    public void ChucheActivation(int chucheNum)
    {
        chuchesOut[chucheNum] = false;
        PlayerPrefs.SetInt(chuchesStrings[chucheNum], 0);
    }

    /// <summary>
    /// Marks the collectible as taken. The caller hides the scene object.
    /// </summary>
    public void ChucheDesactivate(int chucheNum)
    {
        chuchesOut[chucheNum] = true;
        PlayerPrefs.SetInt(chuchesStrings[chucheNum], 1);
    }



    /// <summary>
    /// Flushes PlayerPrefs to disk, then restores each scenario's collectibles and puzzle visuals
    /// from the loaded flags. Fixed child indices follow the collectibles, so a prefab's child
    /// order must match these numbers.
    /// </summary>
    private void ScenariInitialization(int scenariNumber)
    {
        PlayerPrefs.Save();
        moveHei = false;

        switch (scenariNumber)
        {
            case 0:
                ChucheInitialization(21);
                break;

            case 1:

                // Children 0 to 16 are collectibles, so the puzzle objects start at index 17.
                ChucheInitialization(17);

                raigBlau = actualScenario.transform.GetChild(17).gameObject;
                raigVerd = actualScenario.transform.GetChild(18).gameObject;
                raigGroc = actualScenario.transform.GetChild(19).gameObject;

                llumBlava = actualScenario.transform.GetChild(22).gameObject;
                llumVerda = actualScenario.transform.GetChild(21).gameObject;
                llumGroga = actualScenario.transform.GetChild(20).gameObject;

                colliderDofins = actualScenario.transform.GetChild(23).gameObject;

                if (dofiBlauDone)
                {
                    raigBlau.SetActive(false);
                    llumBlava.SetActive(true);
                }

                if (dofiVerdDone)
                {
                    raigVerd.SetActive(false);
                    llumVerda.SetActive(true);
                }

                if (dofiGrocDone)
                {
                    raigGroc.SetActive(false);
                    llumGroga.SetActive(true);
                }

                // With all three flags set the puzzle is finished, so its collider is turned off
                // and cannot be triggered again.
                if (dofiBlauDone && dofiVerdDone && dofiGrocDone)
                {
                    colliderDofins.SetActive(false);
                }

                break;



            case 2:
                ChucheInitialization(1);
                break;


            case 3:

                ChucheInitialization(14);

                raigRosa1 = actualScenario.transform.GetChild(14).gameObject;
                raigRosa2 = actualScenario.transform.GetChild(15).gameObject;
                raigRosa3 = actualScenario.transform.GetChild(16).gameObject;
                raigRosa4 = actualScenario.transform.GetChild(17).gameObject;

                llumRosa1 = actualScenario.transform.GetChild(18).gameObject;
                llumRosa2 = actualScenario.transform.GetChild(19).gameObject;
                llumRosa3 = actualScenario.transform.GetChild(20).gameObject;
                llumRosa4 = actualScenario.transform.GetChild(21).gameObject;

                colliderFruites = actualScenario.transform.GetChild(22).gameObject;

                if (fruita1Done)
                {
                    raigRosa1.SetActive(false);
                    llumRosa1.SetActive(true);
                }

                if (fruita2Done)
                {
                    raigRosa2.SetActive(false);
                    llumRosa2.SetActive(true);
                }

                if (fruita3Done)
                {
                    raigRosa3.SetActive(false);
                    llumRosa3.SetActive(true);
                }

                if (fruita4Done)
                {
                    raigRosa4.SetActive(false);
                    llumRosa4.SetActive(true);
                }

                // The collider goes only when all four flags are set. Any single done flag only
                // swaps its own raig and llum.
                if (fruita1Done && fruita2Done && fruita3Done && fruita4Done)
                {
                    colliderFruites.SetActive(false);
                }


                break;



            case 4:

                ChucheInitialization(20);

                pilarVerd = actualScenario.transform.GetChild(20).gameObject;
                pilarVermell = actualScenario.transform.GetChild(22).gameObject;
                pilarGroc = actualScenario.transform.GetChild(21).gameObject;

                llumVerda1 = actualScenario.transform.GetChild(26).gameObject;
                llumVerda2 = actualScenario.transform.GetChild(27).gameObject;
                llumVerda3 = actualScenario.transform.GetChild(28).gameObject;
                llumGroga1 = actualScenario.transform.GetChild(29).gameObject;
                llumGroga2 = actualScenario.transform.GetChild(30).gameObject;
                llumGroga3 = actualScenario.transform.GetChild(31).gameObject;
                llumVermella1 = actualScenario.transform.GetChild(23).gameObject;
                llumVermella2 = actualScenario.transform.GetChild(24).gameObject;
                llumVermella3 = actualScenario.transform.GetChild(25).gameObject;

                // The colliders are nested one level down, under each pilar group's object.
                colliderCors = actualScenario.transform.GetChild(35).GetChild(0).gameObject;
                colliderGrageas = actualScenario.transform.GetChild(34).GetChild(0).gameObject;
                colliderTriangles = actualScenario.transform.GetChild(33).GetChild(0).gameObject;

                designer = actualScenario.transform.GetChild(32).gameObject;

                erizo = actualScenario.transform.GetChild(36).gameObject;
                colliderDesigner = actualScenario.transform.GetChild(37).gameObject;

                // Each done flag lights its llum. The pilar itself is removed only when its whole
                // group of three is done.
                if (cors1Done)
                {
                    llumVermella1.SetActive(true);
                }

                if (cors2Done)
                {
                    llumVermella2.SetActive(true);
                }

                if (cors3Done)
                {
                    llumVermella3.SetActive(true);
                }


                if (triangle1Done)
                {
                    llumVerda1.SetActive(true);
                }

                if (triangle2Done)
                {
                    llumVerda2.SetActive(true);
                }

                if (triangle3Done)
                {
                    llumVerda3.SetActive(true);
                }


                if (gragea1Done)
                {
                    llumGroga1.SetActive(true);
                }

                if (gragea2Done)
                {
                    llumGroga2.SetActive(true);
                }

                if (gragea3Done)
                {
                    llumGroga3.SetActive(true);
                }

                if (cors1Done && cors2Done && cors3Done)
                {
                    pilarVermell.SetActive(false);
                    colliderCors.SetActive(false);
                }

                if (triangle1Done && triangle2Done && triangle3Done)
                {
                    pilarVerd.SetActive(false);
                    colliderTriangles.SetActive(false);
                }

                if (gragea1Done && gragea2Done && gragea3Done)
                {
                    pilarGroc.SetActive(false);
                    colliderGrageas.SetActive(false);
                }

                // Once the erizo reward is given, the erizo is shown and the designer collider is
                // removed, so the "erizo" event cannot run again.
                if (erizoOut)
                {
                    erizo.SetActive(true);
                    colliderDesigner.SetActive(false);
                }

                // Random.Range with ints excludes the upper bound, so the index runs from 0 to
                // Length-1 and a different sprite may appear on each load.
                designer.GetComponent<SpriteRenderer>().sprite = spritesDesigner[Random.Range(0, spritesDesigner.Length)];
                break;


            case 5:
                ChucheInitialization(16);

                paquetAdalt = actualScenario.transform.GetChild(18).gameObject;

                colliderColors = actualScenario.transform.GetChild(17).gameObject;

                popupColors = actualScenario.transform.GetChild(16).gameObject;

                // After the colors puzzle, collectible 18 is forced visible unless it has already
                // been taken.
                if (colors3Done)
                {
                    if (!chuchesOut[18])   //Un altre manera de fer les comprovacions
                    {
                        chuchesObject[18].SetActive(true);
                    }

                    colliderColors.SetActive(false);
                    paquetAdalt.SetActive(false);
                }

                break;


            case 6:
                ChucheInitialization(37);
                break;


            case 7:

                // Children 0 to 22 are collectibles, and child 23 is downCollider, so the raig
                // objects start at 24.
                ChucheInitialization(23);

                raigTaronja1 = actualScenario.transform.GetChild(24).gameObject;
                raigTaronja2 = actualScenario.transform.GetChild(25).gameObject;
                raigTaronja3 = actualScenario.transform.GetChild(26).gameObject;
                raigTaronja4 = actualScenario.transform.GetChild(27).gameObject;

                llumTaronja1 = actualScenario.transform.GetChild(28).gameObject;
                llumTaronja2 = actualScenario.transform.GetChild(29).gameObject;
                llumTaronja3 = actualScenario.transform.GetChild(30).gameObject;
                llumTaronja4 = actualScenario.transform.GetChild(31).gameObject;

                colliderHuma = actualScenario.transform.GetChild(32).gameObject;

                downCollider = actualScenario.transform.GetChild(23).gameObject;

                if (huma1Done)
                {
                    raigTaronja1.SetActive(false);
                    llumTaronja1.SetActive(true);
                }

                if (huma2Done)
                {
                    raigTaronja2.SetActive(false);
                    llumTaronja2.SetActive(true);
                }

                if (huma3Done)
                {
                    raigTaronja3.SetActive(false);
                    llumTaronja3.SetActive(true);
                }

                if (huma4Done)
                {
                    raigTaronja4.SetActive(false);
                    llumTaronja4.SetActive(true);
                }

                if (huma1Done && huma2Done && huma3Done && huma4Done)
                {
                    colliderHuma.SetActive(false);
                    downCollider.SetActive(true);
                }

                break;


            case 8:
                ChucheInitialization(5);

                pirus1 = actualScenario.transform.GetChild(5).gameObject;
                pirus2 = actualScenario.transform.GetChild(6).gameObject;
                pirus3 = actualScenario.transform.GetChild(7).gameObject;
                pirus4 = actualScenario.transform.GetChild(8).gameObject;

                petitionNoia = actualScenario.transform.GetChild(10).GetChild(0).gameObject;
                colliderNoia = actualScenario.transform.GetChild(9).gameObject;

                creu1 = petitionNoia.transform.GetChild(0).gameObject;
                creu2 = petitionNoia.transform.GetChild(1).gameObject;
                creu3 = petitionNoia.transform.GetChild(2).gameObject;
                creu4 = petitionNoia.transform.GetChild(3).gameObject;
                creu5 = petitionNoia.transform.GetChild(4).gameObject;

                // Counts how many of the five random flags are saved, lighting one creu per flag.
                randomCounter = 0;

                if (random1Done)
                {
                    randomCounter++;
                    creu1.SetActive(true);
                }

                if (random2Done)
                {
                    randomCounter++;
                    creu2.SetActive(true);
                }

                if (random3Done)
                {
                    randomCounter++;
                    creu3.SetActive(true);
                }

                if (random4Done)
                {
                    randomCounter++;
                    creu4.SetActive(true);
                }

                if (random5Done)
                {
                    randomCounter++;
                    creu5.SetActive(true);
                }

                // The count, not which items were given, decides the pirus objects. With random2
                // and random4 done the count is 2, which shows pirus1 and pirus2. A count of 5
                // also releases collectible 16 and removes the collider.
                switch (randomCounter)
                {
                    case 1:
                        pirus1.SetActive(true);
                        break;

                    case 2:
                        pirus2.SetActive(true);
                        pirus1.SetActive(true);
                        break;

                    case 3:
                        pirus3.SetActive(true);
                        pirus2.SetActive(true);
                        pirus1.SetActive(true);
                        break;

                    case 4:
                        pirus4.SetActive(true);
                        pirus3.SetActive(true);
                        pirus2.SetActive(true);
                        pirus1.SetActive(true);
                        break;

                    case 5:
                        pirus4.SetActive(true);
                        pirus3.SetActive(true);
                        pirus2.SetActive(true);
                        pirus1.SetActive(true);

                        if (!chuchesOut[16])
                        {
                            chuchesObject[16].SetActive(true);
                        }

                        colliderNoia.SetActive(false);
                        break;
                }
                break;

            case 9:
                ChucheInitialization(2);

                corona1 = actualScenario.transform.GetChild(2).gameObject;
                corona2 = actualScenario.transform.GetChild(3).gameObject;
                corona3 = actualScenario.transform.GetChild(4).gameObject;

                petitionKing = actualScenario.transform.GetChild(6).gameObject;
                colliderKing = actualScenario.transform.GetChild(5).gameObject;

                gold = actualScenario.transform.GetChild(7).gameObject;

                if (corona1Done)
                {
                    corona1.SetActive(true);
                }

                if (corona2Done)
                {
                    corona2.SetActive(true);
                }

                if (corona3Done)
                {
                    corona3.SetActive(true);
                }

                // With all three corona flags set, the king collider goes and collectible 17 is
                // shown unless it has already been taken.
                if (corona1Done && corona2Done && corona3Done)
                {
                    colliderKing.SetActive(false);


                    if (!chuchesOut[17])
                    {
                        chuchesObject[17].SetActive(true);
                    }
                }


                // The gold stays hidden after it has been picked up once.
                if (goldOut)
                {
                    gold.SetActive(false);
                }

                break;
        }
    }




    // Update is called once per frame
    void Update()
    {
        // Counts down the short delay set by ClosePopup, then re-enables hei.
        if (heiOnAgain)
        {
            closeTimer = closeTimer - Time.deltaTime;
            if (closeTimer <= 0)
            {
                heiOnAgain = false;
                heiScript.heiOn = true;
            }
        }


        // After the "manzana" event, waits for theEndCounter (1 s), marks the level done, and arms
        // restartFab so the next Awake wipes this level's progress.
        if (theEnd)
        {
            theEndCounter.UpdateTimer();
            if (theEndCounter.end)
            {
                print("THE END");
                HeiManager.levelFabDone = true;
                PlayerPrefs.SetInt("levelFabDone", 1);
                HeiManager.imageNum = 4;
                HeiManager.restartFab = true;
                PlayerPrefs.SetInt("restartFab", 1);
                ChangeScene.Change(7);
            }
        }
    }



    /// <summary>
    /// Puts a collected item into the first empty square. It is ignored when every square is full,
    /// which relies on numberOfObjects matching the number of non -1 squares.
    /// </summary>
    public void ObjectCaught(int objectNumber)
    {
        if (numberOfObjects < maxNumber)
        {
            bool veus = false;

            // The collectible is marked taken in prefs and hidden, so it will not reappear on
            // reload.
            ChucheDesactivate(objectNumber);
            chuchesObject[objectNumber].SetActive(false);

            if (!veus)
            {
                AudioMar.myAudio.PlayOneShotSound(0);
            }

            // Scans from square 0. With objects = [5, -1, 7, -1] this picks square 1.
            for (int i = 0; i < maxNumber; i++)
            {
                if (objects[i] == -1)
                {
                    locationCorrect = i;
                    break;
                }
            }

            objects[locationCorrect] = objectNumber;

            squareObjectSprite[locationCorrect].sprite = objectSpritesList.objectCaught[objectNumber];

            numberOfObjects = numberOfObjects + 1;
            // Both the count and the square's item id are persisted, so PlayerPrefsInitialization
            // can rebuild the inventory.
            PlayerPrefs.SetInt(objectsNumberString, numberOfObjects);

            PlayerPrefs.SetInt(objectString + locationCorrect, objectNumber);


            moveHei = false;
        }
        else
        {
            print("Too many objects.");
        }
    }

    public void MultipleObjectCaught(int objectNumber)
    {

    }








    /// <summary>
    /// Empties the currently selected square (squareClicked), not one found from objectInteract.
    /// objectInteract is used only when respawn is true, to make that collectible available again.
    /// </summary>
    public void DeleteObject(int objectInteract, bool respawn, bool hasSpecialSound = false)
    {
        objectBeenClicked = false;

        // Clears the sprite, the slot and its saved key together, so the screen, memory and prefs
        // stay in step.
        squareObjectSprite[squareClicked].sprite = null;

        objects[squareClicked] = -1;
        PlayerPrefs.SetInt(objectString + squareClicked, -1);

        if (respawn)
        {
            ChucheActivation(objectInteract);
        }

        // Callers that play their own success sound pass true to suppress this default sound.
        if (!hasSpecialSound)
            AudioMar.myAudio.PlayOneShotSound(5);

        // Selection is cleared, so the next ActivateObject call sees no item.
        squareClicked = -1;
        objectClicked = -1;


        numberOfObjects = numberOfObjects - 1;

        PlayerPrefs.SetInt(objectsNumberString, numberOfObjects);

        moveHei = false;
    }










    /// <summary>
    /// Places each tagged square at the index given by its name and caches its first child's
    /// SpriteRenderer. A square whose name is not a number in range is dropped, and that index
    /// stays null.
    /// </summary>
    GameObject[] OrderSquares(GameObject[] squareObjects)
    {
        GameObject[] newSquareObject = new GameObject[squareObjects.Length];
        for (int i = 0; i < newSquareObject.Length; i++)
        {
            for (int j = 0; j < squareObjects.Length; j++)
            {
                // Compares names as strings, so "07" would not match index 7.
                if (squareObjects[j].name == i.ToString())
                {
                    newSquareObject[i] = squareObjects[j];
                    squareObjectSprite[i] = newSquareObject[i].transform.GetChild(0).GetComponent<SpriteRenderer>();
                    break;
                }
            }
        }

        return newSquareObject;
    }







    /// <summary>
    /// Disables hei and the colliders listed in collidersScript, if any. Callers set
    /// collidersScript first, or null it when nothing should be toggled.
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
    /// Reverses OpenPopup. hei comes back only after closeTimer runs out in Update, not in this
    /// call.
    /// </summary>
    public void ClosePopup(GameObject popup, bool restartMini)
    {
        if (collidersScript != null)
        {
            collidersScript.ActivateColliders();
        }

        heiOnAgain = true;
        closeTimer = closeInitialTimer;


        popup.SetActive(false);

        if (restartMini)
        {
            // Only callers passing restartMini true reset the mini movement position.
            HeiMiniMovement.RestartPosition();
        }

        AudioMar.myAudio.PlayOneShotSound(3);
    }



    public void EndAnimation(string evento)
    {

    }

    /// <summary>
    /// Dispatches a scene event by name. Most puzzle cases accept the selected item if its id
    /// matches a step, mark that step done in memory and prefs, swap the visuals, and consume the
    /// item; any other selection plays a refusal sound.
    /// </summary>
    public void ActivateObject(string evento)
    {
        switch(evento)
        {
            //COMPROVACIONES DE LLOGIQUES!
            //Els FlipFlops SON RAIGS!!
            case "dofins":
                // This puzzle maps across colours: item 16 completes verd, 17 completes groc and
                // 18 completes blau.
                if (objectBeenClicked && objectClicked == 16)     //Si el objecte agafat es el 16 que es el IdentificadorBlau.
                {
                    raigVerd.SetActive(false);
                    dofiVerdDone = true;
                    PlayerPrefs.SetInt("dofiVerdDone", 1);
                    llumVerda.SetActive(true);
                    // Passing true skips DeleteObject's default sound, since the success sound
                    // follows.
                    DeleteObject(16, false, true);
                    AudioMar.myAudio.PlayOneShotSound(93);
                }

                else if (objectBeenClicked && objectClicked == 17)    //Verd.
                {
                    raigGroc.SetActive(false);
                    dofiGrocDone = true;
                    PlayerPrefs.SetInt("dofiGrocDone", 1);
                    llumGroga.SetActive(true);
                    DeleteObject(17, false, true);
                    AudioMar.myAudio.PlayOneShotSound(93);
                }

                else if (objectBeenClicked && objectClicked == 18)    //Groc.
                {
                    raigBlau.SetActive(false);
                    dofiBlauDone = true;
                    PlayerPrefs.SetInt("dofiBlauDone", 1);
                    llumBlava.SetActive(true);
                    DeleteObject(18, false, true);
                    AudioMar.myAudio.PlayOneShotSound(93);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }

                // Checked after every attempt, so the completion sound can play on the same click
                // that set the last flag.
                if (dofiBlauDone && dofiVerdDone && dofiGrocDone)
                {
                    colliderDofins.SetActive(false);
                    AudioMar.myAudio.PlayOneShotSound(9);
                }
                break;


            case "fruites":
                if (objectBeenClicked && objectClicked == 24)
                {
                    raigRosa1.SetActive(false);
                    fruita1Done = true;
                    PlayerPrefs.SetInt("fruita1Done", 1);
                    llumRosa1.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    // Here DeleteObject also plays its default sound after the success sound.
                    DeleteObject(24, false, false);

                }

                else if (objectBeenClicked && objectClicked == 25)
                {
                    raigRosa2.SetActive(false);
                    fruita2Done = true;
                    PlayerPrefs.SetInt("fruita2Done", 1);
                    llumRosa2.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    DeleteObject(25, false, false);
                }

                else if (objectBeenClicked && objectClicked == 29)
                {
                    raigRosa3.SetActive(false);
                    fruita3Done = true;
                    PlayerPrefs.SetInt("fruita3Done", 1);
                    llumRosa3.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    DeleteObject(29, false, false);
                }

                else if (objectBeenClicked && objectClicked == 30)
                {
                    raigRosa4.SetActive(false);
                    fruita4Done = true;
                    PlayerPrefs.SetInt("fruita4Done", 1);
                    llumRosa4.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    DeleteObject(30, false, false);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }

                if (fruita1Done && fruita2Done && fruita3Done && fruita4Done)
                {
                    colliderFruites.SetActive(false);
                    AudioMar.myAudio.PlayOneShotSound(9);
                }
                break;




            case "cremar":
                // Accepts any selected item with an id below 157 except 16, 17 and 18. With no
                // selection, objectClicked is -1, but objectBeenClicked is false, so the refusal
                // branch runs.
                if (objectBeenClicked && objectClicked < 157 && objectClicked != 16 && objectClicked != 17 && objectClicked != 18)      //Si es algun objecte particular que no es un OBJECTE
                {
                    // Ids 147 to 156 are burned for good and counted. For example, burning item
                    // 150 with the counter at 9 makes 10, which saves hasOsito, opens the osito
                    // popup and resets the counter to 0.
                    if (objectClicked >= 147)    //Si es un ositoCrema
                    {
                        DeleteObject(objectClicked, false, false);
                        //Sonido de incinerar
                        AudioMar.myAudio.PlayOneShotSound(95);

                        ositosCounter++;
                        if (ositosCounter >= 10)
                        {
                            PlayerPrefs.SetInt("hasOsito", 1);
                            // Nulled so OpenPopup toggles no colliders for the reward popup.
                            collidersScript = null;
                            OpenPopup(screenOsito);
                            ositosCounter = 0;
                            PlayerPrefs.SetInt("ositosCounter", 0);
                        }
                        else
                        {
                            PlayerPrefs.SetInt("ositosCounter", ositosCounter);
                        }
                    }
                    else
                    {
                        //SONIDO CHUCHE!!       ///ATENCION!!
                        DeleteObject(objectClicked, true, false);
                        AudioMar.myAudio.PlayOneShotSound(92);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;



            case "triangles":
                // Items 3, 4 and 5 each light one llumVerda. All three remove the green pilar and
                // its collider.
                if (objectBeenClicked && objectClicked == 3)
                {
                    llumVerda1.SetActive(true);
                    triangle1Done = true;
                    PlayerPrefs.SetInt("triangle1Done", 1);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    DeleteObject(3, false, false);

                }

                else if (objectBeenClicked && objectClicked == 4)
                {
                    llumVerda2.SetActive(true);
                    triangle2Done = true;
                    PlayerPrefs.SetInt("triangle2Done", 1);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    DeleteObject(4, false, false);
                }

                else if (objectBeenClicked && objectClicked == 5)
                {
                    llumVerda3.SetActive(true);
                    triangle3Done = true;
                    PlayerPrefs.SetInt("triangle3Done", 1);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    DeleteObject(5, false, false);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }

                if (triangle1Done && triangle2Done && triangle3Done)
                {
                    colliderTriangles.SetActive(false);
                    pilarVerd.SetActive(false);
                    AudioMar.myAudio.PlayOneShotSound(9);
                }
                break;



            case "cors":
                // Items 6, 7 and 8 map to llumVermella 1 to 3.
                if (objectBeenClicked && objectClicked == 6)
                {
                    llumVermella1.SetActive(true);
                    cors1Done = true;
                    PlayerPrefs.SetInt("cors1Done", 1);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    DeleteObject(6, false, false);

                }

                else if (objectBeenClicked && objectClicked == 7)
                {
                    llumVermella2.SetActive(true);
                    cors2Done = true;
                    PlayerPrefs.SetInt("cors2Done", 1);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    DeleteObject(7, false, false);
                }

                else if (objectBeenClicked && objectClicked == 8)
                {
                    llumVermella3.SetActive(true);
                    cors3Done = true;
                    PlayerPrefs.SetInt("cors3Done", 1);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    DeleteObject(8, false, false);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }

                if (cors1Done && cors2Done && cors3Done)
                {
                    colliderCors.SetActive(false);
                    pilarVermell.SetActive(false);
                    AudioMar.myAudio.PlayOneShotSound(9);
                }
                break;




            case "grageas":
                // Items 0, 1 and 2 map to llumGroga 1 to 3. Because item id 0 is valid, empty
                // squares use -1, not 0.
                if (objectBeenClicked && objectClicked == 0)
                {
                    llumGroga1.SetActive(true);
                    gragea1Done = true;
                    PlayerPrefs.SetInt("gragea1Done", 1);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    DeleteObject(0, false, false);

                }

                else if (objectBeenClicked && objectClicked == 1)
                {
                    llumGroga2.SetActive(true);
                    gragea2Done = true;
                    PlayerPrefs.SetInt("gragea2Done", 1);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    DeleteObject(1, false, false);
                }

                else if (objectBeenClicked && objectClicked == 2)
                {
                    llumGroga3.SetActive(true);
                    gragea3Done = true;
                    PlayerPrefs.SetInt("gragea3Done", 1);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    DeleteObject(2, false, false);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }

                if (gragea1Done && gragea2Done && gragea3Done)
                {
                    colliderGrageas.SetActive(false);
                    pilarGroc.SetActive(false);
                    AudioMar.myAudio.PlayOneShotSound(9);
                }

                break;



            case "openColors":
                // Stores the popup's own collider list, so both OpenPopup and the later ClosePopup
                // from "colorsEnd" toggle the same colliders.
                collidersScript = popupColors.GetComponent<CollidersToDesactivate>();
                OpenPopup(popupColors); 
                break;


            // Sets and persists the colors flag and releases collectible 18. The popup stays open
            // until "colorsEnd".
            case "colorsDone":
                colors3Done = true;
                PlayerPrefs.SetInt("colors3Done", 1);
                colliderColors.SetActive(false);
                chuchesObject[18].SetActive(true);
                paquetAdalt.SetActive(false);
                AudioMar.myAudio.PlayOneShotSound(9);
                break;

            case "colorsEnd":
                ClosePopup(popupColors, false);
                break;



            //HUMA PARTE
            case "huma":
                // Items 13, 15, 12 and 14 complete huma steps 1 to 4, in that order.
                if (objectBeenClicked && objectClicked == 13)
                {
                    raigTaronja1.SetActive(false);
                    huma1Done = true;
                    PlayerPrefs.SetInt("huma1Done", 1);
                    llumTaronja1.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    DeleteObject(13, false, false);

                }

                else if (objectBeenClicked && objectClicked == 15)
                {
                    raigTaronja2.SetActive(false);
                    huma2Done = true;
                    PlayerPrefs.SetInt("huma2Done", 1);
                    llumTaronja2.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    DeleteObject(15, false, false);
                }

                else if (objectBeenClicked && objectClicked == 12)
                {
                    raigTaronja3.SetActive(false);
                    huma3Done = true;
                    PlayerPrefs.SetInt("huma3Done", 1);
                    llumTaronja3.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    DeleteObject(12, false, false);
                }

                else if (objectBeenClicked && objectClicked == 14)
                {
                    raigTaronja4.SetActive(false);
                    huma4Done = true;
                    PlayerPrefs.SetInt("huma4Done", 1);
                    llumTaronja4.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(93);
                    DeleteObject(14, false, false);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }

                // Finishing all four removes the puzzle collider and enables downCollider.
                if (huma1Done && huma2Done && huma3Done && huma4Done)
                {
                    colliderHuma.SetActive(false);
                    downCollider.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(9);
                }

                break;


            //IRRADIA PARTE
            case "randoms":
                // Items 19 to 23 each mark one random step and its creu.
                if (objectBeenClicked && objectClicked >= 19 && objectClicked <= 23)
                {
                    if (objectClicked == 19)
                    {
                        random1Done = true;
                        PlayerPrefs.SetInt("random1Done", 1);
                        creu1.SetActive(true);
                        DeleteObject(19, false, false);
                    }
                    else if (objectClicked == 20)
                    {
                        random2Done = true;
                        PlayerPrefs.SetInt("random2Done", 1);
                        creu2.SetActive(true);
                        DeleteObject(20, false, false);
                    }
                    else if (objectClicked == 21)
                    {
                        random3Done = true;
                        PlayerPrefs.SetInt("random3Done", 1);
                        creu3.SetActive(true);
                        DeleteObject(21, false, false);
                    }
                    else if (objectClicked == 22)
                    {
                        random4Done = true;
                        PlayerPrefs.SetInt("random4Done", 1);
                        creu4.SetActive(true);
                        DeleteObject(22, false, false);
                    }
                    else if (objectClicked == 23)
                    {
                        random5Done = true;
                        PlayerPrefs.SetInt("random5Done", 1);
                        creu5.SetActive(true);
                        DeleteObject(23, false, false);
                    }


                    // The count is rebuilt from all five flags rather than incremented, so it
                    // always matches the saved flags.
                    randomCounter = 0;

                    if (random1Done)
                    {
                        randomCounter++;
                    }

                    if (random2Done)
                    {
                        randomCounter++;
                    }

                    if (random3Done)
                    {
                        randomCounter++;
                    }

                    if (random4Done)
                    {
                        randomCounter++;
                    }

                    if (random5Done)
                    {
                        randomCounter++;
                    }

                    // Shows one pirus per completed step, up to four. At five, collectible 16
                    // appears and colliderNoia is turned off.
                    switch (randomCounter)
                    {
                        case 1:
                            pirus1.SetActive(true);

                            AudioMar.myAudio.PlayOneShotSound(98);
                            break;

                        case 2:
                            pirus2.SetActive(true);
                            pirus1.SetActive(true);
                            AudioMar.myAudio.PlayOneShotSound(98);
                            break;

                        case 3:
                            pirus3.SetActive(true);
                            pirus2.SetActive(true);
                            pirus1.SetActive(true);
                            AudioMar.myAudio.PlayOneShotSound(98);
                            break;

                        case 4:
                            pirus4.SetActive(true);
                            pirus3.SetActive(true);
                            pirus2.SetActive(true);
                            pirus1.SetActive(true);
                            AudioMar.myAudio.PlayOneShotSound(98);
                            break;

                        case 5:
                            pirus4.SetActive(true);
                            pirus3.SetActive(true);
                            pirus2.SetActive(true);
                            pirus1.SetActive(true);

                            chuchesObject[16].SetActive(true);

                            colliderNoia.SetActive(false);
                            AudioMar.myAudio.PlayOneShotSound(9);
                            break;
                    }
                }
                else
                {
                    // With no fitting item, shows the petition panel that holds the creu markers.
                    AudioMar.myAudio.PlayOneShotSound(99);
                    petitionNoia.SetActive(true);
                }

                break;


            //AND ALL KING!
            case "king":
                // Items 9, 10 and 11 each place one corona. Any other selection shows
                // petitionKing.
                if (objectBeenClicked && objectClicked == 9)
                {
                    corona1.SetActive(true);
                    corona1Done = true;
                    PlayerPrefs.SetInt("corona1Done", 1);
                    AudioMar.myAudio.PlayOneShotSound(5);
                    DeleteObject(9, false, false);
                }

                else if (objectBeenClicked && objectClicked == 10)
                {
                    corona2.SetActive(true);
                    corona2Done = true;
                    PlayerPrefs.SetInt("corona2Done", 1);
                    AudioMar.myAudio.PlayOneShotSound(5);
                    DeleteObject(10, false, false);
                }

                else if (objectBeenClicked && objectClicked == 11)
                {
                    corona3.SetActive(true);
                    corona3Done = true;
                    PlayerPrefs.SetInt("corona3Done", 1);
                    AudioMar.myAudio.PlayOneShotSound(5);
                    DeleteObject(11, false, false);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(97);
                    petitionKing.SetActive(true);
                }

                // All three coronas remove colliderKing and show collectible 17.
                if (corona1Done && corona2Done && corona3Done)
                {
                    colliderKing.SetActive(false);
                    chuchesObject[17].SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(100);
                }
                break;


            case "manzana":
                // Stops hei and starts the one-second end timer that Update watches.
                heiScript.heiOn = false;
                theEnd = true;
                theEndCounter.StartTimer();
                break;


            case "gold":
                // The reward is saved, the popup opens without toggling colliders, and the gold is
                // hidden for good through goldOut.
                PlayerPrefs.SetInt("hasGold", 1);
                collidersScript = null;
                OpenPopup(screenGold);
                goldOut = true;
                PlayerPrefs.SetInt("goldOut", 1);
                gold.SetActive(false);
                break;

            case "erizo":
                // Only item 157 is accepted. It saves hasPiña, opens its popup, shows the erizo,
                // and removes the designer collider.
                if (objectBeenClicked && objectClicked == 157)
                {
                    PlayerPrefs.SetInt("hasPiña", 1);
                    collidersScript = null;
                    OpenPopup(screenPiña);
                    erizoOut = true;
                    PlayerPrefs.SetInt("erizoOut", 1);
                    erizo.SetActive(true);
                    colliderDesigner.SetActive(false);
                    DeleteObject(157, false, false);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(94);
                }
                break;
        }
    }






    /// <summary>
    /// Toggles the selection. A click on an empty square does nothing. First click on square 2
    /// highlights it; a click on square 5 restores square 2's sprite and highlights 5; a second
    /// click on 5 clears the selection.
    /// </summary>
    public void ClickedSquare(int squareNumber)
    {
        if (objects[squareNumber] != -1)
        {
            //SONIDO "CLICK"
            AudioMar.myAudio.PlayOneShotSound(4);

            if (!objectBeenClicked)
            {
                objectBeenClicked = true;
                squareClicked = squareNumber;
                objectClicked = objects[squareNumber];

                //PONER UNA AURA
                squareObjectSprite[squareNumber].sprite = objectSpritesList.lightenObject[objects[squareNumber]];
            }
            else
            {
                // The previous selection always loses its highlight before the new choice is
                // handled.
                squareObjectSprite[squareClicked].sprite = objectSpritesList.objectCaught[objects[squareClicked]];

                if (squareNumber != squareClicked)
                {
                    squareClicked = squareNumber;
                    objectClicked = objects[squareNumber];

                    //PONER UNA AURA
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
    /// Skin numbers 10, 11 and 12 also close their matching reward popup; other numbers only change
    /// the skin. The skin is stored on both static holders and in PlayerPrefs before hei is
    /// redrawn.
    /// </summary>
    public void ChangeSkin(int skinNum)
    {
        switch(skinNum)
        {
            case 10:
                ClosePopup(screenOsito, false);
                break;

            case 11:
                ClosePopup(screenGold, false);
                break;

            case 12:
                ClosePopup(screenPiña, false);
                break;
        }

        HeiManager.skinNumber = skinNum;
        PlayerPrefs.SetInt("SkinNumber", skinNum);
        HeiMovement.skinNumber = skinNum;
        heiScript.ChangeColor();
        heiScript.ChangeSprite("down");
    }






    //Es un helper
    public void ChangeScenario(string direction, int newScenari, string where)
    {
        // Replaces the current scenario with another and places hei by entry side.
        // ScenariInitialization must follow the Instantiate so that its child lookups hit the new
        // prefab.
        moveHei = false;
        heiScript.ChangeSprite(direction);
        // Destroy takes effect at the end of the frame; actualScenario is reassigned right after.
        Destroy(actualScenario);

        print(scenaries[newScenari] + "   " + newScenari);
        actualScenario = Instantiate(Resources.Load(scenaries[newScenari]), scenariesParent) as GameObject;

        scenariNumber = newScenari;

        ScenariInitialization(scenariNumber);

        // Saving the index lets InitialScenario reopen the same scenario on the next load.
        PlayerPrefs.SetInt(scenariNumberString, scenariNumber);

        AudioMar.myAudio.ChangeMainSong();
        AudioMar.myAudio.PlayOneShotSound(1);

        heiScript.ChangeColor();

        // Each scenario lists only the entry sides it uses. An unlisted "where" leaves hei at its
        // previous local position, facing as set by direction.
        switch (newScenari)
        {
            case 0:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-4.41f, -1.40f, 0);
                        heiScript.ChangeSprite("front");
                        break;

                    case "up":
                        hei.transform.localPosition = new Vector3(2.5f, 0.1f, 0);
                        heiScript.ChangeSprite("down");
                        break;
                }


                break;

            case 1:
                switch (where)
                {
                    case "right":
                        hei.transform.localPosition = new Vector3(4.37f, -0.96f, 0);
                        heiScript.ChangeSprite("left");
                        break;

                    case "left":
                        hei.transform.localPosition = new Vector3(-4.43f, -1.66f, 0);
                        heiScript.ChangeSprite("right");
                        break;

                    case "up":
                        hei.transform.localPosition = new Vector3(-0.65f, 1.03f, 0);
                        heiScript.ChangeSprite("down");
                        break;

                    case "center":
                        hei.transform.localPosition = new Vector3(-1.03f, -1.15f, 0);
                        heiScript.ChangeSprite("front");
                        break;
                }

                break;

            case 2:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-1.07f, -0.36f, 0);
                        heiScript.ChangeSprite("front");
                        break;

                    case "left":
                        hei.transform.localPosition = new Vector3(-4.29f, -2.41f, 0);
                        heiScript.ChangeSprite("right");
                        break;
                }

                break;

            case 3:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-3.38f, 0.27f, 0);
                        heiScript.ChangeSprite("front");
                        break;

                    case "down":
                        hei.transform.localPosition = new Vector3(-0.45f, -3.3f, 0);
                        heiScript.ChangeSprite("up");
                        break;

                    case "up":
                        hei.transform.localPosition = new Vector3(-0.10f, 1.57f, 0);
                        heiScript.ChangeSprite("down");
                        break;
                }

                break;

            case 4:
                switch (where)
                {
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.39f, -0.39f, 0);
                        heiScript.ChangeSprite("right");
                        break;

                    case "right":
                        hei.transform.localPosition = new Vector3(4.41f, 0.27f, 0);
                        heiScript.ChangeSprite("left");
                        break;

                    case "up":
                        hei.transform.localPosition = new Vector3(0.31f, 1.97f, 0);
                        heiScript.ChangeSprite("down");
                        break;

                    case "down":
                        hei.transform.localPosition = new Vector3(0.88f, -3.37f, 0);
                        heiScript.ChangeSprite("up");
                        break;

                    case "center":
                        hei.transform.localPosition = new Vector3(0.63f, -1.95f, 0);
                        heiScript.ChangeSprite("front");
                        break;
                }

                break;

            case 5:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(0.6f, -2.64f, 0);
                        heiScript.ChangeSprite("front");
                        break;

                    case "down":
                        hei.transform.localPosition = new Vector3(2.26f, -3.34f, 0);
                        heiScript.ChangeSprite("up");
                        break;
                }

                break;

            case 6:
                switch (where)
                {
                    case "right":
                        hei.transform.localPosition = new Vector3(4.39f, -0.37f, 0);
                        heiScript.ChangeSprite("left");
                        break;

                    case "left":
                        hei.transform.localPosition = new Vector3(-4.42f, -0.95f, 0);
                        heiScript.ChangeSprite("right");
                        break;

                    case "center":
                        hei.transform.localPosition = new Vector3(0.26f, -1.57f, 0);
                        heiScript.ChangeSprite("front");
                        break;
                }

                break;

            case 7:
                switch (where)
                {
                    case "down":
                        hei.transform.localPosition = new Vector3(0.07f, -3.36f, 0);
                        heiScript.ChangeSprite("up");
                        break;

                    case "left":
                        hei.transform.localPosition = new Vector3(-4.4f, -0.46f, 0);
                        heiScript.ChangeSprite("right");
                        break;

                    case "center":
                        hei.transform.localPosition = new Vector3(-1.54f, -0.77f, 0);
                        heiScript.ChangeSprite("front");
                        break;
                }

                break;

            case 8:
                switch (where)
                {
                    case "right":
                        hei.transform.localPosition = new Vector3(4.42f, -0.71f, 0);
                        heiScript.ChangeSprite("left");
                        break;

                    case "center":
                        hei.transform.localPosition = new Vector3(3.52f, -1.09f, 0);
                        heiScript.ChangeSprite("front");
                        break;
                }

                break;


            case 9:
                switch (where)
                {
                    case "up":
                        hei.transform.localPosition = new Vector3(-3.68f, 1.95f, 0);
                        heiScript.ChangeSprite("down");
                        break;

                    case "center":
                        hei.transform.localPosition = new Vector3(-3.09f, 0.37f, 0);
                        heiScript.ChangeSprite("front");
                        break;
                }

                break;

        }
    }




}
