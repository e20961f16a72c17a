/*
 * Drives the panel shown between death and game over: continue by paying 30 gems or by watching an
 * ad, or close to reach the end-game panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class InBetween : MonoBehaviour
{
    public GameObject inBetween, endGame, inGame;
    public Button watchAd, payGems;
    public int time_Ads_number;

    public void Start()
    {
        if ((inBetween.GetComponent<AdsManager>()).adNotAvailable() == true)
            watchAd.interactable = false;
        // Pay stays enabled if either the stored total or this run's gems reach 30.
        if (PlayerPrefs.GetInt("TotalGems") < 30 && GemsManager.GemsM.Gems < 30)
            payGems.interactable = false;
    }

    public void pay()
    {
        PlayerPrefs.SetInt("TotalGems", PlayerPrefs.GetInt("TotalGems") - 30);
        inGame.GetComponent<InGame>().count();

    }

    public void ShowAd()
    {
        inBetween.GetComponent<AdsManager>().ShowAd("continueGame");
    }

    public void Close()
    {
        time_Ads_number = PlayerPrefs.GetInt("time_Ads_number");
        if (PlayerPrefs.GetString("noAds").Equals("adsRemoved") == false)
        {
            // The counter, which is 0 when unset, makes every fourth close show an ad. At 0 the ad
            // plays and the counter resets to 3; closes at 3, 2 and 1 go straight to EndGame while
            // counting down. This branch does not call EndGame itself.
            if (time_Ads_number == 0)
            {
                inBetween.GetComponent<AdsManager>().ShowAd("gameOver");
                PlayerPrefs.SetInt("time_Ads_number", 3);
            }
            else
            {
                EndGame();
                PlayerPrefs.SetInt("time_Ads_number", time_Ads_number - 1);
            }
        }
        else
            EndGame();
    }
    public void EndGame()
    {
        inGame.SetActive(false);
        inBetween.SetActive(false);
        endGame.SetActive(true);
    }
}
