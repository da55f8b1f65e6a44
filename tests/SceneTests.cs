// The scenes beside the levels, the pause menu, and the small scripts every scene uses, played
// from the example.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test loads a scene by index with Start and drives it through Do commands, then checks
/// objects found by path and the lines read from Heard or Reports; the indexes used are 0 for the
/// menu, 2 for the tutorial, 3 for Mar, 4 for Bar, 5 for Cel and 7 for the story screens.
/// </summary>
public class SceneTests : GameTest
{
    /// <summary>
    /// Every test that uses this room first sets ScenariNumberMar to 2 before Start(3), so the
    /// saved room number decides which clone this path names.
    /// </summary>
    const string MarRoom2 = "Scenaries/Mar/3(Clone)";

    [Fact]
    public void The_menu_buttons_load_their_scenes_and_the_pointer_follows_the_hover()
    {
        Start(0);
        // The start-up output is read and dropped here, so the exact-match assertion below sees
        // only what the hover produced.
        Heard();
        Do("hover Mar");
        Assert.Equal(new[] { "cursor Pointer2" }, Heard());
        Do("hover");
        Assert.Equal(new[] { "cursor Pointer" }, Heard());

        Do("click Cel");
        // Only the first two lines are compared, because the click may produce more output after
        // the scene report.
        Assert.Equal(new[] { "sound 1", "scene 5 Cel" }, Heard().Take(2));
    }

    [Theory]
    [InlineData(0, "StartScreen", "scene 2 Tuto")]
    [InlineData(2, "BarScreen", "scene 0 Menu")]
    public void A_story_screen_shows_saves_on_the_first_click_and_goes_on_at_the_second(int imageNum, string screen, string next)
    {
        // The image number picks the screen, as the data rows show: 0 shows StartScreen and leads
        // to the tutorial, and 2 shows BarScreen and leads back to the menu.
        HeiManager.imageNum = imageNum;
        Start(7);
        Assert.True(Find(screen).activeSelf);
        // The predicate form of Single checks that exactly one of the five story screens is
        // active, not merely that the expected one is.
        Assert.Single(new[] { "StartScreen", "CelScreen", "BarScreen", "FabScreen", "EndScreen" }, name => Find(name).activeSelf);

        Do("point 0 0");
        Assert.True(File.Exists(PlayerPrefs.path));
        // The first click only writes the save file, and the next scene is reported only after the
        // second click.
        Assert.DoesNotContain(next, Reports);
        Do("point 0 0");
        Assert.Contains(next, Reports);
    }

    [Fact]
    public void With_the_audio_off_the_story_screens_mute_the_music()
    {
        HeiManager.audioOff = true;
        Start(7);
        Assert.True(Find("Audio").GetComponent<AudioSource>().mute);
    }

    [Theory]
    [InlineData(SystemLanguage.Catalan, "LletresCat/CatText0")]
    [InlineData(SystemLanguage.Spanish, "LletresEsp/EspText0")]
    [InlineData(SystemLanguage.English, "LletresEng/EngText0")]
    public void The_tutorial_speaks_the_system_language(SystemLanguage language, string firstText)
    {
        Application.systemLanguage = language;
        Start(2);
        Assert.True(Find(firstText).activeSelf);
    }

    [Fact]
    public void The_tutorial_leads_through_every_moment_and_returns_to_the_menu()
    {
        Start(2);
        string Text(int moment) => "LletresEng/EngText" + moment;
        // Each moment moves on when the screen is pointed at after waiting 0.3 s.
        void Next() => Do("wait 0.3", "point 1 0");

        Do("enter BolaPosition");
        Assert.True(Find(Text(1)).activeSelf);
        // Hei is held while a text explains.
        Do("wait 0.3", "point 2 2", "wait 0.5");
        // The point at (2,2) is ignored, so Hei stays at the origin while a text is open.
        Assert.Equal(new Vector3(0, 0, 0), Find("Hei/Player").transform.position);
        Assert.True(Find(Text(2)).activeSelf);
        Next();
        Next();
        // Two steps from text 2 reach text 4, which is where BolaGato appears.
        Assert.True(Find(Text(4)).activeSelf);
        Assert.True(Find("BolaGato").activeSelf);

        Do("enter BolaGato");
        Assert.True(Find("PauseIluminat").activeSelf);
        Next();
        Do("click GatoCollider");
        Assert.True(Find("GatoAgafat").activeSelf);
        Next();
        Do("enter BolaCubo", "click BolaObject", "click CuboCollider");
        Assert.True(Find("CuboAdalt").activeSelf);
        Do("click BolaPause");
        Assert.True(Find("PauseMenu").activeSelf);
        Next();
        Next();
        Next();
        Do("click BolaClose");
        Assert.False(Find("PauseMenu").activeSelf);
        Assert.True(Find(Text(16)).activeSelf);
        Next();
        Next();
        // Two steps past text 16 have hidden text 17, and the menu is reported only after one more
        // step.
        Assert.False(Find(Text(17)).activeSelf);
        Assert.DoesNotContain("scene 0 Menu", Reports);
        Next();
        Assert.Contains("scene 0 Menu", Reports);
    }

