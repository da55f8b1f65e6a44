/*
 * Runs the bar level: ten rooms loaded as prefabs, a bag of inventory squares, and the puzzle
 * state that links them. Awake sizes the bag from the objects tagged "Square" and reads counters,
 * bag contents and per-room flags from PlayerPrefs. Start then builds the saved room.
 * ActivateObject and EndAnimation take event names and check the item selected through
 * ClickedSquare. They consume items with DeleteObject, add single items with ObjectCaught or the
 * counted stacks with MultipleObjectCaught, and save what changed to PlayerPrefs.
 * ScenariInitialization must run after each room is instantiated, because it caches the room's
 * children by index and replays the saved flags onto them.
 */
using UnityEngine;

public class BarManager : MonoBehaviour
{
    /// <summary>
    /// Instance of the ObjectesBar resource, created under this object in Awake; the sprite tables
    /// come from its LlistesObjects component.
    /// </summary>
    private GameObject objectSprites;
    /// <summary>
    /// Supplies objectCaught for normal squares and lightenObject for the selected square. Both are
    /// indexed by the ids stored in objects[] and by the digit offsets used for stack cells.
    /// </summary>
    private LlistesObjects objectSpritesList;

    /// <summary>
    /// Bag squares ordered so that index i holds the square named "i"; OrderSquares fills this and
    /// the three renderer arrays together.
    /// </summary>
    private GameObject[] squareObjects;
    /// <summary>
    /// Renderers taken from children 0, 1 and 2 of each square. Child 0 shows the item, and
    /// children 1 and 2 show sprites chosen from the ones and tens digits of a stack count.
    /// </summary>
    private SpriteRenderer[] squareObjectSprite;
    private SpriteRenderer[] squareObjectSprite2;
    private SpriteRenderer[] squareObjectSprite3;

    /// <summary>
    /// These three are static, so they keep their values across scene loads; Start resets them
    /// before anything can be clicked.
    /// </summary>
    public static int objectClicked; //Object that has been clicked and on alert
    public static int squareClicked; //Square clicked 
    public static bool objectBeenClicked; //If an object has been clicked, this will be true

    /// <summary>
    /// Must equal the number of entries in objects[] that are not -1. A new cell adds one,
    /// DeleteObject removes one, and every fullness check compares this with maxNumber.
    /// </summary>
    [HideInInspector]
    public int numberOfObjects; //Objects that are now on the scenes
    /// <summary>
    /// Taken from the number of tagged squares, so the bag size is set by the scene, not by code.
    /// </summary>
    [HideInInspector]
    public int maxNumber;// The bag's size

    /// <summary>
    /// Index of the empty square found by the latest pickup; left unchanged when the search finds
    /// no empty square.
    /// </summary>
    [HideInInspector]
    public int locationCorrect;// Square correct
    /// <summary>
    /// Item id per square, -1 meaning empty. A stack cell holds 19, 20 or 21, read with
    /// fichasCounter, moneyCounter or goldCounter respectively.
    /// </summary>
    private int[] objects; //Number of objects

    public static bool moveHei; // When false he can't move
    /// <summary>
    /// The same key is written as a literal "ScenariNumberBar" in RestartPlayerPrefs, so the two
    /// strings must stay equal.
    /// </summary>
    public static string scenariNumberString = "ScenariNumberBar";
    /// <summary>
    /// Index 0 to 9 into scenaries; room n is built from the Resources path "Bar/" followed by n +
    /// 1.
    /// </summary>
    public int scenariNumber; // Our current scenario
    private GameObject actualScenario;

    /// <summary>
    /// Filled in Start; the array length fixes how many rooms ChangeScenario can load.
    /// </summary>
    private string[] scenaries = new string[10]; // Characters in a scenario

    [HideInInspector]
    public HeiMovement heiScript;
    /// <summary>
    /// Hei's GameObject, moved by ChangeScenario; its parent's second child is heiEstirat.
    /// </summary>
    private GameObject hei;

    /// <summary>
    /// Parent transform that each room prefab is instantiated under.
    /// </summary>
    public Transform scenariesParent;

    // common variables
    private float closeTimer; // to close an open popup
    /// <summary>
    /// closeTimer counts down from closeInitialTimer after ClosePopup; when it reaches 0 Update
    /// gives movement back to Hei.
    /// </summary>
    private float closeInitialTimer; // initial time to close

    /// <summary>
    /// Set by ClosePopup and cleared by Update once closeTimer runs out.
    /// </summary>
    [HideInInspector]
    public bool heiOnAgain; // Hei can move again

    /// <summary>
    /// Set by the caller before OpenPopup so that ClosePopup restores the same colliders; the skin
    /// screens set it to null so no colliders are touched.
    /// </summary>
    private CollidersToDesactivate collidersScript; // Colliders to desactivate, form the open popup

    /// <summary>
    /// Set only by the taxi event; from then on Update ticks theEndCounter until it reports its
    /// end.
    /// </summary>
    private bool theEnd;
    private CounterTimer theEndCounter = new CounterTimer();

    // Cursor alerts
    private Texture2D cursorTexture;
    private CursorMode cursorMode = CursorMode.Auto;
    private Vector2 hotSpot = Vector2.zero;

    private string prefabsDirectionString = "Bar/" ; // to obtain the prefabs of the scenaries
    /// <summary>
    /// Keys built from these strings must match the literals in RestartPlayerPrefs, which spells
    /// out "NumberOfObjectsBar" and "ObjectBar" plus the square index.
    /// </summary>
    private string objectsNumberString = "NumberOfObjectsBar" ; // to obtain our number of objects
    private string objectString = "ObjectBar"; // to obtain the object in a specific position
    private string objectsDirection = "ObjectesBar"; // object with the objectslist material and prefabs

    //Scenaries vars

    public static BarManager managerLevel;
    private bool variable1;
    private GameObject gameObject1;

    /// <summary>
    /// Skin popups: screenDarks opens from the merc event, screenSir from contable and screenGato
    /// from gato; ChangeSkin closes them for skins 9, 8 and 7.
    /// </summary>
    public GameObject screenDarks;
    public GameObject screenSir;
    public GameObject screenGato;

    /// <summary>
    /// Stack counts. Each stack occupies one bag cell at most, and the position of that cell is
    /// kept in the matching location field below.
    /// </summary>
    private int moneyCounter;
    private int goldCounter;
    private int fichasCounter;

    /// <summary>
    /// -1 means the stack has no cell. Square numbers start at 0, so the comparisons in
    /// ClickedSquare never match a stack without a cell.
    /// </summary>
    private int locationMoney = -1;
    private int locationGold = -1;
    private int locationFichas = -1;

    /// <summary>
    /// Second child of Hei's parent; InitialScenario shows it and hides Hei when the level starts
    /// from room -1.
    /// </summary>
    private GameObject heiEstirat;

    // Empieza el juego
    private bool armarietOut;
    /// <summary>
    /// Room 0 flags. Each is saved under a PlayerPrefs key of the same name, read back in
    /// PlayerPrefsInitialization and replayed by ScenariInitialization.
    /// </summary>
    private bool money1Out;
    private bool misoOut;
    private bool gatOn;

    /// <summary>
    /// Room 0 children, cached by child index whenever room 0 is built; they point into the current
    /// room instance only.
    /// </summary>
    private GameObject armariet1;
    private GameObject armariet2;
    private GameObject money1;
    private GameObject miso1;
    private GameObject petitionGat;
    private GameObject random1;

    //Contable + casino

    private bool money2Out;
    /// <summary>
    /// Room 1 flags and children follow the same save, load and replay path as room 0.
    /// </summary>
    private bool money3Out;

    /// <summary>
    /// contableDone is saved and read under the key "contableDOne"; every use has to keep that
    /// exact spelling for saved games to load.
    /// </summary>
    private bool contableDone;
    private bool codeDone;
    private bool contable2Done;

    private GameObject money2;
    private GameObject money3;
    private GameObject petitionContable;
    private GameObject colliderContable;
    private GameObject codeScreen;
    private GameObject colliderCode;
    private GameObject porta1;
    private GameObject porta2;
    private GameObject random2;
    private GameObject colliderCasino;

    //slots

    private bool imanDone;
    /// <summary>
    /// Room 2 games and chip piles. fichas1Out is saved under the key "fishcas1Out", the spelling
    /// used by every read and write of it.
    /// </summary>
    private bool dausDone;
    private bool cartesDone;
    private bool maquinaDone;
    private bool money4Out;
    private bool money5Out;
    private bool fichas1Out;
    private bool fichas2Out;
    private bool fichas3Out;
    private bool fichas4Out;

    private GameObject fichas1;
    private GameObject fichas2;
    private GameObject fichas3;
    private GameObject fichas4;
    private GameObject money4; 
    private GameObject money5;
    private GameObject popupColors2;
    private GameObject colliderDaus;
    private GameObject colliderCartes;
    private GameObject colliderMaquina;
    private GameObject colliderIman;

    //balcon+ladron

    private bool pelucheOut;
    /// <summary>
    /// Room 3: the plush, the thief sequence, two lids with coins under them and the fish seller's
    /// request.
    /// </summary>
    private bool rellenoOut;
    private bool money6Out;

    private bool pescadoDone;
    private bool ladronDone;
    private bool tapa1Out;
    private bool tapa2Out;
    private bool money7Out;
    private bool money8Out;

    /// <summary>
    /// Movers and leg animators of the six thief objects that EndAnimation plays one after another.
    /// </summary>
    private NewPosition ladronPosition1;
    private NewPosition ladronPosition2;
    private NewPosition ladronPosition3;
    private NewPosition ladronPosition4;
    private NewPosition ladronPosition5;
    private NewPosition ladronPosition6;

    /// <summary>
    /// Setting isPlauing on one of these starts that thief's leg animation.
    /// </summary>
    private Patas patasLadron1;
    private Patas patasLadron2;
    private Patas patasLadron3;
    private Patas patasLadron4;
    private Patas patasLadron5;
    private Patas patasLadron6;

    private GameObject peluche;
    private GameObject pelucheBalco;
    private GameObject money6;
    private GameObject moneyBalco;
    private GameObject tapa1;
    private GameObject tapa2;
    private GameObject money7;
    private GameObject money8;
    private GameObject petitionPescador;
    private GameObject ladron1;
    private GameObject ladron2;
    private GameObject ladron3;
    private GameObject ladron4;
    private GameObject ladron5;
    private GameObject ladron6;
    private GameObject random3;
    private GameObject colliderBalco;
    private GameObject colliderPescador;
    private GameObject relleno;

    //Conejera

    private bool iaiaDone;
    /// <summary>
    /// Room 4: two requests each for colliderIaia and colliderConeja, plus the items they hand out.
    /// </summary>
    private bool conejoDone;
    private bool iaia2Done;
    private bool conejo2Done;
    private bool money9Out;

    private GameObject petitionConeja;
    private GameObject conejoRojo2;
    private GameObject conejoRojo1;
    private GameObject fichaVip;
    private GameObject money9;
    private GameObject colliderIaia;
    private GameObject colliderConeja;
    private GameObject gatoConejo;
    private GameObject random4;

    //scenari5

    private bool rataDone;
    /// <summary>
    /// Room 5: four coins, the rat scene and the figures grouped under randoms.
    /// </summary>
    private bool money10Out;
    private bool money11Out;
    private bool money12Out;
    private bool money13Out;
    private bool rataOut;

    private GameObject money10;
    private GameObject money11;
    private GameObject money12;
    private GameObject money13;
    private GameObject gatoRata;
    private GameObject colliderRata;
    private GameObject randoms;

    //scenari6

    private bool tapa3Out;
    /// <summary>
    /// Room 6: lids and coloured covers, each hiding a coin, the cat or item 29.
    /// </summary>
    private bool tapa4Out;
    private bool money14Out;
    private bool money15Out;
    private bool money16Out;
    private bool tapaGrogaOut;
    private bool tapaNaranjaOut;
    private bool tapaBlavaOut;
    private bool imanOut;

    private GameObject tapa3;
    private GameObject tapa4;
    private GameObject money14;
    private GameObject money15;
    private GameObject money16;
    private GameObject tapaGroga;
    private GameObject tapaNaranja;
    private GameObject tapaBlava;
    private GameObject iman;

    //Scenario 7

    private bool money17Out;
    /// <summary>
    /// Room 7: money17 lies in the open; money18 to money20 sit under tapa5 to tapa7.
    /// </summary>
    private bool money18Out;
    private bool money19Out;
    private bool money20Out;
    private bool tapa5Out;
    private bool tapa6Out;
    private bool tapa7Out;

    private GameObject money17;
    private GameObject money18;
    private GameObject money19;
    private GameObject money20;
    private GameObject tapa5;
    private GameObject tapa6;
    private GameObject tapa7;

    //scenario 8

    private bool merc1Done;
    /// <summary>
    /// Room 8: three purchases from the same character, each with its own request bubble.
    /// </summary>
    private bool merc2Done;
    private bool merc3Done;

    private GameObject petition1merc;
    private GameObject petition2merc;
    private GameObject petition3merc;
    private GameObject colliderMerc;

    //Taxista

    private bool alicatesOut;
    /// <summary>
    /// Room 9: item 32, one coin and the taxi.
    /// </summary>
    private bool money21Out;

    private GameObject petitionTaxi;
    private GameObject money21;
    private GameObject alicates;

    // Pop-ups
    //scenari 3
    private bool gatoOut;

    //Merc
    private bool conejoRojo1Out;
    /// <summary>
    /// Inverted flags for the items handed out in room 4 (see PlayerPrefsInitialization).
    /// </summary>
    private bool fichaVipOut;

