/*
 * Checks the main menu. It covers the defaults written on the first start, the shown ball and gem
 * count, the panels that replace the menu until Back is pressed, options that persist, buying and
 * choosing balls, and claiming or skipping missions. Game.Start makes a new PlayerPrefs file,
 * while Game.Restart starts the program again on the file it left. Tests use Restart to check what
 * is kept.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuSetsTheDefaultsShowsBallAndGemsOpensPanelsAndPlays()
    {
        // These prefs are written before the program starts, so the menu reads ball 3 and shows it
        // as Ball3.
        Game.Start(() => { PlayerPrefs.SetInt("ball", 3); PlayerPrefs.SetInt("TotalGems", 120); });

        // Neither key was set, so the menu itself wrote these defaults.
        Assert.Equal("leftright", PlayerPrefs.GetString("move"));
        Assert.Equal("easy", PlayerPrefs.GetString("difficulty"));
        Assert.Contains("Ball [Ball3]", Host.Show());
        Assert.Contains("Gems: 120", Host.Show());
        // Each button opens the panel of the same name in place of MainMenu, and Back brings the
        // menu back.
        foreach (var (button, panel) in new[] { ("Options", "Options"), ("Balls", "Balls"), ("Missions", "Missions"), ("Shop", "Shop") })
        {
            Game.Do("click " + button);
            Assert.True(Game.Shown(panel));
            Assert.False(Game.Shown("MainMenu"));
            Game.Do("click Back");
            Assert.True(Game.Shown("MainMenu"));
        }
        // The engine prints the address given to OpenURL rather than opening it, so capturing the
        // console shows which page each button asks for.
        string printed = Game.Printed("click Facebook", "click Rate");
        Assert.Contains("OpenURL: https://www.facebook.com/Sprint-Ball-1000000000000000/", printed);
        Assert.Contains("OpenURL: market://details?id=YOUR_APP_ID", printed);

        // Play fires the "start" trigger at once, but the scene changes only between 1.2 s and 1.3
        // s. The scene manager builds the new scene at the end of a frame.
        Game.Do("click Play", "wait 1.2");
        Assert.Equal("start", Game.Get<Animator>("MainMenu").trigger);
        Assert.Equal("MainMenu", Engine.loadedScene);
        Game.Do("wait 0.1");
        Assert.Equal("Scene1", Engine.loadedScene);
        Assert.True(Game.Shown("Player"));
    }

    [Fact]
    public void OptionsAreKeptAndShownSelectedAndBackReturnsToTheMenu()
    {
        Game.Start();
        // Music and Effects each toggle with a click: one click from the start gives "on", and a
        // second click on Music gives "off" further on.
        Game.Do("click Options", "click Tilt", "click Hard", "click Music", "click Effects", "click Back");
        Assert.Equal(new[] { "gyroscope", "hard", "on", "on" },
            new[] { "move", "difficulty", "music", "effects" }.Select(PlayerPrefs.GetString).ToArray());

        Game.Restart();
        Game.Do("click Options");
        // The chosen option is marked by scale and alpha. The selected move option has x scale 1.1
        // and the other has 1. The selected difficulty is fully opaque and the others are faded.
        Assert.Equal(1.1f, Game.Get<Transform>("Tilt").localScale.x);
        Assert.Equal(1f, Game.Get<Transform>("LeftRight").localScale.x);
        Assert.Equal(1f, Game.Get<RawImage>("Hard").color.a);
        Assert.True(Game.Get<RawImage>("Easy").color.a < 1);
        Assert.Equal("musicON", Game.Get<Animator>("Music").trigger);
        Game.Do("click Music", "click Easy");
        Assert.Equal("off", PlayerPrefs.GetString("music"));
        Assert.Equal("easy", PlayerPrefs.GetString("difficulty"));
        // Escape works like Back and leaves no Options component anywhere.
        Game.Do("key escape");
        Assert.True(Game.Shown("MainMenu"));
        Assert.Null(Object.FindObjectOfType<Options>());
    }

    [Fact]
    public void ABallIsBoughtForAHundredGemsChosenAndStillOwnedAfterARestart()
    {
        // 150 gems less the 100 that a ball costs leaves 50.
        Game.Start(() => PlayerPrefs.SetInt("TotalGems", 150));
        Game.Do("click Balls", "click Ball5", "click Yes");
        Assert.Equal(50, PlayerPrefs.GetInt("TotalGems"));
        Assert.Equal(5, PlayerPrefs.GetInt("ball"));
        Game.Do("click Back");
        Assert.Contains("Ball [Ball5]", Host.Show());
        Assert.Contains("Gems: 50", Host.Show());

        // After the restart Ball5 is still owned. Clicking it selects it at once, with no BuyBall
        // window and no charge.
        Game.Restart();
        Game.Do("click Balls", "click Ball0");
        Assert.Equal(0, PlayerPrefs.GetInt("ball"));
        Game.Do("click Ball5");
        Assert.False(Game.Shown("BuyBall"));
        Assert.Equal(5, PlayerPrefs.GetInt("ball"));
        Assert.Equal(50, PlayerPrefs.GetInt("TotalGems"));
    }

    [Fact]
    public void YesNeedsAHundredGemsAndTheLaterBallsWaitForTheFirstWorld()
    {
        // 99 gems is one short of 100, so Yes refuses the click.
        Game.Start(() => PlayerPrefs.SetInt("TotalGems", 99));
        Game.Do("click Balls", "click Ball1");
        Assert.Equal("Yes is not interactable\n", Game.Do("click Yes"));
        // With no mission progress set, Ball12 shows the Unlock window instead of the buy window.
        Game.Do("click Close", "click Ball12");
        Assert.True(Game.Shown("Unlock"));
        Assert.False(Game.Shown("BuyBall"));

        // With mission set to 7, Ball23 can be bought, and 100 gems pays for it exactly.
        Game.Start(() => { PlayerPrefs.SetInt("TotalGems", 100); PlayerPrefs.SetInt("mission", 7); });
        Game.Do("click Balls", "click Ball23", "click Yes");
        Assert.Equal(23, PlayerPrefs.GetInt("ball"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalGems"));
    }

    [Fact]
    public void ACompletedMissionIsClaimedAndAnotherSkippedForGems()
    {
        // mission 2 marked "complete" shows earlier missions as done, mission 2 as claimable, and
        // later ones as not interactable.
        Game.Start(() => { PlayerPrefs.SetInt("mission", 2); PlayerPrefs.SetString("mission2", "complete"); });
        Game.Do("click Missions");
        Assert.Contains("Mission0 [done] (not interactable)", Host.Show());
        Assert.Contains("Mission2 [claim]", Host.Show());
        Assert.Contains("Mission3 [mission] (not interactable)", Host.Show());
        // Claiming shows a 100-gem reward. Collect adds the gems, moves mission on to 3, enables
        // Mission3 and closes the claim window.
        Game.Do("click Mission2");
        Assert.True(Game.Shown("Reward100"));
        Game.Do("click Collect");
        Assert.Equal(100, PlayerPrefs.GetInt("TotalGems"));
        Assert.Equal(3, PlayerPrefs.GetInt("mission"));
        Assert.True(Game.Get<Button>("Mission3").interactable);
        Assert.False(Game.Shown("ClaimWindow"));

        // Skipping mission 6 costs 200 gems, so 199 leaves Skip refusing the click.
        Game.Start(() => { PlayerPrefs.SetInt("mission", 6); PlayerPrefs.SetInt("TotalGems", 199); });
        Game.Do("click Missions", "click Mission6");
        Assert.True(Game.Shown("Pay200"));
        Assert.Equal("Skip is not interactable\n", Game.Do("click Skip"));
        // The gem count is changed while the window is open. Closing and reopening the window
        // makes it check the new count: 250 - 200 = 50, and mission goes on to 7.
        PlayerPrefs.SetInt("TotalGems", 250);
        Game.Do("click Close", "click Mission6", "click Skip");
        Assert.Equal(50, PlayerPrefs.GetInt("TotalGems"));
        Assert.Equal(7, PlayerPrefs.GetInt("mission"));
        Game.Do("click Back");
        Assert.Contains("Gems: 50", Host.Show());
    }
}