    [Fact]
    public void The_pause_menu_freezes_the_level_shows_the_room_hint_saves_and_exits()
    {
        PlayerPrefs.SetInt("ScenariNumberMar", 2);
        Start(3);
        Heard();
        Do("click Pause");
        Assert.Contains("music paused", Heard());
        // A time scale of 0 is what freezes the level, so the point and the one-second wait below
        // must leave Hei exactly where he was.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("Pause/Menu").activeSelf);
        Vector3 hei = Find("Hei/Player").transform.position;
        Do("point 3 0", "wait 1");
        Assert.Equal(hei, Find("Hei/Player").transform.position);

        Do("click Pause/Menu/Idea");
        // The hint shown matches the saved room number 2, and Save stays hidden while the idea
        // screen covers it.
        Assert.True(Find("Pause/Menu/IdeaScreen/Hints/Hint2").activeSelf);
        Assert.False(Find("Pause/Menu/Save").activeSelf);
        Do("click Pause/Menu/IdeaScreen/Back");
        Assert.False(Find("Pause/Menu/IdeaScreen").activeSelf);
        Assert.True(Find("Pause/Menu/Save").activeSelf);

        Do("click Pause/Menu/Save");
        Assert.Contains("print saved data", Heard());
        // Save writes the level key to the file at PlayerPrefs.path, not only to memory.
        Assert.Contains("ScenariNumberMar", File.ReadAllText(PlayerPrefs.path));

        Do("click Pause/Menu/Close", "point 3 0", "wait 2");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("Pause/Menu").activeSelf);
        Assert.Contains("music MarSong2", Heard());
        // Once the menu is closed, the same point and a two-second wait take Hei to (3,0,0), and
        // the room's song resumes.
        Assert.Equal(new Vector3(3, 0, 0), Find("Hei/Player").transform.position);

        Do("click Pause", "click Pause/Menu/Exit");
        Assert.Contains("scene 0 Menu", Heard());
        // Exiting from the pause menu restores a time scale of 1, so the next scene does not start
        // frozen.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Reset_in_a_level_wipes_its_saved_progress()
    {
        PlayerPrefs.SetInt("ScenariNumberMar", 1);
        PlayerPrefs.SetInt("NumberOfObjectsMar", 1);
        PlayerPrefs.SetInt("ObjectMar0", 8);
        PlayerPrefs.SetInt("hasGelatto", 1);
        Start(3);
        Assert.Equal("objectCaught/8", Sprite("Inventory/0/Sprite0"));
        Do("click Pause", "click Pause/Menu/Reset", "click Pause/Menu/Exit");

        PlayerPrefs.path = PlayerPrefs.path;
        // Reset set both Mar keys to -1, while hasGelatto, which is not a Mar key, keeps its 1.
        Assert.Equal(-1, PlayerPrefs.GetInt("ScenariNumberMar"));
        Assert.Equal(-1, PlayerPrefs.GetInt("ObjectMar0"));
        Assert.Equal(1, PlayerPrefs.GetInt("hasGelatto"));
        Start(3);
        // With the progress gone, the level opens on HeiEstirat and slot 0 of the inventory is
        // empty.
        Assert.True(Find("Hei/HeiEstirat").activeSelf);
        Assert.Null(Sprite("Inventory/0/Sprite0"));
    }

