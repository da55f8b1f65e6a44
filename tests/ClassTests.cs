// The classes the first commit used and did not hold, each through the scenes that use it.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test presets prefs, starts a scene by build index and drives it through Do commands,
/// checking one class in the scenes that use it. GameTest gives every test a fresh prefs file, so
/// the presets made before Start are the only saved state.
/// </summary>
public class ClassTests : GameTest
{
    /// <summary>
    /// Room index n of a level loads as the clone named n+1, so with ScenariNumberMar=0 the first
    /// sea room is 1(Clone).
    /// </summary>
    const string MarRoom0 = "Scenaries/Mar/1(Clone)";

    [Fact]
    public void HeiManager_reads_the_scene_name_and_the_saved_values()
    {
        // HeiManager is expected to read these values on the menu's first frame; restartCel and
        // levelMarDone are left unset and must come out false.
        PlayerPrefs.SetInt("restartMar", 1);
        PlayerPrefs.SetInt("levelBarDone", 1);
        PlayerPrefs.SetInt("SkinNumber", 5);
        // GameTest resets the language to English, so Catalan here must come through as the "cat"
        // tutorial code.
        Application.systemLanguage = SystemLanguage.Catalan;
        Start(0);
        Assert.Equal("Menu", HeiManager.levelName);
        Assert.True(HeiManager.restartMar);
        Assert.False(HeiManager.restartCel);
        Assert.True(HeiManager.levelBarDone);
        Assert.False(HeiManager.levelMarDone);
        Assert.Equal(5, HeiManager.skinNumber);
        Assert.Equal("cat", HeiManager.tutoIdioma);

        // The sea level reads the restart flag, wipes its progress and clears the flag.
        Do("click Mar");
        Assert.Equal("Mar", HeiManager.levelName);
        Assert.False(HeiManager.restartMar);
        Assert.Equal(0, PlayerPrefs.GetInt("restartMar"));
    }

    [Fact]
    public void HeiMovement_walks_to_the_click_facing_the_walk_unless_held_or_the_click_was_taken()
    {
        PlayerPrefs.SetInt("ScenariNumberMar", 0);
        Start(3);
        Assert.Equal(new Vector3(0.16f, -1.75f, 0), Find("Hei/Player").transform.localPosition);

        // The sprite turns to face the walk in the frame of the click, before Hei has moved.
        Do("point 2 -1.75");
        Assert.Equal("right", Sprite("Hei/Player"));
        // One second's wait is expected to cover the walk from x 0.16 to 2; Vector3 equality
        // allows 1e-5, so small float drift still compares equal.
        Do("wait 1");
        Assert.Equal(new Vector3(2, -1.75f, 0), Find("Hei/Player").transform.position);
        Do("point 2 1", "wait 1");
        Assert.Equal("up", Sprite("Hei/Player"));
        Assert.Equal(new Vector3(2, 1, 0), Find("Hei/Player").transform.position);

        // A popup holds Hei: the walk under way ends and a new click starts none.
        Do("point -2 1");
        // Read just after the click toward (-2, 1), this is where the walk stands when heiOn is
        // cleared.
        Vector3 held = Find("Hei/Player").transform.position;
        MarManager.managerLevel.heiScript.heiOn = false;
        Do("wait 1", "point 2 -1", "wait 1");
        Assert.Equal(held, Find("Hei/Player").transform.position);
        // Turning heiOn back on must resume neither the cut walk nor the click made while held.
        MarManager.managerLevel.heiScript.heiOn = true;
        Do("wait 1");
        Assert.Equal(held, Find("Hei/Player").transform.position);

        // A pickup takes the click: Hei stays, and the next click walks him again.
        Do("add " + MarRoom0 + "/6 ObjectCaught objectNumber=8", "add " + MarRoom0 + "/6/0 ObjectCaughtTrigger",
            "enter " + MarRoom0 + "/6/0", "click " + MarRoom0 + "/6", "wait 1");
        Assert.Equal(held, Find("Hei/Player").transform.position);
        // moveHei is expected to be true again after the pickup, so the next point walks.
        Assert.True(MarManager.moveHei);
        Do("point 1 1", "wait 1");
        Assert.Equal(new Vector3(1, 1, 0), Find("Hei/Player").transform.position);
    }

