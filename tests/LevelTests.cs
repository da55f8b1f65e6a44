// The four levels as a user plays them from the example: start, pick, select, use, change room,
// save and resume; then the rewards and each level's end.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays a level scene by build index: 3 Mar, 4 Bar, 5 Cel, 6 Fab. Reach adds a component
/// with a trigger child at /0 and puts Hei inside it; Preset writes saved values before Start.
/// Relaunch rereads the prefs file, so only what the game saved survives it.
/// </summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// A fresh start shows room 0 with the lying Hei, who gets up.
    /// </summary>
    static void FreshStart(int scene, string room0)
    {
        // With no preset, room 0 is expected to load with Hei lying and the player object hidden.
        Start(scene);
        Assert.NotNull(Find(room0));
        Assert.True(Find("Hei/HeiEstirat").activeSelf);
        Assert.False(Find("Hei/Player").activeSelf);
        // Within two seconds he is expected to get up, showing the playable Player.
        Do("wait 2");
        Assert.True(Find("Hei/Player").activeSelf);
    }

    [Fact]
    public void Mar_plays_from_a_fresh_start_to_a_saved_game()
    {
        // Room n is the clone named n+1, so room 0 is 1(Clone).
        const string room0 = "Scenaries/Mar/1(Clone)", room1 = "Scenaries/Mar/2(Clone)";
        FreshStart(3, room0);

        Reach(room0 + "/6", "ObjectCaught", "objectNumber=8");
        Do("click " + room0 + "/6");
        // The first pickup takes square 0, shown by its Sprite0, and its item number is saved at
        // once under ObjectMar0.
        Assert.Equal("objectCaught/8", Sprite("Inventory/0/Sprite0"));
        Assert.False(Find(room0 + "/6").activeSelf);
        Assert.Equal(8, PlayerPrefs.GetInt("ObjectMar0"));
        Reach(room0 + "/7", "ObjectCaught", "objectNumber=10");
        Do("click " + room0 + "/7");
        Assert.Equal("objectCaught/10", Sprite("Inventory/1/Sprite0"));

        // Each click on a square toggles it between the lightenObject and objectCaught sprites;
        // the third click leaves item 8 selected for the uses below.
        Do("click Inventory/0");
        Assert.Equal("lightenObject/8", Sprite("Inventory/0/Sprite0"));
        Do("click Inventory/0");
        Assert.Equal("objectCaught/8", Sprite("Inventory/0/Sprite0"));
        Do("click Inventory/0");

        Heard();
        // A target needing item 9, while 8 is selected, refuses with sound 11 and keeps the
        // selection.
        Reach(room0 + "/2", "UseObject", "objectNumberRequiered=9 objectNumber=9");
        Do("click " + room0 + "/2");
        Assert.Contains("sound 11", Heard());
        Assert.Equal("lightenObject/8", Sprite("Inventory/0/Sprite0"));
        // The matching item is spent: sound 27 plays, square 0 empties and PlantOut is saved as 1.
        Reach(room0 + "/5", "UseObject", "objectNumberRequiered=8 objectNumber=34");
        Do("click " + room0 + "/5");
        Assert.Contains("sound 27", Heard());
        Assert.Null(Sprite("Inventory/0/Sprite0"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlantOut"));

        // The door at /8 takes Hei to room 1, at its left entrance.
        Do("add " + room0 + "/8 ChangeScenarioTrigger direction=right newScenari=1 where=left", "enter " + room0 + "/8");
        Assert.NotNull(Find(room1));
        Assert.Equal(new Vector3(-4.44f, -1.35f, 0), Find("Hei/Player").transform.localPosition);

        // An event target needs no selected item; gelatto opens its reward screen and saves
        // hasGelatto.
        Reach(room1 + "/4", "UseObject", "activateObject=true evento=gelatto");
        Do("click " + room1 + "/4");
        Assert.True(Find("ScreenGelatto").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("hasGelatto"));
        Do("click ScreenGelatto/Close");
        Assert.False(Find("ScreenGelatto").activeSelf);

        // After relaunch, square 0 stays empty while item 10 keeps square 1, so squares are not
        // packed together; the used target at /4 stays hidden, and Hei stands at (-2.97, -0.09),
        // not at the door entrance.
        Relaunch(3);
        Assert.NotNull(Find(room1));
        Assert.Equal(new Vector3(-2.97f, -0.09f, 0), Find("Hei/Player").transform.localPosition);
        Assert.Null(Sprite("Inventory/0/Sprite0"));
        Assert.Equal("objectCaught/10", Sprite("Inventory/1/Sprite0"));
        Assert.False(Find(room1 + "/4").activeSelf);
    }

    [Fact]
    public void Bar_plays_from_a_fresh_start_to_a_saved_game()
    {
        const string room0 = "Scenaries/Bar/1(Clone)", room1 = "Scenaries/Bar/2(Clone)";
        FreshStart(4, room0);

        Reach(room0 + "/5", "ObjectCaught", "objectNumber=22");
        Do("click " + room0 + "/5");
        Assert.Equal("objectCaught/22", Sprite("Inventory/0/Sprite0"));
        // The coins stack in one square, their count drawn by its digit sprites.
        Heard();
        // money1 puts the coins, item 20, into square 1 with sound 28, and Sprite1 holds sprite 12
        // for their count.
        Reach(room0 + "/0", "UseObject", "activateObject=true evento=money1");
        Do("click " + room0 + "/0");
        Assert.Contains("sound 28", Heard());
        Assert.Equal("objectCaught/20", Sprite("Inventory/1/Sprite0"));
        Assert.Equal("objectCaught/12", Sprite("Inventory/1/Sprite1"));

        // Selecting square 1 lights its second sprite; selecting square 0 then clears it, so only
        // one square is selected at a time.
        Do("click Inventory/1");
        Assert.Equal("lightenObject/12", Sprite("Inventory/1/Sprite1"));
        Do("click Inventory/0");
        Assert.Equal("lightenObject/22", Sprite("Inventory/0/Sprite0"));
        Assert.Equal("objectCaught/20", Sprite("Inventory/1/Sprite0"));
        Assert.Equal("objectCaught/12", Sprite("Inventory/1/Sprite1"));
        // A plain item uses no second sprite.
        Assert.Null(Sprite("Inventory/0/Sprite1"));

        // Item 23 is needed but 22 is selected, so the refusal sound plays.
        Reach(room0 + "/6", "UseObject", "objectNumberRequiered=23 objectNumber=23");
        Do("click " + room0 + "/6");
        Assert.Contains("sound 11", Heard());
        // miso, with item 22 selected, spends it, plays sound 83 and switches the cat on.
        Reach(room0 + "/3", "UseObject", "activateObject=true evento=miso");
        Do("click " + room0 + "/3");
        Assert.Contains("sound 83", Heard());
        Assert.Null(Sprite("Inventory/0/Sprite0"));
        Assert.True(GatoMovement.isOn);

        Do("add " + room0 + "/8 ChangeScenarioTrigger direction=right newScenari=1 where=left", "enter " + room0 + "/8");
        Assert.NotNull(Find(room1));
        Assert.Equal(new Vector3(-4.43f, -2.32f, 0), Find("Hei/Player").transform.localPosition);

        // After relaunch, the coins keep square 1 with their count, and the cat is expected to be
        // on again from the saved values.
        Relaunch(4);
        Assert.NotNull(Find(room1));
        Assert.Equal("objectCaught/20", Sprite("Inventory/1/Sprite0"));
        Assert.Equal("objectCaught/12", Sprite("Inventory/1/Sprite1"));
        Assert.True(GatoMovement.isOn);
    }

    [Fact]
    public void Cel_plays_from_a_fresh_start_to_a_saved_game()
    {
        const string room0 = "Scenaries/Cel/1(Clone)", room1 = "Scenaries/Cel/2(Clone)";
        FreshStart(5, room0);

        // The two pickups fill squares 0 and 1 in pickup order, and palancaOut is saved as 1 along
        // the way.
        Reach(room0 + "/8", "ObjectCaught", "objectNumber=49");
        Do("click " + room0 + "/8");
        Reach(room0 + "/9", "ObjectCaught", "objectNumber=39");
        Do("click " + room0 + "/9");
        Assert.Equal("objectCaught/49", Sprite("Inventory/0/Sprite0"));
        Assert.Equal("objectCaught/39", Sprite("Inventory/1/Sprite0"));
        Assert.Equal(1, PlayerPrefs.GetInt("palancaOut"));

        Do("click Inventory/1");
        Assert.Equal("lightenObject/39", Sprite("Inventory/1/Sprite0"));
        Heard();
        // Item 21 is needed but 39 is selected, so sound 11 plays.
        Reach(room0 + "/10", "UseObject", "objectNumberRequiered=21 objectNumber=21");
        Do("click " + room0 + "/10");
        Assert.Contains("sound 11", Heard());
        // The yellow ball turns the ball in the square into item 40.
        Reach(room0 + "/1", "UseObject", "activateObject=true evento=bolaGroga");
        Do("click " + room0 + "/1");
        // The ball keeps its square and becomes item 40, with sound 52.
        Assert.Contains("sound 52", Heard());
        Assert.Equal("objectCaught/40", Sprite("Inventory/1/Sprite0"));

        // Item 49 is selected and spent on a target needing 49; the empty square is saved as -1.
        Do("click Inventory/0");
        Reach(room0 + "/11", "UseObject", "objectNumberRequiered=49 objectNumber=49");
        Do("click " + room0 + "/11");
        Assert.Null(Sprite("Inventory/0/Sprite0"));
        Assert.Equal(-1, PlayerPrefs.GetInt("ObjectCel0"));

        // The Cel door is at /12 and leads to the left entrance at (-4.45, -0.81).
        Do("add " + room0 + "/12 ChangeScenarioTrigger direction=right newScenari=1 where=left", "enter " + room0 + "/12");
        Assert.NotNull(Find(room1));
        Assert.Equal(new Vector3(-4.45f, -0.81f, 0), Find("Hei/Player").transform.localPosition);

        // After relaunch, item 40 stays in square 1 and square 0 stays empty.
        Relaunch(5);
        Assert.NotNull(Find(room1));
        Assert.Equal("objectCaught/40", Sprite("Inventory/1/Sprite0"));
        Assert.Null(Sprite("Inventory/0/Sprite0"));
    }

    [Fact]
    public void Fab_plays_from_a_fresh_start_to_a_saved_game()
    {
        const string room0 = "Scenaries/Fab/1(Clone)", room1 = "Scenaries/Fab/2(Clone)";
        FreshStart(6, room0);

        // Every item is a sweet: its number names the child it was.
        foreach (int sweet in new[] { 3, 5, 7 })
        {
            // Sweet n sits at child n, so 3, 5 and 7 fill squares 0, 1 and 2 in that order.
            Reach(room0 + "/" + sweet, "ObjectCaught", "objectNumber=" + sweet);
            Do("click " + room0 + "/" + sweet);
        }
        Assert.Equal("objectCaught/3", Sprite("Inventory/0/Sprite0"));
        Assert.Equal("objectCaught/7", Sprite("Inventory/2/Sprite0"));
        Assert.Equal(1, PlayerPrefs.GetInt("chuche3Out"));

        Do("click Inventory/0");
        Assert.Equal("lightenObject/3", Sprite("Inventory/0/Sprite0"));
        Heard();
        // With sweet 3 selected, a target needing 5 refuses.
        Reach(room0 + "/25", "UseObject", "objectNumberRequiered=5 objectNumber=5");
        Do("click " + room0 + "/25");
        Assert.Contains("sound 11", Heard());
        // Using sweet 3 empties its square and sets chuche3Out back to 0.
        Reach(room0 + "/26", "UseObject", "objectNumberRequiered=3 objectNumber=3");
        Do("click " + room0 + "/26");
        Assert.Null(Sprite("Inventory/0/Sprite0"));
        Assert.Equal(0, PlayerPrefs.GetInt("chuche3Out"));

        // Square 1 holds sweet 5; cremar spends it with sound 92.
        Do("click Inventory/1");
        Reach(room0 + "/27", "UseObject", "activateObject=true evento=cremar");
        Do("click " + room0 + "/27");
        Assert.Contains("sound 92", Heard());
        Assert.Null(Sprite("Inventory/1/Sprite0"));

        Do("add " + room0 + "/30 ChangeScenarioTrigger direction=right newScenari=1 where=left", "enter " + room0 + "/30");
        Assert.NotNull(Find(room1));

        // Sweet 7 keeps square 2 and square 0 stays empty.
        Relaunch(6);
        Assert.NotNull(Find(room1));
        Assert.Equal("objectCaught/7", Sprite("Inventory/2/Sprite0"));
        Assert.Null(Sprite("Inventory/0/Sprite0"));
    }

    [Theory]
    [InlineData(3, "Mar/2(Clone)", 4, "gelatto", "ScreenGelatto", "hasGelatto", 1, "ScenariNumberMar=1")]
    [InlineData(5, "Cel/3(Clone)", 3, "goku", "ScreenGoku", "hasGoku", 5, "ScenariNumberCel=2")]
    [InlineData(4, "Bar/7(Clone)", 7, "gato", "ScreenGato", "hasGato", 7, "ScenariNumberBar=6")]
    [InlineData(6, "Fab/10(Clone)", 7, "gold", "ScreenGold", "hasGold", 11, "ScenariNumberFab=9")]
    public void A_reward_opens_its_screen_saves_its_skin_and_its_button_wears_it(int scene, string room, int child,
        string evento, string screen, string key, int skin, string prefs)
    {
        // Each row gives scene, room clone, target child, event, reward screen, won flag, skin
        // number and room preset; the Cel row presets room 2, loads 3(Clone), clicks child 3 with
        // goku, saves hasGoku and wears skin 5.
        Preset(prefs);
        Start(scene);
        string target = "Scenaries/" + room + "/" + child;
        Reach(target, "UseObject", "activateObject=true evento=" + evento);
        Do("click " + target);
        Assert.True(Find(screen).activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(key));

        // The screen's button is expected to close it, save the skin number and tint Hei with
        // skinColors at that index.
        Do("click " + screen + "/Button");
        Assert.False(Find(screen).activeSelf);
        Assert.Equal(skin, PlayerPrefs.GetInt("SkinNumber"));
        HeiMovement hei = Find("Hei/Player").GetComponent<HeiMovement>();
        Assert.Equal(hei.skinColors[skin], Find("Hei/Player").GetComponent<SpriteRenderer>().color);
    }

    [Theory]
    [InlineData(3, "Mar", "Mar/10(Clone)", 5, "foc", 1, "ScenariNumberMar=9,NumberOfObjectsMar=1,ObjectMar0=19")]
    [InlineData(4, "Bar", "Bar/10(Clone)", 2, "taxi", 3,
        "ScenariNumberBar=9,NumberOfObjectsBar=1,ObjectBar0=21,goldCounter=90,locationGold=0")]
    [InlineData(5, "Cel", "Cel/1(Clone)", 7, "globo", 2, "ScenariNumberCel=0,globoFullOut=1")]
    [InlineData(6, "Fab", "Fab/1(Clone)", 30, "manzana", 4, "ScenariNumberFab=0")]
    public void The_last_action_ends_the_level_and_its_next_start_wipes_it(int scene, string level, string room,
        int child, string evento, int imageNum, string prefs)
    {
        // Each row presets a room holding its level's last action; the Mar and Bar rows also put
        // an item in square 0. The Bar row holds item 21 with 90 gold, uses taxi on
        // Bar/10(Clone)/2 and expects imageNum 3.
        Preset(prefs);
        Start(scene);
        string target = "Scenaries/" + room + "/" + child;
        Reach(target, "UseObject", "activateObject=true evento=" + evento);
        // Square 0 is clicked to select the preset item; the Cel and Fab rows preset no item
        // there.
        Do("click Inventory/0", "click " + target, "wait 0.5");
        // The Screens scene, 7, is not yet requested half a second after the click, but it is once
        // three more seconds have passed.
        Assert.DoesNotContain("scene 7 Screens", Reports);
        Do("wait 3");
        Assert.Contains("scene 7 Screens", Reports);
        // Ending saves the level as done and sets its restart flag; GameTest resets imageNum to 0,
        // so the value checked is the one this level set.
        Assert.Equal(1, PlayerPrefs.GetInt("level" + level + "Done"));
        Assert.Equal(1, PlayerPrefs.GetInt("restart" + level));
        Assert.Equal(imageNum, HeiManager.imageNum);

        // The next start is expected to read the restart flag, clear it and wipe the inventory,
        // saving square 0 as -1.
        Relaunch(scene);
        Do("wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("restart" + level));
        Assert.Equal(-1, PlayerPrefs.GetInt("Object" + level + "0"));
        Assert.Null(Sprite("Inventory/0/Sprite0"));
    }

    /// <summary>
    /// Full squares refuse a pickup: it stays in the room.
    /// </summary>
    [Fact]
    public void A_full_inventory_refuses_a_pickup()
    {
        // All nine squares are held, ObjectMar0 to ObjectMar8 set to items 8 to 16.
        Preset("ScenariNumberMar=0,NumberOfObjectsMar=9," + string.Join(",", Enumerable.Range(0, 9).Select(i => "ObjectMar" + i + "=" + (8 + i))));
        Start(3);
        Reach("Scenaries/Mar/1(Clone)/7", "ObjectCaught", "objectNumber=10");
        Heard();
        // The refused pickup stays shown, the pickup sound 0 is not reported and the count stays
        // at 9.
        Do("click Scenaries/Mar/1(Clone)/7");
        Assert.True(Find("Scenaries/Mar/1(Clone)/7").activeSelf);
        Assert.DoesNotContain("sound 0", Heard());
        Assert.Equal(9, MarManager.managerLevel.numberOfObjects);
    }

    /// <summary>
    /// With every square full, an event that would give an item changes nothing; an item sold or
    /// bought with is not spent.
    /// </summary>
    [Theory]
    [InlineData(5, "Cel", "ScenariNumberCel=3", 40, "part1", "part1Out")]
    [InlineData(5, "Cel", "ScenariNumberCel=2", 40, "manolo1", "botellasDone")]
    [InlineData(4, "Bar", "ScenariNumberBar=0", 40, "money1", "money1Out")]
    [InlineData(4, "Bar", "ScenariNumberBar=2", 40, "fichas1", "fishcas1Out")]
    [InlineData(4, "Bar", "ScenariNumberBar=4", 40, "iaia", "iaiaDone")]
    [InlineData(4, "Bar", "ScenariNumberBar=3", 32, "peluche", "pelucheOut")]
    [InlineData(4, "Bar", "ScenariNumberBar=3,moneyCounter=20,locationMoney=0", 20, "pescadero", "pescadoDone")]
    [InlineData(4, "Bar", "ScenariNumberBar=8,moneyCounter=20,locationMoney=0", 20, "merc", "merc1Done")]
    [InlineData(4, "Bar", "ScenariNumberBar=8,moneyCounter=5,locationMoney=0,merc1Done=1", 20, "merc", "merc2Done")]
    public void A_full_inventory_leaves_what_an_event_would_give(int scene, string level, string prefs, int first,
        string evento, string key)
    {
        // Each row presets a room and a full inventory whose square 0 holds first; that item is
        // selected and offered to the event. The Bar pescadero row, for example, holds 20 coins in
        // square 0.
        Preset(prefs + "," + Full(level, first));
        Start(scene);
        Do("click Inventory/0");
        // The target is child 20 of the level object, the first child of Scenaries, not of a room
        // clone.
        string target = "Scenaries/" + Find("Scenaries").transform.GetChild(0).name + "/20";
        Reach(target, "UseObject", "activateObject=true evento=" + evento);
        Do("click " + target);
        // A refused event leaves its flag key unwritten, keeps square 0's item and keeps the count
        // at 9.
        Assert.False(PlayerPrefs.HasKey(key));
        Assert.Equal(first, PlayerPrefs.GetInt("Object" + level + "0"));
        Assert.Equal(9, PlayerPrefs.GetInt("NumberOfObjects" + level));
    }

    /// <summary>
    /// An item used up for another takes its square, even with every square full.
    /// </summary>
    [Theory]
    [InlineData(3, "Mar", "ScenariNumberMar=3", 18, "Mar/4(Clone)/8", "objectNumberRequiered=18 objectNumber=18", 20)]
    [InlineData(5, "Cel", "ScenariNumberCel=9", 21, "Cel/10(Clone)/20", "activateObject=true evento=flower", 22)]
    [InlineData(4, "Bar", "ScenariNumberBar=1,fichasCounter=18,locationFichas=0", 19, "Bar/2(Clone)/20",
        "activateObject=true evento=contable", 21)]
    public void A_full_inventory_takes_what_a_used_item_gives(int scene, string level, string prefs, int used,
        string target, string fields, int given)
    {
        // Full leaves the used item in square 0, and spending it frees that square for the item
        // given. The Mar row spends item 18 in room 3, Mar/4(Clone), and expects item 20 in square
        // 0 with nine still held.
        Preset(prefs + "," + Full(level, used));
        Start(scene);
        Do("click Inventory/0");
        Reach("Scenaries/" + target, "UseObject", fields);
        Do("click Scenaries/" + target);
        Assert.Equal("objectCaught/" + given, Sprite("Inventory/0/Sprite0"));
        Assert.Equal(given, PlayerPrefs.GetInt("Object" + level + "0"));
        Assert.Equal(9, PlayerPrefs.GetInt("NumberOfObjects" + level));
    }

    /// <summary>
    /// Nine squares held: the first holds item first, the others items 40 to 47.
    /// </summary>
    static string Full(string level, int first)
    {
        // Full("Bar", 21) gives
        // "NumberOfObjectsBar=9,ObjectBar0=21,ObjectBar1=40,...,ObjectBar8=47", since square i
        // from 1 to 8 gets item 39 + i.
        return "NumberOfObjects" + level + "=9,Object" + level + "0=" + first + ","
            + string.Join(",", Enumerable.Range(1, 8).Select(i => "Object" + level + i + "=" + (39 + i)));
    }

    [Fact]
    public void A_walk_in_pickup_goes_into_the_first_free_square()
    {
        // Square 0 already holds 49, so the first free square is 1.
        Preset("ScenariNumberCel=0,NumberOfObjectsCel=1,ObjectCel0=49");
        Start(5);
        // The pickup is taken by entering its own object, with no click and no trigger child.
        Do("add Scenaries/Cel/1(Clone)/13 ObjectMiniCaught objectNumber=21", "enter Scenaries/Cel/1(Clone)/13");
        Assert.Equal("objectCaught/21", Sprite("Inventory/1/Sprite0"));
        Assert.Equal(21, PlayerPrefs.GetInt("ObjectCel1"));
        Assert.False(Find("Scenaries/Cel/1(Clone)/13").activeSelf);
    }

    static void Preset(string prefs)
    {
        // Parses "key=value" pairs separated by commas into int prefs:
        // "ScenariNumberCel=0,globoFullOut=1" sets two keys. An entry without "=" throws on
        // pair[1], and a value that is not an integer throws in int.Parse.
        foreach (string[] pair in prefs.Split(',').Select(pref => pref.Split('=')))
        {
            PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
        }
    }
}