    /// <summary>
    /// Cat object in room 6, shown once tapaNaranja is opened and removed by the gato event.
    /// </summary>
    private GameObject gato;

    /// <summary>
    /// Runs before Start. It sets up the bag, reads saved state into fields and finds Hei; the room
    /// itself is built later in Start.
    /// </summary>
    void Awake()
    {
        // The global mute setting is applied to one AudioSource found in the scene.
        if (HeiManager.audioOff)
        {
            FindObjectOfType<AudioSource>().mute = true;
        }

        // Replaces the mouse cursor with the Pointer texture from Resources; a zero hotspot puts
        // the click point at the texture's top-left corner.
        cursorTexture = Resources.Load("Pointer") as Texture2D;
        Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);

        // A pending restart wipes the bar's saved state and clears the restart flag both in memory
        // and in PlayerPrefs, then calls ChangeScene.Change(4). Awake carries on after that call.
        if (HeiManager.restartBar)
        {
            RestartPlayerPrefs();
            HeiManager.restartBar = false;
            PlayerPrefs.SetInt("restartBar", 0);
            ChangeScene.Change(4);
        }

        // Exposes this instance through the static managerLevel.
        managerLevel = GetComponent<BarManager>();

        // The first tag search only counts the squares. The renderer arrays are allocated before
        // OrderSquares because it writes into them.
        squareObjects = GameObject.FindGameObjectsWithTag("Square");//Search for the squares
        maxNumber = squareObjects.Length;// The bag's size
        squareObjects = new GameObject[maxNumber];
        squareObjectSprite = new SpriteRenderer[maxNumber];
        squareObjectSprite2 = new SpriteRenderer[maxNumber];
        squareObjectSprite3 = new SpriteRenderer[maxNumber];
        objects = new int[maxNumber];
        // Sorted by name so that square i is the square named "i"; the saved keys ObjectBar0,
        // ObjectBar1 and so on depend on that order.
        squareObjects = OrderSquares(GameObject.FindGameObjectsWithTag("Square"));

        // Every square starts empty; PlayerPrefsInitialization then lays the saved items over
        // this.
        for (int i = 0; i < objects.Length; i++)  //loop for the objects
        {
            objects[i] = -1; //empty
        }

        // The sprite tables must exist before PlayerPrefsInitialization, which draws saved items
        // into the squares.
        objectSprites = Instantiate(Resources.Load(objectsDirection), transform) as GameObject;
        objectSpritesList = objectSprites.GetComponent<LlistesObjects>();

        PlayerPrefsInitialization();