    [Fact]
    public void AudioMar_plays_sound_n_once_and_switches_the_song_with_the_room()
    {
        PlayerPrefs.SetInt("ScenariNumberMar", 0);
        Start(3);
        // Start reset the report count, so this Heard covers everything since the scene loaded,
        // and the next Heard holds only the sound.
        Assert.Contains("music MarSong0", Heard());
        AudioMar.myAudio.PlayOneShotSound(11);
        Assert.Equal(new[] { "sound 11" }, Heard());

        // The same room's song goes on; another room's song replaces it.
        AudioMar.myAudio.ChangeMainSong();
        Assert.Empty(Heard());
        Do("add " + MarRoom0 + "/9 ChangeScenarioTrigger direction=right newScenari=1 where=left",
            "enter " + MarRoom0 + "/9");
        Assert.Contains("music MarSong1", Heard());
    }

    [Fact]
    public void The_door_moves_the_level_to_its_room_and_places_Hei_at_the_entrance()
    {
        PlayerPrefs.SetInt("ScenariNumberMar", 0);
        Start(3);
        // With direction=right and where=left, Hei is expected to face right and stand at room 1's
        // left entrance, (-4.44, -1.35) relative to his parent.
        Do("add " + MarRoom0 + "/9 ChangeScenarioTrigger direction=right newScenari=1 where=left",
            "enter " + MarRoom0 + "/9");
        Assert.Equal(1, MarManager.managerLevel.scenariNumber);
        // The new room number is saved at once, so a relaunch would open room 1.
        Assert.Equal(1, PlayerPrefs.GetInt("ScenariNumberMar"));
        Assert.NotNull(Find("Scenaries/Mar/2(Clone)"));
        // The old room's clone is expected gone, not merely hidden.
        Assert.Null(Find(MarRoom0));
        Assert.Equal(new Vector3(-4.44f, -1.35f, 0), Find("Hei/Player").transform.localPosition);
        Assert.Equal("right", Sprite("Hei/Player"));
    }

    [Fact]
    public void SkinManager_wears_a_won_skin_in_place_refuses_one_not_won_and_locks_them_again()
    {
        // Only hasGoku is set: skin 5's figure shows, skin 4's stays hidden, and skin 0's shows
        // without any key.
        PlayerPrefs.SetInt("hasGoku", 1);
        Start(1);
        Assert.True(Find("Skin5/Figure").activeSelf);
        Assert.False(Find("Skin4/Figure").activeSelf);
        Assert.True(Find("Skin0/Figure").activeSelf);
        // Walking first moves Hei off his start, so the later check shows that the wear click did
        // not move him.
        Do("point 1 1", "wait 1");
        Assert.Equal(new Vector3(1, 1, 0), Find("Hei/Player").transform.position);

        // The wear click is taken: Hei stays put, facing down.
        Do("enter Skin5/Trigger", "click Skin5", "wait 1");
        Assert.Equal(new Vector3(1, 1, 0), Find("Hei/Player").transform.position);
        Assert.Equal("down", Sprite("Hei/Player"));
        Assert.Equal(5, PlayerPrefs.GetInt("SkinNumber"));
        Assert.Equal(5, HeiMovement.skinNumber);
        // skinColors is indexed by skin number; wearing skin 5 tints the renderer with entry 5.
        Color skin5 = Find("Hei/Player").GetComponent<HeiMovement>().skinColors[5];
        Assert.Equal(skin5, Find("Hei/Player").GetComponent<SpriteRenderer>().color);

        // Dropping the earlier reports lets the refusal sound be checked on its own.
        Heard();
        // Hei leaves skin 5's trigger before entering skin 4's, so skin 4 takes the click; it was
        // never won, so sound 11 plays and SkinNumber keeps 5.
        Do("exit Skin5/Trigger", "enter Skin4/Trigger", "click Skin4");
        Assert.Contains("sound 11", Heard());
        Assert.Equal(5, PlayerPrefs.GetInt("SkinNumber"));

        // Reset drops the saved skin and the won flag to 0 and hides skin 5's figure again.
        Do("click Reset");
        Assert.Equal(0, PlayerPrefs.GetInt("SkinNumber"));
        Assert.Equal(0, PlayerPrefs.GetInt("hasGoku"));
        Assert.False(Find("Skin5/Figure").activeSelf);
    }

