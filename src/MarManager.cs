/*
 * Runs one multi-room level. It keeps an inventory of square slots, a set of saved puzzle flags,
 * and the one room prefab that is loaded at a time. Awake orders the slots and rebuilds the
 * inventory and every flag from PlayerPrefs; Start then loads the saved room through
 * InitialScenario or ChangeScenario, and both hand the new prefab to ScenariInitialization, which
 * finds its parts by child index and sets them to match the flags. During play, ClickedSquare sets
 * the static selection (squareClicked, objectClicked, objectBeenClicked), ActivateObject and
 * EndAnimation react to room events, ObjectCaught and MultipleObjectCaught put items into slots,
 * and DeleteObject spends the selected one. Most changes are written to PlayerPrefs as they happen
 * and flushed on each room load, while Update only runs the popup-close delay and, once the end
 * timer has started, marks the level done and changes scene.
 */
using UnityEngine;

public class MarManager : MonoBehaviour
{
    #region PRIVATE_ATTRIBUTES

    /// <summary>
    /// Spawned copy of the ObjectesMar resource. Its LlistesObjects component supplies two sprite
    /// arrays indexed by item id: objectCaught for the normal look and lightenObject for the
    /// selected look. Item ids therefore also serve as sprite indices.
    /// </summary>
    private GameObject objectSprites;
    private LlistesObjects objectSpritesList;

    //To save objects
    private string prefabsDirectionString = "Mar/";
    /// <summary>
    /// Resources path of the sprite list prefab loaded in Awake. prefabsDirectionString above is
    /// the folder prefix for the room prefab paths built in Start.
    /// </summary>
    private string objectsDirection = "ObjectesMar";
    /// <summary>
    /// Inventory slots, sorted so that index j is the Square-tagged object named j. The
    /// SpriteRenderer of each slot's first child is kept at the same index.
    /// </summary>
    private GameObject[] squareObjects;
    private SpriteRenderer[] squareObjectSprite;
    /// <summary>
    /// Selection shared through statics. objectClicked is the selected item id and squareClicked is
    /// its slot index; both are -1 when nothing is selected. objectBeenClicked tells whether a
    /// selection exists.
    /// </summary>
    public static int objectClicked;
    public static int squareClicked;
    public static bool objectBeenClicked;
    /// <summary>
    /// Item id held in each slot, with -1 for an empty slot. It is kept in step with the ObjectMar
    /// plus slot number keys in PlayerPrefs.
    /// </summary>
    int[] objects;

    /// <summary>
    /// PlayerPrefs key names. The item key gets the slot index appended, so slot 3 is stored under
    /// ObjectMar3.
    /// </summary>
    public static string scenariNumberString = "ScenariNumberMar";
    private string objectsNumberString = "NumberOfObjectsMar";
    private string objectString = "ObjectMar";

    public static bool moveHei = true; // To cancel the moves when clicked in other place
    /// <summary>
    /// Index of the loaded room, 0 to 9. When a saved value exists it replaces this field, and a
    /// saved -1, as written by RestartPlayerPrefs, means a new game.
    /// </summary>
    public int scenariNumber;
    /// <summary>
    /// Resources paths of the ten room prefabs, filled in Start.
    /// </summary>
    string[] scenaries = new string[10];

    /// <summary>
    /// The one room prefab instance currently loaded. Every room reference below is taken from its
    /// children.
    /// </summary>
    GameObject actualScenario;


    [HideInInspector] public HeiMovement heiScript;
    GameObject hei;
    public Transform scenariesParent;


    /// <summary>
    /// Countdown that delays handing control back to Hei after a popup closes. ClosePopup resets it
    /// to closeInitialTimer.
    /// </summary>
    float closeTimer;
    float closeInitialTimer;
    [HideInInspector] public bool heiOnAgain = false; // When the popup closes, the hei does not moves

    [HideInInspector] public CollidersToDesactivate collidersScript; // To cancel the hei movements when popup opens and closes

    //The End
    bool theEnd;
    /// <summary>
    /// Delay before the level is left, started once the final action in the last room sets theEnd.
    /// </summary>
    CounterTimer theEndCounter = new CounterTimer();

    // Cursor
    Texture2D cursorTexture;
    CursorMode cursorMode = CursorMode.Auto;
    Vector2 hotSpot = Vector2.zero;

    #endregion

    #region PUBLIC_ATTRIBUTES

    /// <summary>
    /// Static handle to this component, set in Awake, so other scripts can reach the manager
    /// without a search.
    /// </summary>
    public static MarManager managerLevel;

    #endregion

    #region PRIVATE_ATTRIBUTES

    //Globos
    int globoCounter;
    /// <summary>
    /// Balloon stacks. Each counter is how many balloons of that kind are held, and each location
    /// is the one slot the stack occupies. Plain balloons use ids 0 to 7 and inflated ones use 24
    /// to 31; the id in the slot is the base id plus the count minus one.
    /// </summary>
    int globoInflatCounter;
    int locationGlobo;
    int locationGloboInflat;

    /// <summary>
    /// numberOfObjects counts filled slots, maxNumber is the slot count found in Awake, and
    /// locationCorrect is the slot picked by the last free-slot search.
    /// </summary>
    [HideInInspector] public int numberOfObjects;
    [HideInInspector] public int maxNumber;
    [HideInInspector] public int locationCorrect;

    //Objects in scenario 0
    GameObject heiEstirat;
    /// <summary>
    /// Popups opened when a collectible is picked up. ChangeSkin closes them again.
    /// </summary>
    public GameObject screenCargol;
    public GameObject screenTridente;
    public GameObject screenGelatto;


    #region SET1

    /// <summary>
    /// Room 0 state. In this group and every group below, what true means depends on the flag;
    /// PlayerPrefsInitialization shows how each one is read back.
    /// </summary>
    bool plantOut = false;
    bool flowerOut = false;
    bool cuboOut = false;
    bool globo1Out = false;
    bool mandoOut = false;
    GameObject planta;
    GameObject flor;
    GameObject cubuAbaix;
    GameObject cubuAdalt;
    GameObject globo;
    GameObject mando;

    #endregion


    #region SET2
    [HideInInspector] public GameObject laberinto;
    bool globo2Out = false;
    bool gatOut = false;
    bool gelattoOut = false;
    GameObject globo2;
    GameObject gat;
    GameObject gelatto;
    #endregion


    #region SET3
    bool globo3Out = false;
    bool eggOut = false;
    bool eggBrokenOut = false;
    bool cameraOut = false;
    /// <summary>
    /// Movie phase shared with other scripts. The values used here are action and romantic, their
    /// scary variants while the trophy is placed, and recording.
    /// </summary>
    public static string movieState = "action";
    [HideInInspector] public bool trofeoOut = false;
    [HideInInspector] public bool corIsOut = false;
    [HideInInspector] public bool corOut = false;

    bool eggIsOut = false;

    /// <summary>
    /// True while the room 2 camera is in place, and false once it has been picked up.
    /// </summary>
    public static bool cameraActive = false;

    GameObject globo3;
    GameObject egg;
    GameObject eggBroken;
    GameObject pops;
    GameObject popPetit;
    GameObject popPetitPotan;
    GameObject popMitja;
    GameObject camara;
    GameObject camaraOn;
    GameObject cameraOff;
    GameObject trofeu;
    GameObject cor;
    GameObject colliderEscala;
    GameObject colliderCam;

    /// <summary>
    /// Animation helper on the medium pop. It is started when the trophy is placed.
    /// </summary>
    NewPosition popAnimation;
    #endregion


    #region SET4
    [HideInInspector] public bool teleTVOut = false;
    bool globo4Out = false;
    bool mandoTVOut = false;
    bool camaraTVOut = false;
    bool robotOut = false;
    bool pilotaOut = false;
    bool pilotaPOut = false;
    /// <summary>
    /// Screen state shared with TVstates. It is noImage, robot, robot2, pantalla or house, and it
    /// is set when a camera or tele moves or when the robot is repaired.
    /// </summary>
    public static string TVstate = "noImage";

    GameObject colliderTVtele;
    GameObject colliderTV;
    GameObject mandoTV;
    GameObject cameraTV;
    GameObject robot;
    GameObject robotRepare;
    GameObject enchufeTV;
    GameObject enchufeTerraTV;
    GameObject teleTV;
    GameObject pilotaGran;
    GameObject pilota;
    GameObject globo4;
    GameObject colliderTVCamera;
    #endregion


    #region SET5
    [HideInInspector] public bool telePotionOut = false;
    bool globo5Out = false;
    bool keyOut = false;
    bool chucheOut = false;
    bool potionOut = false;
    bool potionFireOut = false;
    bool potionSmallOut = false;
    bool potionSmallTime = false;
    bool potionFireTime = false;
    bool vChucheOut = false;
    bool vCorOut = false;
    bool vHuevoOut = false;
    bool vCerillaOut = false;
    bool vOrOut = false;
    bool vFlorOut = false;
    GameObject key;
    GameObject globo5;
    GameObject chuche;
    GameObject potion;
    GameObject potionFire;
    GameObject potionSmall;
    GameObject colliderPotion;
    GameObject roboto;
    GameObject enchufePotion;
    GameObject enchufeTerraPotion;
    GameObject telePotion;
    GameObject colliderPotionTV;
    GameObject vChuche;
    GameObject vCor;
    GameObject vHuevo;
    GameObject vCerilla;
    GameObject vOr;
    GameObject vFlor;
    GameObject firstCollider;
    GameObject secondCollider;
    GameObject firstPalanca;
    GameObject secondPalanca;
    #endregion


    #region SET6
    [HideInInspector] public bool teleCasaOut = false;
    bool globo6Out = false;
    bool camaraCasaOut = false;
    bool pilaOut = false;
    bool vallaOut = false;
    bool obertOut = false;
    bool tridenteOut = false;
    GameObject colliderCasaTV;
    GameObject enchufeCasa;
    GameObject enchufeTerraCasa;
    GameObject teleCasa;
    GameObject camaraCasa;
    GameObject colliderCasaCamara;
    GameObject pila;
    GameObject valla;
    GameObject baia;
    GameObject casa;
    GameObject casaOberta;
    GameObject colliderPany;
    GameObject serps;
    GameObject globo6;
    GameObject rightColliderCasa;
    GameObject serpTrigger;
    GameObject tridente;

    /// <summary>
    /// Snake animation. ActivateObject crossfades to the SerpXoc, SerpNoPoc or SerpNo clip.
    /// </summary>
    Animation serpsAnimation;
    #endregion


    #region SET7

    bool globo7Out = false;
    bool rocaEsqOut = false;
    bool rocaDreOut = false;
    bool cerillaFocaOut = false;
    bool pilotaFocaOut = false;
    bool globoInflatOut = false;
    bool orTopoOut = false;

    /// <summary>
    /// Mole quest progress. firstRequest is set by the first rock handed over and cleared by the
    /// next one; secondRequest is set when the pick is handed over.
    /// </summary>
    bool firstRequest = false;
    bool secondRequest = false;

    CircleCollider2D cerillaCollider;

    Animation globoInflatAnim;

    GameObject pedidoFoca;
    GameObject pilotaFoca;
    GameObject colliderFoca;
    GameObject cerillaFoca;
    GameObject rocaEsq;
    GameObject rocaDre;
    GameObject topo;
    GameObject globo7;
    GameObject pedidoTopo;
    GameObject colliderRoca;
    GameObject colliderPico;
    GameObject globoInflat;
    GameObject colliderInflador;
    GameObject orTopo;

    #endregion


    #region SET8

    bool globo8Out = false;

    GameObject globo8;

    #endregion

    #region SET9

    /// <summary>
    /// Room 7 parts for the dolphin minigame. The minigame prefab is spawned under minijoc.
    /// </summary>
    GameObject minijoc;
    GameObject dolphPetition;
    [HideInInspector] public bool gameOverDolphin = false;
    [HideInInspector] public GameObject dolphinCollider;
    [HideInInspector] public GameObject aigua;
    public GameObject dolphGamePref;

    #endregion

    #region SET10

    bool trofeuTerraOut = false;
    bool picoTerraOut = false;
    bool cargolTerraOut = false;

    GameObject pico;
    GameObject trofeuTerra;
    GameObject cargol;

    #endregion

    #region SET11

    /// <summary>
    /// Room 8 barricades. Each has a left and a right balloon spot, and a barricade falls once both
    /// of its spots hold a balloon.
    /// </summary>
    bool globo1esq = false;
    bool globo1dre = false;
    bool globo2esq = false;
    bool globo2dre = false;
    bool globo3esq = false;
    bool globo3dre = false;

    GameObject firstBarricada;
    GameObject secondBarricada;
    GameObject thirdBarricada;

    GameObject globo1b;
    GameObject globo2b;
    GameObject globo3b;
    GameObject globo4b;
    GameObject globo5b;
    GameObject globo6b;

    GameObject collGlobo1esq;
    GameObject collGlobo1dre;
    GameObject collGlobo2esq;
    GameObject collGlobo2dre;
    GameObject collGlobo3esq;
    GameObject collGlobo3dre;

    #endregion

    #region SET12
    bool teleEndOut = false;
    bool heiEndOut = false;
    /// <summary>
    /// Whether the cannon in the last room has been lowered. It is saved as soon as the lowering
    /// animation starts, so that animation plays only once.
    /// </summary>
    bool canyoBaixat = false;

    GameObject enchufeEnd;
    GameObject enchufeTerraEnd;
    GameObject teleEnd;
    GameObject colliderEndTV;
    GameObject canyoAdalt;
    GameObject canyoAbaix;
    GameObject colliderPujarCanyo;
    GameObject heiDins;
    GameObject colliderBaixarCanyo;
    GameObject colliderFoc;
    GameObject focPlanta;
    GameObject roboDreta;
    GameObject roboDalt;

    Animation canyoAnim;
    #endregion


    #endregion

    #region PRIVATE_METHODS

