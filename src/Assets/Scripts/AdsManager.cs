/*
 * Plays a Unity Ads rewarded video and grants the reward named by the string passed to ShowAd.
 * HandleAdResult reads that stored string when the video ends, so ShowAd must set it first. An
 * unready ad, or an unfinished "gameOver" ad, falls through to InBetween.EndGame.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    public GameObject inGame, endGame;
    /// <summary>
    /// Kept between ShowAd and the later callback, so a second ShowAd before the result arrives
    /// replaces it.
    /// </summary>
    private string rewardType;

    public void ShowAd(string rewardType)
    {
        this.rewardType = rewardType;
        if (Advertisement.IsReady())
        {

            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleAdResult;
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            // No ad is shown, so EndGame runs at once for every reward type.
            this.gameObject.GetComponent<InBetween>().EndGame();
        }
    }
    private void HandleAdResult(ShowResult result)
    {

        if (result == ShowResult.Finished)
        {
            if (rewardType.Equals("continueGame"))
                inGame.GetComponent<InGame>().count();
            else if (rewardType.Equals("50moreGems"))
                StartCoroutine(endGame.GetComponent<EndGameManager>().moreGemsNumber());
            else if (rewardType.Equals("doubleGems"))
                StartCoroutine(endGame.GetComponent<EndGameManager>().doubleGemsNumber());
            else if (rewardType.Equals("gameOver"))
                this.gameObject.GetComponent<InBetween>().EndGame();
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");

        }
        // Makes "gameOver" reach EndGame even when the video was skipped or failed.
        if (result != ShowResult.Finished && rewardType.Equals("gameOver"))
            this.gameObject.GetComponent<InBetween>().EndGame();
    }

    public bool adNotAvailable()
    {
        try
        {
            return !Advertisement.IsReady();
        }
        catch (NullReferenceException)
        {
            // A NullReferenceException from the readiness check counts as the ad being available.
            return false;
        }
    }

}