    [Fact]
    public void CodeCasino_opens_the_lock_on_the_right_keys_and_not_on_a_wrong_one()
    {
        // ScenariNumberBar=1 opens bar room 1, the clone 2(Clone).
        PlayerPrefs.SetInt("ScenariNumberBar", 1);
        Start(4);
        string room1 = "Scenaries/Bar/2(Clone)";
        // Keys 0 to 2 become children 0 to 2 of the lock at /4, each given its own number and the
        // code 21.
        for (int key = 0; key < 3; key++)
        {
            Do("add " + room1 + "/4/" + key + " CodeCasino key=" + key + " code=21");
        }
        // Keys 2 then 0 do not match, so the lock stays and /6 stays shown.
        Do("click " + room1 + "/4/2", "click " + room1 + "/4/0");
        Assert.False(CodeCasino.codeDone);
        Assert.True(Find(room1 + "/6").activeSelf);

        Heard();
        // Keys 2 then 1 match: /4 and /6 hide, codeDone is saved as 1 and sound 58 plays; GameTest
        // resets the static codeDone so an earlier test cannot set it.
        Do("click " + room1 + "/4/2", "click " + room1 + "/4/1");
        Assert.True(CodeCasino.codeDone);
        Assert.False(Find(room1 + "/4").activeSelf);
        Assert.False(Find(room1 + "/6").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("codeDone"));
        Assert.Contains("sound 58", Heard());
    }

    [Fact]
    public void TVstates_shows_only_the_screen_named_as_the_state()
    {
        PlayerPrefs.SetInt("ScenariNumberMar", 0);
        Start(3);
        // The TV is built by hand, a Tele object under the scene root with one child for each
        // state name, so Find("Tele/...") reaches them.
        GameObject tele = new GameObject("Tele");
        foreach (string state in new[] { "noImage", "pantalla", "robot" })
        {
            new GameObject(state).transform.parent = tele.transform;
        }
        // Adding the component is expected to show noImage at once and hide the other screens.
        tele.AddComponent<TVstates>();
        Assert.True(Find("Tele/noImage").activeSelf);
        Assert.False(Find("Tele/pantalla").activeSelf);

        // The state is a static string; ChangeScreen is expected to show only the child of that
        // name.
        MarManager.TVstate = "robot";
        TVstates.ChangeScreen();
        Assert.False(Find("Tele/noImage").activeSelf);
        Assert.True(Find("Tele/robot").activeSelf);
    }

    [Fact]
    public void GatoMovement_follows_Hei_only_while_on()
    {
        PlayerPrefs.SetInt("ScenariNumberBar", 0);
        Start(4);
        // With isOn unset, the cat stays at the origin through a second's wait.
        Do("wait 1");
        Assert.Equal(Vector3.zero, Find("Gato").transform.position);

        GatoMovement.isOn = true;
        Do("wait 2");
        Vector3 hei = Find("Hei/Player").transform.position;
        // After two seconds on, the cat is expected within 0.7 to 0.81 of Hei, short of reaching
        // him.
        Assert.InRange(Vector3.Distance(Find("Gato").transform.position, hei), 0.7f, 0.81f);
    }

    [Fact]
    public void HeiMiniMovement_moves_with_the_arrows_and_goes_back_when_its_popup_closes()
    {
        // Room 7 loads as 8(Clone); the dolphin event opens its game under that room's child /2.
        PlayerPrefs.SetInt("ScenariNumberMar", 7);
        Start(3);
        string room7 = "Scenaries/Mar/8(Clone)";
        Do("add " + room7 + "/3 UseObject activateObject=true evento=dolphin", "add " + room7 + "/3/0 UseObjectTrigger",
            "enter " + room7 + "/3/0", "click " + room7 + "/3");
        string game = room7 + "/2/DolphinGame(Clone)";
        // Right held for 1 s, then up held for 0.5 s, reach (2, 1), so the expected point assumes
        // MiniHei moves 2 units per second on either axis.
        Do("key right 1", "key up 0.5");
        Assert.Equal(new Vector3(2, 1, 0), Find(game + "/MiniHei").transform.localPosition);

        // Closing the popup is expected to send MiniHei back to (0, 0) and hide the game.
        Do("click " + game + "/Close");
        Assert.Equal(Vector3.zero, Find(game + "/MiniHei").transform.localPosition);
        Assert.False(Find(game).activeSelf);
    }
}