    /// <summary>
    /// Runs before Start. The inventory arrays must exist before PlayerPrefsInitialization fills
    /// the slot sprites, and the Hei references are needed later by InitialScenario.
    /// </summary>
    private void Awake()
    {

        if (HeiManager.audioOff)
        {
            // Mutes the first AudioSource found in the scene when audio is switched off globally.
            FindObjectOfType<AudioSource>().mute = true;
        }

        cursorTexture = Resources.Load("Pointer") as Texture2D;
        Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
        // First clean everything if needed
        if (HeiManager.restartMar)
        {
            // The wipe happens before any key is read below, so a restart begins from the reset
            // values. The flag is cleared both in memory and in PlayerPrefs, so the wipe runs only
            // once.
            RestartPlayerPrefs();
            HeiManager.restartMar = false;
            PlayerPrefs.SetInt("restartMar", 0);
        }

        // GetComponent on itself, so managerLevel is this instance.
        managerLevel = GetComponent<MarManager>();
        GameObject[] tempSquareObjects = GameObject.FindGameObjectsWithTag("Square");
        // The slot count is the number of objects tagged Square. The item array and the sprite
        // array are sized to match.
        maxNumber = tempSquareObjects.Length;
        squareObjects = new GameObject[maxNumber];
        squareObjectSprite = new SpriteRenderer[maxNumber];
        objects = new int[maxNumber];

        // OrderSquares also fills squareObjectSprite, which PlayerPrefsInitialization needs.
        squareObjects = OrderSquares(tempSquareObjects);

        for (int i = 0; i < objects.Length; i++)
        {
            // All slots start empty until saved ids are restored.
            objects[i] = -1;
        }


        // The sprite list must be loaded before slots are restored, because restored ids are
        // looked up in it.
        objectSprites = Instantiate(Resources.Load(objectsDirection), this.transform) as GameObject;
        objectSpritesList = objectSprites.GetComponent<LlistesObjects>();


        PlayerPrefsInitialization();

        heiScript = GameObject.FindGameObjectWithTag("Player").GetComponent<HeiMovement>();
        hei = heiScript.gameObject;

        // The lying-down Hei is the second child of the standing Hei's parent. It is shown only at
        // the start of a new game.
        heiEstirat = hei.transform.parent.GetChild(1).gameObject;

    }

    void Start()
    {

        // The selection starts empty each time the scene loads.
        objectBeenClicked = false;
        squareClicked = -1;
        objectClicked = -1;
        // Hei control comes back 0.1 of a second after a popup closes.
        closeInitialTimer = 0.1f;

        heiOnAgain = false;


        //Here I introduce the correct direction to the array of scenaries
        for (int i = 1; i <= scenaries.Length; i++)
        {
            // Index i-1 gets Mar/i, so room 0 is Mar/1 and room 9 is Mar/10.
            scenaries[i - 1] = prefabsDirectionString + i.ToString();
        }

        // This must come after the path loop, because it loads a prefab through these paths.
        InitialScenario();

        theEndCounter.initialTimer = 3f;

        // Control is enabled last, after the room and Hei's position have been set.
        heiScript.heiOn = true;
        moveHei = true;


    }

    /// <summary>
    /// Writes every saved value of this level back to its new-game state. A stored 0 reads back as
    /// the default of each flag, -1 reads back as an empty slot, and -1 as the room number makes
    /// InitialScenario start a new game. The method is static, so it can run without a loaded
    /// manager.
    /// </summary>
    public static void RestartPlayerPrefs()
    {
        PlayerPrefs.SetInt("ScenariNumberMar", -1);

        PlayerPrefs.SetInt("NumberOfObjectsMar", 0);
        // Clears nine slot keys, indices 0 to 8.
        for (int i = 0; i < 9; i++)
        {
            PlayerPrefs.SetInt("ObjectMar" + i.ToString(), -1);
        }

        PlayerPrefs.SetInt("GloboCounter", 0);
        PlayerPrefs.SetInt("LocationGlobo", 0);
        PlayerPrefs.SetInt("GloboInflatCounter", 0);
        PlayerPrefs.SetInt("LocationGloboInflat", 0);


        PlayerPrefs.SetInt("CuboOut", 0);
        PlayerPrefs.SetInt("PlantOut", 0);
        PlayerPrefs.SetInt("Globo1Out", 0);
        PlayerPrefs.SetInt("FlowerOut", 0);
        PlayerPrefs.SetInt("MandoOut", 0);

        PlayerPrefs.SetInt("Globo2Out", 0);
        PlayerPrefs.SetInt("GatOut", 0);

        PlayerPrefs.SetInt("TrofeoOut", 0);
        PlayerPrefs.SetInt("Globo3Out", 0);
        PlayerPrefs.SetInt("CameraOut", 0);
        PlayerPrefs.SetInt("EggOut", 0);
        PlayerPrefs.SetInt("EggIsOut", 0);
        PlayerPrefs.SetInt("EggBrokenOut", 0);
        PlayerPrefs.SetInt("CorOut", 0);
        PlayerPrefs.SetInt("CorIsOut", 0);

        PlayerPrefs.SetInt("Globo4Out", 0);
        PlayerPrefs.SetInt("MandoTVOut", 0);
        PlayerPrefs.SetInt("CamaraTVOut", 0);
        PlayerPrefs.SetInt("RobotOut", 0);
        PlayerPrefs.SetInt("TeleTVOut", 0);
        PlayerPrefs.SetInt("PilotaOut", 0);
        PlayerPrefs.SetInt("PilotaPOut", 0);

        PlayerPrefs.SetInt("KeyOut", 0);
        PlayerPrefs.SetInt("Globo5Out", 0);
        PlayerPrefs.SetInt("ChucheOut", 0);
        PlayerPrefs.SetInt("PotionOut", 0);
        PlayerPrefs.SetInt("PotionSmallOut", 0);
        PlayerPrefs.SetInt("PotionSmallTime", 0);
        PlayerPrefs.SetInt("PotionFireOut", 0);
        PlayerPrefs.SetInt("PotionFireTime", 0);
        PlayerPrefs.SetInt("vChucheOut", 0);
        PlayerPrefs.SetInt("vCorOut", 0);
        PlayerPrefs.SetInt("vHuevoOut", 0);
        PlayerPrefs.SetInt("vCerillaOut", 0);
        PlayerPrefs.SetInt("vOrOut", 0);
        PlayerPrefs.SetInt("vFlorOut", 0);

        PlayerPrefs.SetInt("TeleCasaOut", 0);
        PlayerPrefs.SetInt("TelePotionOut", 0);
        PlayerPrefs.SetInt("Globo6Out", 0);
        PlayerPrefs.SetInt("CamaraCasaOut", 0);
        PlayerPrefs.SetInt("PilaOut", 0);
        PlayerPrefs.SetInt("VallaOut", 0);
        PlayerPrefs.SetInt("ObertOut", 0);

        PlayerPrefs.SetInt("RocaEsqOut", 0);
        PlayerPrefs.SetInt("RocaDreOut", 0);
        PlayerPrefs.SetInt("Globo7Out", 0);
        PlayerPrefs.SetInt("CerillaFocaOut", 0);
        PlayerPrefs.SetInt("PilotaFocaOut", 0);
        PlayerPrefs.SetInt("GloboInflatOut", 0);
        PlayerPrefs.SetInt("OrTopoOut", 0);
        PlayerPrefs.SetInt("FirstRequest", 0);
        PlayerPrefs.SetInt("SecondRequest", 0);

        PlayerPrefs.SetInt("Globo8Out", 0);

        PlayerPrefs.SetInt("GameOverDolphin", 0);

        PlayerPrefs.SetInt("TrofeuTerraOut", 0);
        PlayerPrefs.SetInt("PicoTerraOut", 0);
        PlayerPrefs.SetInt("CargolTerraOut", 0);

        PlayerPrefs.SetInt("Globo1esq", 0);
        PlayerPrefs.SetInt("Globo1dre", 0);
        PlayerPrefs.SetInt("Globo2esq", 0);
        PlayerPrefs.SetInt("Globo2dre", 0);
        PlayerPrefs.SetInt("Globo3esq", 0);
        PlayerPrefs.SetInt("Globo3dre", 0);


        PlayerPrefs.SetInt("TeleEndOut", 0);
        PlayerPrefs.SetInt("HeiEndOut", 0);
        PlayerPrefs.SetInt("CanyoBaixat", 0);

        // The string states are reset to their default text rather than to zero.
        PlayerPrefs.SetString("MovieState", "action");
        PlayerPrefs.SetString("TVstate", "noImage");
        PlayerPrefs.SetInt("tridenteOut", 0);
        PlayerPrefs.SetInt("gelattoOut", 0);
    }

    /// <summary>
    /// Copies saved values into fields. Two encodings are used: for some flags a stored 1 means
    /// true, and for others the field starts true and a stored 1 makes it false. Each read must
    /// match the writes elsewhere. For example, FlowerOut is stored 0 when the flower is picked up
    /// and 1 when the flower appears, so flowerOut is true both for a missing key and for a
    /// picked-up flower.
    /// </summary>
    void PlayerPrefsInitialization()
    {
        if (PlayerPrefs.HasKey(scenariNumberString))
        {
            // Without a key, scenariNumber keeps its Inspector value.
            scenariNumber = PlayerPrefs.GetInt(scenariNumberString);
        }

        if (PlayerPrefs.HasKey(objectsNumberString))
        {
            numberOfObjects = PlayerPrefs.GetInt(objectsNumberString);
            for (int i = 0; i < maxNumber; i ++)
            {
                // A missing key reads as 0, which passes the -1 test, so it is HasKey that rejects
                // it. Only real ids are restored.
                if(PlayerPrefs.GetInt(objectString + i.ToString()) != -1 && PlayerPrefs.HasKey(objectString + i.ToString()))
                {
                    objects[i] = PlayerPrefs.GetInt(objectString + i.ToString());
                    // The sprite is chosen by item id.
                    squareObjectSprite[i].sprite = objectSpritesList.objectCaught[objects[i]];
                }
            }
        }
        else
        {
            numberOfObjects = 0;
        }

        // Counters and locations keep their field defaults when no key exists.
        if (PlayerPrefs.HasKey("GloboCounter"))
        {
            globoCounter = PlayerPrefs.GetInt("GloboCounter");
        }

        if (PlayerPrefs.HasKey("LocationGlobo"))
        {
            locationGlobo = PlayerPrefs.GetInt("LocationGlobo");
        }

        if (PlayerPrefs.HasKey("GloboInflatCounter"))
        {
            globoInflatCounter = PlayerPrefs.GetInt("GloboInflatCounter");
        }
        if (PlayerPrefs.HasKey("LocationGloboInflat"))
        {
            locationGloboInflat = PlayerPrefs.GetInt("LocationGloboInflat");
        }



        // Normal encoding: a stored 1 means true.
        cuboOut = false;
        if (PlayerPrefs.GetInt("CuboOut") == 1)
        {
            cuboOut = true;
        }

        plantOut = false;
        if (PlayerPrefs.GetInt("PlantOut") == 1)
        {
            plantOut = true;
        }

        globo1Out = false;
        if (PlayerPrefs.GetInt("Globo1Out") == 1)
        {
            globo1Out = true;
        }

        // Reverse encoding: the flag starts true and a stored 1 turns it false. Here, false means
        // the flower is lying in room 0.
        flowerOut = true;
        if (PlayerPrefs.GetInt("FlowerOut") == 1)
        {
            flowerOut = false;
        }

        mandoOut = true;
        if (PlayerPrefs.GetInt("MandoOut") == 1)
        {
            mandoOut = false;
        }

        globo2Out = false;
        if (PlayerPrefs.GetInt("Globo2Out") == 1)
        {
            globo2Out = true;
        }

        gatOut = false;
        if (PlayerPrefs.GetInt("GatOut") == 1)
        {
            gatOut = true;
        }

        gelattoOut = false;
        if (PlayerPrefs.GetInt("gelattoOut") == 1)
        {
            gelattoOut = true;
        }

        // trofeoOut is reverse encoded, so false means the trophy is placed in room 2.
        trofeoOut = true;
        if (PlayerPrefs.GetInt("TrofeoOut") == 1)
        {
            trofeoOut = false;
        }

        // The movie phase is loaded and then made scary again if the trophy is placed. The scary
        // variants follow from TrofeoOut and are not saved themselves.
        movieState = "action";
        if (PlayerPrefs.HasKey("MovieState"))
        {
            movieState = PlayerPrefs.GetString("MovieState");
        }

        // Example: a saved romantic phase with TrofeoOut 1 gives trofeoOut false and movieState
        // scaryRomantic.
        if (movieState == "romantic" && trofeoOut == false)
        {
            movieState = "scaryRomantic";
        }

        if (movieState == "action" && trofeoOut == false)
        {
            movieState = "scaryAction";
        }

        globo3Out = false;
        if (PlayerPrefs.GetInt("Globo3Out") == 1)
        {
            globo3Out = true;
        }

        // cameraActive follows the camera: it is true unless the camera has been taken.
        cameraOut = false;
        cameraActive = true;
        if (PlayerPrefs.GetInt("CameraOut") == 1)
        {
            cameraOut = true;
            cameraActive = false;
        }

        // eggOut is reverse encoded, so false means the egg is out and not yet broken. eggIsOut
        // uses the normal encoding and is set once, at the first trophy placement.
        eggOut = true;
        if (PlayerPrefs.GetInt("EggOut") == 1)
        {
            eggOut = false;
        }

        eggIsOut = false;
        if (PlayerPrefs.GetInt("EggIsOut") == 1)
        {
            eggIsOut = true;
        }

        eggBrokenOut = true;
        if (PlayerPrefs.GetInt("EggBrokenOut") == 1)
        {
            eggBrokenOut = false;
        }

        corOut = true;
        if (PlayerPrefs.GetInt("CorOut") == 1)
        {
            corOut = false;
        }


        corIsOut = false;
        if (PlayerPrefs.GetInt("CorIsOut") == 1)
        {
            corIsOut = true;
        }

        globo4Out = true;
        if (PlayerPrefs.GetInt("Globo4Out") == 1)
        {
            globo4Out = false;
        }

        mandoTVOut = true;
        if (PlayerPrefs.GetInt("MandoTVOut") == 1)
        {
            mandoTVOut = false;
        }

        camaraTVOut = true;
        if (PlayerPrefs.GetInt("CamaraTVOut") == 1)
        {
            camaraTVOut = false;
        }

        // robotOut uses the normal encoding and becomes true once the robot is repaired.
        robotOut = false;
        if (PlayerPrefs.GetInt("RobotOut") == 1)
        {
            robotOut = true;
        }

        teleTVOut = false;
        if (PlayerPrefs.GetInt("TeleTVOut") == 1)
        {
            teleTVOut = true;
        }

        pilotaOut = false;
        if (PlayerPrefs.GetInt("PilotaOut") == 1)
        {
            pilotaOut = true;
        }

        pilotaPOut = true;
        if (PlayerPrefs.GetInt("PilotaPOut") == 1)
        {
            pilotaPOut = false;
        }

        // TVstate defaults to noImage. ScenariInitialization for room 3 may rewrite it from the
        // camera and robot flags.
        TVstate = "noImage";
        if (PlayerPrefs.HasKey("TVstate"))
        {
            TVstate = PlayerPrefs.GetString("TVstate");
        }
        keyOut = false;
        if (PlayerPrefs.GetInt("KeyOut") == 1)
        {
            keyOut = true;
        }

        globo5Out = false;
        if (PlayerPrefs.GetInt("Globo5Out") == 1)
        {
            globo5Out = true;
        }

        chucheOut = false;
        if (PlayerPrefs.GetInt("ChucheOut") == 1)
        {
            chucheOut = true;
        }

        potionOut = false;
        if (PlayerPrefs.GetInt("PotionOut") == 1)
        {
            potionOut = true;
        }

        potionSmallOut = true;
        if (PlayerPrefs.GetInt("PotionSmallOut") == 1)
        {
            potionSmallOut = false;
        }

        potionFireOut = true;
        if (PlayerPrefs.GetInt("PotionFireOut") == 1)
        {
            potionFireOut = false;
        }

        telePotionOut = true;
        if (PlayerPrefs.GetInt("TelePotionOut") == 1)
        {
            telePotionOut = false;
        }

        // potionSmallTime is reverse encoded while potionFireTime uses the normal encoding, which
        // matches how the lever handlers write them.
        potionSmallTime = true;
        if (PlayerPrefs.GetInt("PotionSmallTime") == 1)
        {
            potionSmallTime = false;
        }

        potionFireTime = false;
        if (PlayerPrefs.GetInt("PotionFireTime") == 1)
        {
            potionFireTime = true;
        }

        vChucheOut = true;
        if (PlayerPrefs.GetInt("vChucheOut") == 1)
        {
            vChucheOut = false;
        }

        vCorOut = true;
        if (PlayerPrefs.GetInt("vCorOut") == 1)
        {
            vCorOut = false;
        }

        vHuevoOut = true;
        if (PlayerPrefs.GetInt("vHuevoOut") == 1)
        {
            vHuevoOut = false;
        }

        vCerillaOut = true;
        if (PlayerPrefs.GetInt("vCerillaOut") == 1)
        {
            vCerillaOut = false;
        }

        vOrOut = true;
        if (PlayerPrefs.GetInt("vOrOut") == 1)
        {
            vOrOut = false;
        }

        vFlorOut = true;
        if (PlayerPrefs.GetInt("vFlorOut") == 1)
        {
            vFlorOut = false;
        }
        
        teleCasaOut = true;
        if (PlayerPrefs.GetInt("TeleCasaOut") == 1)
        {
            teleCasaOut = false;
        }

        globo6Out = false;
        if (PlayerPrefs.GetInt("Globo6Out") == 1)
        {
            globo6Out = true;
        }

        camaraCasaOut = true;
        if (PlayerPrefs.GetInt("CamaraCasaOut") == 1)
        {
            camaraCasaOut = false;
        }

        pilaOut = true;
        if (PlayerPrefs.GetInt("PilaOut") == 1)
        {
            pilaOut = false;
        }
        
        // The fence and open-house flags use the normal encoding.
        vallaOut = false;
        if (PlayerPrefs.GetInt("VallaOut") == 1)
        {
            vallaOut = true;
        }

        obertOut = false;
        if (PlayerPrefs.GetInt("ObertOut") == 1)
        {
            obertOut = true;
        }

        tridenteOut = false;
        if (PlayerPrefs.GetInt("tridenteOut") == 1)
        {
            tridenteOut = true;
        }

        rocaEsqOut = false;
        if (PlayerPrefs.GetInt("RocaEsqOut") == 1)
        {
            rocaEsqOut = true;
        }

        rocaDreOut = false;
        if (PlayerPrefs.GetInt("RocaDreOut") == 1)
        {
            rocaDreOut = true;
        }

        globo7Out = true;
        if (PlayerPrefs.GetInt("Globo7Out") == 1)
        {
            globo7Out = false;
        }

        cerillaFocaOut = false;
        if (PlayerPrefs.GetInt("CerillaFocaOut") == 1)
        {
            cerillaFocaOut = true;
        }

        pilotaFocaOut = true;
        if (PlayerPrefs.GetInt("PilotaFocaOut") == 1)
        {
            pilotaFocaOut = false;
        }

        globoInflatOut = true;
        if (PlayerPrefs.GetInt("GloboInflatOut") == 1)
        {
            globoInflatOut = false;
        }

        orTopoOut = true;
        if (PlayerPrefs.GetInt("OrTopoOut") == 1)
        {
            orTopoOut = false;
        }

        firstRequest = false;
        if (PlayerPrefs.GetInt("FirstRequest") == 1)
        {
            firstRequest = true;
        }

        secondRequest = false;
        if (PlayerPrefs.GetInt("SecondRequest") == 1)
        {
            secondRequest = true;
        }

        globo8Out = false;
        if (PlayerPrefs.GetInt("Globo8Out") == 1)
        {
            globo8Out = true;
        }

        gameOverDolphin = false;
        if (PlayerPrefs.GetInt("GameOverDolphin") == 1)
        {
            gameOverDolphin = true;
        }
        
        trofeuTerraOut = false;
        if (PlayerPrefs.GetInt("TrofeuTerraOut") == 1)
        {
            trofeuTerraOut = true;
        }

        picoTerraOut = false;
        if (PlayerPrefs.GetInt("PicoTerraOut") == 1)
        {
            picoTerraOut = true;
        }
        cargolTerraOut = false;
        if (PlayerPrefs.GetInt("CargolTerraOut") == 1)
        {
            cargolTerraOut = true;
        }

        globo1esq = false;
        if (PlayerPrefs.GetInt("Globo1esq") == 1)
        {
            globo1esq = true;
        }

        globo1dre = false;
        if (PlayerPrefs.GetInt("Globo1dre") == 1)
        {
            globo1dre = true;
        }

        globo2esq = false;
        if (PlayerPrefs.GetInt("Globo2esq") == 1)
        {
            globo2esq = true;
        }

        globo2dre = false;
        if (PlayerPrefs.GetInt("Globo2dre") == 1)
        {
            globo2dre = true;
        }

        globo3esq = false;
        if (PlayerPrefs.GetInt("Globo3esq") == 1)
        {
            globo3esq = true;
        }

        globo3dre = false;
        if (PlayerPrefs.GetInt("Globo3dre") == 1)
        {
            globo3dre = true;
        }

        // Both end-room flags are reverse encoded. teleEndOut false means the tele is plugged in,
        // and heiEndOut false means Hei is inside the cannon.
        teleEndOut = true;
        if (PlayerPrefs.GetInt("TeleEndOut") == 1)
        {
            teleEndOut = false;
        }

        heiEndOut = true;
        if (PlayerPrefs.GetInt("HeiEndOut") == 1)
        {
            heiEndOut = false;
        }

        canyoBaixat = false;
        if (PlayerPrefs.GetInt("CanyoBaixat") == 1)
        {
            canyoBaixat = true;
        }
    }

