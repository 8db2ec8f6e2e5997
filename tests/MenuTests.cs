/*
 * Drives the menu scene with scripted clicks and waits and checks the effects: event and ad lines
 * in the Out log, panels shown or gone, PlayerPrefs values, the loaded scene index and objects
 * kept across scenes. Restart lets a test set PlayerPrefs and then start the program again, so
 * that the menu reads them at start.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// This prefix begins every analytics event line in the log; the title and option follow it.
    /// </summary>
    const string Event = "[android] com.external.analytics.FlurryApi.LogEventOption title=";

    static void Restart()
    {
        Engine.Reset();
        Game.Start();
    }

    static string Text(string name)
    {
        return Obj(name).GetComponent<Text>().text;
    }

    static bool Pressable(string name)
    {
        return Obj(name).GetComponent<Button>().interactable;
    }

    [Fact]
    public void StartLogsShowsBannerLoopsAnimationsAndLocksLoad()
    {
        Assert.Contains(Event + "StarApp option=App is started", Out.ToString());
        Assert.Contains("[android] com.external.ads.AndroidApi.showBanner", Out.ToString());
        // With no save, the load button starts disabled.
        Assert.False(Pressable("LoadGame"));
        // The Rate button's tween is gone after two seconds and added again 2.5 seconds later, so
        // the animation repeats with a pause.
        Assert.NotNull(Obj("Rate").GetComponent<iTween>());
        Do("wait 2");
        Assert.Null(Obj("Rate").GetComponent<iTween>());
        Do("wait 2.5");
        Assert.NotNull(Obj("Rate").GetComponent<iTween>());
    }

    [Fact]
    public void NewGameShowsLoadingSwapsAdsAndLoadsANewGame()
    {
        Do("click NewGame");
        Assert.Null(Obj("PanelMenu"));
        // The loading text starts at 7%. The banner must be hidden before the interstitial is
        // shown, and a missing hide gives −1, which fails the range.
        Assert.Equal("Loading... 7%", Text("LoadingText"));
        string o = Out.ToString();
        int hide = o.IndexOf("AndroidApi.hideBanner");
        Assert.InRange(hide, 0, o.IndexOf("AndroidApi.showInter"));
        Do("wait 0.1");
        Assert.Equal(1, SceneManager.loadedIndex);
        Assert.Equal(0, PlayerPrefs.GetInt("LoadGame"));
        Assert.DoesNotContain("GameLoaded", Out.ToString());

        Do("click Menu", "click ConfirmBack", "wait 0.1");
        // With loadingValue set to 91, the loading text reads Starting...! instead of a
        // percentage.
        Set(Find<GameManager>(), "loadingValue", 91);
        Do("click NewGame");
        Assert.Equal("Starting...!", Text("LoadingText"));
    }

    [Fact]
    public void NewGameOverASaveAsksFirst()
    {
        // A saved game makes New Game ask first. Cancel keeps the flag and the menu; Confirm goes
        // on to load scene 1 and clears the flag.
        PlayerPrefs.SetInt("LoadGame", 1);
        Restart();
        Do("click NewGame", "wait 0.1");
        Assert.NotNull(Obj("PanelOverrideConfirm"));
        Assert.Equal(0, SceneManager.loadedIndex);
        Do("click Cancel", "wait 0.1");
        Assert.Null(Obj("PanelOverrideConfirm"));
        Assert.NotNull(Obj("PanelMenu"));
        Assert.Equal(1, PlayerPrefs.GetInt("LoadGame"));

        Do("click NewGame", "click Confirm");
        Assert.Null(Obj("PanelOverrideConfirm"));
        Assert.NotNull(Obj("PanelLoad"));
        Do("wait 0.1");
        Assert.Equal(1, SceneManager.loadedIndex);
        Assert.Equal(0, PlayerPrefs.GetInt("LoadGame"));
        Assert.DoesNotContain("GameLoaded", Out.ToString());
    }

    [Fact]
    public void LoadGamePutsTheSavedItemsBackFrozen()
    {
        Do("click LoadGame", "wait 0.1");
        Assert.Equal(0, SceneManager.loadedIndex);
        // Records take the form id, x, y, z, then Euler x, y, z; the assertions expect id 0 to
        // come back as the plank and id 6 as the bed.
        PlayerPrefs.SetString("0", "0,-2,0.5,-3,0,90,0");
        PlayerPrefs.SetString("1", "6,2,0.825,-3,0,0,0");
        PlayerPrefs.SetInt("LoadGame", 1);
        Restart();
        Assert.True(Pressable("LoadGame"));
        Do("click LoadGame", "wait 0.1");
        Assert.Equal(1, SceneManager.loadedIndex);
        Assert.Contains(Event + "SaveLoadSystem option=GameLoaded", Out.ToString());
        UI_Item[] items = Object.FindObjectsOfType<UI_Item>().Where(i => !i.GetComponent<ItemMove>()).ToArray();
        Assert.Equal("Plank, Bed", string.Join(", ", items.Select(i => i.name.Replace("(Clone)", ""))));
        Transform plank = items[0].transform;
        Assert.Equal(new Vector3(-2f, 0.5f, -3f), plank.position);
        Assert.Equal(90f, plank.eulerAngles.y, 3);
        Assert.True(plank.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Do("click Quit");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void PresentPollGivesAPresentInTheNextGameOnce()
    {
        Do("click Present");
        Assert.NotNull(Obj("PanelPresent"));
        Do("click PresentNo");
        Assert.Null(Obj("PanelPresent"));
        Assert.DoesNotContain("PollFish", Out.ToString());
        Do("click Present", "click PresentYes");
        Assert.Null(Obj("PanelPresent"));
        Assert.Contains("[android] com.external.ads.PollFish.InstantiatePoll\n" + Event + "Poll option=PollStarted", Out.ToString());

        // Sending GiveUserPresent to GameManager finishes the poll: PollFinished is logged and the
        // notification is shown.
        Do("send GameManager GiveUserPresent");
        Assert.Contains(Event + "Poll option=PollFinished", Out.ToString());
        Assert.NotNull(Obj("PanelPresentNotification"));
        Do("click NotificationOK");
        Assert.Null(Obj("PanelPresentNotification"));

        // The present appears only in the first new game after the poll; the second game has none.
        NewGame();
        Assert.NotNull(Obj("OpenPresent"));
        Do("click Menu", "click ConfirmBack", "wait 0.1");
        NewGame();
        Assert.Null(Obj("OpenPresent"));
    }

    [Fact]
    public void HelpShowsTheUnityAdsInterstitial()
    {
        Do("click Help");
        Assert.Contains("[android] com.external.ads.AndroidApi.showUnity\n" + Event + "ShowAds option=UnityAds", Out.ToString());
    }

    [Fact]
    public void EachLinkIsLoggedAndOpened()
    {
        // Each row holds the button name, the expected event text and the expected opened address,
        // the last two as regex. In the video row, the group captures whichever of the three clips
        // was logged, and \1 requires that same clip to be opened.
        string[][] links =
        {
            new[] { "Rate", "Rate option=FromMenu", "market://details\\?id=com\\.example\\.raftsurvival" },
            new[] { "VK", "Social option=VK", "https://social\\.example/raft-group" },
            new[] { "YouTube", "YouTube option=(https://video\\.example/clip-[123])", "\\1" },
            new[] { "Privacy", "Privacy option=https://privacy\\.example/raft", "https://privacy\\.example/raft" },
            new[] { "Game60S", "MoreGames option=com\\.survival\\.sixtyseconds", "market://details\\?id=com\\.survival\\.sixtyseconds" },
            new[] { "GameRTSM", "MoreGames option=com\\.survival\\.parsecs", "https://ad\\.example/more-games" },
        };
        foreach (string[] link in links)
        {
            Out.GetStringBuilder().Clear();
            Do("click " + link[0]);
            // The log is cleared before each click and the pattern is anchored, so the click must
            // write exactly the event line and the url line.
            Assert.Matches("^" + Regex.Escape(Event) + link[1] + "\n\\[url\\] " + link[2] + "\n$", Out.ToString());
        }
    }

    [Fact]
    public void NameOkLogsTheTypedName()
    {
        Do("type InputName Captain Nemo", "click NameOK");
        // The typed name is logged as the event option and then printed on its own line.
        Assert.Contains(Event + "PlayerName option=Captain Nemo\nCaptain Nemo\n", Out.ToString());
    }

    [Fact]
    public void TutorialToggleDecidesTheNextGame()
    {
        Do("click ToggleTutorial");
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        NewGame();
        Assert.NotNull(Obj("PanelTutorial"));
        Assert.Contains(Event + "Tutorial option=Started", Out.ToString());

        // Clicking the toggle twice turns the tutorial off again, so the next game has neither the
        // panel nor the manager.
        Do("click TutorialOK", "click Menu", "click ConfirmBack", "wait 0.1", "click ToggleTutorial", "click ToggleTutorial");
        Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
        NewGame();
        Assert.Null(Obj("PanelTutorial"));
        Assert.Null(Obj("TutorialManager"));
    }

    [Fact]
    public void AdsAndAnalyticsStayOneOfEachAcrossScenes()
    {
        AdsManager ads = Find<AdsManager>();
        Analytics analytics = Find<Analytics>();
        NewGame("click Menu", "click ConfirmBack", "wait 0.1");
        Assert.Equal(0, SceneManager.loadedIndex);
        // After a round trip through the game scene, the same single ads and analytics objects
        // remain, and initialization was logged only once.
        Assert.Same(ads, Assert.Single(Object.FindObjectsOfType<AdsManager>()));
        Assert.Same(analytics, Assert.Single(Object.FindObjectsOfType<Analytics>()));
        Assert.Single(Regex.Matches(Out.ToString(), "FlurryApi.Initialize"));
    }
}
