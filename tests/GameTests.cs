/*
 * Plays the game scene end to end through the Play base: NewGame starts a game and then runs any
 * commands given, and Do feeds scripted commands such as click, wait, walk, turn, slide, net and
 * press. Obj and Find look objects up, and a null from Obj is how these tests check that a panel
 * is not shown. Results are read from the HUD bars, the panels, the text log in Out, PlayerPrefs
 * and the player's transform.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class GameTests : Play
{
    static PlayerStats Stats
    {
        get { return Find<PlayerStats>(); }
    }

    /// <summary>
    /// Compares the three HUD bar fill amounts to four decimal places, so a value like 0.995 is
    /// checked exactly while float noise below that is ignored.
    /// </summary>
    static void Bars(float health, float hunger, float thirst)
    {
        Assert.Equal(health, Obj("BarHealth").GetComponent<Image>().fillAmount, 4);
        Assert.Equal(hunger, Obj("BarHunger").GetComponent<Image>().fillAmount, 4);
        Assert.Equal(thirst, Obj("BarThirst").GetComponent<Image>().fillAmount, 4);
    }

    [Fact]
    public void SceneStartsWithSliderSoundAndResourcesWithoutTutorialOrPresent()
    {
        NewGame();
        // A fresh game starts with look sensitivity 1, sea sound on, two planks and two leaves. It
        // shows no present and no tutorial, since neither the present poll nor the tutorial toggle
        // was used.
        Assert.Equal(1f, Find<GameCanvas>().sliderLookSensivity.value);
        Assert.False(Obj("SeaSounds").GetComponent<AudioSource>().mute);
        Assert.Equal("Plank x2, Leaves x2", Inventory);
        Assert.Null(Obj("OpenPresent"));
        Assert.Null(Find<TutorialManager>());
        Assert.Null(Obj("PanelTutorial"));
    }

    [Fact]
    public void TutorialShowsFiveMessagesPausedEachUntilOkThenIsGone()
    {
        // The tutorial toggle is clicked in the menu before the game starts, so the new game opens
        // with the tutorial.
        Do("click ToggleTutorial");
        NewGame();
        Assert.Contains("title=Tutorial option=Started", Out.ToString());
        string[] seen = new string[5];
        for (int i = 0; i < 5; i++)
        {
            Assert.NotNull(Obj("PanelTutorial"));
            seen[i] = Obj("TutorialMessage").GetComponent<Text>().text;
            // Each message pauses the game: timeScale is 0, and a one-second wait leaves Time.time
            // unchanged until OK is pressed.
            Assert.Equal(0f, Time.timeScale);
            float time = Time.time;
            Do("wait 1");
            Assert.Equal(time, Time.time);
            Do("click TutorialOK");
            Assert.Equal(1f, Time.timeScale);
            // After OK the next message is expected about ten seconds later: there is none at 9.9
            // seconds, and one has appeared by the next pass, 0.2 seconds on.
            Do("wait 9.9");
            Assert.Null(Obj("PanelTutorial"));
            Do("wait 0.2");
        }
        // Five distinct texts show that each message appeared once, rather than one message
        // repeating.
        Assert.Equal(5, seen.Distinct().Count());
        Assert.Null(Find<TutorialManager>());
        Assert.Null(Obj("PanelTutorial"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void HudSwapsInventoryOpensOptionsScalesTurnAndMutesSea()
    {
        NewGame("click Inventory");
        Assert.Null(Obj("PanelAll"));
        Assert.NotNull(Obj("PanelInventory"));
        Do("click CloseInventory");
        Assert.NotNull(Obj("PanelAll"));
        Assert.Null(Obj("PanelInventory"));

        Transform player = Stats.transform;
        // Turning 30 at sensitivity 1 gives 30 degrees. After the slider is set to 2, another turn
        // of 30 adds 60, reaching the 90 checked below.
        Do("turn 30");
        Assert.Equal(30f, player.eulerAngles.y, 3);
        Do("click Options", "slide SliderLookSensivity 2");
        Assert.Equal("2", Obj("TextSensivity").GetComponent<Text>().text);
        Do("click ToggleSeaSounds");
        Assert.True(Obj("SeaSounds").GetComponent<AudioSource>().mute);
        Do("click ToggleSeaSounds");
        Assert.False(Obj("SeaSounds").GetComponent<AudioSource>().mute);
        Do("click CloseOptions", "turn 30");
        Assert.Null(Obj("PanelOptions"));
        Assert.Equal(90f, player.eulerAngles.y, 3);
    }

    [Fact]
    public void HungerAndThirstFallThenHurtAndDeathStopsEverything()
    {
        NewGame();
        PlayerStats s = Stats;
        s.AddHealth(5);
        s.AddFood(5);
        s.AddWater(5);
        Bars(1f, 1f, 1f);
        // The expected numbers fit a tick every two seconds that takes autoHunger and autoThirst
        // points out of 100 from each bar. Nothing changes at 1.8 s, then at 2 s 100−25 gives 0.75
        // and 100−50 gives 0.5.
        s.autoHunger = 25;
        s.autoThirst = 50;
        Do("wait 1.8");
        Bars(1f, 1f, 1f);
        Do("wait 0.2");
        Bars(1f, 0.75f, 0.5f);
        Do("wait 2");
        Bars(1f, 0.5f, 0f);
        // Thirst reached zero on the second tick without hurting. On this third tick the already
        // empty thirst bar takes its 50 points from health, giving 0.5, while hunger goes on to
        // 0.25.
        Do("wait 2");
        Bars(0.5f, 0.25f, 0f);
        // With the thirst rate at zero, empty thirst no longer hurts. Health falls again only once
        // hunger is already empty, by hunger's 25 points, to 0.25.
        s.autoThirst = 0;
        Do("wait 2");
        Bars(0.5f, 0f, 0f);
        Do("wait 2");
        Bars(0.25f, 0f, 0f);

        // Food refilled to 0.5 and a thirst rate of 25 make the next tick take the last 25 health
        // points through the empty thirst bar, so the player dies while hunger reads 0.25.
        s.AddFood(50);
        s.autoThirst = 25;
        Do("wait 2");
        Bars(0f, 0.25f, 0f);
        Assert.True(s.playerDead);
        Assert.NotNull(Obj("PanelDie"));
        Vector3 at = s.transform.position;
        // After death, walking and waiting change neither the position nor any bar.
        Do("walk 1", "wait 4");
        Assert.Equal(at, s.transform.position);
        Bars(0f, 0.25f, 0f);
    }

    [Fact]
    public void BasicReviveSavesPlacedItemsAndTheReloadedGameHasThem()
    {
        // A culture with a decimal comma checks that the saved records, which are comma-separated
        // and parsed below with the invariant culture, hold invariant numbers.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        NewGame();
        // The item with itemID 6 is moved and turned so that its saved record can be matched
        // below.
        UI_Item bed = Object.FindObjectsOfType<UI_Item>().First(i => i.itemID == 6);
        bed.transform.position = new Vector3(-2f, 0.825f, 2f);
        bed.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        Stats.ReceiveDamage(100);
        Do("click Revive");
        Assert.Contains("title=Revive option=Basic", Out.ToString());
        // Keys "0" to "6" are read: six placed items fill keys 0 to 5, and key 6 must be empty, so
        // nothing was written past them.
        string[] records = Enumerable.Range(0, 7).Select(i => PlayerPrefs.GetString(i.ToString())).ToArray();
        Assert.Equal("", records[6]);
        Assert.Equal(new[] { 5, 5, 6, 7, 7, 8 }, records.Take(6).Select(r => int.Parse(r.Split(',')[0])).OrderBy(i => i));
        // Each record is an id, a position and Euler angles. Every field is rounded to three
        // decimals, so the bed's 90 degrees, read back from a rotation, matches despite float
        // noise.
        Assert.Contains("6,-2,0.825,2,0,90,0", records.Select(r => string.Join(",", r.Split(',').Select(v => System.Math.Round(float.Parse(v, CultureInfo.InvariantCulture), 3).ToString(CultureInfo.InvariantCulture)))));

        // The short wait lets the reloaded scene appear. Placed items are told apart from the
        // floating ones by having no ItemMove.
        Do("wait 0.1");
        UI_Item[] placed = Object.FindObjectsOfType<UI_Item>().Where(i => !i.GetComponent<ItemMove>()).ToArray();
        Assert.Equal(6, placed.Length);
        bed = placed.Single(i => i.itemID == 6);
        Assert.Equal(new Vector3(-2f, 0.825f, 2f), bed.transform.position);
        Assert.Equal(90f, bed.transform.eulerAngles.y, 3);
        // A restored item is kinematic, so it stays where it was saved instead of falling.
        Assert.True(bed.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(15, Object.FindObjectsOfType<ItemMove>().Length);
        Assert.Null(Obj("PanelDie"));
    }

    [Fact]
    public void DeathScreenRatesRevivesAfterAnAdOnlineAndGoesToMenu()
    {
        NewGame("walk 0.4");
        Stats.ReceiveHunger(50);
        Stats.ReceiveThrist(50);
        Stats.ReceiveDamage(100);
        Do("click DieRate");
        Assert.Contains("[url] market://details?id=com.example.raftsurvival", Out.ToString());
        Assert.Contains("title=Rate option=DeathScreen", Out.ToString());
        // With the network off, the rewarded revive button becomes disabled within a short wait;
        // turning the network on enables it again.
        Do("net off", "wait 0.02");
        Assert.False(Obj("ReviveRewarded").GetComponent<Button>().interactable);
        Do("net on", "wait 0.02");
        // The log is cut at this length so that the checks below see only what the rewarded revive
        // wrote.
        int before = Out.ToString().Length;
        Do("click ReviveRewarded");
        string log = Out.ToString().Substring(before);
        Assert.Contains("AndroidApi.showInter", log);
        Assert.Contains("title=Revive option=Rewarded", log);
        Assert.Null(Obj("PanelDie"));
        Assert.Equal(Vector3.one, Stats.transform.position);
        Assert.True(Stats.GetComponent<FirstPersonController>().enabled);
        Bars(1f, 0.995f, 0.99f);

        Stats.ReceiveDamage(100);
        // Dying again and choosing the menu loads scene 0 after the short wait.
        Do("click DieMenu", "wait 0.1");
        Assert.Equal(0, SceneManager.loadedIndex);
    }

    [Fact]
    public void BackToMenuCancelClosesConfirmLogsShowsAdAndLoadsMenu()
    {
        NewGame("click Menu", "click CancelBack");
        Assert.Null(Obj("PanelBackToMenu"));
        Do("click Menu");
        int before = Out.ToString().Length;
        Do("click ConfirmBack");
        string log = Out.ToString().Substring(before);
        // IndexOf gives −1 for a missing text, so this range fails unless the back-to-menu event
        // is logged and comes before the interstitial call.
        Assert.InRange(log.IndexOf("option=BackMenu"), 0, log.IndexOf("showInter"));
        Do("wait 0.1");
        Assert.Equal(0, SceneManager.loadedIndex);
    }

    [Fact]
    public void TakingAWeaponShowsOnlyItAndItsIcon()
    {
        NewGame("click Inventory");
        string[] weapons = { "Hammer", "Hook", "Spear", "Axe" };
        foreach (string weapon in weapons)
        {
            Do("click Take" + weapon, "click CloseInventory");
            // Filtering by Obj(w) keeps only the weapons whose object is found, which must be just
            // the one taken. The button's sprite is named after that weapon.
            Assert.Equal(new[] { weapon }, weapons.Where(w => Obj(w)));
            Assert.Equal(weapon + "Icon", Obj("MyButton").GetComponent<Image>().sprite.name);
            Do("click Inventory");
        }
    }

    [Fact]
    public void FloatingItemsStartInTheFarBandDriftAndComeBackFromTheBorder()
    {
        NewGame();
        ItemMove[] items = Object.FindObjectsOfType<ItemMove>();
        // All fifteen floating items start within ±45 in x and between 34.8 and 45 in z.
        Assert.Equal(15, items.Length);
        Assert.All(items, i => Assert.InRange(i.transform.position.x, -45f, 45f));
        Assert.All(items, i => Assert.InRange(i.transform.position.z, 34.8f, 45f));
        Vector3[] start = items.Select(i => i.transform.position).ToArray();
        Do("wait 1");
        for (int i = 0; i < items.Length; i++)
        {
            // Each item drifts one unit a second toward −z, so after one second it sits within
            // 0.001 of its start plus Vector3.back.
            Assert.True(Vector3.Distance(start[i] + Vector3.back, items[i].transform.position) < 0.001f);
            // Each item is moved far back to z −48.9. Within 0.04 seconds all of them are expected
            // back in the far band.
            items[i].transform.position = new Vector3(i, -0.04f, -48.9f);
        }
        Do("wait 0.04");
        Assert.All(items, i => Assert.InRange(i.transform.position.x, -45f, 45f));
        Assert.All(items, i => Assert.InRange(i.transform.position.z, 34.9f, 45f));
    }

    [Fact]
    public void SharkBitesInRangeOnItsCooldownUntilDeath()
    {
        NewGame("walk 0.8");
        SharkMovement shark = SharkMovement.Instance;
        // Fixing both damage bounds at 25 makes each bite take a quarter of the health bar.
        Set(shark, "_minDamage", 25f);
        Set(shark, "_maxDamage", 25f);
        shark.GetComponent<IEnemy>().Respawn();
        Vector3 p = Stats.transform.position;
        // The shark is placed five units in front of the player in z, at water level.
        shark.transform.position = new Vector3(p.x, 0f, p.z + 5f);
        // The expected bars put the first bite between 1.9 and 2.1 seconds and the next one second
        // later, between 2.9 and 3.1. Two more bites by 5.3 seconds take health from 0.5 to 0.
        Do("wait 1.9");
        Assert.Equal(1f, Obj("BarHealth").GetComponent<Image>().fillAmount);
        Do("wait 0.2");
        Assert.Equal(0.75f, Obj("BarHealth").GetComponent<Image>().fillAmount);
        Do("wait 0.8");
        Assert.Equal(0.75f, Obj("BarHealth").GetComponent<Image>().fillAmount);
        Do("wait 0.2");
        Assert.Equal(0.5f, Obj("BarHealth").GetComponent<Image>().fillAmount);
        Do("wait 2.2");
        Assert.Equal(0f, Obj("BarHealth").GetComponent<Image>().fillAmount);
        Assert.NotNull(Obj("PanelDie"));
        Assert.False(Stats.GetComponent<FirstPersonController>().enabled);
        float hunger = Obj("BarHunger").GetComponent<Image>().fillAmount;
        float thirst = Obj("BarThirst").GetComponent<Image>().fillAmount;
        // After death the hunger and thirst bars no longer change, even over more than two
        // seconds.
        Do("wait 2.1");
        Assert.Equal(hunger, Obj("BarHunger").GetComponent<Image>().fillAmount);
        Assert.Equal(thirst, Obj("BarThirst").GetComponent<Image>().fillAmount);
    }
}
