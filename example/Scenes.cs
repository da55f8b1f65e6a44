// The host's part of the game: the build list, and each scene built as its scripts expect it.
// Rooms, item lists and art are not here: the engine's blank placeholders stand for them.
using System.Linq;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Only the numbers and names registered here can be loaded from Program's argument. Scenes 0
    /// to 2 and 7 have their own builders; 3 to 6 share Level, keyed by name.
    /// </summary>
    public static void Register()
    {
        Host.RegisterAsset("Pointer", Blank<Texture2D>("Pointer"));
        Host.RegisterAsset("Pointer2", Blank<Texture2D>("Pointer2"));
        Host.RegisterScene(0, "Menu", Menu);
        Host.RegisterScene(1, "Skin", Skin);
        Host.RegisterScene(2, "Tuto", Tuto);
        Host.RegisterScene(3, "Mar", () => Level("Mar"));
        Host.RegisterScene(4, "Bar", () => Level("Bar"));
        Host.RegisterScene(5, "Cel", () => Level("Cel"));
        Host.RegisterScene(6, "Fab", () => Level("Fab"));
        Host.RegisterScene(7, "Screens", Screens);
    }

    static void Menu()
    {
        Common("Menu");
        // Button i gets ChangeScene with sceneNumber i, so this order must match Register. For
        // example, "Skins" is 1 (Skin) and "Play" is 7 (Screens). Index 0 is skipped, so the menu
        // has no button to itself.
        string[] buttons = { "Menu", "Skins", "Tuto", "Mar", "Bar", "Cel", "Fab", "Play" };
        for (int i = 1; i < buttons.Length; i++)
        {
            GameObject button = Make(buttons[i]);
            button.AddComponent<BoxCollider2D>();
            button.AddComponent<ChangeScene>().sceneNumber = i;
        }
    }

    static void Skin()
    {
        Common("Skin");
        Player();
        SkinManager manager = Make("SkinManager").AddComponent<SkinManager>();
        // Thirteen skins, the same count as the tints in Player and the keys in
        // SkinManager.skinKeys.
        manager.skins = new GameObject[13];
        // Each stand is there to click; its figure shows once the skin is won.
        for (int i = 0; i < manager.skins.Length; i++)
        {
            GameObject stand = Make("Skin" + i);
            UseObject skin = stand.AddComponent<UseObject>();
            skin.activateObject = true;
            // The stand's index becomes evento, which SkinManager.ActivateObject parses as the
            // skin number.
            skin.evento = i.ToString();
            stand.AddComponent<BoxCollider2D>();
            Make("Trigger", stand.transform).AddComponent<UseObjectTrigger>();
            // The Figure child is what ShowSkins switches. ShowSkins starts at 1, so stand 0's
            // figure always stays active.
            manager.skins[i] = Make("Figure", stand.transform);
        }
        Make("Reset").AddComponent<ResetPlayerPrefs>();
        GameObject info = Make("Info");
        Make("Close", info.transform).AddComponent<PopupClose>().popup = info;
        Make("Back").AddComponent<ChangeScene>().sceneNumber = 0;
    }

    static void Tuto()
    {
        Common("Tuto");
        Player();
        TutoManager manager = Make("TutoManager").AddComponent<TutoManager>();
        manager.lletresCat = Texts("Cat");
        manager.lletresEsp = Texts("Esp");
        manager.lletresEng = Texts("Eng");
        // The markers that lead Hei; each TutoButton is live only while its marker or collider shows.
        manager.bolaPosition = Step(Make("BolaPosition", null, false), 0, true);
        manager.bolaGato = Step(Make("BolaGato", null, false), 4, true);
        manager.bolaCubo = Step(Make("BolaCubo", null, false), 8, true);
        manager.bolaObject = Step(Make("BolaObject", null, false), 9, false);
        manager.bolaPause = Step(Make("BolaPause", null, false), 11, false);
        manager.bolaClose = Step(Make("BolaClose", null, false), 15, false);
        // Of these objects, only PauseNormal, GatoTerra and Cubo start active; every marker, lit,
        // held and menu variant starts inactive.
        manager.pauseNormal = Make("PauseNormal");
        manager.pauseIluminat = Make("PauseIluminat", null, false);
        manager.gatoTerra = Make("GatoTerra");
        manager.gatoAgafat = Make("GatoAgafat", null, false);
        manager.gatoClickat = Make("GatoClickat", null, false);
        manager.gatoCollider = Step(Make("GatoCollider", null, false), 6, false);
        manager.cubo = Make("Cubo");
        manager.cuboAdalt = Make("CuboAdalt", null, false);
        manager.cuboCollider = Step(Make("CuboCollider", null, false), 10, false);
        manager.pauseMenu = Make("PauseMenu", null, false);
    }

    static GameObject Texts(string language)
    {
        GameObject lletres = Make("Lletres" + language);
        // Eighteen inactive texts per language, named like CatText0 to CatText17, under an active
        // parent.
        for (int i = 0; i < 18; i++)
        {
            Make(language + "Text" + i, lletres.transform, false);
        }
        return lletres;
    }

    static GameObject Step(GameObject button, int stepNumber, bool isTrigger)
    {
        TutoButton step = button.AddComponent<TutoButton>();
        step.stepNumber = stepNumber;
        step.isTrigger = isTrigger;
        // isClicker is always the opposite of isTrigger, so each step is exactly one kind. Every
        // step also gets a BoxCollider2D.
        step.isClicker = !isTrigger;
        button.AddComponent<BoxCollider2D>();
        return button;
    }

    static void Screens()
    {
        Common("Screens");
        ScreenManager manager = Make("ScreenManager").AddComponent<ScreenManager>();
        // All five screens start inactive, in the order of HeiManager.imageNum's values: start,
        // cel, bar, fab, end.
        manager.startScreen = Make("StartScreen", null, false);
        manager.celScreen = Make("CelScreen", null, false);
        manager.barScreen = Make("BarScreen", null, false);
        manager.fabScreen = Make("FabScreen", null, false);
        manager.endScreen = Make("EndScreen", null, false);
    }

    /// <summary>
    /// A level: its manager, the inventory, the pause button and the reward screens; the rooms
    /// come from Resources under Scenaries.
    /// </summary>
    static void Level(string levelName)
    {
        Common(levelName);
        Player();
        Transform scenaries = Make("Scenaries").transform;
        // Bar squares get three sprite children each; the other levels get one.
        Inventory(levelName == "Bar" ? 3 : 1);
        PauseButton();
        GameObject manager = Make("Manager");
        switch (levelName)
        {
            case "Mar":
                MarManager mar = manager.AddComponent<MarManager>();
                mar.scenariesParent = scenaries;
                // A room number of -1 means no room is loaded yet. AudioMar.ChangeMainSong plays
                // song 0 for it.
                mar.scenariNumber = -1;
                // Reward skin numbers run 1 to 12 across Mar, Cel, Bar and Fab in that order,
                // matching SkinManager.skinKeys. For example, ScreenGelatto gives 1, whose key is
                // hasGelatto.
                mar.screenGelatto = Reward("ScreenGelatto", 1);
                mar.screenCargol = Reward("ScreenCargol", 2);
                mar.screenTridente = Reward("ScreenTridente", 3);
                // MiniGame fills the DolphinGame prefab's object with its contents.
                mar.dolphGamePref = Host.Prefab("DolphinGame", MiniGame);
                break;
            case "Cel":
                CelManager cel = manager.AddComponent<CelManager>();
                cel.scenariesParent = scenaries;
                cel.scenariNumber = -1;
                cel.screenCohet = Reward("ScreenCohet", 4);
                cel.screenGoku = Reward("ScreenGoku", 5);
                cel.screenOcell = Reward("ScreenOcell", 6);
                break;
            case "Bar":
                BarManager bar = manager.AddComponent<BarManager>();
                bar.scenariesParent = scenaries;
                bar.scenariNumber = -1;
                bar.screenGato = Reward("ScreenGato", 7);
                bar.screenSir = Reward("ScreenSir", 8);
                bar.screenDarks = Reward("ScreenDarks", 9);
                GatoMovement gato = Make("Gato").AddComponent<GatoMovement>();
                // The cat moves at 3 and stops within 0.8 of Hei, but only while GatoMovement.isOn
                // is true, which its Awake clears.
                gato.speed = 3;
                gato.distance = 0.8f;
                break;
            case "Fab":
                FabManager fab = manager.AddComponent<FabManager>();
                fab.scenariesParent = scenaries;
                fab.scenariNumber = -1;
                fab.screenOsito = Reward("ScreenOsito", 10);
                fab.screenGold = Reward("ScreenGold", 11);
                fab.screenPiña = Reward("ScreenPiña", 12);
                // Four blank sprites named Designer0 to Designer3.
                fab.spritesDesigner = Blanks<Sprite>("Designer", 4);
                break;
        }
    }

    /// <summary>
    /// The minigame popup: the little Hei the arrow keys move, and its close button.
    /// </summary>
    static void MiniGame(GameObject game)
    {
        Make("MiniHei", game.transform).AddComponent<HeiMiniMovement>().speed = 2;
        PopupClose close = Make("Close", game.transform).AddComponent<PopupClose>();
        close.popup = game;
        close.isMinigame = true;
    }

    static GameObject Reward(string name, int skinNum)
    {
        // Each reward screen starts inactive. Its SkinButton carries skinNum, and its Close hides
        // the same screen.
        GameObject screen = Make(name, null, false);
        Make("Button", screen.transform).AddComponent<SkinButton>().skinNum = skinNum;
        Make("Close", screen.transform).AddComponent<PopupClose>().popup = screen;
        return screen;
    }

    /// <summary>
    /// Nine squares named "0" to "8" in a row, each with its sprite children.
    /// </summary>
    static void Inventory(int sprites)
    {
        Transform inventory = Make("Inventory").transform;
        // Square i sits at local x = i, so from (-4, -4.5) the nine squares span world x -4 to 4.
        // Each square's name is the same number as its squareNumber.
        inventory.localPosition = new Vector3(-4, -4.5f, 0);
        for (int i = 0; i < 9; i++)
        {
            GameObject square = Make(i.ToString(), inventory);
            square.tag = "Square";
            square.transform.localPosition = new Vector3(i, 0, 0);
            square.AddComponent<BoxCollider2D>();
            square.AddComponent<SquareClicked>().squareNumber = i;
            for (int j = 0; j < sprites; j++)
            {
                Make("Sprite" + j, square.transform).AddComponent<SpriteRenderer>();
            }
        }
    }

    static void PauseButton()
    {
        GameObject pause = Make("Pause");
        pause.tag = "Pause";
        pause.AddComponent<BoxCollider2D>();
        // First child: it shows while something is in reach.
        Make("Glow", pause.transform, false);
        PauseScript pauseScript = pause.AddComponent<PauseScript>();
        pauseScript.menu = Make("Menu", pause.transform, false);
        // Four menu buttons, each with one flag set. Close is the only one not stored on the
        // PauseScript.
        ButtonPause idea = PauseMenuButton("Idea", pauseScript);
        idea.isIdea = true;
        pauseScript.ideaButton = idea.gameObject;
        ButtonPause save = PauseMenuButton("Save", pauseScript);
        save.isSave = true;
        pauseScript.saveButton = save.gameObject;
        ButtonPause exit = PauseMenuButton("Exit", pauseScript);
        exit.isExit = true;
        pauseScript.exitButton = exit.gameObject;
        PauseMenuButton("Close", pauseScript).isClose = true;
        Make("Reset", pauseScript.menu.transform).AddComponent<ResetPlayerPrefs>();
        // IdeaScreen, hidden under Menu, holds ten hidden hints named Hint0 to Hint9 and a Back
        // button whose ButtonPause has no flag set.
        pauseScript.ideaScreen = Make("IdeaScreen", pauseScript.menu.transform, false);
        Transform hints = Make("Hints", pauseScript.ideaScreen.transform).transform;
        for (int i = 0; i < 10; i++)
        {
            Make("Hint" + i, hints, false);
        }
        Make("Back", pauseScript.ideaScreen.transform).AddComponent<ButtonPause>().pauseScript = pauseScript;
    }

    static ButtonPause PauseMenuButton(string name, PauseScript pauseScript)
    {
        ButtonPause button = Make(name, pauseScript.menu.transform).AddComponent<ButtonPause>();
        button.pauseScript = pauseScript;
        return button;
    }

    /// <summary>
    /// Hei under a parent whose second child is the lying Hei; his own second child is his
    /// request bubble.
    /// </summary>
    static void Player()
    {
        GameObject hei = Make("Hei");
        // Player is made before HeiEstirat, so the lying Hei is the parent's second child.
        GameObject player = Make("Player", hei.transform);
        player.tag = "Player";
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<BoxCollider2D>();
        HeiMovement movement = player.AddComponent<HeiMovement>();
        movement.speed = 3;
        // Blank sprites in HeiMovement's order up, down, left, right, each named after its
        // direction.
        movement.heiSprites = new[] { "up", "down", "left", "right" }.Select(Blank<Sprite>).ToArray();
        // Skin i's tint is (1, 1 - i/13, 1 - i/26). Skin 0 is white, and skin 12 is about (1,
        // 0.077, 0.54).
        movement.skinColors = Enumerable.Range(0, 13).Select(i => new Color(1, 1 - i / 13f, 1 - i / 26f)).ToArray();
        Make("Shadow", player.transform);
        // Shadow is made first, so Petition is Player's second child. It starts inactive with a
        // timer of 2.
        Make("Petition", player.transform, false).AddComponent<Petition>().initialTimer = 2;
        // On a fresh start the lying Hei gets up: his clip ends showing Hei instead.
        GameObject heiEstirat = Make("HeiEstirat", hei.transform, false);
        Animation getUp = heiEstirat.AddComponent<Animation>();
        getUp.clipLength = 1.5f;
        // The clip ends after 1.5 with Player active and the lying Hei hidden.
        getUp.clipEnd = () =>
        {
            player.SetActive(true);
            heiEstirat.SetActive(false);
        };
    }

    /// <summary>
    /// HeiManager first, then the music and sound sources.
    /// </summary>
    static void Common(string sceneName)
    {
        Make("HeiManager").AddComponent<HeiManager>();
        GameObject audio = Make("Audio");
        // The two AudioSources on one object are told apart only by which AudioMar field holds
        // them.
        AudioSource music = audio.AddComponent<AudioSource>();
        AudioSource sounds = audio.AddComponent<AudioSource>();
        AudioMar audioMar = audio.AddComponent<AudioMar>();
        audioMar.audioSourceMusic = music;
        audioMar.audioSourceSounds = sounds;
        // The empty prefix names the 128 sounds "0" to "127". Songs are named like MarSong0 to
        // MarSong9, covering room numbers 0 to 9 in ChangeMainSong.
        audioMar.sounds = Blanks<AudioClip>("", 128);
        audioMar.songs = Blanks<AudioClip>(sceneName + "Song", 10);
    }

    /// <summary>
    /// By default the object is an active root. The active flag is set after parenting.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Needs a public parameterless constructor; only the name is set. Blanks appends the index,
    /// giving name0, name1 and so on.
    /// </summary>
    static T Blank<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    static T[] Blanks<T>(string name, int count) where T : Object, new()
    {
        return Enumerable.Range(0, count).Select(i => Blank<T>(name + i)).ToArray();
    }
}
