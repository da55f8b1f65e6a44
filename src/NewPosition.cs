/*
 * Moves an object toward one target or along a list of waypoints once started, then reports its
 * evento to the current level's manager, either on arrival or after a wait. Awake caches the one
 * manager matching HeiManager.levelName, and every report goes through the same switch, so a level
 * name outside the four cases moves the object but reports nothing. A click starts the motion only
 * while playerIn is true, a flag written by NewPositionTrigger. Across frames, start drives the
 * movement and itsTime hands control to the end timer.
 */
using UnityEngine;

public class NewPosition : MonoBehaviour
{
    [HideInInspector]
    public bool start;
    public string evento;
    public float speed, rotationSpeed;
    public bool rotate;
    /// <summary>
    /// Target in local coordinates, compared against transform.localPosition, so it is relative to
    /// the parent.
    /// </summary>
    public Vector3 newPosition;
    Vector3 originalPosition;

    MarManager managerMar;
    CelManager managerCel;
    BarManager managerBar;
    FabManager managerFab;

    [HideInInspector]
    public bool playerIn;
    public bool moreThenOne;
    /// <summary>
    /// Used instead of newPosition when moreThenOne is set; it must hold at least one entry,
    /// because index 0 is read on the first moving frame.
    /// </summary>
    public Vector3[] newPositions;
    int counterPositions;

    public bool waitEnding;
    CounterTimer timerEnding;
    public float timeToWait;
    bool itsTime;

    private Texture2D cursorTexture;
    private Texture2D cursorTexture2;
    private CursorMode cursorMode = CursorMode.Auto;
    private Vector2 hotSpot = Vector2.zero;
    bool isIn;

    // Use this for initialization
    void Awake()
    {
        cursorTexture = Resources.Load("Pointer") as Texture2D;
        cursorTexture2 = Resources.Load("Pointer2") as Texture2D;
        start = false;
        switch (HeiManager.levelName)
        {
            case "Mar":
                managerMar = MarManager.managerLevel;
                break;
            case "Cel":
                managerCel = CelManager.managerLevel;
                break;
            case "Bar":
                managerBar = BarManager.managerLevel;
                break;
            case "Fab":
                managerFab = FabManager.managerLevel;
                break;
        }

        playerIn = false;

        // The timer is created and started here, once, but UpdateTimer only advances it after
        // arrival has set itsTime.
        if (waitEnding)
        {
            timerEnding = new CounterTimer();
            timerEnding.initialTimer = timeToWait;
            timerEnding.StartTimer();
            itsTime = false;
        }
    }

    public void StartAnimation()
    {
        start = true;
    }
    void Update()
    {
        if (start)
        {
            if (rotate)
            {
                // Spins about the local z axis at rotationSpeed degrees per second while moving;
                // rotation stops as soon as start is cleared.
                transform.Rotate(new Vector3(0, 0, rotationSpeed) * Time.deltaTime);
            }

            if (!moreThenOne)
            {
                // MoveTowards never overshoots: with speed 2 and a 0.02 s frame the step is 0.04
                // units, and the last step lands exactly on the target, which lets the equality
                // check below succeed.
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, newPosition, speed * Time.deltaTime);
                if (transform.localPosition == newPosition)
                {
                    // Without waitEnding the event is reported in the arrival frame; with it,
                    // itsTime defers the report to the timer branch.
                    if (!waitEnding)
                    {
                        switch (HeiManager.levelName)
                        {
                            case "Mar":
                                managerMar.EndAnimation(evento);
                                break;
                            case "Cel":
                                managerCel.EndAnimation(evento);
                                break;
                            case "Bar":
                                managerBar.EndAnimation(evento);
                                break;
                            case "Fab":
                                managerFab.EndAnimation(evento);
                                break;
                        }
                    }
                    else
                    {
                        itsTime = true;
                    }
                    // Clearing start stops movement and lets the else-if timer branch run on later
                    // frames.
                    start = false;
                }            
            }
            else
            {
                // Waypoints are visited in array order; counterPositions goes back to 0 at the end,
                // so a second StartAnimation walks the path again.
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, newPositions[counterPositions], speed * Time.deltaTime);
                if(transform.localPosition == newPositions[counterPositions])
                {
                    counterPositions++;
                    // Example: with three waypoints the counter steps through 0, 1 and 2, and
                    // reaching the third makes it 3, which ends the path.
                    if(counterPositions >= newPositions.Length)
                    {
                        if (!waitEnding)
                        {
                            switch (HeiManager.levelName)
                            {
                                case "Mar":
                                    managerMar.EndAnimation(evento);
                                    break;
                                case "Cel":
                                    managerCel.EndAnimation(evento);
                                    break;
                                case "Bar":
                                    managerBar.EndAnimation(evento);
                                    break;
                                case "Fab":
                                    managerFab.EndAnimation(evento);
                                    break;
                            }
                        }
                        else
                        {
                            itsTime = true;
                        }
                        start = false;
                        counterPositions = 0;
                    }
                }           
            }
        }
        else if (waitEnding && itsTime)
        {
            timerEnding.UpdateTimer();
            // EndAnimation is called once: itsTime is cleared when the timer has ended.
            if (timerEnding.end)
            {
                itsTime = false;
                switch (HeiManager.levelName)
                {
                    case "Mar":
                        managerMar.EndAnimation(evento);
                        break;
                    case "Cel":
                        managerCel.EndAnimation(evento);
                        break;
                    case "Bar":
                        managerBar.EndAnimation(evento);
                        break;
                    case "Fab":
                        managerFab.EndAnimation(evento);
                        break;
                }
            }
        }        
    }
       
    /// <summary>
    /// Clicks are ignored unless playerIn is set. A click after arrival restarts the motion: with a
    /// single target already reached, the next frame reports evento again. Every accepted click
    /// plays the sound, even while moving.
    /// </summary>
    private void OnMouseDown()
    {
        if (playerIn)
        {
            StartAnimation();
            AudioMar.myAudio.PlayOneShotSound(29);
        }
    }

    private void OnMouseEnter()
    {
        Cursor.SetCursor(cursorTexture2, hotSpot, cursorMode);
        isIn = true;
    }

    private void OnMouseExit()
    {
        Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
        isIn = false;
    }

    /// <summary>
    /// Restores the normal pointer if disabled under the mouse, since no OnMouseExit will arrive.
    /// </summary>
    private void OnDisable()
    {
        if (isIn)
        {
            Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
        }
    }
}