        // Hei is found through the Player tag, and heiEstirat must be the second child of Hei's
        // parent.
        heiScript = GameObject.FindGameObjectWithTag("Player").GetComponent<HeiMovement>();
        hei = heiScript.gameObject;
        heiEstirat = hei.transform.parent.GetChild(1).gameObject;
    }

    /// <summary>
    /// Runs after every Awake. It clears selection state, builds the room paths, creates the saved
    /// room and lets Hei move.
    /// </summary>
    private void Start()
    {
        // The selection fields are static and could hold values from an earlier load of the scene.
        objectBeenClicked = false;

        squareClicked = -1;
        objectClicked = -1;
        // Popups give movement back 0.1 s after closing; at 60 frames per second that is about six
        // frames.
        closeInitialTimer = 0.1f;
        heiOnAgain = false;

        // scenaries[i - 1] is "Bar/" + i, so with 10 entries room 0 loads Bar/1 and room 9 loads
        // Bar/10.
        for (int i = 1; i <= scenaries.Length; i++) //To get our scenari path
        {
            scenaries[i - 1] = prefabsDirectionString + i;
        }

        // Must come after the loop, since both branches of InitialScenario index scenaries.
        InitialScenario();

        theEndCounter.initialTimer = 1.0f;

        // The cat follows Hei again if the saved gatOn flag was set.
        if (gatOn)
        {
            GatoMovement.isOn = true;
        }

        // Movement is switched on last, after the room and Hei's position are in place.
        heiScript.heiOn = true;
        moveHei = true;
    }

    /// <summary>
    /// Static and touches only PlayerPrefs, so no BarManager instance is needed. Every bar key is
    /// overwritten with its starting value: room 0, an empty bag, zero counters and no stack cells.
    /// </summary>
    public static void RestartPlayerPrefs()
    {
        //Starting variables

        PlayerPrefs.SetInt("ScenariNumberBar", 0);
        // With NumberOfObjectsBar present but 0 and every slot -1, PlayerPrefsInitialization loads
        // an empty bag.
        PlayerPrefs.SetInt("NumberOfObjectsBar", 0);
        // Clears the saved contents of squares 0 to 8.
        for (int i = 0; i < 9; i++) //PlayerPrefs for every object
        {
            PlayerPrefs.SetInt("ObjectBar" + i, -1);
        }

        // Counters go to 0 and stack locations to -1, which ClickedSquare and the pickup code
        // treat as "no cell yet".
        PlayerPrefs.SetInt("moneyCounter", 0);
        PlayerPrefs.SetInt("locationMoney", -1);
        PlayerPrefs.SetInt("goldCounter", 0);
        PlayerPrefs.SetInt("locationGold",-1);
        PlayerPrefs.SetInt("fichasCounter", 0);
        PlayerPrefs.SetInt("locationFichas",-1);

        // Flag keys get 0. For the inverted flags, 0 loads as taken or not yet revealed, so every
        // room starts from its unsolved layout.
        PlayerPrefs.SetInt("armarietOut", 0);
        PlayerPrefs.SetInt("money1Out", 0);
        PlayerPrefs.SetInt("misoOut", 0);
        PlayerPrefs.SetInt("gatOn", 0);

        PlayerPrefs.SetInt("money2Out", 0);
        PlayerPrefs.SetInt("money3Out", 0);
        PlayerPrefs.SetInt("contableDOne", 0);
        PlayerPrefs.SetInt("codeDone", 0);
        PlayerPrefs.SetInt("contable2Done", 0);

        PlayerPrefs.SetInt("imanDone", 0);
        PlayerPrefs.SetInt("dausDone", 0);
        PlayerPrefs.SetInt("cartesDone", 0);
        PlayerPrefs.SetInt("maquinaDone", 0);
        PlayerPrefs.SetInt("money4Out", 0);
        PlayerPrefs.SetInt("money5Out", 0);
        PlayerPrefs.SetInt("fishcas1Out", 0);      
        PlayerPrefs.SetInt("fichas2Out", 0);
        PlayerPrefs.SetInt("fichas3Out", 0);
        PlayerPrefs.SetInt("fichas4Out", 0);

        PlayerPrefs.SetInt("pelucheOut", 0);
        PlayerPrefs.SetInt("rellenoOut", 0);
        PlayerPrefs.SetInt("money6Out", 0);

        PlayerPrefs.SetInt("pescadoDone", 0);
        PlayerPrefs.SetInt("ladronDone", 0);
        PlayerPrefs.SetInt("tapa1Out", 0);
        PlayerPrefs.SetInt("tapa2Out", 0);
        PlayerPrefs.SetInt("money7Out", 0);
        PlayerPrefs.SetInt("money8Out", 0);

        PlayerPrefs.SetInt("iaiaDone", 0);
        PlayerPrefs.SetInt("conejoDone", 0);
        PlayerPrefs.SetInt("iaia2Done", 0);
        PlayerPrefs.SetInt("conejo2Done", 0);
        PlayerPrefs.SetInt("money9Out", 0);

        PlayerPrefs.SetInt("rataDone", 0);
        PlayerPrefs.SetInt("money10Out", 0);
        PlayerPrefs.SetInt("money11Out", 0);
        PlayerPrefs.SetInt("money12Out", 0);
        PlayerPrefs.SetInt("money13Out", 0);
        PlayerPrefs.SetInt("rataOut", 0);

        PlayerPrefs.SetInt("tapa3Out", 0);
        PlayerPrefs.SetInt("tapa4Out", 0);
        PlayerPrefs.SetInt("money14Out", 0);
        PlayerPrefs.SetInt("money15Out", 0);
        PlayerPrefs.SetInt("money16Out", 0);
        PlayerPrefs.SetInt("tapaGrogaOut", 0);
        PlayerPrefs.SetInt("tapaNaranjaOut", 0);
        PlayerPrefs.SetInt("tapaBlavaOut", 0);
        PlayerPrefs.SetInt("imanOut", 0);

        PlayerPrefs.SetInt("money17Out",0);
        PlayerPrefs.SetInt("money18Out",0);
        PlayerPrefs.SetInt("money19Out",0);
        PlayerPrefs.SetInt("money20Out", 0);
        PlayerPrefs.SetInt("tapa5Out", 0);
        PlayerPrefs.SetInt("tapa6Out", 0);
        PlayerPrefs.SetInt("tapa7Out", 0);

        PlayerPrefs.SetInt("merc1Done", 0);
        PlayerPrefs.SetInt("merc2Done", 0);
        PlayerPrefs.SetInt("merc3Done", 0);

        PlayerPrefs.SetInt("alicatesOut", 0);
        PlayerPrefs.SetInt("money21Out", 0);

        PlayerPrefs.SetInt("gatoOut", 0);
        PlayerPrefs.SetInt("conejoRojo1Out", 0);
        PlayerPrefs.SetInt("fichaVipOut", 0);
    }

    /// <summary>
    /// Copies saved state into fields. It runs from Awake after the squares, renderers and sprite
    /// tables exist and before any room is built.
    /// </summary>
    private void PlayerPrefsInitialization()
    {
       
        // Counters and locations are read before the bag because stack cells draw their digits
        // from them below. A missing key keeps the field default: 0 for counts and -1 for
        // locations.
        if (PlayerPrefs.HasKey("moneyCounter"))
        {
            moneyCounter = PlayerPrefs.GetInt("moneyCounter");
        }
        if (PlayerPrefs.HasKey("locationMoney"))
        {
            locationMoney = PlayerPrefs.GetInt("locationMoney");
        }

        if (PlayerPrefs.HasKey("goldCounter"))
        {
            goldCounter = PlayerPrefs.GetInt("goldCounter");
        }
        if (PlayerPrefs.HasKey("locationGold"))
        {
            locationGold = PlayerPrefs.GetInt("locationGold");
        }

        if (PlayerPrefs.HasKey("fichasCounter"))
        {
            fichasCounter= PlayerPrefs.GetInt("fichasCounter");
        }
        if (PlayerPrefs.HasKey("locationFichas"))
        {
            locationFichas = PlayerPrefs.GetInt("locationFichas");
        }

        // Without a saved key, scenariNumber keeps the value it already has on this component.
        if (PlayerPrefs.HasKey(scenariNumberString))
        {
            scenariNumber = PlayerPrefs.GetInt(scenariNumberString);
        }

        // With no saved count the bag is treated as empty and no slot is read.
        if (PlayerPrefs.HasKey(objectsNumberString))
        {
            numberOfObjects = PlayerPrefs.GetInt(objectsNumberString);
            for (int i = 0; i < maxNumber; i++)
            {
                // The HasKey test matters: GetInt returns 0 for a missing key, and 0 would pass
                // the -1 test.
                if (PlayerPrefs.GetInt(objectString + i) != -1 && PlayerPrefs.HasKey(objectString + i))
                {
                    objects[i] = PlayerPrefs.GetInt(objectString + i);
                    squareObjectSprite[i].sprite = objectSpritesList.objectCaught[objects[i]];                  
                    // Stack cells also get their digit sprites. Example: moneyCounter 23 gives
                    // ones index 9 + 3 = 12 and tens index 2 - 1 = 1. A count under 10 leaves the
                    // tens renderer as it is.
                    switch (PlayerPrefs.GetInt(objectString + i))
                    {
                        case 19:                         
                            squareObjectSprite2[i].sprite = objectSpritesList.objectCaught[9 + (fichasCounter % 10)];
                            if ((fichasCounter / 10) != 0)
                            {
                                squareObjectSprite3[i].sprite = objectSpritesList.objectCaught[(fichasCounter / 10) - 1];
                            }
                            break;
                        case 20:                        
                            squareObjectSprite2[i].sprite = objectSpritesList.objectCaught[9 + (moneyCounter % 10)];
                            if ((moneyCounter / 10) != 0)
                            {
                                squareObjectSprite3[i].sprite = objectSpritesList.objectCaught[(moneyCounter / 10) - 1];
                            }
                            break;
                        case 21:                           
                            squareObjectSprite2[i].sprite = objectSpritesList.objectCaught[9 + (goldCounter % 10)];
                            if ((goldCounter / 10) != 0)
                            {
                                squareObjectSprite3[i].sprite = objectSpritesList.objectCaught[(goldCounter / 10) - 1];
                            }
                            break;
                    }
                }
            }
        }
        else
        {
            numberOfObjects = 0;
        }

        //scenari 0
        armarietOut = false;
        // Normal flags: a saved 1 sets the field true, and a 0 or missing key leaves it false.
        if(PlayerPrefs.GetInt("armarietOut") == 1)
        {
            armarietOut = true;
        }

        // Some flags are stored inverted. For these, a saved 1 leaves the field false, which means
        // the item is on display and can be picked up. A saved 0 or a missing key means it is
        // already taken or not yet revealed. The same applies to fichas1Out to fichas4Out,
        // pelucheOut, rellenoOut, money6Out, money7Out, money8Out, fichaVipOut, conejoRojo1Out,
        // rataOut, money14Out to money16Out, imanOut, gatoOut and money18Out to money20Out.
        money1Out = true;
        if (PlayerPrefs.GetInt("money1Out") == 1)
        {
            money1Out = false;
        }

        misoOut = false;
        if (PlayerPrefs.GetInt("misoOut") == 1)
        {
            misoOut = true;
        }

        gatOn = false;
        if (PlayerPrefs.GetInt("gatOn") == 1)
        {
            gatOn = true;
        }

        //scenari1

        money2Out = false;
        if (PlayerPrefs.GetInt("money2Out") == 1)
        {
            money2Out = true;
        }

        money3Out = false;
        if (PlayerPrefs.GetInt("money3Out") == 1)
        {
            money3Out = true;
        }

        contableDone = false;
        // Reads the key "contableDOne", the spelling also used when saving.
        if (PlayerPrefs.GetInt("contableDOne") == 1)
        {
            contableDone = true;
        }

        codeDone = false;
        if (PlayerPrefs.GetInt("codeDone") == 1)
        {
            codeDone = true;
        }

        contable2Done = false;
        if (PlayerPrefs.GetInt("contable2Done") == 1)
        {
            contable2Done = true;
        }

        //scenari2

        imanDone = false;
        if (PlayerPrefs.GetInt("imanDone") == 1)
        {
            imanDone = true;
        }
        dausDone = false;
        if (PlayerPrefs.GetInt("dausDone") == 1)
        {
            dausDone = true;
        }

        cartesDone = false;
        if (PlayerPrefs.GetInt("cartesDone") == 1)
        {
            cartesDone = true;
        }

        maquinaDone = false;
        if (PlayerPrefs.GetInt("maquinaDone") == 1)
        {
            maquinaDone = true;
        }

        money4Out = false;
        if (PlayerPrefs.GetInt("money4Out") == 1)
        {
            money4Out = true;
        }

        money5Out = false;
        if (PlayerPrefs.GetInt("money5Out") == 1)
        {
            money5Out = true;
        }

        fichas1Out = true;
        // Reads "fishcas1Out", the key DeleteObject and the fichas1 pickup write.
        if (PlayerPrefs.GetInt("fishcas1Out") == 1)
        {
            fichas1Out = false;
        }

        fichas2Out = true;
        if (PlayerPrefs.GetInt("fichas2Out") == 1)
        {
            fichas2Out = false;
        }

        fichas3Out = true;
        if (PlayerPrefs.GetInt("fichas3Out") == 1)
        {
            fichas3Out = false;
        }

        fichas4Out = true;
        if (PlayerPrefs.GetInt("fichas4Out") == 1)
        {
            fichas4Out = false;
        }

        //scenari 3

        pelucheOut = true;
        if (PlayerPrefs.GetInt("pelucheOut") == 1)
        {
            pelucheOut = false;
        }

        rellenoOut = true;
        if (PlayerPrefs.GetInt("rellenoOut") == 1)
        {
            rellenoOut = false;
        }

        money6Out = true;
        if (PlayerPrefs.GetInt("money6Out") == 1)
        {
            money6Out = false;
        }

        pescadoDone = false;
        if (PlayerPrefs.GetInt("pescadoDone") == 1)
        {
            pescadoDone = true;
        }

        ladronDone = false;
        if (PlayerPrefs.GetInt("ladronDone") == 1)
        {
            ladronDone = true;
        }

        tapa1Out = false;
        if (PlayerPrefs.GetInt("tapa1Out") == 1)
        {
            tapa1Out = true;
        }

        tapa2Out = false;
        if (PlayerPrefs.GetInt("tapa2Out") == 1)
        {
            tapa2Out = true;
        }

        money7Out = true;
        if (PlayerPrefs.GetInt("money7Out") == 1)
        {
            money7Out = false;
        }

        money8Out = true;
        if (PlayerPrefs.GetInt("money8Out") == 1)
        {
            money8Out = false;
        }

        //scenari 4

        iaiaDone = false;
        if (PlayerPrefs.GetInt("iaiaDone") == 1)
        {
            iaiaDone = true;
        }

        conejoDone = false;
        if (PlayerPrefs.GetInt("conejoDone") == 1)
        {
            conejoDone = true;
        }

        iaia2Done = false;
        if (PlayerPrefs.GetInt("iaia2Done") == 1)
        {
            iaia2Done = true;
        }

        conejo2Done = false;
        if (PlayerPrefs.GetInt("conejo2Done") == 1)
        {
            conejo2Done = true;
        }

        money9Out = false;
        if (PlayerPrefs.GetInt("money9Out") == 1)
        {
            money9Out = true;
        }

        fichaVipOut = true;
        if(PlayerPrefs.GetInt("fichaVipOut")==1)
        {
            fichaVipOut = false;
        }

        conejoRojo1Out = true;
        if(PlayerPrefs.GetInt("conejoRojo1Out")==1)
        {
            conejoRojo1Out = false;
        }

        //scenari5

        rataDone = false;
        if (PlayerPrefs.GetInt("rataDone") == 1)
        {
            rataDone = true;
        }

        money10Out = false;
        if (PlayerPrefs.GetInt("money10Out") == 1)
        {
            money10Out = true;
        }

        money11Out = false;
        if (PlayerPrefs.GetInt("money11Out") == 1)
        {
            money11Out = true;
        }

        money12Out = false;
        if (PlayerPrefs.GetInt("money12Out") == 1)
        {
            money12Out = true;
        }

        money13Out = false;
        if (PlayerPrefs.GetInt("money13Out") == 1)
        {
            money13Out = true;
        }

        rataOut = true;
        if (PlayerPrefs.GetInt("rataOut") == 1)
        {
            rataOut = false;
        }

        //scenari6

        tapa3Out = false;
        if (PlayerPrefs.GetInt("tapa3Out") == 1)
        {
            tapa3Out = true;
        }

        tapa4Out = false;
        if (PlayerPrefs.GetInt("tapa4Out") == 1)
        {
            tapa4Out = true;
        }

        money14Out = true;
        if (PlayerPrefs.GetInt("money14Out") == 1)
        {
            money14Out = false;
        }

        money15Out = true;
        if (PlayerPrefs.GetInt("money15Out") == 1)
        {
            money15Out = false;
        }

        money16Out = true;
        if (PlayerPrefs.GetInt("money16Out") == 1)
        {
            money16Out = false;
        }

        tapaGrogaOut = false;
        if (PlayerPrefs.GetInt("tapaGrogaOut") == 1)
        {
            tapaGrogaOut = true;
        }

        tapaNaranjaOut = false;
        if (PlayerPrefs.GetInt("tapaNaranjaOut") == 1)
        {
            tapaNaranjaOut = true;
        }

        tapaBlavaOut = false;
        if (PlayerPrefs.GetInt("tapaBlavaOut") == 1)
        {
            tapaBlavaOut = true;
        }

        imanOut = true;
        if (PlayerPrefs.GetInt("imanOut") == 1)
        {
            imanOut = false;
        }

        gatoOut = true;
        if(PlayerPrefs.GetInt("gatoOut")==1)
        {
            gatoOut = false;
        }

        //scenario 7

        money17Out = false;
        if (PlayerPrefs.GetInt("money17Out") == 1)
        {
            money17Out = true;
        }

        money18Out = true;
        if (PlayerPrefs.GetInt("money18Out") == 1 )
        {
           money18Out = false;
        }

        money19Out = true;
        if (PlayerPrefs.GetInt("money19Out") == 1 )
        {
            money19Out = false;
        }

        money20Out = true;
        if (PlayerPrefs.GetInt("money20Out") == 1 )
        {
            money20Out = false;
        }

        tapa5Out = false;
        if (PlayerPrefs.GetInt("tapa5Out") == 1)
        {
            tapa5Out = true;
        }

        tapa6Out = false;
        if (PlayerPrefs.GetInt("tapa6Out") == 1)
        {
            tapa6Out = true;
        }

        tapa7Out = false;
        if (PlayerPrefs.GetInt("tapa7Out") == 1)
        {
            tapa7Out = true;
        }

        //Scenario 8

        merc1Done = false;
        if(PlayerPrefs.GetInt("merc1Done")==1)
        {
            merc1Done=true;
        }

        merc2Done = false;
        if (PlayerPrefs.GetInt("merc2Done") == 1)
        {
            merc2Done = true;
        }

        merc3Done = false;
        if (PlayerPrefs.GetInt("merc3Done") == 1)
        {
            merc3Done = true;
        }

        //scenario 9

        alicatesOut = false;
        if (PlayerPrefs.GetInt("alicatesOut") == 1)
        {
            alicatesOut = true;
        }

        money21Out = false;
        if (PlayerPrefs.GetInt("money21Out") == 1)
        {
            money21Out = true;
        }
    }

    /// <summary>
    /// Builds the first room of this visit. Room -1 is a start state: room 0 is created directly,
    /// heiEstirat is shown instead of Hei, and room 0 is saved as current. Any other room goes
    /// through ChangeScenario, entering at "center".
    /// </summary>
    public void InitialScenario()
    {
        if(scenariNumber == -1)
        {
            heiEstirat.SetActive(true);
            hei.SetActive(false);
            actualScenario = Instantiate(Resources.Load(scenaries[0]), scenariesParent) as GameObject;
            scenariNumber = 0;
            ScenariInitialization(scenariNumber);
            PlayerPrefs.SetInt(scenariNumberString, scenariNumber);
            // Hei is positioned and turned even though he is inactive here.
            hei.transform.localPosition = new Vector3(-3.40f, -2.44f, 0.0f);
            heiScript.ChangeSprite("right");
        }
        else
        {
            // "down" only sets Hei's first facing; the "center" entry point then sets his final
            // position and facing in ChangeScenario.
            ChangeScenario("down", scenariNumber, "center");
        }
    }

    /// <summary>
    /// Replays saved flags onto a freshly instantiated room. Children are looked up by index, so
    /// each room prefab's child order is part of this contract. Most children are switched only one
    /// way here, which means their starting state comes from the prefab.
    /// </summary>
    private void ScenariInitialization(int scenariNumber)
    {
        // Saved data is flushed on every room change, and movement is blocked while the room is
        // set up.
        PlayerPrefs.Save();
        moveHei = false;
        switch (scenariNumber)
        {
            case 0:

                // GetChild(1) and (2) are the two cabinet states; porteta swaps them.
                armariet1 = actualScenario.transform.GetChild(1).gameObject;
                armariet2 = actualScenario.transform.GetChild(2).gameObject;
                money1 = actualScenario.transform.GetChild(0).gameObject;
                miso1 = actualScenario.transform.GetChild(3).gameObject;
                petitionGat = miso1.transform.GetChild(1).gameObject;
                random1 = actualScenario.transform.GetChild(4).gameObject;

                // Each flag restores what its event changed: the opened cabinet, the coin inside,
                // and the hidden miso1.
                if (armarietOut)
                {
                    armariet1.SetActive(false);
                    armariet2.SetActive(true);
                }
                if (!money1Out)
                {
                    money1.SetActive(true);
                }
                if (misoOut)
                {
                    miso1.SetActive(false);
                }

                // Once rataDone is set, rooms 0, 1, 3 and 4 each show one extra child (random1,
                // random2, random3, random4).
                if(rataDone)
                {
                    random1.SetActive(true);
                }
                
                break;

            case 1:

                money2 = actualScenario.transform.GetChild(2).gameObject;
                money3 = actualScenario.transform.GetChild(3).gameObject;

                petitionContable = actualScenario.transform.GetChild(1).GetChild(1).gameObject;
                colliderContable = actualScenario.transform.GetChild(1).GetChild(0).gameObject;
                codeScreen = actualScenario.transform.GetChild(4).gameObject;
                colliderCode = actualScenario.transform.GetChild(6).GetChild(0).gameObject;
                porta1 = actualScenario.transform.GetChild(6).gameObject;
                porta2 = actualScenario.transform.GetChild(5).gameObject;  
                random2= actualScenario.transform.GetChild(7).gameObject;
                colliderCasino = actualScenario.transform.GetChild(0).gameObject;

                if (money2Out)
                {
                    money2.SetActive(false);
                }
                if (money3Out)
                {
                    money3.SetActive(false);
                }

                // Replays the solved code: porta1 is swapped for porta2, colliderCode goes away
                // and colliderCasino is turned on, the same changes ClosePopup makes live.
                if (codeDone)
                {
                    colliderCode.SetActive(false);
                    porta1.SetActive(false);
                    porta2.SetActive(true);
                    colliderCasino.SetActive(true);
                }

                // colliderContable goes away only after both of its requests are done.
                if (contable2Done && contableDone)
                {
                    colliderContable.SetActive(false);
                }

                if(rataDone)
                {
                    random2.SetActive(true);
                }
                break;

            case 2:

                // colliderMaquina is child 10 and colliderIman child 9, the reverse of their
                // declaration order.
                fichas1 = actualScenario.transform.GetChild(0).gameObject;
                fichas2 = actualScenario.transform.GetChild(1).gameObject;
                fichas3 = actualScenario.transform.GetChild(2).gameObject;
                fichas4 = actualScenario.transform.GetChild(3).gameObject;
                money4 = actualScenario.transform.GetChild(4).gameObject;
                money5= actualScenario.transform.GetChild(5).gameObject;
                popupColors2= actualScenario.transform.GetChild(6).gameObject;
                colliderDaus= actualScenario.transform.GetChild(7).gameObject;
                colliderCartes= actualScenario.transform.GetChild(8).gameObject;
                colliderMaquina= actualScenario.transform.GetChild(10).gameObject;
                colliderIman= actualScenario.transform.GetChild(9).gameObject;

                // Each finished game disables its collider and shows its chip pile unless the pile
                // was taken: iman reveals fichas1, daus fichas3, cartes fichas4 and maquina
                // fichas2.
                if (imanDone)
                {
                    colliderIman.SetActive(false); 
                    if (!fichas1Out)
                    {
                        fichas1.SetActive(true);
                    } 
                }

                if (dausDone)
                {
                    colliderDaus.SetActive(false);                 
                    if (!fichas3Out)
                    {
                        fichas3.SetActive(true);
                    }
                }

                if (cartesDone)
                {
                    colliderCartes.SetActive(false);        
                    if (!fichas4Out)
                    {
                        fichas4.SetActive(true);
                    }
                }

                if (maquinaDone)
                {
                    colliderMaquina.SetActive(false);               
                    if (!fichas2Out)
                    {
                        fichas2.SetActive(true);
                    }
                }

                if (money4Out)
                {
                    money4.SetActive(false);
                }

                if (money5Out)
                {
                    money5.SetActive(false);
                }

                break;
            case 3:
                peluche = actualScenario.transform.GetChild(0).gameObject;
                relleno = actualScenario.transform.GetChild(1).gameObject;
                // peluche and pelucheBalco both read child 0, so they are the same object.
                pelucheBalco = actualScenario.transform.GetChild(0).gameObject;
                money6 = actualScenario.transform.GetChild(2).gameObject;
                moneyBalco = actualScenario.transform.GetChild(7).gameObject;
                tapa1 = actualScenario.transform.GetChild(4).GetChild(1).gameObject;
                tapa2 = actualScenario.transform.GetChild(5).GetChild(1).gameObject;
                money7 = actualScenario.transform.GetChild(4).GetChild(0).gameObject;
                money8 = actualScenario.transform.GetChild(5).GetChild(0).gameObject;
                petitionPescador = actualScenario.transform.GetChild(3).GetChild(0).gameObject;
                random3 = actualScenario.transform.GetChild(9).gameObject;
                colliderBalco = actualScenario.transform.GetChild(6).gameObject;
                colliderPescador = actualScenario.transform.GetChild(8).gameObject;
                ladron1 = actualScenario.transform.GetChild(10).gameObject;
                ladron2 = actualScenario.transform.GetChild(11).gameObject;
                ladron3 = actualScenario.transform.GetChild(12).gameObject;
                ladron4 = actualScenario.transform.GetChild(13).gameObject;
                ladron5 = actualScenario.transform.GetChild(14).gameObject;
                ladron6 = actualScenario.transform.GetChild(15).gameObject;

                ladronPosition1 = ladron1.GetComponent<NewPosition>();
                ladronPosition2 = ladron2.GetComponent<NewPosition>();
                ladronPosition3 = ladron3.GetComponent<NewPosition>();
                ladronPosition4 = ladron4.GetComponent<NewPosition>();
                ladronPosition5 = ladron5.GetComponent<NewPosition>();
                ladronPosition6 = ladron6.GetComponent<NewPosition>();

                patasLadron1= ladron1.GetComponent<Patas>();
                patasLadron2 = ladron2.GetComponent<Patas>();
                patasLadron3 = ladron3.GetComponent<Patas>();
                patasLadron4 = ladron4.GetComponent<Patas>();
                patasLadron5 = ladron5.GetComponent<Patas>();
                patasLadron6 = ladron6.GetComponent<Patas>();

                if (!money6Out)
                {
                    money6.SetActive(true);
                }

                if (pescadoDone)
                {
                    colliderPescador.SetActive(false);
                }

                // After the thief scene, the balcony collider and coin are hidden. Child 0 is
                // hidden as pelucheBalco and shown again as peluche if pelucheOut is false.
                if (ladronDone)
                {
                    colliderBalco.SetActive(false);
                    moneyBalco.SetActive(false);
                    pelucheBalco.SetActive(false);
                    if (!pelucheOut)
                    {
                        peluche.SetActive(true);
                    }
                    if (!rellenoOut)
                    {
                        relleno.SetActive(true);
                    }

                }

                // Opened lids stay open, and the coin under each shows until picked up.
                if (tapa1Out)
                {
                    tapa1.SetActive(false);
                    if (!money7Out)
                    {
                        money7.SetActive(true);              
                    }
                }

                if (tapa2Out)
                {
                    tapa2.SetActive(false);
                    if (!money8Out)
                    {
                        money8.SetActive(true);
                    }
                }

                if(rataDone)
                {
                    random3.SetActive(true);
                }

                break;

            case 4:

                petitionConeja = actualScenario.transform.GetChild(1).GetChild(1).gameObject;
                conejoRojo2 = actualScenario.transform.GetChild(5).gameObject;
                conejoRojo1 = actualScenario.transform.GetChild(6).gameObject;
                fichaVip = actualScenario.transform.GetChild(2).gameObject;
                money9 = actualScenario.transform.GetChild(3).gameObject;
                colliderIaia = actualScenario.transform.GetChild(0).GetChild(0).gameObject;
                colliderConeja = actualScenario.transform.GetChild(1).GetChild(0).gameObject;
                gatoConejo= actualScenario.transform.GetChild(4).gameObject;
                random4 = actualScenario.transform.GetChild(7).gameObject;

                // colliderIaia goes away only after both visits; conejoRojo1 shows unless it was
                // picked up.
                if (iaiaDone && iaia2Done)
                {
                    colliderIaia.SetActive(false);
                    if(!conejoRojo1Out)
                    {
                        conejoRojo1.SetActive(true);
                    }
                }

                // Both blocks disable colliderConeja only when conejoDone and conejo2Done are both
                // set, whichever runs.
                if (conejoDone)
                {
                    gatoConejo.SetActive(true);
                    if (conejo2Done)
                    {
                        colliderConeja.SetActive(false);
                    }
                }

                // conejoRojo2 and the VIP chip come from the item 27 step; fichaVip shows until it
                // is taken.
                if (conejo2Done)
                {
                    conejoRojo2.SetActive(true);
                    if (conejoDone)
                    {
                        colliderConeja.SetActive(false);
                    }
                    if (!fichaVipOut)
                    {
                        fichaVip.SetActive(true);
                    }
                }

                if (money9Out)
                {
                    money9.SetActive(false);
                }

                if (rataDone)
                {
                    random4.SetActive(true);
                }

                break;

            case 5:

                money10 = actualScenario.transform.GetChild(0).gameObject;
                money11 = actualScenario.transform.GetChild(1).gameObject;
                money12 = actualScenario.transform.GetChild(2).gameObject;
                money13 = actualScenario.transform.GetChild(3).gameObject;
                gatoRata = actualScenario.transform.GetChild(4).gameObject;
                colliderRata = actualScenario.transform.GetChild(5).gameObject;
                randoms = actualScenario.transform.GetChild(6).gameObject;

                // After the rat scene, randoms and the rat collider stay hidden on later visits.
                if (rataDone)
                {
                    randoms.SetActive(false);
                    colliderRata.SetActive(false);
                }

                if (money10Out)
                {
                    money10.SetActive(false);
                }

                if (money11Out)
                {
                    money11.SetActive(false);
                }

                if (money12Out)
                {
                    money12.SetActive(false);
                }

                if (money13Out)
                {
                    money13.SetActive(false);
                }

                // gatoRata shows from the rata event until the miso2 event, which is when rataOut
                // changes.
                if (!rataOut)
                {
                    gatoRata.SetActive(true);
                }

                break;
            case 6:
                tapa3 = actualScenario.transform.GetChild(5).GetChild(1).gameObject;
                tapa4 = actualScenario.transform.GetChild(6).GetChild(1).gameObject;
                money14 = actualScenario.transform.GetChild(0).gameObject;
                money15 = actualScenario.transform.GetChild(5).GetChild(0).gameObject;
                money16 = actualScenario.transform.GetChild(6).GetChild(0).gameObject;
                tapaGroga = actualScenario.transform.GetChild(2).gameObject;
                tapaNaranja= actualScenario.transform.GetChild(3).gameObject;
                tapaBlava = actualScenario.transform.GetChild(4).gameObject;
                iman= actualScenario.transform.GetChild(1).gameObject;
                gato = actualScenario.transform.GetChild(7).gameObject;

                // Each opened lid or cover stays open, and its contents show unless taken: tapa3
                // hides money15, tapa4 money16, tapaGroga money14, tapaNaranja the cat, and
                // tapaBlava item 29.
                if (tapa3Out)
                {
                    tapa3.SetActive(false);

                    if (!money15Out)
                    {
                        money15.SetActive(true);
                    }
                }

                if (tapa4Out)
                {
                    tapa4.SetActive(false);

                    if (!money16Out)
                    {
                        money16.SetActive(true);
                    }
                }

                if (tapaGrogaOut)
                {
                    tapaGroga.SetActive(false);
                    if (!money14Out)
                    {
                        money14.SetActive(true);
                    }
                }

                if (tapaNaranjaOut)
                {
                    tapaNaranja.SetActive(false);
                    if (!gatoOut)
                    {
                        gato.SetActive(true);
                    }
                }

                if (tapaBlavaOut)
                {
                    tapaBlava.SetActive(false);
                    if(!imanOut)
                    {
                        iman.SetActive(true);
                    }
                }

                break;

            case 7:

                // money17 is a direct child; the other three coins sit under their lids, at child
                // 0 and child 1 of the same parent.
                money17 = actualScenario.transform.GetChild(0).gameObject;
                money18 = actualScenario.transform.GetChild(1).GetChild(0).gameObject;
                money19 = actualScenario.transform.GetChild(2).GetChild(0).gameObject;
                money20 = actualScenario.transform.GetChild(3).GetChild(0).gameObject;
                tapa5 = actualScenario.transform.GetChild(1).GetChild(1).gameObject;
                tapa6 = actualScenario.transform.GetChild(2).GetChild(1).gameObject;
                tapa7 = actualScenario.transform.GetChild(3).GetChild(1).gameObject;

                if (money17Out)
                {
                    money17.SetActive(false);
                }

                if (tapa5Out)
                {
                    tapa5.SetActive(false);

                    if (!money18Out)
                    {
                        money18.SetActive(true);
                    }
                }

                if (tapa6Out)
                {
                    tapa6.SetActive(false);

                    if (!money19Out)
                    {
                        money19.SetActive(true);
                    }
                }

                if (tapa7Out)
                {
                    tapa7.SetActive(false);

                    if (!money20Out)
                    {
                        money20.SetActive(true);
                    }
                }

                break;
            case 8:

                petition1merc = actualScenario.transform.GetChild(0).GetChild(1).gameObject;
                petition2merc = actualScenario.transform.GetChild(0).GetChild(2).gameObject;
                petition3merc = actualScenario.transform.GetChild(0).GetChild(3).gameObject;
                colliderMerc = actualScenario.transform.GetChild(0).GetChild(0).gameObject;

                // The collider goes only when all three purchases are done; the partial stages are
                // handled in ActivateObject.
                if (merc1Done && merc2Done && merc3Done)
                {
                    colliderMerc.SetActive(false);
                }

                break;

            case 9:

                petitionTaxi = actualScenario.transform.GetChild(2).GetChild(0).gameObject;
                money21 = actualScenario.transform.GetChild(1).gameObject;
                alicates = actualScenario.transform.GetChild(0).gameObject;

                // Here a saved 1 means taken, so both objects are hidden.
                if (alicatesOut)
                {
                    alicates.SetActive(false);
                }

                if (money21Out)
                {
                    money21.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Per frame: counts down the post-popup delay and, once the taxi event has started it, the
    /// end-of-level timer.
    /// </summary>
    void Update()
    {
        if (heiOnAgain) // if true, he begins to wait for Hei to move again
        {
            // closeTimer starts at closeInitialTimer (0.1 s) in ClosePopup.
            closeTimer -= Time.deltaTime;
            if (closeTimer <= 0)
            {
                heiOnAgain = false; // timer ends, he is false
                heiScript.heiOn = true; // To move
            }
        }
     
        // After the taxi event, theEndCounter runs for its 1 s. Then the level is marked done, the
        // restart flag is set so the next Awake resets the bar's state, and scene 7 is requested.
        if(theEnd)
        {
           theEndCounter.UpdateTimer();
            if (theEndCounter.end)
            {
                print("THE END");
                HeiManager.levelBarDone = true;
                PlayerPrefs.SetInt("levelBarDone", 1);
                HeiManager.imageNum = 3;

                HeiManager.restartBar = true;
                PlayerPrefs.SetInt("restartBar",1);

                ChangeScene.Change(7);
            }
        }
        
    }

    /// <summary>
    /// Puts one single-cell item into the lowest empty square and saves it. On a full bag the item
    /// is only logged and dropped, so peluche, pescadero and merc check for room first, iaia waits,
    /// and coneja frees a square before calling.
    /// </summary>
    public void ObjectCaught(int objectNumber)
    {
        if (numberOfObjects < maxNumber) // No hi ha les 9 caselles ocupades?
        {
            bool gameShouldBePlay = false;
            // These ids also update room flags. Ids 26 to 29 use the inverted save, where 0 means
            // taken, while 32 saves 1.
            switch (objectNumber)
            {
                case 26:
                    fichaVipOut = true;
                    PlayerPrefs.SetInt("fichaVipOut", 0);
                    break;
                case 27:
                    conejoRojo1Out = true;
                    PlayerPrefs.SetInt("conejoRojo1Out", 0);
                    break;
                case 28:
                    rellenoOut = true;
                    PlayerPrefs.SetInt("rellenoOut", 0);
                    break;
                case 29:
                    imanOut = true;
                    PlayerPrefs.SetInt("imanOut", 0);
                    break;
                case 32:
                    alicatesOut = true;
                    PlayerPrefs.SetInt("alicatesOut", 1);
                    break;
            }

            // gameShouldBePlay is never set in this method, so sound 0 plays on every pickup.
            if(!gameShouldBePlay) // if we want to play a sound alert and we want another different
            {
                AudioMar.myAudio.PlayOneShotSound(0);
            }    

            // A free index exists as long as numberOfObjects matches the count of -1 entries;
            // otherwise locationCorrect keeps its last value.
            for (int i = 0; i < maxNumber; i++)//Loop for the empty spot
            {
                if (objects[i] == -1)
                {
                    locationCorrect = i;
                    break;
                }
            }

            // The slot, count and square key are saved together so a reload redraws the same
            // layout.
            objects[locationCorrect] = objectNumber;
            squareObjectSprite[locationCorrect].sprite = objectSpritesList.objectCaught[objectNumber];
            numberOfObjects++;
            PlayerPrefs.SetInt(objectsNumberString, numberOfObjects);
            PlayerPrefs.SetInt(objectString + locationCorrect, objectNumber);
            moveHei = false;
        }
        else
        {
            print("Too many objects."); //Object is lost
        }
    }

    /// <summary>
    /// Creates or updates the one cell that holds a stack (19, 20 or 21). With its counter at 0 it
    /// claims the lowest empty square, stores the base id and records the location; the caller then
    /// adds to the counter and draws the digits. With a counter above 0 it rewrites the cell as
    /// base + counter and increments the counter.
    /// </summary>
    public void MultipleObjectCaught(int objectNumber) // For objects with more than one cell
    {
        bool gameShouldBePlay = false;
        if (numberOfObjects < maxNumber) // No hi ha les 9 caselles ocupades?
        {
            // Stack ids skip sound 0 here; their callers play their own pickup sound.
            if(objectNumber == 20 || objectNumber == 19|| objectNumber == 21)
            {
                gameShouldBePlay = true;
            }

            if (!gameShouldBePlay) // if we want to play a sound alert and we want another different
            {
                AudioMar.myAudio.PlayOneShotSound(0);
            }

            // Any other id leaves both at -1. objectCounter -1 then takes the else branch, where
            // no case matches and nothing changes.
            int objectCounter = -1;
            int objectNumberCounter = -1;
            moveHei = false;
            if (objectNumber == 20)
            {
                objectCounter = moneyCounter;
                objectNumberCounter = 20;
            }
            else if (objectNumber == 21)
            {
                objectCounter = goldCounter;
                objectNumberCounter = 21;
            }
            else if(objectNumber == 19)
            {
                objectCounter = fichasCounter;
                objectNumberCounter = 19;
            }

            // A new stack cell. The counter itself is not changed here, so it is still 0 when
            // saved below.
            if (objectCounter == 0)
            {
                for (int i = 0; i < maxNumber; i++) //Loop for the empty spot
                {
                    if (objects[i] == -1)
                    {
                        locationCorrect = i;
                        break;
                    }
                }

                objects[locationCorrect] = objectNumberCounter;
                squareObjectSprite[locationCorrect].sprite = objectSpritesList.objectCaught[objectNumberCounter];
                numberOfObjects++;
                PlayerPrefs.SetInt(objectsNumberString, numberOfObjects);
                PlayerPrefs.SetInt(objectString + locationCorrect, objectNumberCounter);

                // Count and location are saved together so PlayerPrefsInitialization can find the
                // cell and draw its digits.
                switch (objectNumberCounter)
                {
                    case 20:
                        locationMoney = locationCorrect;
                        PlayerPrefs.SetInt("moneyCounter", moneyCounter);
                        PlayerPrefs.SetInt("locationMoney", locationMoney);

                        break;
                    case 21:
                        locationGold = locationCorrect;
                        PlayerPrefs.SetInt("goldCounter", goldCounter);
                        PlayerPrefs.SetInt("locationGold", locationGold);
                        break;
                    case 19:
                        locationFichas = locationCorrect;
                        PlayerPrefs.SetInt("fichasCounter", fichasCounter);
                        PlayerPrefs.SetInt("locationFichas", locationFichas);
                        break;
                }
            }
            else
            {
                // Existing cell: the stored id becomes base + counter. Example: moneyCounter 3
                // makes the cell id 23 and sprite objectCaught[23], and the counter moves to 4.
                switch (objectNumberCounter)
                {
                    case 20:
                        objects[locationMoney] = (objectNumberCounter + moneyCounter);
                        squareObjectSprite[locationMoney].sprite = objectSpritesList.objectCaught[objectNumberCounter + moneyCounter];
                        PlayerPrefs.SetInt(objectString + locationMoney, objectNumberCounter + moneyCounter);
                        moneyCounter++;
                        PlayerPrefs.SetInt("moneyCounter", moneyCounter);
                         break;
                    case 21:
                        objects[locationGold] = (objectNumberCounter + goldCounter);
                        squareObjectSprite[locationGold].sprite = objectSpritesList.objectCaught[objectNumberCounter + goldCounter];
                        PlayerPrefs.SetInt(objectString + locationGold, objectNumberCounter + goldCounter);
                        goldCounter++;
                        PlayerPrefs.SetInt("goldCounter", goldCounter);
                        break;
                    case 19:
                        objects[locationFichas] = (objectNumberCounter + fichasCounter);
                        squareObjectSprite[locationFichas].sprite = objectSpritesList.objectCaught[objectNumberCounter + fichasCounter];
                        PlayerPrefs.SetInt(objectString + locationFichas, objectNumberCounter + fichasCounter);
                        fichasCounter++;
                        PlayerPrefs.SetInt("fichasCounter", fichasCounter);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Removes the item in the selected square, squareClicked, and clears the selection;
    /// objectInteract only chooses the side effects. A valid selection is needed. A stack cell
    /// keeps its digit renderers, which callers blank themselves.
    /// </summary>
    public void DeleteObject(int objectInteract) //Delete object when Hei interact with it
    {
        objectBeenClicked = false;
        squareObjectSprite[squareClicked].sprite = null;
        objects[squareClicked] = -1; //empty
        PlayerPrefs.SetInt(objectString + squareClicked, -1);
        bool gameShouldBePlay=false;
        // Items 29, 30 and 31 finish a room 2 game: its collider goes and a chip pile appears.
        // These cases use objects cached for room 2.
        switch (objectInteract) // To move bars and object
        {
            case 29:
                imanDone = true;
                PlayerPrefs.SetInt("imanDone", 1);
                colliderIman.SetActive(false);
                fichas1Out = false;
                // Saved to "fishcas1Out", the key read back for fichas1Out.
                PlayerPrefs.SetInt("fishcas1Out", 1);
                fichas1.SetActive(true);
                AudioMar.myAudio.PlayOneShotSound(9);
                break;
            case 30:
                dausDone = true;
                PlayerPrefs.SetInt("dausDone", 1);
                colliderDaus.SetActive(false);
                fichas3Out = false;
                PlayerPrefs.SetInt("fichas3Out", 1);
                fichas3.SetActive(true);
                AudioMar.myAudio.PlayOneShotSound(9);
                break;
            case 31:
                cartesDone = true;
                PlayerPrefs.SetInt("cartesDone", 1);
                colliderCartes.SetActive(false);
                fichas4Out = false;
                PlayerPrefs.SetInt("fichas4Out", 1);
                fichas4.SetActive(true);
                AudioMar.myAudio.PlayOneShotSound(9);
                break;
        }

        // gameShouldBePlay stays false, so sound 5 plays on every removal, after sound 9 for the
        // room 2 items.
        if(!gameShouldBePlay)
        {
            AudioMar.myAudio.PlayOneShotSound(5);
        }
        
        // Clearing the static selection here is what lets callers use DeleteObject as the end of
        // an interaction.
        squareClicked = -1;
        objectClicked = -1;
        numberOfObjects--; 
        PlayerPrefs.SetInt(objectsNumberString, numberOfObjects); // To save data
        moveHei = false;
    }

    /// <summary>
    /// Sorts squares by name: the square named "0" goes to index 0, and so on, and its children 0,
    /// 1 and 2 fill the three renderer arrays. A square whose name is not "0" to count minus 1 is
    /// left out, which leaves a null slot. The renderer arrays must be allocated before the call.
    /// </summary>
    private GameObject[] OrderSquares(GameObject[] squareObjects) // to orden our squares
    {
        GameObject[] squareObjectsOrdered = new GameObject[squareObjects.Length];

        for (int j = 0; j < squareObjectsOrdered.Length; j++)  // For each empty place 
        {
            for (int k = 0; k < squareObjects.Length; k++) // We look on the for our square with the appropiate name
            {
                if (squareObjects[k].name == j.ToString())
                {
                    squareObjectsOrdered[j] = squareObjects[k];
                    squareObjectSprite[j] = squareObjectsOrdered[j].transform.GetChild(0).GetComponent<SpriteRenderer>();
                    squareObjectSprite2[j] = squareObjectsOrdered[j].transform.GetChild(1).GetComponent<SpriteRenderer>();
                    squareObjectSprite3[j] = squareObjectsOrdered[j].transform.GetChild(2).GetComponent<SpriteRenderer>();
                    break;
                }
            }
        }

        return squareObjectsOrdered; // And returns it
    }
    /// <summary>
    /// Freezes Hei and shows the popup. collidersScript must be set first, because it lists the
    /// colliders switched off while the popup is open.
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
    /// Undoes OpenPopup: colliders come back, the popup hides, and Update returns movement after
    /// closeInitialTimer. restartMini also resets the minigame player through HeiMiniMovement.
    /// </summary>
    public void ClosePopup(GameObject popup, bool restartMini)
    {
        if (collidersScript != null)
        {
            collidersScript.ActivateColliders();
        }

        // Movement returns through the timer in Update rather than immediately.
        heiOnAgain = true;
        closeTimer = closeInitialTimer;
        popup.SetActive(false);
        if (restartMini) // if the popup is a minigame and when we close it, it should be restarted
        {
            HeiMiniMovement.RestartPosition();
        }
        AudioMar.myAudio.PlayOneShotSound(3);

        // Any popup closed in room 1 checks the static CodeCasino.codeDone. When it is set, the
        // door change that ScenariInitialization replays is applied now and saved.
        if(scenariNumber == 1 && CodeCasino.codeDone)
        {      
            colliderCode.SetActive(false);
            porta1.SetActive(false);
            porta2.SetActive(true);
            colliderCasino.SetActive(true);
            codeDone = true;
            PlayerPrefs.SetInt("codeDone", 1);
            AudioMar.myAudio.PlayOneShotSound(58);
        }  
    }

    /// <summary>
    /// Advances scripted sequences by event name. The thief plays as six objects in turn: each step
    /// hides the current one, shows the next and starts its mover. After ladron1, ladron3 and
    /// ladron5 the next thief also gets legs and sound 91. Hei and the cat stay frozen from the
    /// balco event until ladron6.
    /// </summary>
    public void EndAnimation(string evento)
    {
        switch(evento)
        {
            case "ladron1":
                ladron1.SetActive(false);
                ladron2.SetActive(true);
                ladronPosition2.StartAnimation();
                patasLadron2.isPlauing = true;
                AudioMar.myAudio.PlayOneShotSound(91);
                break;

            case "ladron2":
                ladron2.SetActive(false);
                ladron3.SetActive(true);
                ladronPosition3.StartAnimation();
                break;

            case "ladron3":
                ladron3.SetActive(false);
                ladron4.SetActive(true);
                ladronPosition4.StartAnimation();
                patasLadron4.isPlauing=true;
                moneyBalco.SetActive(false);
                // The thief takes the balcony items at this step, matching what
                // ScenariInitialization hides once ladronDone is saved.
                pelucheBalco.SetActive(false);
                AudioMar.myAudio.PlayOneShotSound(91);
                break;

            case "ladron4":
                ladron4.SetActive(false);
                ladron5.SetActive(true);
                ladronPosition5.StartAnimation();
                break;

            case "ladron5":
                ladron5.SetActive(false);
                ladron6.SetActive(true);
                ladronPosition6.StartAnimation();
                patasLadron6.isPlauing = true;
                AudioMar.myAudio.PlayOneShotSound(91);
                break;

            // peluche is child 0, the same object hidden as pelucheBalco, so it shows again here
            // alongside money6.
            case "ladron6":
                heiScript.heiOn = true;
                ladron6.SetActive(false);
                GatoMovement.isOn = true;
                peluche.SetActive(true);
                money6.SetActive(true);
                peluche.SetActive(true);
                break;
            // The figures started by the rata event hide one by one. nene6 hides the whole randoms
            // group and gives Hei back his movement.
            case "nene1":
                randoms.transform.GetChild(0).gameObject.SetActive(false);
                break;
            case "nene2":
                randoms.transform.GetChild(1).gameObject.SetActive(false);
                break;
            case "nene3":
                randoms.transform.GetChild(2).gameObject.SetActive(false);
                break;
            case "nene4":
                randoms.transform.GetChild(3).gameObject.SetActive(false);
                break;
            case "nene5":
                randoms.transform.GetChild(4).gameObject.SetActive(false);
                break;
            case "nene6":
                randoms.SetActive(false);
                heiScript.heiOn = true;
                break;
            case "nene7":
                randoms.transform.GetChild(6).gameObject.SetActive(false);
                break;
            case "nene8":
                randoms.transform.GetChild(7).gameObject.SetActive(false);
                break;
            case "nene9":
                randoms.transform.GetChild(8).gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Handles a named interaction in the current room. A check for objectBeenClicked with
    /// objectClicked equal to an id means that item is selected in the bag. A successful use
    /// changes fields, saves their keys and shows or hides room objects; otherwise a sound plays or
    /// a request bubble shows.
    /// </summary>
    public void ActivateObject(string evento)
    {
        switch (evento)
        {
            //
            // Code for Scenario 0
            //
            case "porteta":
                // The cabinet opens and money1 is revealed; money1Out uses the inverted save, so
                // false with a saved 1 means on show.
                armarietOut = true;
                PlayerPrefs.SetInt("armarietOut", 1);
                money1Out = false;
                PlayerPrefs.SetInt("money1Out", 1);
                armariet1.SetActive(false);
                armariet2.SetActive(true);
                money1.SetActive(true);
                AudioMar.myAudio.PlayOneShotSound(58);
                break;

            case "miso":
                // Item 22 makes the cat follow: miso1 is hidden, gatOn and GatoMovement start, and
                // the item is consumed while the selection is still valid.
                if (objectBeenClicked && objectClicked == 22) // miso1e
                {
                  
                    miso1.SetActive(false);
                    misoOut = true;
                    PlayerPrefs.SetInt("misoOut", 1);
                    gatOn = true;
                    PlayerPrefs.SetInt("gatOn", 1);
                    GatoMovement.isOn = true;
                    DeleteObject(22); //leche
                    AudioMar.myAudio.PlayOneShotSound(83);
                }
                else
                {
                    petitionGat.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(68);
                }
                break;

            // Ends the room 5 cat scene: gatoRata hides, following resumes, and rataOut is saved
            // as 0 under the inverted scheme.
            case "miso2":
                gatoRata.SetActive(false);
                rataOut = true;
                PlayerPrefs.SetInt("rataOut",0);
                gatOn = true;
                PlayerPrefs.SetInt("gatOn", 1);
                GatoMovement.isOn = true;

                AudioMar.myAudio.PlayOneShotSound(83);
                break;

            case "rata":
                // Needs item 23 and the cat currently following. Hei freezes, the cat stops
                // following and appears in room 5, rataDone unlocks the extra figures in other
                // rooms, and every randoms child starts moving.
                if (objectBeenClicked && objectClicked == 23 && gatOn) // palomitas
                {
                    heiScript.heiOn = false;
                    colliderRata.SetActive(false);
                    gatoRata.SetActive(true);
                    rataOut = false;
                    PlayerPrefs.SetInt("rataOut", 1);
                    gatOn = false;
                    PlayerPrefs.SetInt("gatOn", 0);
                    GatoMovement.isOn = false;
                    rataDone = true;
                    PlayerPrefs.SetInt("rataDone", 1);
                    DeleteObject(23);//palomitas
                    AudioMar.myAudio.PlayOneShotSound(85);
                    // Each randoms child needs a NewPosition, and its first child needs a Patas;
                    // the nene events in EndAnimation stop them.
                    for(int i=0;i<randoms.transform.childCount;i++)
                    {
                        randoms.transform.GetChild(i).GetComponent<NewPosition>().StartAnimation();
                        randoms.transform.GetChild(i).GetChild(0).GetComponent<Patas>().isPlauing=true;
                    }
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);

                }
                break;

            case "peluche":
                // The plush needs item 32 and a free square. Item 25 is added before the selection
                // is cleared.
                if (objectBeenClicked && objectClicked == 32 && numberOfObjects < maxNumber) // alicates
                {
                    peluche.SetActive(false);
                    pelucheOut= true;
                    PlayerPrefs.SetInt("pelucheOut", 0);
                    rellenoOut = false;
                    PlayerPrefs.SetInt("rellenoOut", 1);
                    relleno.SetActive(true);
                    ObjectCaught(25);
                    // Clicking the still-selected square again restores its normal sprite and
                    // clears the selection, so item 32 stays in the bag.
                    ClickedSquare(squareClicked);
                    objectBeenClicked = false;
                    squareClicked = -1;
                    objectClicked = -1;
                    moveHei = false;
                    AudioMar.myAudio.PlayOneShotSound(89);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;

            //
            // Code for Scenario 1*
            //
            //
            case "codeDone":
                // ClosePopup then applies the door change if the code was solved.
                ClosePopup(codeScreen, false);
                break;

            case "openCode":
                // The popup's own CollidersToDesactivate is stored before opening so ClosePopup
                // restores the same colliders.
                collidersScript = codeScreen.GetComponent<CollidersToDesactivate>();
                OpenPopup(codeScreen);
                break;

            case "openColors":
                collidersScript = popupColors2.GetComponent<CollidersToDesactivate>();
                OpenPopup(popupColors2);
                break;

            // The colour game is finished: colliderMaquina goes and fichas2 is revealed, as
            // DeleteObject does for the other room 2 games.
            case "colorsDone":
                maquinaDone=true;
                PlayerPrefs.SetInt("maquinaDone", 1);
                colliderMaquina.SetActive(false);
                fichas2.SetActive(true);
                fichas2Out=false;
                PlayerPrefs.SetInt("fichas2Out",1);
                AudioMar.myAudio.PlayOneShotSound(9);
                break;

            case "colorsEnd":
                ClosePopup(popupColors2, false);
                break;
            //
            // Code for Scenario 3D
            //
            case "tapa1":
                // Each lid opens once: the lid flag is saved as 1 and the coin under it is saved
                // as on show with the inverted 1.
                tapa1Out = true;
                PlayerPrefs.SetInt("tapa1Out", 1);
                tapa1.SetActive(false);
                money7.SetActive(true);
                money7Out = false;
                PlayerPrefs.SetInt("money7Out", 1);
                AudioMar.myAudio.PlayOneShotSound(58);
                break;
            case "tapa2":
                tapa2Out = true;
                PlayerPrefs.SetInt("tapa2Out", 1);
                tapa2.SetActive(false);
                money8.SetActive(true);
                money8Out = false;
                PlayerPrefs.SetInt("money8Out", 1);
                AudioMar.myAudio.PlayOneShotSound(58);
                break;

            //
            // Code for Scenario 6
            //

            case "tapa3":
                tapa3Out = true;
                PlayerPrefs.SetInt("tapa3Out", 1);
                tapa3.SetActive(false);
                money15.SetActive(true);
                money15Out = false;
                PlayerPrefs.SetInt("money15Out", 1);
                AudioMar.myAudio.PlayOneShotSound(58);
                break;

            case "tapa4":
                tapa4Out = true;
                PlayerPrefs.SetInt("tapa4Out", 1);
                tapa4.SetActive(false);
                money16.SetActive(true);
                money16Out = false;
                PlayerPrefs.SetInt("money16Out", 1);
                AudioMar.myAudio.PlayOneShotSound(58);
                break;

            case "tapa5":
                tapa5Out = true;
                PlayerPrefs.SetInt("tapa5Out", 1);
                tapa5.SetActive(false);
                money18.SetActive(true);
                money18Out = false;
                PlayerPrefs.SetInt("money18Out", 1);
                AudioMar.myAudio.PlayOneShotSound(58);
                break;

            case "tapa6":
                tapa6Out = true;
                PlayerPrefs.SetInt("tapa6Out", 1);
                tapa6.SetActive(false);
                money19.SetActive(true);
                money19Out = false;
                PlayerPrefs.SetInt("money19Out", 1);
                AudioMar.myAudio.PlayOneShotSound(58);
                break;

            case "tapa7":
                tapa7Out = true;
                PlayerPrefs.SetInt("tapa7Out", 1);
                tapa7.SetActive(false);
                money20.SetActive(true);
                money20Out = false;
                PlayerPrefs.SetInt("money20Out", 1);
                AudioMar.myAudio.PlayOneShotSound(58);
                break;

            case "tapaGroga":
                tapaGrogaOut = true;
                PlayerPrefs.SetInt("tapaGrogaOut", 1);
                tapaGroga.SetActive(false);
                money14.SetActive(true);
                money14Out = false;
                PlayerPrefs.SetInt("money14Out", 1);
                AudioMar.myAudio.PlayOneShotSound(58);
                break;

            // The orange cover reveals the cat instead of a coin.
            case "tapaNaranja":
                tapaNaranjaOut = true;
                PlayerPrefs.SetInt("tapaNaranjaOut", 1);
                tapaNaranja.SetActive(false);
                gatoOut = false;
                PlayerPrefs.SetInt("gatoOut", 1);
                gato.SetActive(true);
                AudioMar.myAudio.PlayOneShotSound(58);
                break;

            case "tapaBlava":
                // Needs item 32 selected; the cover opens and item 29 appears.
                if (objectBeenClicked && objectClicked == 32) // alicates
                {
                    tapaBlavaOut= true;
                    PlayerPrefs.SetInt("tapaBlavaOut", 1);
                    tapaBlava.SetActive(false);
                    iman.SetActive(true);
                    imanOut = false;
                    PlayerPrefs.SetInt("imanOut",1);
                    AudioMar.myAudio.PlayOneShotSound(89);
                    // Deselects item 32 without consuming it.
                    ClickedSquare(squareClicked);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;
            //
            // Code for Scenario 4
            //
            case "balco":
                // Needs item 24 and the cat following. Starts the thief sequence at ladron1 with
                // Hei and the cat frozen and consumes item 24. peluche and money6 are saved as on
                // show, since the sequence ends with both visible.
                if (objectBeenClicked && objectClicked == 24 && gatOn) // panxo
                {
                    heiScript.heiOn = false;
                    GatoMovement.isOn = false;
                    ladron1.SetActive(true);
                    ladronPosition1.StartAnimation();
                    patasLadron1.isPlauing = true;
                    ladronDone=true;
                    PlayerPrefs.SetInt("ladronDone",1);
                    colliderBalco.SetActive(false);
                    DeleteObject(24);
                    pelucheOut = false; //Cuando viene hei
                    PlayerPrefs.SetInt("pelucheOut", 1);
                    money6Out=false;
                    PlayerPrefs.SetInt("money6Out", 1);
                    AudioMar.myAudio.PlayOneShotSound(91);
                }
                else
                {
                    AudioMar.myAudio.PlayOneShotSound(11);
                }
                break;

            case "iaia":
                // With every square taken, the first visit waits for a free one.
                if (!iaiaDone && numberOfObjects >= maxNumber)
                {
                    break;
                }
                // The first visit hands over item 23. Later visits accept item 28, which finishes
                // the request and reveals conejoRojo1; a later visit without item 28 does nothing.
                if (!iaiaDone)
                {
                    iaiaDone = true;
                    PlayerPrefs.SetInt("iaiaDone", 1);
                    ObjectCaught(23);
                    AudioMar.myAudio.PlayOneShotSound(84);
                }
                else
                {
                    if (objectBeenClicked && objectClicked == 28)
                    {
                        iaia2Done=true;
                        PlayerPrefs.SetInt("iaia2Done", 1);
                        DeleteObject(28);
                        colliderIaia.SetActive(false);
                        conejoRojo1.SetActive(true);
                        PlayerPrefs.SetInt("conejoRojo1Out", 1);
                        conejoRojo1Out=false;
                        AudioMar.myAudio.PlayOneShotSound(84);
                    }
                }

                break;

            case "coneja":

              // Needs item 25 and the cat following. The item is removed before item 30 is added,
              // so a full bag still has room, and the cat stays here as gatoConejo.
              if (objectBeenClicked && objectClicked == 25 && gatOn) // palomitas
                {
                    gatoConejo.SetActive(true);
                    conejoDone=true;
                    PlayerPrefs.SetInt("conejoDone", 1);
                    gatOn=false;
                    PlayerPrefs.SetInt("gatOn", 0);
                    GatoMovement.isOn = false;
                    if(conejo2Done)
                    {
                        colliderConeja.SetActive(false);
                    }
                    DeleteObject(25);
                    ObjectCaught(30);
                }
                else
                {
                    // Item 27 is the second request: conejoRojo2 appears and the VIP chip is
                    // revealed with the inverted save.
                    if (objectBeenClicked && objectClicked == 27)
                    {
                        conejo2Done=true;
                        PlayerPrefs.SetInt("conejo2Done", 1);
                        conejoRojo2.SetActive(true);
                        fichaVipOut = false;
                        PlayerPrefs.SetInt("fichaVipOut", 1);
                        fichaVip.SetActive(true);
                        DeleteObject(27);

                        if (conejoDone)
                        {
                            colliderConeja.SetActive(false);
                        }
                    }
                    else if(!conejoDone)
                    {
                        // The request bubble only shows while the item 25 step is undone.
                        petitionConeja.SetActive(true);
                        AudioMar.myAudio.PlayOneShotSound(82);
                    }
                }

                break;

            case "contable":

                if (objectBeenClicked && objectClicked == 19) // fichas
                {
                    // The chips' cell is freed first, so a full inventory takes the gold.
                    DeleteObject(19);
                    squareObjectSprite2[locationFichas].sprite = null;
                    squareObjectSprite3[locationFichas].sprite = null;
                    locationFichas = -1;
                    PlayerPrefs.SetInt("locationFichas", locationFichas);
                    // With no gold cell yet, one is made, and it takes the square just freed by
                    // the chips.
                    if (goldCounter == 0)
                    {
                        MultipleObjectCaught(21);
                    }
                    
                    // Each chip is worth 5 gold. The four piles hold 4 + 5 + 5 + 4 = 18 chips,
                    // worth 90 gold, the amount both this request and the taxi require.
                    goldCounter += fichasCounter * 5;
                    PlayerPrefs.SetInt("goldCounter", goldCounter);
                    // For 90 gold the ones index is 9 + 0 = 9 and the tens index 9 - 1 = 8.
                    squareObjectSprite2[locationGold].sprite = objectSpritesList.objectCaught[9 + (goldCounter % 10)];
                    if ((goldCounter / 10) != 0)
                    {
                        squareObjectSprite3[locationGold].sprite = objectSpritesList.objectCaught[(goldCounter / 10) - 1];
                    }

                    fichasCounter = 0;
                    PlayerPrefs.SetInt("fichasCounter", fichasCounter);

                    AudioMar.myAudio.PlayOneShotSound(28);

                    // Only an exact total of 90 completes the request.
                    if (goldCounter == 9 * 10)
                    {
                        contableDone = true;
                        PlayerPrefs.SetInt("contableDOne", 1);
                    }
                }
                else
                {
                    // Item 26 opens the screenSir skin popup; collidersScript is cleared so the
                    // popup touches no colliders.
                    if (objectBeenClicked && objectClicked == 26) // sir
                    {
                        PlayerPrefs.SetInt("hasSir", 1);
                        collidersScript = null;
                        OpenPopup(screenSir);
                        contable2Done = true;
                        PlayerPrefs.SetInt("contable2Done", 1);
                        DeleteObject(26);
                    }
                    else if (!contableDone)
                    {
                        petitionContable.SetActive(true);
                        AudioMar.myAudio.PlayOneShotSound(69);
                    }
                }

                // Checked after either branch, so the collider goes when the second request
                // finishes, whichever it is.
                if (contable2Done && contableDone)
                {
                    colliderContable.SetActive(false);
                }

                break;

            case "gato":

                // Sets hasGato, opens the cat skin popup and removes the cat from room 6. gatoOut
                // true with a saved 0 means it is gone.
                PlayerPrefs.SetInt("hasGato",1);
                collidersScript = null;
                OpenPopup(screenGato);
                gatoOut = true;
                PlayerPrefs.SetInt("gatoOut", 0);
                gato.SetActive(false);
                AudioMar.myAudio.PlayOneShotSound(83);
                break;

            case "pescadero":

                // Costs 5 money and needs a free square for item 22. The money cell stays selected
                // while ObjectCaught runs and is dealt with afterwards.
                if (objectBeenClicked && objectClicked == 20 && moneyCounter >= 5 && numberOfObjects < maxNumber) // money     
                {
                    ObjectCaught(22);
                    pescadoDone = true;
                    PlayerPrefs.SetInt("pescadoDone", 1);
                    colliderPescador.SetActive(false);
                    moneyCounter -= 5;
                    PlayerPrefs.SetInt("moneyCounter", moneyCounter);
                    // At 0 the money cell is deleted and its digit renderers are blanked here,
                    // since DeleteObject leaves them.
                    if(moneyCounter==0)
                    {
                        DeleteObject(20);
                        squareObjectSprite2[locationMoney].sprite = null;
                        squareObjectSprite3[locationMoney].sprite = null;
                        locationMoney = -1;
                        PlayerPrefs.SetInt("locationMoney",locationMoney);
                    }
                    else
                    {
                        // Clicking the selected cell again deselects it and redraws its digits.
                        // Example: 7 coins become 2, giving ones index 9 + 2 = 11 with the tens
                        // renderer cleared.
                        ClickedSquare(locationMoney);
                    }
                }
                else if (!pescadoDone)
                {
                    petitionPescador.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(81);
                }

                break;

            case "merc":

                // Three purchases, tried in order: item 31 for 20, item 24 for 5, then the
                // screenDarks popup for 10. Example: 25 coins with nothing bought buys item 31 and
                // leaves 5; the next click with money selected buys item 24 and removes the cell.
                if (!merc1Done && objectBeenClicked && objectClicked == 20 && moneyCounter >= 20 && numberOfObjects < maxNumber) // pasta
                {
                    ObjectCaught(31);
                    merc1Done= true;
                    PlayerPrefs.SetInt("merc1Done", 1);
                    moneyCounter -= 20;
                    PlayerPrefs.SetInt("moneyCounter", moneyCounter);
                    if (moneyCounter == 0)
                    {
                        DeleteObject(20);
                        squareObjectSprite2[locationMoney].sprite = null;
                        squareObjectSprite3[locationMoney].sprite = null;
                        locationMoney = -1;
                        PlayerPrefs.SetInt("locationMoney", locationMoney);
                    }
                    else
                    {
                        ClickedSquare(locationMoney);
                    }
                }
                else if (!merc2Done && objectBeenClicked && objectClicked == 20 && moneyCounter >= 5 && numberOfObjects < maxNumber) // miso1o
                {
                    ObjectCaught(24);
                    merc2Done= true;
                    PlayerPrefs.SetInt("merc2Done", 1);
                    moneyCounter -= 5;
                    PlayerPrefs.SetInt("moneyCounter", moneyCounter);
                    if (moneyCounter == 0)
                    {
                        DeleteObject(20);
                        squareObjectSprite2[locationMoney].sprite = null;
                        squareObjectSprite3[locationMoney].sprite = null;
                        locationMoney = -1;
                        PlayerPrefs.SetInt("locationMoney", locationMoney);
                    }
                    else
                    {
                        ClickedSquare(locationMoney);
                    }
                }
                else if (!merc3Done && objectBeenClicked && objectClicked == 20 && moneyCounter >= 10) // money
                {
                    // The last purchase gives no item, so it needs no free square; it sets
                    // hasDarks and disables colliderMerc.
                    AudioMar.myAudio.PlayOneShotSound(87);

                    PlayerPrefs.SetInt("hasDarks", 1);
                    collidersScript = null;
                    OpenPopup(screenDarks);
                    merc3Done= true;
                    PlayerPrefs.SetInt("merc3Done", 1);
                    moneyCounter -= 10;
                    PlayerPrefs.SetInt("moneyCounter", moneyCounter);
                    colliderMerc.SetActive(false);

                    if (moneyCounter == 0)
                    {
                        DeleteObject(20);
                        squareObjectSprite2[locationMoney].sprite = null;
                        squareObjectSprite3[locationMoney].sprite = null;
                        locationMoney = -1;
                        PlayerPrefs.SetInt("locationMoney", locationMoney);
                    }
                    else
                    {
                        ClickedSquare(locationMoney);
                    }
                }
                else
                {
                    // Without a valid payment, the request bubble for the first unfinished
                    // purchase is shown.
                    if(!merc1Done)
                    {
                        petition1merc.SetActive(true);
                    }
                    else if(!merc2Done)
                    {
                        petition2merc.SetActive(true);
                    }
                    else if(!merc3Done)
                    {
                        petition3merc.SetActive(true);
                    }
                    AudioMar.myAudio.PlayOneShotSound(86);
                    
                }
                break;

            case "taxi":
                // Needs the gold cell selected with at least 90 gold. The gold is spent, its cell
                // is removed, and Update ends the level once theEndCounter finishes.
                if (objectBeenClicked && objectClicked == 21 && goldCounter >= 9*10)
                {
                    heiScript.heiOn = false;
                    goldCounter = 0;
                    PlayerPrefs.SetInt("goldCounter", goldCounter);
                    DeleteObject(21);
                    squareObjectSprite2[locationGold].sprite = null;
                    squareObjectSprite3[locationGold].sprite = null;
                    theEnd = true;
                    theEndCounter.StartTimer();
                    // The end code
                }
                else
                {
                    petitionTaxi.SetActive(true);
                    AudioMar.myAudio.PlayOneShotSound(88);
                }
                break;
            //
            // Code for objects
            //
            case "fichas1":
            case "fichas2":
            case "fichas3":
            case "fichas4":

                // Picking up the first chips creates the stack cell before the count goes above 0.
                // With every square taken, they stay where they are.
                if (fichasCounter == 0 && numberOfObjects >= maxNumber)
                {
                    break;
                }
                // The stack cell is made while the count is still 0, so MultipleObjectCaught
                // stores the base id 19.
                if(fichasCounter==0)
                {
                    MultipleObjectCaught(19);
                }

                // fichas1 and fichas4 add 4 chips; fichas2 and fichas3 add 5.
                switch(evento)
                {
                    case "fichas1":
                        fichasCounter += 4;
                        fichas1Out=true;
                        PlayerPrefs.SetInt("fishcas1Out",0);
                        fichas1.SetActive(false);
                        break;
                    case "fichas2":
                        fichasCounter += 5;
                        fichas2Out=true;
                        PlayerPrefs.SetInt("fichas2Out",0);
                        fichas2.SetActive(false);
                        break;
                    case "fichas3":
                        fichasCounter += 5;
                        fichas3Out=true;
                        PlayerPrefs.SetInt("fichas3Out",0);
                        fichas3.SetActive(false);
                        break;
                    case "fichas4":
                        fichasCounter += 4;
                        fichas4Out=true;
                        PlayerPrefs.SetInt("fichas4Out",0);
                        fichas4.SetActive(false);
                        break;
                }

                PlayerPrefs.SetInt("fichasCounter", fichasCounter);
                AudioMar.myAudio.PlayOneShotSound(80);
                // Example: 9 chips plus 5 give 14: ones index 9 + 4 = 13 and tens index 1 - 1 = 0.
                // Below 10 the tens renderer is cleared.
                squareObjectSprite2[locationFichas].sprite = objectSpritesList.objectCaught[9 + (fichasCounter % 10)];
                if ((fichasCounter / 10) != 0)
                {
                    squareObjectSprite3[locationFichas].sprite = objectSpritesList.objectCaught[(fichasCounter / 10) - 1];                   
                }
                else
                {
                    squareObjectSprite3[locationFichas].sprite = null;
                }
                break;

        // monedas
            case "money1":
            case "money2":
            case "money3":
            case "money4":
            case "money5":
            case "money6":
            case "money7":
            case "money8":
            case "money9":
            case "money10":
            case "money11":
            case "money12":
            case "money13":
            case "money14":
            case "money15":
            case "money16":
            case "money17":
            case "money18":
            case "money19":
            case "money20":
            case "money21":
                // Picking up the first coin creates the money stack cell before the count goes
                // above 0. With every square taken, the coins stay where they are.
                if (moneyCounter == 0 && numberOfObjects >= maxNumber)
                {
                    break;
                }
                // The cell is made while moneyCounter is still 0, so it stores the base id 20.
                if(moneyCounter==0)
                {
                    MultipleObjectCaught(20);
                }
                // Coins are worth 1 to 5 each. Each case saves its flag in the scheme
                // PlayerPrefsInitialization reads for that coin.
                switch (evento)
            {
                case "money1":
                    moneyCounter += 3;
                    money1Out= true;
                    PlayerPrefs.SetInt("money1Out", 0);
                    money1.SetActive(false);
                    break;
                    case "money2":
                        moneyCounter += 2;
                        money2Out = true; //Esto sería para armario! Si hey vuelve a entrar, no se ve la móneda.
                        PlayerPrefs.SetInt("money2Out", 1);
                        money2.SetActive(false);
                    break;
                    case "money3":
                            moneyCounter += 1;
                        money3Out = true;
                        PlayerPrefs.SetInt("money3Out", 1);
                        money3.SetActive(false);
                        break;
                    case "money4":
                            moneyCounter += 2;
                        money4Out = true;
                        PlayerPrefs.SetInt("money4Out", 1);
                        money4.SetActive(false);
                        break;
                    case "money5":
                            moneyCounter += 3;
                        money5Out = true;
                        PlayerPrefs.SetInt("money5Out", 1);
                        money5.SetActive(false);
                        break;
                    case "money6":
                            moneyCounter += 2;
                        money6Out = true;
                        PlayerPrefs.SetInt("money6Out", 0);
                        money6.SetActive(false);
                        break;
                    case "money7":
                            moneyCounter += 2;
                        money7Out = true;
                        PlayerPrefs.SetInt("money7Out", 0);
                        money7.SetActive(false);
                        break;
                    case "money8":
                            moneyCounter += 1;
                        money8Out = true;
                        PlayerPrefs.SetInt("money8Out", 0);
                        money8.SetActive(false);
                        break;
                    case "money9":
                            moneyCounter += 2;
                        money9Out= true;
                        PlayerPrefs.SetInt("money9Out", 1);
                        money9.SetActive(false);
                        break;
                    case "money10":
                            moneyCounter += 1;
                        money10Out= true;
                        PlayerPrefs.SetInt("money10Out", 1);
                        money10.SetActive(false);
                        break;
                    case "money11":
                            moneyCounter += 1;
                        money11Out= true;
                        PlayerPrefs.SetInt("money11Out", 1);
                        money11.SetActive(false);
                        break;
                    case "money12":
                            moneyCounter += 1;
                        money12Out= true;
                        PlayerPrefs.SetInt("money12Out", 1);
                        money12.SetActive(false);
                        break;
                    case "money13":
                            moneyCounter += 1;
                        money13Out= true;
                        PlayerPrefs.SetInt("money13Out", 1);
                        money13.SetActive(false);
                        break;
                    case "money14":
                            moneyCounter += 5;
                        money14Out= true;
                        PlayerPrefs.SetInt("money14Out", 0);
                        money14.SetActive(false);
                        break;
                    case "money15":
                            moneyCounter += 1;
                        money15Out= true;
                        PlayerPrefs.SetInt("money15Out", 0);
                        money15.SetActive(false);
                        break;
                    case "money16":
                            moneyCounter += 1;
                        money16Out= true;
                        PlayerPrefs.SetInt("money16Out", 0);
                        money16.SetActive(false);
                        break;
                    case "money17":
                            moneyCounter += 4;
                        money17Out= true;
                        PlayerPrefs.SetInt("money17Out", 1);
                        money17.SetActive(false);
                        break;
                    case "money18":
                            moneyCounter += 1;
                        money18Out = true;
                            PlayerPrefs.SetInt("money18Out", 0);
                        money18.SetActive(false);
                        break;
                    case "money19":
                            moneyCounter += 1;
                        money19Out = true;
                            PlayerPrefs.SetInt("money19Out", 0);
                        money19.SetActive(false);
                        break;
                    case "money20":
                            moneyCounter += 3;
                        money20Out = true;
                            PlayerPrefs.SetInt("money20Out", 0);
                        money20.SetActive(false);
                        break;
                    case "money21":
                            moneyCounter += 2;
                        money21Out= true;
                        PlayerPrefs.SetInt("money21Out", 1);
                        money21.SetActive(false);
                        break;
                }
                PlayerPrefs.SetInt("moneyCounter", moneyCounter);
                AudioMar.myAudio.PlayOneShotSound(28);
                // Example: 8 coins plus 3 give 11: ones index 9 + 1 = 10 and tens index 1 - 1 = 0.
                squareObjectSprite2[locationMoney].sprite = objectSpritesList.objectCaught[9 + (moneyCounter % 10)];
                if ((moneyCounter / 10) != 0)
                {
                    squareObjectSprite3[locationMoney].sprite = objectSpritesList.objectCaught[(moneyCounter / 10) - 1];
                }
                break;
        }
    }

    /// <summary>
    /// Handles a click on a bag square. A first click selects and highlights it; a click on another
    /// item moves the highlight there; a second click on the same square clears the selection.
    /// Stack cells swap their digit sprites between objectCaught and lightenObject as well.
    /// </summary>
    public void ClickedSquare(int squareNumber)
    {
        // Empty squares are ignored, even while something is selected.
        if (objects[squareNumber] != -1) //It doesn't clicked an empty space
        {
            AudioMar.myAudio.PlayOneShotSound(4);
            if (!objectBeenClicked) //Clicked an object
            {
                objectBeenClicked = true;
                squareClicked = squareNumber; //The object number clicked                
                objectClicked = objects[squareNumber];
                squareObjectSprite[squareNumber].sprite =objectSpritesList.lightenObject[objects[squareNumber]];

                // The location fields are -1 for stacks without a cell, so these tests only match
                // real stack cells.
                if(squareNumber == locationMoney)
                {
                    squareObjectSprite2[locationMoney].sprite = objectSpritesList.lightenObject[9 + (moneyCounter % 10)];
                    if ((moneyCounter / 10) != 0)
                    {
                        squareObjectSprite3[locationMoney].sprite = objectSpritesList.lightenObject[(moneyCounter / 10) - 1];
                    }
                    else
                    {
                        squareObjectSprite3[locationMoney].sprite = null;
                    }
                }
                else if (squareNumber == locationGold)
                {
                    squareObjectSprite2[locationGold].sprite = objectSpritesList.lightenObject[9 + (goldCounter % 10)];
                    if ((goldCounter / 10) != 0)
                    {
                        squareObjectSprite3[locationGold].sprite = objectSpritesList.lightenObject[(goldCounter / 10) - 1];
                    }
                    else
                    {
                        squareObjectSprite3[locationGold].sprite = null;
                    }
                }
                else if (squareNumber == locationFichas)
                {
                    squareObjectSprite2[locationFichas].sprite = objectSpritesList.lightenObject[9 + (fichasCounter % 10)];
                    if ((fichasCounter / 10) != 0)
                    {
                        squareObjectSprite3[locationFichas].sprite = objectSpritesList.lightenObject[(fichasCounter / 10) - 1];
                    }
                    else
                    {
                        squareObjectSprite3[locationFichas].sprite = null;
                    }
                }
            }
            else //Another object has been clicked
            {
                // Puts the previous selection back to its normal sprite, digits included, before a
                // new selection is highlighted.
                squareObjectSprite[squareClicked].sprite = objectSpritesList.objectCaught[objects[squareClicked]];
                if (squareClicked == locationMoney)
                {
                    squareObjectSprite2[locationMoney].sprite = objectSpritesList.objectCaught[9 + (moneyCounter % 10)];
                    if ((moneyCounter / 10) != 0)
                    {
                        squareObjectSprite3[locationMoney].sprite = objectSpritesList.objectCaught[(moneyCounter / 10) - 1];
                    }
                    else
                    {
                        squareObjectSprite3[locationMoney].sprite = null;

                    }
                }
                else if (squareClicked == locationGold)
                {
                    squareObjectSprite2[locationGold].sprite = objectSpritesList.objectCaught[9 + (goldCounter % 10)];
                    if ((goldCounter / 10) != 0)
                    {
                        squareObjectSprite3[locationGold].sprite = objectSpritesList.objectCaught[(goldCounter / 10) - 1];
                    }
                    else
                    {
                        squareObjectSprite3[locationGold].sprite = null;
                    }
                }
                else if (squareClicked == locationFichas)
                {
                    squareObjectSprite2[locationFichas].sprite = objectSpritesList.objectCaught[9 + (fichasCounter % 10)];
                    if ((fichasCounter / 10) != 0)
                    {
                        squareObjectSprite3[locationFichas].sprite = objectSpritesList.objectCaught[(fichasCounter / 10) - 1];
                    }
                    else
                    {
                        squareObjectSprite3[locationFichas].sprite = null;

                    }
                }

                // The previous square has already been restored above, so only the new one needs
                // highlighting.
                if(squareNumber!=squareClicked)
                {
                    squareClicked= squareNumber;
                    objectClicked= objects[squareNumber];
                    squareObjectSprite[squareNumber].sprite = objectSpritesList.lightenObject[objects[squareNumber]];
                    if (squareNumber == locationMoney)
                    {
                        squareObjectSprite2[locationMoney].sprite = objectSpritesList.lightenObject[9 + (moneyCounter % 10)];
                        if ((moneyCounter / 10) != 0)
                        {
                            squareObjectSprite3[locationMoney].sprite = objectSpritesList.lightenObject[ (moneyCounter / 10) - 1];
                        }
                        else
                        {
                            squareObjectSprite3[locationMoney].sprite = null;
                        }
                    }
                    else if (squareNumber == locationGold)
                    {
                        squareObjectSprite2[locationGold].sprite = objectSpritesList.lightenObject[9 + (goldCounter % 10)];
                        if ((goldCounter / 10) != 0)
                        {
                            squareObjectSprite3[locationGold].sprite = objectSpritesList.lightenObject[(goldCounter / 10) - 1];
                        }
                        else
                        {
                            squareObjectSprite3[locationGold].sprite = null;
                        }
                    }
                    else if (squareNumber == locationFichas)
                    {
                        squareObjectSprite2[locationFichas].sprite = objectSpritesList.lightenObject[9 + (fichasCounter % 10)];
                        if ((fichasCounter / 10) != 0)
                        {
                            squareObjectSprite3[locationFichas].sprite = objectSpritesList.lightenObject[(fichasCounter / 10) - 1];
                        }
                        else
                        {
                            squareObjectSprite3[locationFichas].sprite = null;
                        }
                    }
                }
                else //Same object, so
                {
                    // Clicking the selected square again toggles the selection off; it was
                    // restored to its normal sprite above.
                    objectBeenClicked = false;
                    squareClicked = -1;
                    objectClicked = -1;
                }
            }
        }
    }

    /// <summary>
    /// Applies a skin. Skins 7, 8 and 9 first close the popup that offered them. Every value is
    /// saved as SkinNumber, copied to both static skin fields and applied to Hei, who then faces
    /// down.
    /// </summary>
    public void ChangeSkin(int skinNum)
    {
        switch (skinNum)
        {
            case 7:
                ClosePopup(screenGato, false);
                break;
            case 8:
                ClosePopup(screenSir, false);
                break;
            case 9:

                ClosePopup(screenDarks, false);
                break;
        }

        HeiManager.skinNumber = skinNum;
        PlayerPrefs.SetInt("SkinNumber", skinNum);
        HeiMovement.skinNumber = skinNum;
        heiScript.ChangeColor();
        heiScript.ChangeSprite("down");
    }

    /// <summary>
    /// Replaces the current room with room newScenari. The old instance is destroyed, the new
    /// prefab is loaded under scenariesParent, its saved state is replayed and the room number
    /// saved. direction sets Hei's first facing; where names the side he enters from and picks the
    /// spawn point and facing.
    /// </summary>
    public void ChangeScenario(string direction, int newScenari, string where)
    {
        moveHei = false;
        heiScript.ChangeSprite(direction);
        // Destroy takes effect at the end of the frame while the new room exists at once, so the
        // cached fields must be repointed by ScenariInitialization before use.
        Destroy(actualScenario);
        print(scenaries[newScenari] + "   " + newScenari);
        actualScenario = Instantiate(Resources.Load(scenaries[newScenari]), scenariesParent) as GameObject;

        scenariNumber = newScenari;
        ScenariInitialization(scenariNumber);
        PlayerPrefs.SetInt(scenariNumberString, scenariNumber);
        // Music and the room-change sound play for every room, including the first one built by
        // InitialScenario.
        AudioMar.myAudio.ChangeMainSong();
        AudioMar.myAudio.PlayOneShotSound(1);
        heiScript.ChangeColor();

        // A where value the room does not list leaves Hei where he was, facing per direction.
        // Example: entering room 2 from "left" puts him at (-4.15, -0.06) facing right.
        switch (newScenari)
        {
            case 0:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-1.070f, -1.76f, 0.0f);
                        heiScript.ChangeSprite("front");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(2.70f, -1.52f, 0.0f);
                        heiScript.ChangeSprite("left");
                        break;
                    case "down":
                        hei.transform.localPosition = new Vector3(2.07f, -3.34f, 0.0f);
                        heiScript.ChangeSprite("up");
                        break;
                }
                break;
           case 1:
        switch(where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(4.20f, -2.20f, 0.0f);
                        heiScript.ChangeSprite("front");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.43f, -2.32f, 0.0f);
                        heiScript.ChangeSprite("right");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(3.43f, 0.06f, 0.0f);
                        heiScript.ChangeSprite("left");
                        break;
                }
                break;

            case 2:
                switch (where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(3.78f, -2.14f, 0.0f);
                        heiScript.ChangeSprite("front");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.15f, -0.06f, 0.0f);
                        heiScript.ChangeSprite("right");
                        break;
                }
                break;
            case 3: 
                switch(where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-0.42f, -0.95f, 0.0f);
                        heiScript.ChangeSprite("front");
                        break;
                    case "up":
                        hei.transform.localPosition = new Vector3(2.53f, 2.0f, 0.0f);
                        heiScript.ChangeSprite("down");
                        break;
                    case "down":
                        hei.transform.localPosition = new Vector3(-0.59f, -3.38f, 0.0f);
                        heiScript.ChangeSprite("up");
                        break;
                }
                break;

            case 4: 
                switch(where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-0.23f, -0.79f, 0.0f);
                        heiScript.ChangeSprite("front");
                        break;
                    case "up":
                        hei.transform.localPosition = new Vector3(-3.11f, 1.91f, 0.0f);
                        heiScript.ChangeSprite("right");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(4.45f, -2.50f, 0.0f);
                        heiScript.ChangeSprite("left");
                        break;

                }
                break;
            // In room 5, "center" and "left" share the same spawn point and differ only in facing.
            case 5: 
                switch(where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-4.45f, -1.87f, 0.0f);
                        heiScript.ChangeSprite("front");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.45f, -1.87f, 0.0f);
                        heiScript.ChangeSprite("right");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(4.39f, 0.63f, 0.0f);
                        heiScript.ChangeSprite("left");
                        break;
                }
                break;
            case 6: 
                switch(where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-1.84f, 0.83f, 0.0f);
                        heiScript.ChangeSprite("front");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.48f, -2.67f, 0.0f);
                        heiScript.ChangeSprite("right");
                        break;
                    case "up":
                        hei.transform.localPosition = new Vector3(-0.38f, 1.85f, 0.0f);
                        heiScript.ChangeSprite("down");
                        break;
                }
                break;
            case 7: 
                switch(where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(0.28f, -1.23f, 0.0f);
                        heiScript.ChangeSprite("front");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-3.66f, -0.10f, 0.0f);
                        heiScript.ChangeSprite("right");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(4.36f, -1.18f, 0.0f);
                        heiScript.ChangeSprite("left");
                        break;
                    case "down":
                        hei.transform.localPosition = new Vector3(-2.29f, -3.35f, 0.0f);
                        heiScript.ChangeSprite("up");
                        break;
                }
                break;
            case 8: 
                switch(where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(2.7f, -1.11f, 0.0f);
                        heiScript.ChangeSprite("front");
                        break;
                    case "right":
                        hei.transform.localPosition = new Vector3(4.43f, -1.46f, 0.0f);
                        heiScript.ChangeSprite("left");
                        break;
                }
                break;
            case 9: 
                switch(where)
                {
                    case "center":
                        hei.transform.localPosition = new Vector3(-2.63f, 1.49f, 0.0f);
                        heiScript.ChangeSprite("front");
                        break;
                    case "left":
                        hei.transform.localPosition = new Vector3(-4.42f, -1.19f, 0.0f);
                        heiScript.ChangeSprite("right");
                        break;
                }
                break;
        }
    }
}
