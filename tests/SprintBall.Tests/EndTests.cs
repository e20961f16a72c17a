/*
 * Checks what happens once the ball falls: going on with gems or an ad, closing to the end panel
 * with an ad on every fourth close, the end panel's results and gem buttons, and the ad buttons
 * when no ad is ready. Each test gets a fresh PlayerPrefs file from Game.Start, plays a run and
 * drops the ball with Game.Fall, then clicks through the panels. Commands run in the order they
 * are passed to Game.Do, and each wait advances the game's frames before the next assertion.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class EndTests
{
    /// <summary>
    /// The texture's name is what the count shows: "3", "2", "1", then "GO".
    /// </summary>
    static string CountDown => Game.Get<RawImage>("CountDown").texture.name;

    [Fact]
    public void PayingOrWatchingAnAdCountsDownAndSetsTheBallBackAboveItsTile()
    {
        // 40 gems covers the 30 that paying costs, leaving 10.
        Game.Start(() => PlayerPrefs.SetInt("TotalGems", 40));
        var player = Game.Play();
        // Reaching a score of 3 puts the ball past a few tiles, so the restart has a tile behind
        // it to return to.
        Game.Steer(10, () => ScoreManager.ScoreM.Score == 3);
        Game.Fall();
        Assert.True(Game.Shown("InBetween"));
        Game.Do("click PayGems");
        Assert.Equal(10, PlayerPrefs.GetInt("TotalGems"));
        Assert.False(Game.Shown("InBetween"));
        Assert.Equal("3", CountDown);
        // Each second moves the count on by one, and one more second after "GO" hides it.
        Game.Do("wait 1");
        Assert.Equal("2", CountDown);
        Game.Do("wait 1");
        Assert.Equal("1", CountDown);
        Game.Do("wait 1");
        Assert.Equal("GO", CountDown);
        Game.Do("wait 1");
        Assert.False(Game.Shown("CountDown"));
        var p = player.transform.position;
        // The ball comes back at the same z as a tile, more than 2 and at most 3 units above it,
        // and one unit to the side: -1 in x for a tile whose name contains "Left", +1 otherwise.
        Assert.Contains(Object.FindObjectsOfType<BoxCollider>().Select(c => c.transform), t => t.tag == "Tile"
            && p.z == t.position.z && p.y <= t.position.y + 3 && p.y > t.position.y + 2 && p.x == t.position.x + (t.name.Contains("Left") ? -1 : 1));
        // Scoring past 3 shows that the run goes on after the restart.
        Game.Steer(2);
        Assert.True(ScoreManager.ScoreM.Score > 3);

        // 29 gems is one short of 30, so the host refuses the click and prints that PayGems is not
        // interactable.
        Game.Start(() => PlayerPrefs.SetInt("TotalGems", 29));
        player = Game.Play();
        Game.Fall();
        Assert.Equal("PayGems is not interactable\n", Game.Do("click PayGems"));
        Assert.Contains("Unity Ads: ad rewardedVideo shown", Game.Printed("click WatchAd"));
        Assert.Equal("3", CountDown);
        // Four seconds covers "3", "2", "1" and "GO".
        Game.Do("wait 4");
        Assert.False(Game.Shown("InBetween"));
        Assert.True(player.transform.position.y > 0);
    }

    /// <summary>
    /// Counter values traced from the rows: at 0 an ad plays and the counter goes to 3; at 2 there
    /// is no ad and it goes to 1. So 0, 3, 2, 1 gives an ad on every fourth close. A skipped ad
    /// resets the counter just as a finished one does, and with "adsRemoved" nothing plays and the
    /// counter stays at 0.
    /// </summary>
    [Theory]
    [InlineData(0, "", true, 3, ShowResult.Finished)]
    [InlineData(0, "", true, 3, ShowResult.Skipped)]
    [InlineData(2, "", false, 1, ShowResult.Finished)]
    [InlineData(0, "adsRemoved", false, 0, ShowResult.Finished)]
    public void CloseEndsTheRunWithAnAdEveryFourthTimeUnlessAdsAreRemoved(int count, string noAds, bool ad, int next, ShowResult result)
    {
        Game.Start(() => { PlayerPrefs.SetInt("time_Ads_number", count); PlayerPrefs.SetString("noAds", noAds); });
        // This is set after Game.Start because Game.Restart sets the result back to Finished.
        Advertisement.result = result;
        Game.Play();
        Game.Fall();
        Assert.Equal(ad, Game.Printed("click Close").Contains("Unity Ads"));
        Assert.Equal(next, PlayerPrefs.GetInt("time_Ads_number"));
        Assert.False(Game.Shown("InGame"));
        Assert.False(Game.Shown("InBetween"));
        Assert.True(Game.Shown("EndGame"));
    }

    [Fact]
    public void TheEndPanelShowsTheResultsKeepsTheHighScoreAndAddsGems()
    {
        // A high score of 2 is beaten by any run that scores above 2.
        Game.Start(() => { PlayerPrefs.SetInt("TotalGems", 100); PlayerPrefs.SetInt("HighScore", 2); });
        Game.Play();
        // Stopping at exactly 2 gems gives a known total: 100 + 2 = 102.
        Game.Steer(20, () => GemsManager.GemsM.Gems == 2 && ScoreManager.ScoreM.Score > 2);
        Game.Fall();
        int score = ScoreManager.ScoreM.Score;
        Game.Do("click Close");
        Assert.Equal(score, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(102, PlayerPrefs.GetInt("TotalGems"));
        string shown = Host.Show();
        Assert.Contains("    Score: " + score + "\n    Gems: 2\n    HighScore: " + score + "\n    TotalGems: 102", shown);
        // DoubleGems adds the run's 2 gems again, 102 + 2 = 104. After that, MoreGems refuses the
        // click.
        Game.Do("click DoubleGems", "wait 1");
        Assert.Equal("MoreGems is not interactable\n", Game.Do("click MoreGems"));
        Assert.Equal(104, PlayerPrefs.GetInt("TotalGems"));
        Assert.Contains("TotalGems: 104", Host.Show());

        // Replay keeps the end panel up for 1.4 s. By 1.5 s a new run has started with a score of
        // 0.
        Game.Do("click Replay", "wait 1.4");
        Assert.True(Game.Shown("EndGame"));
        Game.Do("wait 0.1");
        Assert.Equal(0, ScoreManager.ScoreM.Score);
        Game.Do("wait 1.5");
        Game.Steer(10, () => ScoreManager.ScoreM.Score == 1);
        Assert.Contains("Score: 1", Host.Show());
        Game.Fall();
        Game.Do("click Close");
        // total is 104 plus this run's gems, added by Close.
        int total = PlayerPrefs.GetInt("TotalGems");
        Assert.Equal(104 + GemsManager.GemsM.Gems, total);
        // MoreGems adds 30 gems once the 3.2 s wait has passed.
        Game.Do("click MoreGems", "wait 3.2");
        Assert.Equal(total + 30, PlayerPrefs.GetInt("TotalGems"));
        Game.Do("click Home", "wait 1.5");
        Assert.Contains("Gems: " + (total + 30), Host.Show());
    }

    [Fact]
    public void WithNoAdReadyTheAdButtonsAreNotInteractable()
    {
        Game.Start();
        // This is set after Game.Start because Game.Restart sets it back to true.
        Advertisement.ready = false;
        Game.Play();
        Game.Fall();
        Assert.Equal("WatchAd is not interactable\n", Game.Do("click WatchAd"));
        Game.Do("click Close");
        // Do joins the output of each command, so both refusals appear in the order clicked.
        Assert.Equal("MoreGems is not interactable\nDoubleGems is not interactable\n", Game.Do("click MoreGems", "click DoubleGems"));
    }
}