    [Fact]
    public void NewPosition_moves_and_spins_when_clicked_in_reach_and_reports_its_evento_once()
    {
        PlayerPrefs.SetInt("ScenariNumberMar", 2);
        Start(3);
        string egg = MarRoom2 + "/10";
        Do("add " + egg + " NewPosition evento=huevo speed=2 newPosition=1,0,0 rotate=true rotationSpeed=90 waitEnding=true timeToWait=0.5",
            "add " + egg + "/0 NewPositionTrigger", "click " + egg, "wait 0.5");
        // The first click comes before Hei has entered the trigger, so the egg does not move.
        Assert.Equal(Vector3.zero, Find(egg).transform.localPosition);

        Heard();
        Do("enter " + egg + "/0", "click " + egg);
        Assert.Contains("sound 29", Heard());
        Do("wait 0.48");
        Assert.Equal(new Vector3(1, 0, 0), Find(egg).transform.localPosition);
        // Moving 1 unit at speed 2 takes about 0.5 s, and at 90 degrees per second that turns the
        // egg by about 45 degrees, so the range allows for one frame either way.
        Assert.InRange(Find(egg).transform.localEulerAngles.z, 44, 46);
        Assert.True(Find(MarRoom2 + "/2").activeSelf);
        // After arriving it waits timeToWait, then tells the manager once: the egg breaks.
        Do("wait 0.6");
        Assert.False(Find(MarRoom2 + "/2").activeSelf);
        Do("wait 1");
        // Over the next second, sound 30 is heard exactly once.
        Assert.Single(Heard(), "sound 30");

        // Without waitEnding the manager is told on arrival: the pop goes.
        Do("add " + MarRoom2 + "/11 NewPosition evento=pop speed=10 newPosition=0,1,0",
            "add " + MarRoom2 + "/11/0 NewPositionTrigger", "enter " + MarRoom2 + "/11/0", "click " + MarRoom2 + "/11", "wait 0.1");
        // At speed 10 the 1 unit takes 0.1 s, and on arrival the pop event hides child 7/1 at
        // once.
        Assert.False(Find(MarRoom2 + "/7/1").activeSelf);

        // A path of waypoints is walked again on a second click.
        string path = MarRoom2 + "/12";
        Do("add " + path + " NewPosition evento=pop speed=10 moreThenOne=true newPositions=0,1,0;1,1,0",
            "add " + path + "/0 NewPositionTrigger", "enter " + path + "/0", "click " + path, "wait 0.3");
        // Each waypoint is 1 unit from the one before it, so at speed 10 both are passed within
        // the 0.3 s wait and the egg ends on the last one.
        Assert.Equal(new Vector3(1, 1, 0), Find(path).transform.localPosition);
        Do("click " + path, "wait 0.05");
        // The second click sends it back toward the first waypoint (0,1,0), which x falling from 1
        // to 0.2 shows, and it then walks the path to (1,1,0) again.
        Assert.Equal(new Vector3(0.2f, 1, 0), Find(path).transform.localPosition);
        Do("wait 0.3");
        Assert.Equal(new Vector3(1, 1, 0), Find(path).transform.localPosition);
    }

