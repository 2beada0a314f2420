using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test plays a run as the start does: its arguments, then more actions through Program.Act.
public class GameTests
{
    readonly StringWriter log = new StringWriter();

    ControllRectSnap Run(params string[] args)
    {
        // The lines the game prints land in this test's log; xUnit makes a new instance, and so a
        // new log, for each test.
        Console.SetOut(log);
        // PlayerPrefs is static and outlives a run, so unlocks and picks would otherwise leak from
        // the previous test.
        PlayerPrefs.DeleteAll();
        Program.Main(args);
        return Program.snap;
    }

    static string Scene => SceneManager.GetActiveScene().name;

    static bool Open(int level) => Program.levels[level - 1].GetComponent<Button>().enabled;

    [Fact]
    public void PlayShowsTheRewardedAdAndOpensCharacterSelectAndExitQuits()
    {
        Run("play");
        Assert.Contains("ad: rewarded video 0", log.ToString());
        Assert.Equal("character", Scene);

        Run("exit");
        Assert.True(Program.quit);
    }

    [Fact]
    public void PickerSettlesOnTheClickedOrDraggedButton()
    {
        ControllRectSnap snap = Run("play", "click", "2");
        Assert.Equal(2, snap.currentModel);
        Assert.False(snap.click);
        // Button 2 sits at x 600, so the panel settles near -600.
        Assert.InRange(snap.panel.anchoredPosition.x, -660, -540);
        Assert.InRange(snap.states[0].fillAmount, 0.86f, 0.9f);

        Program.Act("drag", -880);
        Assert.Equal(3, snap.currentModel);
        Assert.InRange(snap.panel.anchoredPosition.x, -910, -890);
        // Character 3's power of 0.4 shows as 40%.
        Assert.Equal("40%", snap.text1.text);
        Assert.InRange(snap.states[1].fillAmount, 0.86f, 0.9f);
    }

    [Fact]
    public void SelectShowsTheLevelPanelAndFallsBackThroughTheAds()
    {
        ControllRectSnap snap = Run("play", "select");
        Assert.False(snap.Customization_panel.activeSelf);
        Assert.True(snap.Level_panel.activeSelf);
        Assert.Contains("ad: rewarded video 1", log.ToString());

        snap.OnLoadLevelPanel();
        Assert.Contains("ad: rewarded video 2", log.ToString());
        snap.OnLoadLevelPanel();
        Assert.Contains("ad: interstitial 1", log.ToString());
    }

    [Fact]
    public void OnlyUnlockedLevelsOpenAndTheLastBecomesTheDefault()
    {
        Run("play", "select", "level", "2");
        Assert.True(Open(1));
        Assert.False(Open(2) || Open(5));
        Assert.False(Program.levels[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Program.levels[1].transform.GetChild(0).gameObject.activeSelf);
        // Pressing the locked level 2 is ignored, so CurrentLevel stays 0.
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));

        // "unlock 3" comes before the level panel is built, so level 3 opens and becomes
        // CurrentLevel 2, counted from 0.
        Run("unlock", "3", "play", "select");
        Assert.True(Open(3));
        Assert.False(Open(2));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void PickedLevelIsHighlightedAndStored()
    {
        Run("unlock", "4", "play", "select", "level", "1");
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(1, Program.levels[0].scenes_sprites[0].color.a);
        Assert.Equal(0.5f, Program.levels[0].scenes_sprites[3].color.a);
    }

    [Fact]
    public void ContinueSavesThePickAndOpensTheLevelAfterTheGateOnAKey()
    {
        Run("play", "click", "2", "select", "continue", "key");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentModel"));
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentPower"));
        Assert.Equal("character", Scene);
        // The first key comes too soon; after the wait a second key opens level1.
        Program.Act("wait", 6);
        Program.Act("key", 0);
        Assert.Equal("level1", Scene);

        Run("unlock", "2", "play", "select", "continue", "wait", "7", "tap");
        Assert.Equal("level2", Scene);
    }

    [Fact]
    public void StatBarsSettleOnTheShownCharactersValues()
    {
        ControllRectSnap snap = Run("play", "drag", "-600", "drag", "-1500");
        // The last drag shows character 5, whose power is 0.3.
        Assert.InRange(snap.states[0].fillAmount, 0.26f, 0.3f);

        Program.Act("drag", -600);
        float fromAbove = snap.states[2].fillAmount;
        Program.Act("drag", -1200);
        Program.Act("drag", -600);
        Assert.InRange(fromAbove, 0.46f, 0.5f);
        Assert.InRange(snap.states[2].fillAmount, 0.46f, 0.5f);
    }
}