    /// <summary>
    /// Loads the first room of a session. A scenariNumber of -1 starts a new game in room 0 with
    /// the lying Hei shown. Any other value reloads the saved room through ChangeScenario with the
    /// center entry point.
    /// </summary>
    public void InitialScenario()
    {
        if (scenariNumber == -1)
        {
            heiEstirat.SetActive(true);
            
            // The standing Hei is hidden but is still positioned and turned right, ready for when
            // it is shown.
            hei.SetActive(false);

            actualScenario = Instantiate(Resources.Load(scenaries[0]), scenariesParent) as GameObject;
            scenariNumber = 0;
            ScenariInitialization(scenariNumber);
            // Room 0 is saved at once, so a reload after this point no longer counts as a new
            // game.
            PlayerPrefs.SetInt(scenariNumberString, scenariNumber);
            // Starting spot of the standing Hei in room 0.
            hei.transform.localPosition = new Vector3(-3.4f, -2.44f, 0f);
            heiScript.ChangeSprite("right");
        }
        else
        {
            // The down direction is only a first sprite; the center case of ChangeScenario then
            // sets the position and facing.
            ChangeScenario("down", scenariNumber, "center");
        }
    }

    /// <summary>
    /// Takes the newly spawned actualScenario, stores references to its parts and applies the saved
    /// flags to them. Parts are found by fixed child indices, so reordering the children of a room
    /// prefab breaks the matching case. Flags only switch parts away from how the prefab loads, so
    /// the prefab's own active states stand for untouched progress. References for other rooms keep
    /// their old values, and methods that use them assume their room is loaded.
    /// </summary>
    void ScenariInitialization(int scenariNumber)
    {
        // Saving here flushes all pending PlayerPrefs writes each time a room is loaded.
        PlayerPrefs.Save();

        // Cancels any walk in progress, so Hei does not carry it on into the new room.
        moveHei = false;

        switch (scenariNumber)
        {
            case 0:

                // GLOBO
                globo = actualScenario.transform.GetChild(4).gameObject;

                // GATNETO I PLANTA BICHO
                planta = actualScenario.transform.GetChild(5).gameObject;
                flor = actualScenario.transform.GetChild(6).gameObject;

                // CUBS
                cubuAbaix = actualScenario.transform.GetChild(2).gameObject;
                cubuAdalt = actualScenario.transform.GetChild(3).gameObject;
                mando = actualScenario.transform.GetChild(7).gameObject;

                if (globo1Out)
                {
                    globo.SetActive(false);
                }

                // If the cube has been moved up, the remote under it appears unless it has already
                // been taken.
                if (cuboOut)
                {
                    cubuAbaix.SetActive(false);
                    cubuAdalt.SetActive(true);
                    if (!mandoOut)
                    {
                        mando.SetActive(true);
                    }
                }

                // If the plant has been removed, the flower appears unless it has already been
                // taken.
                if (plantOut)
                {
                    planta.SetActive(false);
                    if (!flowerOut)
                    {
                        flor.SetActive(true);
                    }
                }

                break;

            case 1:
                // LABERINT
                laberinto = actualScenario.transform.GetChild(3).gameObject;
                // Room 1 sets the collider toggler that OpenPopup and ClosePopup use, and room 3
                // sets its own. The balloon and the cat sit inside this labyrinth child.
                collidersScript = laberinto.GetComponent<CollidersToDesactivate>();

                // GLOBO
                globo2 = actualScenario.transform.GetChild(3).GetChild(1).gameObject;

                // GAT I GELATTO
                gat = actualScenario.transform.GetChild(3).GetChild(2).gameObject;

                // GELATTO
                gelatto = actualScenario.transform.GetChild(4).gameObject;


                if (globo2Out)
                {
                    globo2.SetActive(false);
                }

                if (gatOut)
                {
                    gat.SetActive(false);
                }

                if (gelattoOut)
                {
                    gelatto.SetActive(false);
                }


                break;



            case 2:

                // GLOBO
                globo3 = actualScenario.transform.GetChild(5).gameObject;

                // HUEVO
                egg = actualScenario.transform.GetChild(2).gameObject;

                // HUEVO TROZOS
                eggBroken = actualScenario.transform.GetChild(3).gameObject;

                // POP
                pops = actualScenario.transform.GetChild(7).gameObject;
                popPetit = actualScenario.transform.GetChild(7).GetChild(0).gameObject;
                popPetitPotan = actualScenario.transform.GetChild(7).GetChild(2).gameObject;
                popMitja = actualScenario.transform.GetChild(7).GetChild(1).gameObject;



                // CAMARA

                camara = actualScenario.transform.GetChild(0).gameObject;
                camaraOn = actualScenario.transform.GetChild(0).GetChild(0).gameObject;
                cameraOff = actualScenario.transform.GetChild(0).GetChild(1).gameObject;

                //TROFEO
                trofeu = actualScenario.transform.GetChild(6).gameObject;

                // CORAZÓN
                cor = actualScenario.transform.GetChild(4).gameObject;

                // Colliders
                colliderEscala = actualScenario.transform.GetChild(1).GetChild(0).gameObject;
                colliderCam = actualScenario.transform.GetChild(1).GetChild(1).gameObject;

                // popAnimation is taken before pops may be hidden below.
                popAnimation = popMitja.GetComponent<NewPosition>();

                // The egg appears only after the first trophy placement has set eggIsOut, only
                // before the egg has broken, and only while the movie is in a scary phase.
                if (eggIsOut == true && eggOut == false)
                {
                    if(movieState == "scaryRomantic" || movieState == "scaryAction")
                    {
                        egg.SetActive(true);
                    }    
                }
                if (eggBrokenOut == false)
                {
                    eggBroken.SetActive(true);
                }


                // If the object has already been caught
                if (globo3Out == true)
                {
                    globo3.SetActive(false);
                }

                // When the trophy is in place it is shown and the ladder collider is turned off.
                if (trofeoOut == false)
                {
                    trofeu.SetActive(true);
                    colliderEscala.SetActive(false);
                }

                // When the camera has been taken, the camera and the pops are hidden and the empty
                // camera spot becomes clickable.
                if (cameraOut == true)
                {
                    camara.SetActive(false);
                    pops.SetActive(false);
                    colliderCam.SetActive(true);
                    cameraActive = false;
                }

                else
                {
                    // When the camera is present, parts follow the movie phase. Recording shows
                    // the switched-off camera and hides the pops; romantic swaps the small pop and
                    // may show the heart; the scary phases hide the medium pop.
                    if(movieState == "recording")
                    {
                        cameraOff.SetActive(true);
                        camaraOn.SetActive(false);
                        pops.SetActive(false);
                    }
                    else if (movieState == "romantic")
                    {
                        popPetit.SetActive(false);
                        popPetitPotan.SetActive(true);

                        // The heart shows when it has come out and has not been taken.
                        if (corIsOut == true && corOut == false)
                        {
                            cor.SetActive(true);
                        }

                    }
                    else if (movieState == "scaryRomantic" || movieState == "scaryAction")
                    {
                        popMitja.SetActive(false);
                    }
                }
                break;

            case 3:

                // COLLIDERS
                colliderTVtele = actualScenario.transform.GetChild(11).gameObject;
                colliderTV = actualScenario.transform.GetChild(0).GetChild(0).gameObject;
                // Collider toggler for this room, used by OpenPopup and ClosePopup.
                collidersScript = actualScenario.transform.GetChild(12).GetComponent<CollidersToDesactivate>();

                // MANDO TV
                mandoTV = actualScenario.transform.GetChild(1).gameObject;

                // CAMERA
                cameraTV = actualScenario.transform.GetChild(2).GetChild(0).gameObject;

                // ROBOT 
                robot = actualScenario.transform.GetChild(3).gameObject;
                robotRepare = actualScenario.transform.GetChild(4).gameObject;

                // TELE LLUNY
                enchufeTV = actualScenario.transform.GetChild(5).gameObject;
                enchufeTerraTV = actualScenario.transform.GetChild(6).gameObject;
                teleTV = actualScenario.transform.GetChild(7).gameObject;

                // PILOTA
                pilotaGran = actualScenario.transform.GetChild(8).gameObject;
                pilota = actualScenario.transform.GetChild(9).gameObject;

                // GLOBO

                globo4 = actualScenario.transform.GetChild(10).gameObject;

                // COLLIDER CAMERA
                colliderTVCamera = actualScenario.transform.GetChild(2).GetChild(1).gameObject;


                // If the object has already been caught
                if (globo4Out == false)
                {
                    globo4.SetActive(true);
                }

                if (mandoTVOut == false)
                {
                    mandoTV.SetActive(true);
                    colliderTV.SetActive(false);
                }

                // A camera placed here makes the screen show the robot, or robot2 once robotOut is
                // set.
                if (camaraTVOut == false)
                {
                    cameraTV.SetActive(true);
                    colliderTVCamera.SetActive(false);
                    TVstate = "robot";
                    if (robotOut)
                    {
                        TVstate = "robot2";
                    }
                }

                if (robotOut == true)
                {
                    robot.SetActive(false);
                    robotRepare.SetActive(true);
                }
                // teleTVOut true means the tele has been taken, so its spot collider and the floor
                // plug are shown. Otherwise the tele is in place and its screen is refreshed from
                // TVstate.
                if (teleTVOut == true)
                {
                    colliderTVtele.SetActive(true);
                    teleTV.SetActive(false);
                    enchufeTV.SetActive(false);
                    enchufeTerraTV.SetActive(true);
                }
                else
                {
                    TVstates.ChangeScreen();
                }
                if (pilotaOut == true)
                {
                    pilotaGran.SetActive(false);
                }
                // pilotaPOut is reverse encoded, so false means the small ball is out.
                if (pilotaPOut == false)
                {
                    pilota.SetActive(true);
                }




                break;

            case 4:

                // GRIFO
                key = actualScenario.transform.GetChild(0).gameObject;

                // GLOBO
                globo5 = actualScenario.transform.GetChild(1).gameObject;

                // CHUCHES
                chuche = actualScenario.transform.GetChild(2).gameObject;

                // POCIONES
                potion = actualScenario.transform.GetChild(3).gameObject;
                potionSmall = actualScenario.transform.GetChild(4).gameObject;
                potionFire = actualScenario.transform.GetChild(5).gameObject;
                colliderPotion = actualScenario.transform.GetChild(6).gameObject;

                // ROBOT
                roboto = actualScenario.transform.GetChild(7).gameObject;

                // TV LLUNYANA
                enchufePotion = actualScenario.transform.GetChild(9).GetChild(0).gameObject;
                enchufeTerraPotion = actualScenario.transform.GetChild(9).GetChild(1).gameObject;
                telePotion = actualScenario.transform.GetChild(9).GetChild(2).gameObject;
                colliderPotionTV = actualScenario.transform.GetChild(9).GetChild(3).gameObject;

                // ELEMENTS POCIONS
                vChuche = actualScenario.transform.GetChild(10).gameObject;
                vCor = actualScenario.transform.GetChild(11).gameObject;
                vHuevo = actualScenario.transform.GetChild(12).gameObject;

                vCerilla = actualScenario.transform.GetChild(13).gameObject;
                vFlor = actualScenario.transform.GetChild(14).gameObject;
                vOr = actualScenario.transform.GetChild(15).gameObject;

                // Colliders per veure els Elements
                firstCollider = actualScenario.transform.GetChild(16).gameObject;
                secondCollider = actualScenario.transform.GetChild(17).gameObject;

                // PALANCAS
                firstPalanca = actualScenario.transform.GetChild(18).gameObject;
                secondPalanca = actualScenario.transform.GetChild(19).gameObject;


                // If the object has already been caught
                if (keyOut == true)
                {
                    // The key, balloon, sweets and plain potion use the normal encoding: true
                    // means taken, so the part is hidden.
                    key.SetActive(false);
                }

                if (globo5Out == true)
                {
                    globo5.SetActive(false);
                }

                if (chucheOut == true)
                {
                    chuche.SetActive(false);
                }
 
                if (potionOut == true)
                {
                    potion.SetActive(false);
                }
                // The fire and small potions are reverse encoded: false means the potion is
                // standing in the room.
                if (potionFireOut == false)
                {
                    potionFire.SetActive(true);
                }
                if (potionSmallOut == false)
                {
                    potionSmall.SetActive(true);
                }
                // The potion spot collider is on only when none of the three potion variants is
                // standing there.
                if (potionOut == true && potionFireOut == true && potionSmallOut == true)
                {
                    colliderPotion.SetActive(true);
                }

                // A repaired robot is no longer shown in this room.
                if (robotOut == true)
                {
                    roboto.SetActive(false);
                }

                // When the tele is plugged in, it is shown with its plug and its empty spot
                // collider is off.
                if (telePotionOut == false)
                {
                    colliderPotionTV.SetActive(false);
                    telePotion.SetActive(true);
                    enchufePotion.SetActive(true);
                    enchufeTerraPotion.SetActive(false);
                }

                // First brewing phase: the ingredients already put in are shown, along with the
                // first collider and lever.
                if (potionSmallTime == true)
                {
                    if (vChucheOut == false)
                    {
                        vChuche.SetActive(true);
                    }

                    if (vCorOut == false)
                    {
                        vCor.SetActive(true);
                    }

                    if (vHuevoOut == false)
                    {
                        vHuevo.SetActive(true);
                    }

                    // The first collider and lever appear with this phase whether or not any
                    // ingredient is in yet.
                    firstCollider.SetActive(true);
                    firstPalanca.SetActive(true);

                }

                // Second brewing phase, which follows the same pattern with the other three
                // ingredients.
                if (potionFireTime == true)
                {
                    if (vCerillaOut == false)
                    {
                        vCerilla.SetActive(true);
                    }

                    if (vOrOut == false)
                    {
                        vOr.SetActive(true);
                    }

                    if (vFlorOut == false)
                    {
                        vFlor.SetActive(true);
                    }

                    secondCollider.SetActive(true);
                    secondPalanca.SetActive(true);
                }
                break;

            case 5:

                camaraCasa = actualScenario.transform.GetChild(0).GetChild(0).gameObject;
                colliderCasaCamara = actualScenario.transform.GetChild(0).GetChild(1).gameObject;

                enchufeCasa = actualScenario.transform.GetChild(1).GetChild(0).gameObject;
                enchufeTerraCasa = actualScenario.transform.GetChild(1).GetChild(1).gameObject;
                teleCasa = actualScenario.transform.GetChild(1).GetChild(2).gameObject;
                colliderCasaTV = actualScenario.transform.GetChild(1).GetChild(3).gameObject;

                casa = actualScenario.transform.GetChild(2).gameObject;
                casaOberta = actualScenario.transform.GetChild(3).gameObject;

                pila = actualScenario.transform.GetChild(4).gameObject;

                colliderPany = actualScenario.transform.GetChild(5).gameObject;

                valla = actualScenario.transform.GetChild(6).gameObject;
                baia = actualScenario.transform.GetChild(7).gameObject;

                globo6 = actualScenario.transform.GetChild(8).gameObject;

                serps = actualScenario.transform.GetChild(9).gameObject;

                rightColliderCasa = actualScenario.transform.GetChild(10).gameObject;

                serpsAnimation = serps.GetComponent<Animation>();

                serpTrigger = actualScenario.transform.GetChild(11).gameObject;

                tridente = actualScenario.transform.GetChild(12).gameObject;

                // The tele and the camera of this room are reverse encoded: false means placed.
                if (teleCasaOut == false)
                {
                    enchufeCasa.SetActive(true);
                    enchufeTerraCasa.SetActive(false);
                    teleCasa.SetActive(true);
                    colliderCasaTV.SetActive(false);
                }

                if (globo6Out == true)
                {
                    globo6.SetActive(false);
                }

                if (camaraCasaOut == false)
                {
                    camaraCasa.SetActive(true);
                    colliderCasaCamara.SetActive(false);
                }

                if (pilaOut == false)
                {
                    pila.SetActive(true);
                }

                // With the fence gone, the gap and the right exit collider are shown.
                if (vallaOut == true)
                {
                    valla.SetActive(false);
                    baia.SetActive(true);
                    rightColliderCasa.SetActive(true);
                }

                // With the house open, the open sprite is shown and both the lock collider and the
                // snake trigger are off.
                if (obertOut == true)
                {
                    casa.SetActive(false);
                    casaOberta.SetActive(true);
                    colliderPany.SetActive(false);

                    serpTrigger.SetActive(false);
                }

                if (tridenteOut == true)
                {
                    tridente.SetActive(false);
                }

                break;


            case 6:

                pedidoFoca = actualScenario.transform.GetChild(0).GetChild(0).gameObject;
                pilotaFoca = actualScenario.transform.GetChild(0).GetChild(1).gameObject;
                colliderFoca = actualScenario.transform.GetChild(0).GetChild(2).gameObject;

                cerillaFoca = actualScenario.transform.GetChild(1).gameObject;
                // The match collider is kept so it can be enabled once the seal gets its ball.
                cerillaCollider = cerillaFoca.GetComponent<CircleCollider2D>();

                rocaEsq = actualScenario.transform.GetChild(2).gameObject;

                rocaDre = actualScenario.transform.GetChild(3).gameObject;

                topo = actualScenario.transform.GetChild(4).GetChild(0).gameObject;
                globo7 = actualScenario.transform.GetChild(4).GetChild(1).gameObject;
                pedidoTopo = actualScenario.transform.GetChild(4).GetChild(2).gameObject;
                colliderRoca = actualScenario.transform.GetChild(4).GetChild(3).gameObject;
                colliderPico = actualScenario.transform.GetChild(4).GetChild(4).gameObject;

                globoInflat = actualScenario.transform.GetChild(5).gameObject;
                globoInflatAnim = globoInflat.GetComponent<Animation>();

                colliderInflador = actualScenario.transform.GetChild(6).GetChild(0).gameObject;

                orTopo = actualScenario.transform.GetChild(7).gameObject;

                if (rocaEsqOut == true)
                {
                    rocaEsq.SetActive(false);
                }

                if (rocaDreOut == true)
                {
                    rocaDre.SetActive(false);
                }

                // Once the seal has its ball, the ball is shown, the match collider is enabled and
                // the seal's own collider is off.
                if (pilotaFocaOut == false)
                {
                    cerillaCollider.enabled = true;
                    pilotaFoca.SetActive(true);
                    colliderFoca.SetActive(false);
                }

                // The match has already been taken from the seal.
                if (cerillaFocaOut == true)
                {
                    cerillaFoca.SetActive(false);
                }

                // Mole state. After only the first request, the mole waits for the pick; after
                // only the second request, the mole stays visible. In both cases the rock collider
                // is off.
                if (firstRequest == true && secondRequest == false)
                {
                    topo.SetActive(true);
                    colliderPico.SetActive(true);
                    colliderRoca.SetActive(false);
                }
                else if (secondRequest == true && firstRequest == false)
                {
                    topo.SetActive(true);
                    colliderRoca.SetActive(false);
                }

                // The gold is reverse encoded: false means it lies in the room after the pick has
                // been given.
                if (orTopoOut == false)
                {
                    orTopo.SetActive(true);
                }

                // When a balloon has been placed on the mole's spot, it is shown and the rock
                // collider is off.
                if (globo7Out == false)
                {
                    colliderRoca.SetActive(false);
                    globo7.SetActive(true);
                }

                // When the inflated balloon is still on the inflator, it is shown with its
                // animation playing.
                if (globoInflatOut == false)
                {
                    globoInflat.SetActive(true);
                    globoInflatAnim.Play();
                }

                break;

            case 7:
                globo8 = actualScenario.transform.GetChild(0).gameObject;
                aigua = actualScenario.transform.GetChild(1).gameObject;
                minijoc = actualScenario.transform.GetChild(2).gameObject;

                dolphinCollider = actualScenario.transform.GetChild(3).gameObject;

                dolphPetition = actualScenario.transform.GetChild(4).gameObject;

                if (globo8Out == true)
                {
                    globo8.SetActive(false);
                }
                // Once the minigame is finished, its collider and the water are hidden.
                if (gameOverDolphin == true)
                {
                    dolphinCollider.SetActive(false);
                    aigua.SetActive(false);
                }
                break;


            case 8:
                pico = actualScenario.transform.GetChild(4).gameObject;
                trofeuTerra = actualScenario.transform.GetChild(3).gameObject;
                cargol = actualScenario.transform.GetChild(5).gameObject;

                firstBarricada = actualScenario.transform.GetChild(0).gameObject;
                globo1b = actualScenario.transform.GetChild(0).GetChild(0).gameObject;
                globo2b = actualScenario.transform.GetChild(0).GetChild(1).gameObject;
                collGlobo1esq = actualScenario.transform.GetChild(0).GetChild(2).gameObject;
                collGlobo1dre = actualScenario.transform.GetChild(0).GetChild(3).gameObject;

                secondBarricada = actualScenario.transform.GetChild(1).gameObject;
                globo3b = actualScenario.transform.GetChild(1).GetChild(0).gameObject;
                globo4b = actualScenario.transform.GetChild(1).GetChild(1).gameObject;
                collGlobo2esq = actualScenario.transform.GetChild(1).GetChild(2).gameObject;
                collGlobo2dre = actualScenario.transform.GetChild(1).GetChild(3).gameObject;

                thirdBarricada = actualScenario.transform.GetChild(2).gameObject;
                globo5b = actualScenario.transform.GetChild(2).GetChild(0).gameObject;
                globo6b = actualScenario.transform.GetChild(2).GetChild(1).gameObject;
                collGlobo3esq = actualScenario.transform.GetChild(2).GetChild(2).gameObject;
                collGlobo3dre = actualScenario.transform.GetChild(2).GetChild(3).gameObject;

                if (trofeuTerraOut == true)
                {
                    trofeuTerra.SetActive(false);
                }
                if (picoTerraOut == true)
                {
                    pico.SetActive(false);
                }
                if (cargolTerraOut == true)
                {
                    cargol.SetActive(false);
                }

                // For each barricade, two placed balloons hide the barricade, and one placed
                // balloon shows that side and hides that side's collider. Example: left only shows
                // globo1b and hides collGlobo1esq.
                if(globo1esq == true)
                {
                    if(globo1dre == true)
                    {
                        firstBarricada.SetActive(false);
                    }
                    else
                    {
                        globo1b.SetActive(true);
                        collGlobo1esq.SetActive(false);
                    }
                }
                else
                {
                    if(globo1dre == true)
                    {
                        globo2b.SetActive(true);
                        collGlobo1dre.SetActive(false);
                    }
                }

                if (globo2esq == true)
                {
                    if (globo2dre == true)
                    {
                        secondBarricada.SetActive(false);
                    }
                    else
                    {
                        globo3b.SetActive(true);
                        collGlobo2esq.SetActive(false);
                    }
                }
                else
                {
                    if (globo2dre == true)
                    {
                        globo4b.SetActive(true);
                        collGlobo2dre.SetActive(false);
                    }
                }


                if (globo3esq == true)
                {
                    if (globo3dre == true)
                    {
                        thirdBarricada.SetActive(false);
                    }
                    else
                    {
                        globo5b.SetActive(true);
                        collGlobo3esq.SetActive(false);
                    }
                }
                else
                {
                    if (globo3dre == true)
                    {
                        globo6b.SetActive(true);
                        collGlobo3dre.SetActive(false);
                    }
                }
                break;


            case 9:
                enchufeEnd = actualScenario.transform.GetChild(0).GetChild(0).gameObject;
                enchufeTerraEnd = actualScenario.transform.GetChild(0).GetChild(1).gameObject;
                teleEnd = actualScenario.transform.GetChild(0).GetChild(2).gameObject;
                colliderEndTV = actualScenario.transform.GetChild(0).GetChild(3).gameObject;

                canyoAdalt = actualScenario.transform.GetChild(1).GetChild(0).gameObject;
                canyoAbaix = actualScenario.transform.GetChild(1).GetChild(2).gameObject;
                colliderPujarCanyo = actualScenario.transform.GetChild(2).gameObject;
                heiDins = actualScenario.transform.GetChild(3).gameObject;
                colliderBaixarCanyo = actualScenario.transform.GetChild(4).gameObject;
                colliderFoc = actualScenario.transform.GetChild(5).gameObject;
                focPlanta = actualScenario.transform.GetChild(6).gameObject;

                roboDreta = actualScenario.transform.GetChild(7).gameObject;
                roboDalt = actualScenario.transform.GetChild(8).gameObject;

                // Animation on the cannon's parent, played when the cannon is lowered.
                canyoAnim = actualScenario.transform.GetChild(1).GetComponent<Animation>();


                // If the canyo has already been put down
                if (canyoBaixat)
                {
                    // If the cannon is already lowered, the robot is moved up, the cannon is shown
                    // down, and the climb-in collider is on.
                    roboDreta.SetActive(false);
                    roboDalt.SetActive(true);
                    canyoAbaix.SetActive(true);
                    canyoAdalt.SetActive(false);
                    colliderPujarCanyo.SetActive(true);
                }

                if (teleEndOut == false)
                {
                    // When the tele is plugged in here, it is shown with its wall plug and its
                    // empty spot is off.
                    enchufeEnd.SetActive(true);
                    enchufeTerraEnd.SetActive(false);
                    teleEnd.SetActive(true);
                    colliderEndTV.SetActive(false);


                    // If the animation of putting down the canyo has to be done when entering in the last scene
                    if (canyoBaixat == false && TVstate == "robot2")
                    {
                        // Saved before the animation plays, so the lowering does not repeat on the
                        // next entry.
                        PlayerPrefs.SetInt("CanyoBaixat", 1);
                        canyoBaixat = true;

                        canyoAnim.Play();
                        colliderPujarCanyo.SetActive(true);
                        roboDreta.SetActive(false);
                        roboDalt.SetActive(true);
                    }
                }

                // If Hei is inside the canyo
                if (heiEndOut == false)
                {
                    // With Hei inside the cannon, the standing Hei is hidden and the exit and fire
                    // colliders are on.
                    colliderPujarCanyo.SetActive(false);
                    colliderBaixarCanyo.SetActive(true);
                    colliderFoc.SetActive(true);
                    heiDins.SetActive(true);
                    hei.SetActive(false);
                }

                break;


            default:
                break;
        }

    }


