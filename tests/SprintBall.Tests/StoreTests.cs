using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
    static int TotalGems => PlayerPrefs.GetInt("TotalGems");

    [Fact]
    public void TheStoreDeclinesAndAPaidPurchaseAddsGemsOrRemovesTheAds()
    {
        Game.Start(() => PlayerPrefs.SetInt("TotalGems", 10));
        Game.Do("click Shop");
        string printed = Game.Printed("click Gems500", "click Gems2000", "click Gems5000", "click NoAds");
        // With the store not paying, each of the four products reports one failure, and gems and
        // noAds stay unchanged.
        Assert.Equal(4, Regex.Matches(printed, "OnPurchaseFailed").Count);
        Assert.Equal(10, TotalGems);
        Assert.Equal("", PlayerPrefs.GetString("noAds"));

        UnityPurchasing.storePays = true;
        Game.Do("click Gems500");
        // Each gem pack adds its size: 10 + 500 = 510, then 2510, then 7510.
        Assert.Equal(510, TotalGems);
        Game.Do("click Gems2000");
        Assert.Equal(2510, TotalGems);
        Game.Do("click Gems5000");
        Assert.Equal(7510, TotalGems);
        Game.Do("click NoAds");
        Assert.Equal("adsRemoved", PlayerPrefs.GetString("noAds"));
        Game.Do("click Back");
        Game.Play();
        Game.Fall();
        // Once ads are removed, closing the end panel plays no ad, and the NoAds button refuses
        // further clicks.
        Assert.DoesNotContain("Unity Ads", Game.Printed("click Close"));
        Assert.Equal("NoAds is not interactable\n", Game.Do("click NoAds"));
    }

    [Fact]
    public void NoAdsOnTheEndPanelIsBoughtOnlyWhenTheStorePays()
    {
        Game.Start();
        Game.Play();
        Game.Fall();
        Game.Do("click Close");
        Assert.Contains("OnPurchaseFailed", Game.Printed("click NoAds"));
        Assert.Equal("", PlayerPrefs.GetString("noAds"));
        UnityPurchasing.storePays = true;
        // A completed purchase prints nothing.
        Assert.Equal("", Game.Do("click NoAds"));
        Assert.Equal("adsRemoved", PlayerPrefs.GetString("noAds"));
        Assert.Equal("NoAds is not interactable\n", Game.Do("click NoAds"));
    }

    [Fact]
    public void TheFirstMenuSignsInTheButtonShowsTheLeaderboardAndAHighScoreIsReported()
    {
        // Sign-in is asked during the first menu start. The later return Home in this test asks
        // for none.
        Assert.Contains("sign-in asked", Game.Printed(() => Game.Start()));
        Assert.Contains("leaderboard asked", Game.Printed("click Leaderboard"));
        Game.Play();
        Game.Steer(10, () => ScoreManager.ScoreM.Score >= 2);
        Game.Fall();
        string printed = Game.Printed("click Close", "click Home", "wait 1.6");
        // The reported score is the stored high score, sent when the menu is reached again.
        Assert.Contains("score " + PlayerPrefs.GetInt("HighScore") + " reported to leaderboard YOUR_LEADERBOARD_ID", printed);
        Assert.True(PlayerPrefs.GetInt("HighScore") >= 2);
        Assert.True(Game.Shown("MainMenu"));
        Assert.DoesNotContain("sign-in", printed);
    }
}
