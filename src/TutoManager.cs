/*
 * Runs the tutorial as a state machine keyed by momentNumber, where states 0 to 17 each show the
 * matching child of the chosen language's lletres object. States 0, 4, 6, 8, 9, 10, 11 and 15 end
 * only when NextStep is called with that number. The others end in Update on a left click. Each
 * advance swaps the text, toggles props, bola markers and Hei's flags, and restarts a 0.2 second
 * timer that must run out before a click counts. State 18 saves PlayerPrefs and loads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class TutoManager : MonoBehaviour
{
    /// <summary>
    /// Awake sets this true and steps 0, 4 and 8 clear it; nothing here sets it back.
    /// </summary>
    public static bool moveHei;

    [HideInInspector]
    public HeiMovement heiScript;

    GameObject hei;

    float closeTimer;
    float closeInitialTimer;

    [HideInInspector]
    public bool heiOnAgain;

    CollidersToDesactivate collidersScript;

    /// <summary>
    /// Set in Awake; TutoButton reads it in Start, which Unity runs after the Awake of every object
    /// active at load.
    /// </summary>
    public static TutoManager managerLevel;

    private Texture2D cursorTexture;
    private CursorMode cursorMode = CursorMode.Auto;
    private Vector2 hotSpot = Vector2.zero;
    public GameObject lletresCat;
    public GameObject lletresEsp;
    public GameObject lletresEng;
    /// <summary>
    /// Child n of this object holds the text for momentNumber n.
    /// </summary>
    GameObject lletres;

    int momentNumber;
    bool condition;
    public GameObject bolaPosition;
    public GameObject bolaGato;
    public GameObject bolaCubo;
    public GameObject bolaObject;
    public GameObject bolaPause;
    public GameObject bolaClose;

    public GameObject pauseNormal;
    public GameObject pauseIluminat;
    public GameObject gatoTerra;
    public GameObject gatoAgafat;
    public GameObject gatoClickat;
    public GameObject cubo;
    public GameObject cuboAdalt;
    public GameObject gatoCollider;
    public GameObject cuboCollider;
    public GameObject pauseMenu;

    /// <summary>
    /// Shared guard: after any advance, clicks are ignored until it has counted down 0.2 seconds.
    /// </summary>
    CounterTimer timer;
    void Awake()
    {
        if (HeiManager.audioOff)
        {
            FindObjectOfType<AudioSource>().mute = true;
        }
        cursorTexture = Resources.Load("Pointer") as Texture2D;
        // Sets the default cursor for the scene, with its hotspot at the texture's top-left
        // corner.
        Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);

        timer = new CounterTimer();
        timer.initialTimer = 0.2f;

        managerLevel = GetComponent<TutoManager>();

        moveHei = true;

        heiScript = GameObject.FindGameObjectWithTag("Player").GetComponent<HeiMovement>();
        hei = heiScript.gameObject;
        heiScript.heiOn = true;
        // CounterTimer counts Time.deltaTime, which stays zero while timeScale is 0, so without
        // this reset no guard would ever end.
        Time.timeScale = 1;

        momentNumber = 0;
        condition = false;
        // Any value other than cat, esp and eng leaves lletres null, and the next line then
        // throws.
        switch (HeiManager.tutoIdioma)
        {
            case "cat":
                lletres = lletresCat;
                break;
            case "esp":
                lletres = lletresEsp;
                break;
            case "eng":
                lletres = lletresEng;
                break;
        }
        // State 0 shows the first text and bolaPosition, and waits for NextStep(0).
        lletres.transform.GetChild(0).gameObject.SetActive(true);
        bolaPosition.SetActive(true);
    }

    /// <summary>
    /// Ends the button-driven states, keyed by the caller's stepNumber. It never checks
    /// momentNumber, so a call out of turn jumps straight to that step's result. Numbers with no
    /// case only play sound 7.
    /// </summary>
    public void NextStep(int stepNumber)
    {
        AudioMar.myAudio.PlayOneShotSound(7);
        switch (stepNumber)
        {
            case 0:

                lletres.transform.GetChild(0).gameObject.SetActive(false);
                bolaPosition.SetActive(false);
                lletres.transform.GetChild(1).gameObject.SetActive(true);
                momentNumber = 1;
                moveHei = false;
                // Hei is set to the right sprite and heiOn and moveHei are cleared while the text
                // states after this step play.
                heiScript.ChangeSprite("right");
                heiScript.heiOn = false;
                // StartTimer clears end, so the same click that reached NextStep through
                // OnMouseDown cannot also advance the new state in this frame's Update.
                timer.StartTimer();
                break;
            case 4:

                lletres.transform.GetChild(4).gameObject.SetActive(false);
                bolaGato.SetActive(false);
                lletres.transform.GetChild(5).gameObject.SetActive(true);
                momentNumber = 5;
                moveHei = false;
                heiScript.ChangeSprite("right");
                heiScript.heiOn = false;

                // pauseIluminat replaces pauseNormal until step 6 swaps them back; steps 8 and 10
                // repeat the same pair.
                pauseIluminat.SetActive(true);
                pauseNormal.SetActive(false);

                timer.StartTimer();
                break;
            case 6:

                lletres.transform.GetChild(6).gameObject.SetActive(false);
                gatoTerra.SetActive(false);
                gatoAgafat.SetActive(true);
                lletres.transform.GetChild(7).gameObject.SetActive(true);
                momentNumber = 7;

                pauseIluminat.SetActive(false);
                pauseNormal.SetActive(true);

                // gatoCollider is on only from state 5 until this step.
                gatoCollider.SetActive(false);

                timer.StartTimer();
                break;
            case 8:

                lletres.transform.GetChild(8).gameObject.SetActive(false);
                bolaCubo.SetActive(false);
                lletres.transform.GetChild(9).gameObject.SetActive(true);
                momentNumber = 9;
                moveHei = false;
                heiScript.ChangeSprite("right");
                heiScript.heiOn = false;

                pauseIluminat.SetActive(true);
                pauseNormal.SetActive(false);

                bolaObject.SetActive(true);

                timer.StartTimer();
                break;
            case 9:

                lletres.transform.GetChild(9).gameObject.SetActive(false);
                bolaObject.SetActive(false);
                lletres.transform.GetChild(10).gameObject.SetActive(true);
                momentNumber = 10;
                // cuboCollider is active only during state 10, and step 10 turns it off again.
                cuboCollider.SetActive(true);
                gatoAgafat.SetActive(false);
                gatoClickat.SetActive(true);

                timer.StartTimer();
                break;
            case 10:

                lletres.transform.GetChild(10).gameObject.SetActive(false);
                cuboCollider.SetActive(false);
                cubo.SetActive(false);
                cuboAdalt.SetActive(true);
                gatoClickat.SetActive(false);
                lletres.transform.GetChild(11).gameObject.SetActive(true);
                momentNumber = 11;

                pauseIluminat.SetActive(false);
                pauseNormal.SetActive(true);

                bolaPause.SetActive(true);

                timer.StartTimer();
                break;
            case 11:

                lletres.transform.GetChild(11).gameObject.SetActive(false);
                // pauseMenu stays open through states 12 to 15 and closes at step 15.
                pauseMenu.SetActive(true);

                bolaPause.SetActive(false);
                lletres.transform.GetChild(12).gameObject.SetActive(true);
                momentNumber = 12;

                timer.StartTimer();
                break;
            case 15:

                lletres.transform.GetChild(15).gameObject.SetActive(false);
                pauseMenu.SetActive(false);

                bolaClose.SetActive(false);
                lletres.transform.GetChild(16).gameObject.SetActive(true);
                momentNumber = 16;

                timer.StartTimer();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Ends the click-through states. Each one needs the guard to have run out and a left click
    /// this frame. States 1 to 16 then hide text child n, show child n+1, play sound index 1 and
    /// restart the guard. State 17 only hides its text, and state 18 leaves the scene.
    /// </summary>
    private void Update()
    {
        switch (momentNumber)
        {
            case 1:
                // UpdateTimer runs before the check, so at 60 frames per second the first click
                // that counts comes about twelve frames after the state began.
                timer.UpdateTimer();
                if(Input.GetMouseButtonDown(0) && timer.end)
                {
                    timer.StartTimer();
                    lletres.transform.GetChild(1).gameObject.SetActive(false);
                    lletres.transform.GetChild(2).gameObject.SetActive(true);
                    momentNumber = 2;


                    timer.StartTimer();
                    AudioMar.myAudio.PlayOneShotSound(1);
                }
                break;
            case 2:
                timer.UpdateTimer();
                if (Input.GetMouseButtonDown(0) && timer.end)
                {
                    timer.StartTimer();
                    lletres.transform.GetChild(2).gameObject.SetActive(false);
                    lletres.transform.GetChild(3).gameObject.SetActive(true);
                    momentNumber = 3;


                    timer.StartTimer();
                    AudioMar.myAudio.PlayOneShotSound(1);
                }
                break;
            case 3:
                timer.UpdateTimer();
                if (Input.GetMouseButtonDown(0) && timer.end)
                {
                    timer.StartTimer();
                    // Movement returns here, and bolaGato stays visible until step 4 hides it.
                    heiScript.heiOn = true;
                    lletres.transform.GetChild(3).gameObject.SetActive(false);
                    lletres.transform.GetChild(4).gameObject.SetActive(true);
                    bolaGato.SetActive(true);
                    momentNumber = 4;


                    timer.StartTimer();
                    AudioMar.myAudio.PlayOneShotSound(1);
                }
                break;
            case 5:
                timer.UpdateTimer();
                if (Input.GetMouseButtonDown(0) && timer.end)
                {
                    timer.StartTimer();
                    lletres.transform.GetChild(5).gameObject.SetActive(false);
                    lletres.transform.GetChild(6).gameObject.SetActive(true);
                    momentNumber = 6;

                    // gatoCollider comes on as the tutorial enters state 6, which only NextStep(6)
                    // ends.
                    gatoCollider.SetActive(true);

                    timer.StartTimer();
                    AudioMar.myAudio.PlayOneShotSound(1);
                }
                break;
            case 7:
                timer.UpdateTimer();
                if (Input.GetMouseButtonDown(0) && timer.end)
                {
                    timer.StartTimer();
                    lletres.transform.GetChild(7).gameObject.SetActive(false);
                    lletres.transform.GetChild(8).gameObject.SetActive(true);
                    momentNumber = 8;
                    bolaCubo.SetActive(true);
                    // Movement returns, and bolaCubo stays visible until step 8 hides it.
                    heiScript.heiOn = true;

                    timer.StartTimer();
                    AudioMar.myAudio.PlayOneShotSound(1);
                }
                break;
            case 12:
                timer.UpdateTimer();
                if (Input.GetMouseButtonDown(0) && timer.end)
                {
                    timer.StartTimer();
                    lletres.transform.GetChild(12).gameObject.SetActive(false);
                    lletres.transform.GetChild(13).gameObject.SetActive(true);
                    momentNumber = 13;

                    timer.StartTimer();
                    AudioMar.myAudio.PlayOneShotSound(1);
                }
                break;
            case 13:
                timer.UpdateTimer();
                if (Input.GetMouseButtonDown(0) && timer.end)
                {
                    timer.StartTimer();
                    lletres.transform.GetChild(13).gameObject.SetActive(false);
                    lletres.transform.GetChild(14).gameObject.SetActive(true);
                    momentNumber = 14;

                    timer.StartTimer();
                    AudioMar.myAudio.PlayOneShotSound(1);
                }
                break;
            case 14:
                timer.UpdateTimer();
                if (Input.GetMouseButtonDown(0) && timer.end)
                {
                    timer.StartTimer();
                    lletres.transform.GetChild(14).gameObject.SetActive(false);
                    lletres.transform.GetChild(15).gameObject.SetActive(true);
                    momentNumber = 15;

                    // bolaClose stays visible through state 15 and is hidden by step 15.
                    bolaClose.SetActive(true);

                    timer.StartTimer();
                    AudioMar.myAudio.PlayOneShotSound(1);
                }
                break;
            case 16:
                timer.UpdateTimer();
                if (Input.GetMouseButtonDown(0) && timer.end)
                {
                    timer.StartTimer();
                    lletres.transform.GetChild(16).gameObject.SetActive(false);
                    lletres.transform.GetChild(17).gameObject.SetActive(true);
                    momentNumber = 17;

                    timer.StartTimer();
                    AudioMar.myAudio.PlayOneShotSound(1);
                }
                break;
            case 17:
                timer.UpdateTimer();
                if (Input.GetMouseButtonDown(0) && timer.end)
                {
                    timer.StartTimer();
                    lletres.transform.GetChild(17).gameObject.SetActive(false);
                    // State 18 shows no text; the next counted click leaves the tutorial.
                    momentNumber = 18;

                    timer.StartTimer();
                    AudioMar.myAudio.PlayOneShotSound(1);
                }
                break;
            case 18:
                timer.UpdateTimer();
                if (Input.GetMouseButtonDown(0) && timer.end)
                {
                    timer.StartTimer();
                    // Writes pending PlayerPrefs changes to disk before scene 0 loads.
                    PlayerPrefs.Save();
                    ChangeScene.Change(0);
                    // LoadScene finishes on the next frame, so this sound call still runs.
                    AudioMar.myAudio.PlayOneShotSound(1);
                }
                break;
            default:
                break;
        }
    }
}