    // Update is called once per frame
    void Update()
    {
        // To avoid a fast change after closing a popup
        if (heiOnAgain == true)
        {
            // Counts down the closeTimer that ClosePopup set. When it reaches 0, Hei control is
            // restored, so the click that closed the popup does not also move Hei.
            closeTimer = closeTimer - Time.deltaTime;
            if (closeTimer <= 0)
            {
                heiOnAgain = false;
                heiScript.heiOn = true;
            }
        }

        // After doing the last movement
        if (theEnd == true)
        {
            // ActivateObject foc sets theEnd and starts the counter; the counter is polled here
            // each frame until its end flag is raised.
            theEndCounter.UpdateTimer();
            if (theEndCounter.end == true)
            {
                print("THE END");
                // Marks the level done and sets restartMar, so the next visit wipes this level's
                // progress through RestartPlayerPrefs, then loads scene 7.
                HeiManager.levelMarDone = true;
                PlayerPrefs.SetInt("levelMarDone", 1);
                HeiManager.imageNum = 1;

                HeiManager.restartMar = true;
                PlayerPrefs.SetInt("restartMar", 1);
                ChangeScene.Change(7);
            }
        }

    }

    /// <summary>
    /// Adds one item to the first empty slot. Some ids also update room flags first, and placement
    /// ids are turned into the inventory id that gets stored: 99 becomes 35, 100 and 101 become 13,
    /// 120 to 122 become 15, 200 becomes 20, 888 becomes 18 and 999 becomes 19. When every slot is
    /// counted as full, only a message is printed and nothing changes.
    /// </summary>
    public void ObjectCaught(int objectNumber)
    {
        if (numberOfObjects < maxNumber)
        {
            bool alreadyPlayed = false;
            switch (objectNumber)
            {
                case 8:
                    flowerOut = true;
                    // Reverse encoding: a picked-up flower is stored as 0 and read back as
                    // flowerOut true.
                    PlayerPrefs.SetInt("FlowerOut", 0);
                    break;
                case 9:
                    gatOut = true;
                    PlayerPrefs.SetInt("GatOut", 1);
                    break;
                case 10:
                    mandoOut = true;
                    PlayerPrefs.SetInt("MandoOut", 0);
                    break;
                case 11:
                    eggBrokenOut = true;
                    PlayerPrefs.SetInt("EggBrokenOut", 0);
                    break;
                case 12:
                    corOut = true;
                    PlayerPrefs.SetInt("CorOut", 0);
                    break;
                case 13:
                    // When the camera is taken from room 2, its spot becomes clickable and the
                    // screen loses its image.
                    cameraOut = true;
                    PlayerPrefs.SetInt("CameraOut", 1);
                    cameraActive = false;
                    colliderCam.SetActive(true);
                    TVstate = "noImage";
                    PlayerPrefs.SetString("TVstate", TVstate);
                    break;
                case 14:
                    pilotaPOut = true;
                    PlayerPrefs.SetInt("PilotaPOut", 0);
                    break;
                case 15:
                    // When the tele is taken from room 3, the tele and its wall plug are hidden
                    // and the floor plug and empty spot are shown.
                    teleTVOut = true;
                    PlayerPrefs.SetInt("TeleTVOut", 1);
                    colliderTVtele.SetActive(true);
                    teleTV.SetActive(false);
                    enchufeTerraTV.SetActive(true);
                    enchufeTV.SetActive(false);
                    break;
                case 16:
                    keyOut = true;
                    PlayerPrefs.SetInt("KeyOut", 1);
                    break;
                case 17:
                    chucheOut = true;
                    PlayerPrefs.SetInt("ChucheOut", 1);
                    break;
                case 18:
                    potionSmallOut = true;
                    PlayerPrefs.SetInt("PotionSmallOut", 0);
                    // Taking any potion opens the potion spot.
                    colliderPotion.SetActive(true);
                    break;
                case 19:
                    potionFireOut = true;
                    PlayerPrefs.SetInt("PotionFireOut", 0);
                    colliderPotion.SetActive(true);
                    break;
                case 20:
                    potionOut = true;
                    PlayerPrefs.SetInt("PotionOut", 1);
                    colliderPotion.SetActive(true);
                    break;
                case 21:
                    pilaOut = true;
                    PlayerPrefs.SetInt("PilaOut", 0);
                    break;
                case 22:
                    rocaEsqOut = true;
                    PlayerPrefs.SetInt("RocaEsqOut", 1);
                    // Rocks also disappear from the room at once.
                    rocaEsq.SetActive(false);
                    break;
                case 23:
                    rocaDreOut = true;
                    PlayerPrefs.SetInt("RocaDreOut", 1);
                    rocaDre.SetActive(false);
                    break;
                case 32:
                    cerillaFocaOut = true;
                    PlayerPrefs.SetInt("CerillaFocaOut", 1);
                    break;
                case 33:
                    orTopoOut = true;
                    PlayerPrefs.SetInt("OrTopoOut", 0);
                    break;
                case 35:
                    trofeuTerraOut = true;
                    PlayerPrefs.SetInt("TrofeuTerraOut", 1);
                    break;
                case 36:
                    picoTerraOut = true;
                    PlayerPrefs.SetInt("PicoTerraOut", 1);
                    break;
                case 99:
                    // The trophy is taken back. Item 35 is stored, the ladder collider returns,
                    // and a scary movie phase reverts to its plain form.
                    trofeoOut = true;
                    PlayerPrefs.SetInt("TrofeoOut", 0);
                    objectNumber = 35;
                    colliderEscala.SetActive(true);

                    if(movieState == "scaryRomantic")
                    {
                        movieState = "romantic";
                    }
                    else if(movieState == "scaryAction")
                    {
                        movieState = "action";
                    }

                    break;

                case 100:
                    // The camera is taken from room 3 and stored as item 13, like the room 2
                    // camera. The screen is refreshed only if this room's tele is plugged in.
                    camaraTVOut = true;
                    PlayerPrefs.SetInt("CamaraTVOut", 0);
                    colliderTVCamera.SetActive(true);
                    objectNumber = 13;
                    TVstate = "noImage";
                    PlayerPrefs.SetString("TVstate", TVstate);
                    if (teleTVOut == false)
                    {
                        TVstates.ChangeScreen();
                    }
                    cameraTV.SetActive(false);
                    break;

                case 101:
                    // The camera is taken from the house. If the house is still closed, the snake
                    // trigger is turned back on.
                    camaraCasaOut = true;
                    PlayerPrefs.SetInt("CamaraCasaOut", 0);
                    colliderCasaCamara.SetActive(true);
                    objectNumber = 13;

                    TVstate = "noImage";
                    PlayerPrefs.SetString("TVstate", TVstate);

                    if (teleCasaOut == false)
                    {
                        TVstates.ChangeScreen();
                    }
                    camaraCasa.SetActive(false);

                    if(obertOut == false)
                    {
                        serpTrigger.SetActive(true);
                    }
                    break;

                case 120:
                    // Teles taken from rooms 4, 5 and 9 all become item 15.
                    telePotionOut = true;
                    PlayerPrefs.SetInt("TelePotionOut", 0);
                    colliderPotionTV.SetActive(true);
                    telePotion.SetActive(false);
                    enchufeTerraPotion.SetActive(true);
                    enchufePotion.SetActive(false);
                    objectNumber = 15;
                    break;
                case 121:
                    teleCasaOut = true;
                    PlayerPrefs.SetInt("TeleCasaOut", 0);
                    colliderCasaTV.SetActive(true);
                    teleCasa.SetActive(false);
                    enchufeTerraCasa.SetActive(true);
                    enchufeCasa.SetActive(false);
                    objectNumber = 15;
                    if (obertOut == false)
                    {
                        serpTrigger.SetActive(true);
                    }
                    break;
                case 122:
                    teleEndOut = true;
                    PlayerPrefs.SetInt("TeleEndOut", 0);
                    colliderEndTV.SetActive(true);
                    teleEnd.SetActive(false);
                    enchufeTerraEnd.SetActive(true);
                    enchufeEnd.SetActive(false);
                    objectNumber = 15;
                    break;
                case 200:
                    // These ids store an item without touching any flag. DeleteObject case 18 uses
                    // 200 to hand item 20 back.
                    objectNumber = 20;
                    break;
                case 888:
                    objectNumber = 18;
                    break;
                case 999:
                    objectNumber = 19;
                    break;
                default:
                    break;
            }


            if(alreadyPlayed == false)
            {
                // The pickup sound 0 plays for every id that passes the slot check.
                AudioMar.myAudio.PlayOneShotSound(0);
            }

            // The first empty slot is used. Example: objects [5, -1, 7, -1] gives slot 1. If no
            // slot holds -1, locationCorrect keeps its last value.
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

            numberOfObjects++;
            // The count and the slot are saved at once; the room flags above were saved in their
            // own cases.
            PlayerPrefs.SetInt(objectsNumberString, numberOfObjects);
            PlayerPrefs.SetInt(objectString + locationCorrect.ToString(), objectNumber);

            //If  the hei is moving, when the scenary is changed, the hei goes back
            moveHei = false;
        }
        else
        {
            print("Too many objects.");
        }
    }