    [Fact]
    public void ObjectsLayer_raises_the_sprites_while_Hei_is_inside_and_restores_them()
    {
        PlayerPrefs.SetInt("ScenariNumberMar", 2);
        Start(3);
        string tree = MarRoom2 + "/12", other = MarRoom2 + "/13";
        Do("add " + other + " SpriteRenderer sortingOrder=3", "add " + tree + " SpriteRenderer sortingOrder=5",
            "add " + tree + " ObjectsLayer moveAnotherObject=true otherObject=" + other + " initialLayerOthers=3");
        Do("enter " + tree);
        // Inside the trigger each order is raised by 20: 5 becomes 25 for the tree and 3 becomes
        // 23 for the other object.
        Assert.Equal(25, Find(tree).GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(23, Find(other).GetComponent<SpriteRenderer>().sortingOrder);
        Do("enter " + tree, "exit " + tree);
        // On exit the tree gets back its own order of 5, and the other object gets
        // initialLayerOthers, which is 3.
        Assert.Equal(5, Find(tree).GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(3, Find(other).GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void Patas_shows_its_children_in_turn()
    {
        PlayerPrefs.SetInt("ScenariNumberMar", 2);
        Start(3);
        string legs = MarRoom2 + "/14";
        Find(legs + "/1").SetActive(false);
        // Only child 0 is left showing before Patas starts.
        Find(legs + "/2").SetActive(false);
        // Patas starts still; a manager sets it playing.
        Do("add " + legs + " Patas", "add " + legs + " Patas isPlauing=true");
        string Showing() => string.Join(",", Enumerable.Range(0, 3).Where(i => Find(legs + "/" + i).activeSelf));
        Assert.Equal("0", Showing());
        // Every 0.22 s the next child is shown alone, and after child 2 it wraps back to child 0.
        Do("wait 0.22");
        Assert.Equal("1", Showing());
        Do("wait 0.22");
        Assert.Equal("2", Showing());
        Do("wait 0.22");
        Assert.Equal("0", Showing());
    }

    [Fact]
    public void A_petition_hides_itself_after_its_time()
    {
        PlayerPrefs.SetInt("ScenariNumberCel", 0);
        PlayerPrefs.SetInt("NumberOfObjectsCel", 1);
        PlayerPrefs.SetInt("ObjectCel0", 49);
        Start(5);
        // The balloon asks for its parts: another item is put back, and Hei asks.
        Reach("Scenaries/Cel/1(Clone)/7", "UseObject", "activateObject=true evento=globo");
        // Item 49 comes back into slot 0 when the balloon is used, and the petition is shown at
        // 1.9 s.
        Do("click Inventory/0", "click Scenaries/Cel/1(Clone)/7", "wait 1.9");
        Assert.Equal("objectCaught/49", Sprite("Inventory/0/Sprite0"));
        Assert.True(Find("Hei/Player/Petition").activeSelf);
        Do("wait 0.2");
        // At 2.1 s the petition has hidden itself.
        Assert.False(Find("Hei/Player/Petition").activeSelf);
    }

    [Fact]
    public void PlayAudioShot_plays_its_sound_each_time_it_shows()
    {
        PlayerPrefs.SetInt("ScenariNumberMar", 2);
        Start(3);
        Heard();
        Do("add " + MarRoom2 + "/15 PlayAudioShot audioName=42", "wait 0.5");
        // Within 0.5 s of being added, the sound is heard exactly once.
        Assert.Single(Heard(), "sound 42");
        Find(MarRoom2 + "/15").SetActive(false);
        Find(MarRoom2 + "/15").SetActive(true);
        Do("wait 0.1");
        // Switching the object off and on plays the sound exactly once more.
        Assert.Single(Heard(), "sound 42");
    }

    [Fact]
    public void A_clue_opens_once()
    {
        PlayerPrefs.SetInt("ScenariNumberMar", 2);
        Start(3);
        string clue = MarRoom2 + "/16";
        Find(clue + "/0").SetActive(false);
        Do("add " + clue + " OnPistaClicked", "click " + clue);
        Assert.True(Find(clue + "/0").activeSelf);
        Find(clue + "/0").SetActive(false);
        Do("click " + clue);
        // The second click does not show the child again, so the clue opens only once.
        Assert.False(Find(clue + "/0").activeSelf);
    }

    [Fact]
    public void A_popup_switches_its_colliders_and_the_Players_off_and_on_together()
    {
        PlayerPrefs.SetInt("ScenariNumberBar", 1);
        Start(4);
        string room1 = "Scenaries/Bar/2(Clone)";
        Do("add " + room1 + "/7 BoxCollider2D", "add " + room1 + "/4 CollidersToDesactivate boxColliders=" + room1 + "/7",
            "add " + room1 + "/4/5 PopupClose popup=" + room1 + "/4");
        Reach(room1 + "/9", "UseObject", "activateObject=true evento=openCode");
        Do("click " + room1 + "/9");
        Assert.False(Find("Hei/Player").GetComponent<BoxCollider2D>().enabled);
        // Opening the popup switches off both Hei's collider and the collider listed in
        // boxColliders.
        Assert.False(Find(room1 + "/7").GetComponent<BoxCollider2D>().enabled);
        // Without its collider Hei meets no trigger.
        Do("add " + room1 + "/8 ObjectCaught objectNumber=22", "add " + room1 + "/8/0 ObjectCaughtTrigger", "enter " + room1 + "/8/0");
        // With Hei's collider off, entering the item's trigger does not set playerIn.
        Assert.False(Find(room1 + "/8").GetComponent<ObjectCaught>().playerIn);

        Do("click " + room1 + "/4/5");
        Assert.False(Find(room1 + "/4").activeSelf);
        Assert.True(Find("Hei/Player").GetComponent<BoxCollider2D>().enabled);
        // Clicking the close child hides the popup and switches both colliders back on.
        Assert.True(Find(room1 + "/7").GetComponent<BoxCollider2D>().enabled);
    }
}
