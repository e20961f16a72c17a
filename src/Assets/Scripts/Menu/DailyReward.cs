/*
 * Shows the daily gift panel in one of three states taken from InternetTime: no connection, reward
 * available, or already claimed. collect saves the new play date, adds 30 to TotalGems and counts
 * the displayed total up. getReward sets giftChecked, which MainMenu polls to stop the gift button
 * pulsing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DailyReward : MonoBehaviour
{
    private int nrOfGems;
    public GameObject dailyReward, claimed, unClaimed, mainMenu, noInternetConnection;
    private bool giftChecked = false;
    private InternetTime internetTime;

    public void Awake()
    {
        internetTime = mainMenu.GetComponent<InternetTime>();
    }

    /// <summary>
    /// The gift button stays disabled while the panel is open; collect and close re-enable it.
    /// </summary>
    public void getReward()
    {
        giftChecked = true;
        GetComponent<Button>().interactable = false;
        dailyReward.SetActive(true);
        // StartCoroutine runs GetInternetTime only up to its first yield before returning, so the
        // checks below read InternetTime's state as it stands at that moment.
        StartCoroutine(internetTime.GetInternetTime());
        if (!internetTime.hasInternetConnection())
        {
            noInternetConnection.SetActive(true);
            unClaimed.SetActive(false);
            claimed.SetActive(false);
        }
        else
        {
            if (internetTime.checkDay()) // can collect reward
            {
                unClaimed.SetActive(true);
                claimed.SetActive(false);
                noInternetConnection.SetActive(false);
            }
            else // already collected
            {
                claimed.SetActive(true);
                unClaimed.SetActive(false);
                noInternetConnection.SetActive(false);
            }
        }
    } 

    public void collect()
    {
        // The total before the bonus is kept as the start of the count-up.
        nrOfGems = PlayerPrefs.GetInt("TotalGems");
        PlayerPrefs.SetString("PlayDate", internetTime.getNewStringDate());
        PlayerPrefs.SetInt("TotalGems", PlayerPrefs.GetInt("TotalGems") + 30);
        dailyReward.SetActive(false);
        StartCoroutine(setGems(nrOfGems));
        GetComponent<Button>().interactable = true;
    }

    public void close()
    {
        dailyReward.SetActive(false);
        GetComponent<Button>().interactable = true;
    }

    public IEnumerator setGems(int x)
    {
        // Counts inclusively from x to x + 30, so there are 31 updates 0.1 s apart; with 50 gems
        // the display shows 50, 51, ... 80 over about 3.1 s.
        for(int i = x; i <= x + 30; i++)
        {
            mainMenu.GetComponent<MainMenu>().SetGems(i);
            yield return new WaitForSeconds(0.1f);
        }
    }

    public bool giftIsChecked()
    {
        return giftChecked;
    }
}