    /// <summary>
    /// Adds a balloon to a stack that takes one slot. Ids 0 to 7 join the plain stack and 24 joins
    /// the inflated stack. The first balloon takes a free slot, and later ones only change that
    /// slot's id to the base id plus the count. The slot-count check applies even when no new slot
    /// is needed, so a full inventory also refuses balloons. Ids outside both ranges play the sound
    /// and store nothing.
    /// </summary>
    public void MultipleObjectCaught(int objectNumber)
    {
        if (numberOfObjects < maxNumber)
        {
            AudioMar.myAudio.PlayOneShotSound(0);

            switch (objectNumber)
            {
                case 0:
                    globo1Out = true;
                    PlayerPrefs.SetInt("Globo1Out", 1);
                    break;
                case 1:
                    globo2Out = true;
                    PlayerPrefs.SetInt("Globo2Out", 1);
                    break;
                case 2:
                    globo3Out = true;
                    PlayerPrefs.SetInt("Globo3Out", 1);
                    break;
                case 3:
                    globo4Out = true;
                    // Globo4Out and Globo7Out are reverse encoded, so 0 marks them as taken.
                    PlayerPrefs.SetInt("Globo4Out", 0);
                    break;
                case 4:
                    globo5Out = true;
                    PlayerPrefs.SetInt("Globo5Out", 1);
                    break;
                case 5:
                    globo6Out = true;
                    PlayerPrefs.SetInt("Globo6Out", 1);
                    break;
                case 6:
                    globo7Out = true;
                    PlayerPrefs.SetInt("Globo7Out", 0);
                    break;
                case 7:
                    globo8Out = true;
                    PlayerPrefs.SetInt("Globo8Out", 1);
                    break;



                case 24:
                    // The inflated balloon is taken from the inflator. Its children are reset and
                    // it is hidden, and the inflator spot becomes clickable.
                    globoInflatOut = true;
                    PlayerPrefs.SetInt("GloboInflatOut", 0);
                    colliderInflador.SetActive(true);

                    globoInflat.transform.GetChild(0).gameObject.SetActive(true);
                    globoInflat.transform.GetChild(1).gameObject.SetActive(false);
                    globoInflat.SetActive(false);
                    break;
                default:
                    break;
            }

            int globoObjectCount = -1;
            int defaultGloboNumber = -1;
            // Picks the counter and base id of the stack the balloon joins. Both stay -1
            // otherwise, and -1 matches neither branch below.
            if (objectNumber >= 0 && objectNumber <= 7)
            {
                globoObjectCount = globoCounter;
                defaultGloboNumber = 0;
            }
            else if (objectNumber >= 24 && objectNumber <= 31)
            {
                globoObjectCount = globoInflatCounter;
                defaultGloboNumber = 24;
            }


            // Cleared for every balloon that passes the slot check, including ids that store
            // nothing.
            moveHei = false;

            // Empty stack: a free slot is taken, the base id is stored in it, and the slot is
            // remembered.
            if (globoObjectCount == 0)
            {
                for (int j = 0; j < maxNumber; j++)
                {
                    if (objects[j] == -1)
                    {
                        locationCorrect = j;
                        break;
                    }
                }
                objects[locationCorrect] = defaultGloboNumber;
                squareObjectSprite[locationCorrect].sprite = objectSpritesList.objectCaught[defaultGloboNumber];

                numberOfObjects++;
                PlayerPrefs.SetInt(objectsNumberString, numberOfObjects);
                PlayerPrefs.SetInt(objectString + locationCorrect.ToString(), defaultGloboNumber);




                // We save the number of balls caught and the location of the first one
                switch (defaultGloboNumber)
                {
                    case 0:
                        // The slot of the new stack is saved, so later balloons and the inflator
                        // can still find it after a reload.
                        locationGlobo = locationCorrect;
                        globoCounter++;
                        PlayerPrefs.SetInt("GloboCounter", globoCounter);
                        PlayerPrefs.SetInt("LocationGlobo", locationGlobo);
                        break;

                    case 24:
                        locationGloboInflat = locationCorrect;
                        globoInflatCounter++;
                        PlayerPrefs.SetInt("GloboInflatCounter", globoInflatCounter);
                        PlayerPrefs.SetInt("LocationGloboInflat", locationGloboInflat);
                        break;
                }




            }
            else
            {
                // Existing stack: the slot id becomes the base id plus the count before the count
                // is raised. Example: a plain count of 2 sets the slot to id 2 and the count to 3.
                // numberOfObjects does not change.
                switch (defaultGloboNumber)
                {
                    case 0:

                        objects[locationGlobo] = defaultGloboNumber + globoCounter;
                        squareObjectSprite[locationGlobo].sprite = objectSpritesList.objectCaught[defaultGloboNumber + globoCounter];
                        PlayerPrefs.SetInt(objectString + locationGlobo.ToString(), defaultGloboNumber + globoCounter);

                        globoCounter++;
                        PlayerPrefs.SetInt("GloboCounter", globoCounter);
                        break;

                    case 24:
                        objects[locationGloboInflat] = defaultGloboNumber + globoInflatCounter;
                        squareObjectSprite[locationGloboInflat].sprite = objectSpritesList.objectCaught[defaultGloboNumber + globoInflatCounter];
                        PlayerPrefs.SetInt(objectString + locationGloboInflat.ToString(), defaultGloboNumber + globoInflatCounter);

                        globoInflatCounter++;
                        PlayerPrefs.SetInt("GloboInflatCounter", globoInflatCounter);
                        break;

                }


            }
        }
    }

  
    /// <summary>
    /// Uses up the selected inventory item and applies its effect. objectInteract picks the effect
    /// and may differ from the item id. squareClicked must hold the selected slot; with its reset
    /// value -1 the array access throws. The slot is emptied and uncounted first, so a nested
    /// ObjectCaught call (case 18) can reuse the same slot, even with every slot full.
    /// </summary>
    public void DeleteObject(int objectInteract)
    {
        objectBeenClicked = false;
        // The slot is cleared and saved before the switch, so any nested ObjectCaught call finds
        // it free.
        squareObjectSprite[squareClicked].sprite = null;
        objects[squareClicked] = -1;
        PlayerPrefs.SetInt(objectString + squareClicked.ToString(), -1);
        // The count drops here. ObjectCaught may raise it again in case 18, and the final value is
        // saved after the switch.
        numberOfObjects--;

        bool alreadyPlayed = false;
        // Each case uses the scene references of the room that raised the event, and those
        // references are set only while their room is loaded. alreadyPlayed marks the cases that
        // play their own sound instead of the default one.
        switch (objectInteract)
        {
            case 9:
                // Item 9 on the cube moves the cube up and shows the remote. MandoOut 1 is the
                // reverse-encoded value for a remote lying out.
                cuboOut = true;
                mandoOut = false;
                PlayerPrefs.SetInt("CuboOut", 1);
                PlayerPrefs.SetInt("MandoOut", 1);
                cubuAbaix.SetActive(false);
                cubuAdalt.SetActive(true);
                mando.SetActive(true);
                alreadyPlayed = true;

                AudioMar.myAudio.PlayOneShotSound(16);
                break;
            case 10:
                // The remote is put back in room 3.
                mandoTVOut = false;
                PlayerPrefs.SetInt("MandoTVOut", 1);
                mandoTV.SetActive(true);
                break;
            case 13:
                // The camera is returned to room 2: it is shown, its spot is closed, and the
                // screen state becomes pantalla, refreshed if room 3's tele is plugged in.
                cameraOut = false;
                cameraActive = true;
                PlayerPrefs.SetInt("CameraOut", 0);
                camara.SetActive(true);
                colliderCam.SetActive(false);
                TVstate = "pantalla";
                PlayerPrefs.SetString("TVstate", TVstate);

                if (teleTVOut == false)
                {
                    TVstates.ChangeScreen();
                }
                break;
            case 14:
                // The ball is given to the seal. ActivateObject foca plays its own sound after
                // this as well.
                cerillaCollider.enabled = true;
                pilotaFoca.SetActive(true);
                pilotaFocaOut = false;
                PlayerPrefs.SetInt("PilotaFocaOut", 1);
                colliderFoca.SetActive(false);
                break;
            case 15:
                // The tele is plugged back in room 3. Its first child is switched on before the
                // screen is refreshed.
                teleTVOut = false;
                PlayerPrefs.SetInt("TeleTVOut", 0);
                colliderTVtele.SetActive(false);
                teleTV.SetActive(true);
                teleTV.transform.GetChild(0).gameObject.SetActive(true);
                enchufeTerraTV.SetActive(false);
                enchufeTV.SetActive(true);
                TVstates.ChangeScreen();

                alreadyPlayed = true;
                AudioMar.myAudio.PlayOneShotSound(19);
                break;
            case 16:
                // The key opens the house and releases the battery, which is shown at once.
                obertOut = true;
                PlayerPrefs.SetInt("ObertOut", 1);
                casa.SetActive(false);
                casaOberta.SetActive(true);
                colliderPany.SetActive(false);

                pilaOut = false;
                PlayerPrefs.SetInt("PilaOut", 1);
                pila.SetActive(true);

                alreadyPlayed = true;
                AudioMar.myAudio.PlayOneShotSound(31);
                break;

            case 18:
                // Item 18 is used in room 3: the big ball is removed, the small ball and the
                // balloon are shown, and item 20 is handed back through ObjectCaught(200), which
                // can reuse the slot just freed.
                globo4Out = false;
                pilotaOut = true;
                pilotaPOut = false;
                PlayerPrefs.SetInt("Globo4Out", 1);
                PlayerPrefs.SetInt("PilotaOut", 1);
                PlayerPrefs.SetInt("PilotaPOut", 1);
                pilotaGran.SetActive(false);
                pilota.SetActive(true);
                globo4.SetActive(true);
                ObjectCaught(200);

                alreadyPlayed = true;
                AudioMar.myAudio.PlayOneShotSound(37);
                break;

            case 21:
                // The fence is removed, which opens the right exit.
                vallaOut = true;
                PlayerPrefs.SetInt("VallaOut", 1);
                valla.SetActive(false);
                baia.SetActive(true);
                rightColliderCasa.SetActive(true);
                alreadyPlayed = true;
                AudioMar.myAudio.PlayOneShotSound(43);
                break;

            case 34:
                // The plant is removed and the flower is shown. PlantOut uses the normal encoding
                // and FlowerOut the reverse one.
                plantOut = true;
                flowerOut = false;
                PlayerPrefs.SetInt("PlantOut", 1);
                PlayerPrefs.SetInt("FlowerOut", 1);
                planta.SetActive(false);
                flor.SetActive(true);
                alreadyPlayed = true;
                AudioMar.myAudio.PlayOneShotSound(27);
                break;

            case 35:
                // The trophy is placed. The first placement also marks the egg as out and may show
                // it. trofeoOut is cleared in memory while TrofeoOut 1 is saved, as its reverse
                // encoding requires.
                trofeoOut = false;

                if(eggIsOut == false)
                {
                    eggIsOut = true;
                    PlayerPrefs.SetInt("EggIsOut", 1);
                    eggOut = false;
                    PlayerPrefs.SetInt("EggOut", 1);

                    // The egg shows only while the movie is not recording and the pops are
                    // visible.
                    if (movieState != "recording" && pops.activeSelf == true)
                    {
                        egg.SetActive(true);
                    }
                }

                // The pop animation also needs the medium pop to still be active.
                if (movieState != "recording" && pops.activeSelf == true && popAnimation.gameObject.activeSelf == true)
                {
                    popAnimation.StartAnimation();
                    alreadyPlayed = true;
                    AudioMar.myAudio.PlayOneShotSound(44);



                    if (eggOut == false)
                    {
                        egg.SetActive(true);
                    }
                }

                // Saved after the egg and pop checks. The trophy is shown and the ladder collider
                // is off, the same as at room load.
                PlayerPrefs.SetInt("TrofeoOut", 1);
                trofeu.SetActive(true);
                colliderEscala.SetActive(false);



                // Plain phases become scary while the trophy stands; ObjectCaught 99 undoes this.
                if(movieState == "romantic")
                {
                    movieState = "scaryRomantic";
                }
                else if(movieState == "action")
                {
                    movieState = "scaryAction";
                }


                break;

            case 36:
                // The pick is given to the mole. The gold appears, secondRequest is saved, and the
                // rock collider returns while the pick collider and the mole are hidden.
                orTopoOut = false;
                PlayerPrefs.SetInt("OrTopoOut", 1);
                orTopo.SetActive(true);

                secondRequest = true;
                PlayerPrefs.SetInt("SecondRequest", 1);

                colliderRoca.SetActive(true);
                colliderPico.SetActive(false);
                topo.SetActive(false);
                alreadyPlayed = true;
                AudioMar.myAudio.PlayOneShotSound(28);
                break;

            case 120:
                // The potion variants are placed back in room 4: 120 is the small potion, 121 the
                // fire potion and 122 the plain potion. Each one closes the potion spot. These ids
                // mean something different from ObjectCaught's 120 to 122.
                potionSmallOut = false;
                PlayerPrefs.SetInt("PotionSmallOut", 1);
                potionSmall.SetActive(true);
                colliderPotion.SetActive(false);
                break;

            case 121:
                potionFireOut = false;
                PlayerPrefs.SetInt("PotionFireOut", 1);
                potionFire.SetActive(true);
                colliderPotion.SetActive(false);
                break;

            case 122:
                potionOut = false;
                PlayerPrefs.SetInt("PotionOut", 0);
                potion.SetActive(true);
                colliderPotion.SetActive(false);
                break;

            case 150:

                // Teles plugged in rooms 4, 5 and 9 follow one pattern: the spot is closed, the
                // tele and its first child are shown, the wall plug is on, the screen is
                // refreshed, and the plug sound plays.
                telePotionOut = false;
                PlayerPrefs.SetInt("TelePotionOut", 1);
                colliderPotionTV.SetActive(false);
                telePotion.SetActive(true);
                telePotion.transform.GetChild(0).gameObject.SetActive(true);
                enchufeTerraPotion.SetActive(false);
                enchufePotion.SetActive(true);
                TVstates.ChangeScreen();

                alreadyPlayed = true;
                AudioMar.myAudio.PlayOneShotSound(19);
                break;

            case 151:
                teleCasaOut = false;
                PlayerPrefs.SetInt("TeleCasaOut", 1);
                colliderCasaTV.SetActive(false);
                teleCasa.SetActive(true);
                teleCasa.transform.GetChild(0).gameObject.SetActive(true);
                enchufeTerraCasa.SetActive(false);
                enchufeCasa.SetActive(true);
                TVstates.ChangeScreen();

                alreadyPlayed = true;
                AudioMar.myAudio.PlayOneShotSound(19);
                break;

            // 152 is the placement id of the end-scene tele, after 150 for the potion-scene tele
            // and 151 for the house tele.
            case 152:
                teleEndOut = false;
                PlayerPrefs.SetInt("TeleEndOut", 1);
                colliderEndTV.SetActive(false);
                teleEnd.SetActive(true);
                teleEnd.transform.GetChild(0).gameObject.SetActive(true);
                enchufeTerraEnd.SetActive(false);
                enchufeEnd.SetActive(true);
                TVstates.ChangeScreen();

                // Lowers the cannon when the screen shows the repaired robot while the movie is
                // recording. It is saved first, so ScenariInitialization does not replay it.
                if (TVstate == "robot2" && movieState == "recording" && canyoBaixat == false)
                {
                    AudioMar.myAudio.PlayOneShotSound(41);
                    PlayerPrefs.SetInt("CanyoBaixat", 1);
                    canyoBaixat = true;

                    canyoAnim.Play();
                    colliderPujarCanyo.SetActive(true);
                    roboDreta.SetActive(false);
                    roboDalt.SetActive(true);
                }


                alreadyPlayed = true;
                AudioMar.myAudio.PlayOneShotSound(19);
                break;

            case 99:
                // The camera is placed in room 3. The screen shows robot, or robot2 once the robot
                // is repaired.
                camaraTVOut = false;
                PlayerPrefs.SetInt("CamaraTVOut", 1);

                if(robotOut == false)
                {
                    TVstate = "robot";
                }    
                else
                {
                    TVstate = "robot2";
                }
                // TVstate is saved before the screen is refreshed.
                PlayerPrefs.SetString("TVstate", TVstate);

                cameraTV.SetActive(true);
                colliderTVCamera.SetActive(false);
                if (teleTVOut == false)
                {
                    TVstates.ChangeScreen();
                }
                break;

            case 100:
                // The camera is placed in the house. The screen shows house, refreshed if the
                // house tele is plugged in.
                camaraCasaOut = false;
                PlayerPrefs.SetInt("CamaraCasaOut", 1);

                TVstate = "house";
                PlayerPrefs.SetString("TVstate", TVstate);

                camaraCasa.SetActive(true);
                colliderCasaCamara.SetActive(false);


                if (teleCasaOut == false)
                {
                    TVstates.ChangeScreen();
                }
                break;

            default:
                break;
        }

        if (alreadyPlayed == false)
        {
            // Default use sound for cases without their own sound, unknown ids included.
            AudioMar.myAudio.PlayOneShotSound(5);
        }
        // The selection is cleared and the count saved after the switch, so a nested ObjectCaught
        // call is included in the count.
        squareClicked = -1;
        objectClicked = -1;
        PlayerPrefs.SetInt(objectsNumberString, numberOfObjects);

        //If  the hei is moving, when the scenary is changed, the hei goes back
        moveHei = false;
    }


    /// <summary>
    /// Returns the slots sorted by name, so the object named 0 lands at index 0 and so on, and
    /// fills squareObjectSprite with the renderer of each slot's first child. Example: objects
    /// found in the order 2, 0, 1 come back as 0, 1, 2. A number with no matching name leaves a
    /// null entry. The method writes into squareObjectSprite, so that array must exist first.
    /// </summary>
    GameObject[] OrderSquares(GameObject[] squareObjects)
    {
        GameObject[] newSquareObjects = new GameObject[squareObjects.Length];

        for (int j = 0; j < newSquareObjects.Length; j++)
        {
            for (int i = 0; i < squareObjects.Length; i++)
            {
                if (squareObjects[i].name == j.ToString())
                {
                    newSquareObjects[j] = squareObjects[i];
                    squareObjectSprite[j] = newSquareObjects[j].transform.GetChild(0).GetComponent<SpriteRenderer>();
                    break;
                }
            }
        }
        return newSquareObjects;
    }

    /// <summary>
    /// Stops Hei control and shows the popup. The room's colliders are switched off while it is
    /// open.
    /// </summary>
    public void OpenPopup(GameObject popup)
    {
        heiScript.heiOn = false;
        popup.SetActive(true);

        // We deactivate the colliders because it can be used with the mouse and the arrows at thetime
        if (collidersScript != null)
        {
            // A reference left over from a destroyed room compares equal to null under Unity's
            // overloaded comparison, so rooms without a toggler skip this step.
            collidersScript.DesactivateColliders();
        }
    }

    /// <summary>
    /// Hides the popup and starts the short delay before Update gives Hei control back. restartMini
    /// also resets the position held by HeiMiniMovement.
    /// </summary>
    public void ClosePopup(GameObject popup, bool restartMini)
    {
        // We activate the colliders because the popup has been closed
        if (collidersScript != null)
        {
            collidersScript.ActivateColliders();
        }

        // heiOnAgain and closeTimer together drive the countdown in Update.
        heiOnAgain = true;
        closeTimer = closeInitialTimer;
        popup.SetActive(false);
        if (restartMini == true)
        {
            HeiMiniMovement.RestartPosition();
        }
        AudioMar.myAudio.PlayOneShotSound(3);
    }


    /// <summary>
    /// Called with an event name when a room animation finishes. pop hides the medium pop, huevo
    /// breaks the egg, and roboto marks the robot as repaired and refreshes the screen. Other names
    /// are ignored.
    /// </summary>
    public void EndAnimation(string evento)
    {
        switch (evento)
        {
            case "pop":
                popMitja.SetActive(false);
                break;
            case "huevo":
                // The egg flags swap using the reverse encoding: EggOut 0 is an egg that is gone,
                // and EggBrokenOut 1 is a broken egg that is shown.
                eggOut = true;
                eggBrokenOut = false;
                PlayerPrefs.SetInt("EggOut", 0);
                PlayerPrefs.SetInt("EggBrokenOut", 1);
                egg.SetActive(false);
                eggBroken.SetActive(true);

                AudioMar.myAudio.PlayOneShotSound(30);
                break;
            case "roboto":
                PlayerPrefs.SetInt("RobotOut", 1);
                // The robot is repaired. TVstate robot2 is what later lets the cannon in the end
                // room be lowered.
                robotOut = true;
                TVstate = "robot2";
                PlayerPrefs.SetString("TVstate", TVstate);
                TVstates.ChangeScreen();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Handles a named event from a room object. Most cases check the selected item and either use
    /// it, usually through DeleteObject, or play sound 11 as a refusal. Cases that touch room parts
    /// assume the room that owns those parts is loaded.
    /// </summary>
    public void ActivateObject(string evento)
    {
        switch (evento)
        {
            case "smallPotion":
                // Only items 11, 12 and 17 go into the small potion, and only during its phase.
                if (objectBeenClicked == true)
                {
                    if (objectClicked == 11 || objectClicked == 12 || objectClicked == 17)
                    {
                        if (potionSmallTime == true)
                        {
                            objectBeenClicked = false;
                            // The slot is cleared by hand instead of through DeleteObject, so the
                            // selection, the count and moveHei are reset below as well.
                            squareObjectSprite[squareClicked].sprite = null;
                            objects[squareClicked] = -1;
                            PlayerPrefs.SetInt(objectString + squareClicked.ToString(), -1);

                            print(objectClicked);

                            switch (objectClicked)
                            {
                                // 11 adds the egg ingredient, 12 the heart and 17 the sweet.
                                case 11:
                                    vHuevoOut = false;
                                    PlayerPrefs.SetInt("vHuevoOut", 1);
                                    vHuevo.SetActive(true);
                                    break;
                                case 12:
                                    vCorOut = false;
                                    PlayerPrefs.SetInt("vCorOut", 1);
                                    vCor.SetActive(true);
                                    break;
                                case 17:
                                    vChucheOut = false;
                                    PlayerPrefs.SetInt("vChucheOut", 1);
                                    vChuche.SetActive(true);
                                    break;
                            }

                            squareClicked = -1;
                            objectClicked = -1;
                            // The count is lowered and saved here, as DeleteObject would do.
                            numberOfObjects--;
                            PlayerPrefs.SetInt(objectsNumberString, numberOfObjects);

                            //If  the hei is moving, when the scenary is changed, the hei goes back
                            moveHei = false;

                            AudioMar.myAudio.PlayOneShotSound(5);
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
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "firePotion":
                if (objectBeenClicked == true)
                {
                    // The fire potion takes items 8, 32 or 33 during its phase: the flower, the
                    // match and the gold respectively.
                    if (objectClicked == 8 || objectClicked == 32 || objectClicked == 33)
                    {
                        if (potionFireTime == true)
                        {
                            objectBeenClicked = false;
                            squareObjectSprite[squareClicked].sprite = null;
                            objects[squareClicked] = -1;
                            PlayerPrefs.SetInt(objectString + squareClicked.ToString(), -1);

                            switch (objectClicked)
                            {
                                case 8:
                                    vFlorOut = false;
                                    PlayerPrefs.SetInt("vFlorOut", 1);
                                    vFlor.SetActive(true);
                                    break;
                                case 32:
                                    vCerillaOut = false;
                                    PlayerPrefs.SetInt("vCerillaOut", 1);
                                    vCerilla.SetActive(true);
                                    break;
                                case 33:
                                    vOrOut = false;
                                    PlayerPrefs.SetInt("vOrOut", 1);
                                    vOr.SetActive(true);
                                    break;
                            }
                            squareClicked = -1;
                            objectClicked = -1;
                            numberOfObjects--;
                            PlayerPrefs.SetInt(objectsNumberString, numberOfObjects);

                            //If  the hei is moving, when the scenary is changed, the hei goes back
                            moveHei = false;

                            AudioMar.myAudio.PlayOneShotSound(5);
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
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "palancaSmall":
                // The lever works only when all three first ingredients are in and the plain
                // potion is standing. It empties the ingredients, hides the plain potion, shows
                // the small one and moves on to the fire phase.
                if (vChucheOut == false && vCorOut == false && vHuevoOut == false && potionOut == false)
                {
                    moveHei = false;
                    vChucheOut = true;
                    vCorOut = true;
                    vHuevoOut = true;
                    PlayerPrefs.SetInt("vChucheOut", 0);
                    PlayerPrefs.SetInt("vCorOut", 0);
                    PlayerPrefs.SetInt("vHuevoOut", 0);

                    // First-phase parts go off and second-phase parts come on.
                    firstCollider.SetActive(false);
                    firstPalanca.SetActive(false);
                    secondCollider.SetActive(true);
                    secondPalanca.SetActive(true);

                    vChuche.SetActive(false);
                    vCor.SetActive(false);
                    vHuevo.SetActive(false);

                    // PotionSmallTime is reverse encoded, so 1 saves false.
                    potionSmallTime = false;
                    PlayerPrefs.SetInt("PotionSmallTime", 1);
                    potionFireTime = true;
                    PlayerPrefs.SetInt("PotionFireTime", 1);

                    potionSmallOut = false;
                    PlayerPrefs.SetInt("PotionSmallOut", 1);
                    potionOut = true;
                    PlayerPrefs.SetInt("PotionOut", 1);

                    potion.SetActive(false);
                    potionSmall.SetActive(true);

                    AudioMar.myAudio.PlayOneShotSound(36);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "palancaFire":
                // The second lever needs all three fire ingredients and the plain potion standing
                // again. It then shows the fire potion and ends both phases.
                if (vFlorOut == false && vOrOut == false && vCerillaOut == false && potionOut == false)
                {
                    moveHei = false;
                    vFlorOut = true;
                    vCerillaOut = true;
                    vOrOut = true;
                    PlayerPrefs.SetInt("vFlorOut", 0);
                    PlayerPrefs.SetInt("vCerillaOut", 0);
                    PlayerPrefs.SetInt("vOrOut", 0);

                    secondCollider.SetActive(false);
                    secondPalanca.SetActive(false);

                    vFlor.SetActive(false);
                    vCerilla.SetActive(false);
                    vOr.SetActive(false);


                    // Both phase flags now read false after a reload, so no ingredient set shows.
                    potionFireTime = false;
                    PlayerPrefs.SetInt("PotionFireTime", 0);
                    potionFireOut = false;
                    PlayerPrefs.SetInt("PotionFireOut", 1);
                    potionOut = true;
                    PlayerPrefs.SetInt("PotionOut", 1);

                    potion.SetActive(false);
                    potionFire.SetActive(true);

                    AudioMar.myAudio.PlayOneShotSound(36);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;

            case "serp":
                // Snake: with the camera and the tele placed in the house and the movie recording,
                // the shock clip plays, the trigger is removed and the lock becomes clickable.
                // With the tele placed but the other checks failing, or with no tele at all, other
                // clips play instead.
                if (camaraCasaOut == false && teleCasaOut == false && movieState == "recording")
                {
                    moveHei = false;
                    serpsAnimation.CrossFade("SerpXoc");
                    serpTrigger.SetActive(false);
                    colliderPany.SetActive(true);

                    if (objectBeenClicked == true && objectClicked == 16)
                    {
                        // DeleteObject(16) opens the house and releases the battery.
                        DeleteObject(16);
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(11);
                    }

                }
                else if (teleCasaOut == false)
                {
                    moveHei = false;
                    // The tele is placed, but the camera is missing or the movie is not recording.
                    serpsAnimation.CrossFade("SerpNoPoc");
                }
                else
                {
                    moveHei = false;
                    // No tele is placed in the house.
                    serpsAnimation.CrossFade("SerpNo");
                }
                break;

            case "foca":
                // The seal wants item 14.
                if (objectBeenClicked == true && objectClicked == 14)
                {
                    DeleteObject(14);
                    // This plays after DeleteObject's own default sound.
                    AudioMar.myAudio.PlayOneShotSound(23);
                }
                else
                {
                    // Without the ball, the seal's request bubble shows.
                    pedidoFoca.SetActive(true);
                    moveHei = false;
                    AudioMar.myAudio.PlayOneShotSound(22);
                }
                break;
            case "rocas":
                if (objectBeenClicked == true)
                {
                    // Either rock works. With no request yet, a rock starts the mole's first
                    // request and opens the pick spot. Otherwise it shows the balloon on the
                    // mole's spot together with the mole and clears firstRequest.
                    if (objectClicked == 22 || objectClicked == 23)
                    {
                        if (firstRequest == false && secondRequest == false)
                        {
                            // objectClicked is passed in before DeleteObject resets it.
                            DeleteObject(objectClicked);
                            topo.SetActive(true);
                            pedidoTopo.SetActive(true);
                            colliderPico.SetActive(true);

                            firstRequest = true;
                            PlayerPrefs.SetInt("FirstRequest", 1);


                            AudioMar.myAudio.PlayOneShotSound(25);
                        }
                        else
                        {
                            DeleteObject(objectClicked);
                            globo7Out = false;
                            PlayerPrefs.SetInt("Globo7Out", 1);
                            globo7.SetActive(true);
                            topo.SetActive(true);
                            firstRequest = false;
                            PlayerPrefs.SetInt("FirstRequest", 0);

                            AudioMar.myAudio.PlayOneShotSound(25);
                        }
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
            case "pico":
                if (objectBeenClicked == true && objectClicked == 36)
                {
                    DeleteObject(36);
                }
                else
                {
                    // Without the pick, the mole's request bubble shows again.
                    pedidoTopo.SetActive(true);
                    moveHei = false;
                    AudioMar.myAudio.PlayOneShotSound(24);
                }
                break;

            case "globos":
                // The plain balloon stack on the inflator: one balloon is used and the inflated
                // balloon appears. Example: a count of 3 in a slot holding id 2 becomes a count of
                // 2 and id 1; at a count of 0 the slot is emptied through DeleteObject.
                if (objectBeenClicked == true && objectClicked >= 0 && objectClicked <= 7)
                {
                    moveHei = false;
                    AudioMar.myAudio.PlayOneShotSound(26);

                    // globoCounter drops by one and is saved before the slot is updated.
                    globoCounter--;

                    PlayerPrefs.SetInt("GloboCounter", globoCounter);

                    colliderInflador.SetActive(false);
                    globoInflat.SetActive(true);

                    globoInflatAnim.Play();

                    colliderInflador.SetActive(false);

                    globoInflatOut = false;
                    PlayerPrefs.SetInt("GloboInflatOut", 1);

                    if (globoCounter <= 0)
                    {
                        // objectClicked is set to 0 before DeleteObject, which clears it again at
                        // the end.
                        objectClicked = 0;
                        DeleteObject(0);
                    }
                    else
                    {
                        // The stack keeps its slot, and the selection is cleared by hand because
                        // DeleteObject is not called.
                        objects[locationGlobo] = globoCounter - 1;
                        squareObjectSprite[locationGlobo].sprite = objectSpritesList.objectCaught[globoCounter - 1];
                        PlayerPrefs.SetInt(objectString + locationGlobo.ToString(), globoCounter - 1);
                        objectBeenClicked = false;
                        squareClicked = -1;
                        objectClicked = -1;
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;

            case "dolphin":
                // Dolphin: shows its request, closes its collider and spawns the minigame prefab
                // under minijoc.
                AudioMar.myAudio.PlayOneShotSound(45);
                dolphPetition.SetActive(true);
                dolphinCollider.SetActive(false);
                Instantiate(dolphGamePref, minijoc.transform);
                moveHei = false;
                break;

            case "globo1esq":
                // Any inflated balloon stack fills one side of the first barricade.
                // GlobosInflatsManager runs first and may empty the slot. When the other side is
                // already filled, the barricade's animation plays and its sorting order is raised.
                if (objectBeenClicked == true && objectClicked >= 24 && objectClicked <= 31)
                {
                    moveHei = false;
                    GlobosInflatsManager();

                    globo1esq = true;
                    PlayerPrefs.SetInt("Globo1esq", 1);
                    globo1b.SetActive(true);
                    collGlobo1esq.SetActive(false);
                    if (globo1dre == true)
                    {
                        firstBarricada.GetComponent<Animation>().Play();
                        // The sorting order is raised to 18 for the falling first barricade; the
                        // second barricade uses 16 and the third uses 14.
                        firstBarricada.GetComponent<SpriteRenderer>().sortingOrder = 18;
                        AudioMar.myAudio.PlayOneShotSound(40);
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(5);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "globo1dre":
                if (objectBeenClicked == true && objectClicked >= 24 && objectClicked <= 31)
                {
                    moveHei = false;
                    GlobosInflatsManager();

                    globo1dre = true;
                    PlayerPrefs.SetInt("Globo1dre", 1);
                    globo2b.SetActive(true);
                    collGlobo1dre.SetActive(false);
                    if (globo1esq == true)
                    {
                        firstBarricada.GetComponent<Animation>().Play();
                        firstBarricada.GetComponent<SpriteRenderer>().sortingOrder = 18;
                        AudioMar.myAudio.PlayOneShotSound(40);
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(5);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "globo2esq":
                // The second barricade needs at least two inflated balloons and uses two of them:
                // one here and one in GlobosInflatsManager. Example: a count of 3 ends at 1 with
                // slot id 24; a count of 2 ends at 0 and the slot is emptied.
                if (objectBeenClicked == true && objectClicked >= 25 && objectClicked <= 31)
                {
                    moveHei = false;
                    globoInflatCounter--;
                    GlobosInflatsManager();

                    globo2esq = true;
                    PlayerPrefs.SetInt("Globo2esq", 1);
                    globo3b.SetActive(true);
                    collGlobo2esq.SetActive(false);
                    if (globo2dre == true)
                    {
                        secondBarricada.GetComponent<Animation>().Play();
                        secondBarricada.GetComponent<SpriteRenderer>().sortingOrder = 16;
                        AudioMar.myAudio.PlayOneShotSound(40);
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(5);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "globo2dre":
                if (objectBeenClicked == true && objectClicked >= 25 && objectClicked <= 31)
                {
                    moveHei = false;
                    globoInflatCounter--;
                    GlobosInflatsManager();

                    globo2dre = true;
                    PlayerPrefs.SetInt("Globo2dre", 1);
                    globo4b.SetActive(true);
                    collGlobo2dre.SetActive(false);
                    if (globo2esq == true)
                    {
                        secondBarricada.GetComponent<Animation>().Play();
                        secondBarricada.GetComponent<SpriteRenderer>().sortingOrder = 16;
                        AudioMar.myAudio.PlayOneShotSound(40);
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(5);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "globo3esq":
                // The third barricade takes one inflated balloon per side, like the first.
                if (objectBeenClicked == true && objectClicked >= 24 && objectClicked <= 31)
                {
                    moveHei = false;
                    GlobosInflatsManager();

                    globo3esq = true;
                    PlayerPrefs.SetInt("Globo3esq", 1);
                    globo5b.SetActive(true);
                    collGlobo3esq.SetActive(false);
                    if (globo3dre == true)
                    {
                        thirdBarricada.GetComponent<Animation>().Play();
                        thirdBarricada.GetComponent<SpriteRenderer>().sortingOrder = 14;
                        AudioMar.myAudio.PlayOneShotSound(40);
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(5);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "globo3dre":
                if (objectBeenClicked == true && objectClicked >= 24 && objectClicked <= 31)
                {
                    moveHei = false;
                    GlobosInflatsManager();

                    globo3dre = true;
                    PlayerPrefs.SetInt("Globo3dre", 1);
                    globo6b.SetActive(true);
                    collGlobo3dre.SetActive(false);
                    if (globo3esq == true)
                    {
                        thirdBarricada.GetComponent<Animation>().Play();
                        thirdBarricada.GetComponent<SpriteRenderer>().sortingOrder = 14;
                        AudioMar.myAudio.PlayOneShotSound(40);
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(5);
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            case "pujar":
                // Hei climbs into the cannon: the standing Hei is hidden, the inside sprite is
                // shown, and the exit and fire colliders are on. HeiEndOut 1 is the
                // reverse-encoded value for being inside.
                hei.SetActive(false);
                heiDins.SetActive(true);
                heiEndOut = false;
                PlayerPrefs.SetInt("HeiEndOut", 1);
                colliderFoc.SetActive(true);
                colliderPujarCanyo.SetActive(false);
                colliderBaixarCanyo.SetActive(true);
                AudioMar.myAudio.PlayOneShotSound(42);
                break;
            case "baixar":
                // Hei leaves the cannon at a fixed spot beside it.
                hei.SetActive(true);
                hei.transform.localPosition = new Vector3(-1.25f, -1.27f, 0f);
                heiDins.SetActive(false);
                heiEndOut = true;
                PlayerPrefs.SetInt("HeiEndOut", 0);
                colliderFoc.SetActive(false);
                colliderPujarCanyo.SetActive(true);
                colliderBaixarCanyo.SetActive(false);
                AudioMar.myAudio.PlayOneShotSound(42);
                break;
            case "foc":
                // Item 19 on the fire collider ends the level. theEnd and the timer start the
                // countdown in Update, and DeleteObject then removes the item.
                if (objectBeenClicked == true && objectClicked == 19)
                {
                    theEnd = true;
                    focPlanta.SetActive(true);
                    colliderBaixarCanyo.SetActive(false);
                    theEndCounter.StartTimer();
                    AudioMar.myAudio.PlayOneShotSound(38);
                    DeleteObject(19);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;

            case "cargol":
                // Collectibles each save their own flag, open their popup and remove themselves.
                // collidersScript is set to null first, so OpenPopup and ClosePopup skip the
                // collider toggles.
                PlayerPrefs.SetInt("hasCargol", 1);
                collidersScript = null;
                OpenPopup(screenCargol);
                cargolTerraOut = true;
                PlayerPrefs.SetInt("CargolTerraOut", 1);
                cargol.SetActive(false);
                break;

            case "tridente":
                PlayerPrefs.SetInt("hasTrident", 1);
                collidersScript = null;
                OpenPopup(screenTridente);
                tridenteOut = true;
                PlayerPrefs.SetInt("tridenteOut", 1);
                tridente.SetActive(false);
                break;

            case "gelatto":
                PlayerPrefs.SetInt("hasGelatto", 1);
                collidersScript = null;
                OpenPopup(screenGelatto);
                gelattoOut = true;
                PlayerPrefs.SetInt("gelattoOut", 1);
                gelatto.SetActive(false);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Uses one inflated balloon from the stack. Example: a count of 3 becomes 2 and the slot id
    /// becomes 24 + 2 - 1 = 25; a count of 1 becomes 0 and DeleteObject(24) empties the slot, which
    /// needs squareClicked to still hold that slot.
    /// </summary>
    void GlobosInflatsManager()
    {
        globoInflatCounter--;
        PlayerPrefs.SetInt("GloboInflatCounter", globoInflatCounter);
        if (globoInflatCounter <= 0)
        {
            objectClicked = 24;
            DeleteObject(24);
        }
        else
        {
            objects[locationGloboInflat] = 24 + globoInflatCounter - 1;
            squareObjectSprite[locationGloboInflat].sprite = objectSpritesList.objectCaught[24 + globoInflatCounter - 1];
            PlayerPrefs.SetInt(objectString + locationGloboInflat.ToString(), 24 + globoInflatCounter - 1);
            objectBeenClicked = false;
            squareClicked = -1;
            objectClicked = -1;
            moveHei = false;
        }
    }


    /// <summary>
    /// Selects inventory slots, and clicks on empty slots are ignored. With nothing selected, the
    /// clicked slot is selected and drawn highlighted. With a selection, the old slot is redrawn
    /// normally, and then either the new slot is selected or, if the same slot was clicked, the
    /// selection is cleared.
    /// </summary>
    public void ClickedSquare(int squareNumber)
    {
        if (objects[squareNumber] != -1)
        {
            AudioMar.myAudio.PlayOneShotSound(4);
            //UNDO LAST CLICK
            if (objectBeenClicked == false)
            {
                //HERE I SUPOSE THAT IS THE FIRST CLICKED SQUARE
                objectBeenClicked = true;
                squareClicked = squareNumber;
                objectClicked = objects[squareNumber];
                // lightenObject holds the highlighted sprite for the same item id.
                squareObjectSprite[squareNumber].sprite = objectSpritesList.lightenObject[objects[squareNumber]];
            }
            else
            {
                // In this branch the previous selection is redrawn normally before the new click
                // is handled.
                squareObjectSprite[squareClicked].sprite = objectSpritesList.objectCaught[objects[squareClicked]];

                if (squareNumber != squareClicked)
                {
                    squareClicked = squareNumber;
                    objectClicked = objects[squareNumber];
                    squareObjectSprite[squareNumber].sprite = objectSpritesList.lightenObject[objects[squareNumber]];
                }
                else
                {
                    // A second click on the same slot deselects it.
                    objectBeenClicked = false;
                    squareClicked = -1;
                    objectClicked = -1;
                }
            }
        }
    }

    /// <summary>
    /// Closes the popup that matches the skin (1 for the gelatto, 2 for the cargol, 3 for the
    /// tridente), then saves the skin number and applies it to Hei. Other numbers skip the popup
    /// but still apply the skin.
    /// </summary>
    public void ChangeSkin(int skinNum)
    {
        switch (skinNum)
        {
            case 1:
                ClosePopup(screenGelatto, false);
                break;
            case 2:
                ClosePopup(screenCargol, false);
                break;
            case 3:
                ClosePopup(screenTridente, false);
                break;
            default:
                break;
        }

        HeiManager.skinNumber = skinNum;
        PlayerPrefs.SetInt("SkinNumber", skinNum);

        HeiMovement.skinNumber = skinNum;
        heiScript.ChangeColor();
        heiScript.ChangeSprite("down");
    }

    /// <summary>
    /// Swaps the loaded room. The old prefab is destroyed, room newScenari is spawned, its state is
    /// applied and saved, the music changes, and Hei is placed at the entry point named by where.
    /// direction sets Hei's sprite first; a where value not listed for the room leaves Hei where it
    /// was, still facing that direction.
    /// </summary>
    public void ChangeScenario(string direction, int newScenari, string where)
    {
        // Stops Hei's current motion, and moveHei is cleared as well.
        heiScript.moveOn = false;

        moveHei = false;
        heiScript.ChangeSprite(direction);


        // Destroy takes effect at the end of the frame, so lookups must go through actualScenario,
        // as ScenariInitialization does.
        Destroy(actualScenario);

        print(scenaries[newScenari] + "   " + newScenari);
        // newScenari must be 0 to 9 to index scenaries.
        actualScenario = Instantiate(Resources.Load(scenaries[newScenari]), scenariesParent) as GameObject;
        scenariNumber = newScenari;
        ScenariInitialization(scenariNumber);
        // The room index is saved, and InitialScenario reloads it through this same method next
        // time.
        PlayerPrefs.SetInt(scenariNumberString, scenariNumber);
        // The music change and the room-change sound run after the new room exists.
        AudioMar.myAudio.ChangeMainSong();
        AudioMar.myAudio.PlayOneShotSound(1);
        heiScript.ChangeColor();

        // Entry points per room, given in the parent's local space. Example: room 3 entered with
        // right puts Hei at (4.41, -0.05) facing left.
        switch (newScenari)
        {
            case 0:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(0.16f, -1.75f, 0f);
                        heiScript.ChangeSprite("down");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(4.4f, -1.25f, 0f);
                        heiScript.ChangeSprite("left");
                        break;
                    default:
                        break;
                }

                break;
            case 1:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-2.97f, -0.09f, 0f);
                        heiScript.ChangeSprite("down");
                        break;
                    case "up":
                        hei.transform.localPosition = new Vector3(-2.04f, 1.92f, 0f);
                        heiScript.ChangeSprite("down");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.44f, -1.35f, 0f);
                        heiScript.ChangeSprite("right");
                        break;
                    default:
                        break;
                }
                break;

            case 2:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(1.3f, 1.19f, 0f);
                        heiScript.ChangeSprite("down");
                        break;
                    case "up":
                        hei.transform.localPosition = new Vector3(1.71f, 1.98f, 0f);
                        heiScript.ChangeSprite("down");
                        break;
                    case "down":
                        hei.transform.localPosition = new Vector3(-1.54f, -3.35f, 0f);
                        heiScript.ChangeSprite("up");
                        break;
                    default:
                        break;
                }
                break;

            case 3:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-0.93f, -1.6f, 0f);
                        heiScript.ChangeSprite("down");
                        break;
                    case "up":
                        hei.transform.localPosition = new Vector3(1.25f, 1.18f, 0f);
                        heiScript.ChangeSprite("down");
                        break;
                    case "down":
                        hei.transform.localPosition = new Vector3(-1.8f, -3.34f, 0f);
                        heiScript.ChangeSprite("up");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(4.41f, -0.05f, 0f);
                        heiScript.ChangeSprite("left");
                        break;
                    default:
                        break;
                }
                break;

            case 4:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-0.3f, -1.93f, 0f);
                        heiScript.ChangeSprite("down");
                        break;
                    case "down":
                        hei.transform.localPosition = new Vector3(-1.71f, -3.34f, 0f);
                        heiScript.ChangeSprite("up");
                        break;
                    default:
                        break;
                }
                break;

            case 5:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-2.3f, -1.79f, 0f);
                        heiScript.ChangeSprite("down");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(4.37f, 0.83f, 0f);
                        heiScript.ChangeSprite("left");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.48f, -2.41f, 0f);
                        heiScript.ChangeSprite("right");
                        break;
                    default:
                        break;
                }
                break;

            case 6:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-1.46f, -0.6f, 0f);
                        heiScript.ChangeSprite("down");
                        break;
                    case "down":
                        hei.transform.localPosition = new Vector3(1.69f, -3.31f, 0f);
                        heiScript.ChangeSprite("up");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.45f, 0.77f, 0f);
                        heiScript.ChangeSprite("right");
                        break;
                    default:
                        break;
                }
                break;

            case 7:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-0.8f, -1.51f, 0f);
                        heiScript.ChangeSprite("down");
                        break;
                    case "up":
                        hei.transform.localPosition = new Vector3(1.23f, 1.96f, 0f);
                        heiScript.ChangeSprite("down");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.34f, -2.11f, 0f);
                        heiScript.ChangeSprite("right");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(4.37f, -2.91f, 0f);
                        heiScript.ChangeSprite("left");
                        break;
                    default:
                        break;
                }
                break;

            case 8:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(3.24f, -1.68f, 0f);
                        heiScript.ChangeSprite("down");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(4.28f, -1.53f, 0f);
                        heiScript.ChangeSprite("left");
                        break;
                    default:
                        break;
                }
                break;

            case 9:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-2.73f, -2.6f, 0f);
                        heiScript.ChangeSprite("down");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.41f, -3.2f, 0f);
                        heiScript.ChangeSprite("right");
                        break;
                    default:
                        break;
                }
                break;




            default:
                break;
        }

    }


    #endregion
}
