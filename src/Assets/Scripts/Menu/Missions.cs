/*
 * Manages a linear chain of missions whose progress index is the PlayerPrefs int mission: buttons
 * before it are shown as finished, the one at it is current, and later ones are disabled.
 * SkipClaim opens a claim window when that mission's own key reads complete, and otherwise a paid
 * skip window; in either case it picks the tier amount. Skip or Collect then advances the index,
 * repaints the buttons through Awake and adjusts TotalGems. SkipClaim must run before Skip or
 * Collect, because they use the skipCost or gemsReward it stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class Missions : MonoBehaviour
{
    private string currentMission;
    /// <summary>
    /// currentMissionNumber mirrors the mission preference and is refreshed whenever Awake runs.
    /// </summary>
    private int currentMissionNumber, skipCost, gemsReward;
    public GameObject missions, mainMenu, claimWindow, skipWindow;
    public RawImage[] payGems, reward, missionText;
    public Button[] buttons;
    public Button skipButton;
    public Texture final, claim;

    public void Awake()
    {
        // A missing mission key reads as 0, so a new player starts at the first button.
        currentMissionNumber = PlayerPrefs.GetInt("mission");
        for(int i = 0; i < currentMissionNumber; i++)
        {
            ColorBlock cb = buttons[i].colors;
            cb.disabledColor = new Color32(255, 255, 255, 255);
            buttons[i].interactable = false;
            buttons[i].GetComponent<RectTransform>().sizeDelta = new Vector2(115, 95);
            buttons[i].GetComponent<RawImage>().texture = final;
            buttons[i].colors = cb;
            missionText[i].color = new Color32(255, 255, 255, 255);
        }
        // The current button is skipped and keeps its interactable state; every later button is
        // disabled.
        for(int i = currentMissionNumber + 1; i < buttons.Length; i++)
        {
            buttons[i].interactable = false;
        }
    }
    public void Start()
    {
        // At index 17 or beyond no current button is marked; a completed current mission gets the
        // wider claim texture.
        if(currentMissionNumber <= 16)
        {
            if (PlayerPrefs.GetString("mission" + currentMissionNumber.ToString()).Equals("complete"))
            {
                buttons[currentMissionNumber].GetComponent<RawImage>().texture = claim;
                buttons[currentMissionNumber].GetComponent<RectTransform>().sizeDelta = new Vector2(250, 90);
            }
            missionText[currentMissionNumber].color = new Color32(255, 255, 255, 255);
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Back();
        }
    }

    public void SkipClaim()
    {
        if (PlayerPrefs.GetString("mission" + currentMissionNumber.ToString()).Equals("complete"))
        {
            claimWindow.SetActive(true);
            // Tiers by index: 0–5 pays 100, 6–11 pays 200 and 12–17 pays 300. An index outside
            // 0–17 matches no tier and leaves gemsReward as it was.
            if (PlayerPrefs.GetInt("mission") >= 0 && PlayerPrefs.GetInt("mission") <= 5)
            {
                reward[0].gameObject.SetActive(true);
                reward[1].gameObject.SetActive(false);
                reward[2].gameObject.SetActive(false);
                gemsReward = 100;
            }
            else if (PlayerPrefs.GetInt("mission") >= 6 && PlayerPrefs.GetInt("mission") <= 11)
            {
                reward[0].gameObject.SetActive(false);
                reward[1].gameObject.SetActive(true);
                reward[2].gameObject.SetActive(false);
                gemsReward = 200;
            }
            else if (PlayerPrefs.GetInt("mission") >= 12 && PlayerPrefs.GetInt("mission") <= 17)
            {
                reward[0].gameObject.SetActive(false);
                reward[1].gameObject.SetActive(false);
                reward[2].gameObject.SetActive(true);
                gemsReward = 300;
            }
        }
        else
        {
            skipWindow.SetActive(true);
            // The same tiers are used as costs. For example, index 7 with 150 gems shows
            // payGems[1], sets skipCost to 200 and disables the skip button.
            if (PlayerPrefs.GetInt("mission") >= 0 && PlayerPrefs.GetInt("mission") <= 5)
            {
                payGems[0].gameObject.SetActive(true);
                payGems[1].gameObject.SetActive(false);
                payGems[2].gameObject.SetActive(false);
                skipCost = 100;
                if (PlayerPrefs.GetInt("TotalGems") >= skipCost)
                {
                    skipButton.interactable = true;
                }
                else
                {
                    skipButton.interactable = false;
                }
            }
            else if (PlayerPrefs.GetInt("mission") >= 6 && PlayerPrefs.GetInt("mission") <= 11)
            {
                payGems[0].gameObject.SetActive(false);
                payGems[1].gameObject.SetActive(true);
                payGems[2].gameObject.SetActive(false);
                skipCost = 200;
                if (PlayerPrefs.GetInt("TotalGems") >= skipCost)
                {
                    skipButton.interactable = true;
                }
                else
                {
                    skipButton.interactable = false;
                }
            }
            else if (PlayerPrefs.GetInt("mission") >= 12 && PlayerPrefs.GetInt("mission") <= 17)
            {
                payGems[0].gameObject.SetActive(false);
                payGems[1].gameObject.SetActive(false);
                payGems[2].gameObject.SetActive(true);
                skipCost = 300;
                if (PlayerPrefs.GetInt("TotalGems") >= skipCost)
                {
                    skipButton.interactable = true;
                }
                else
                {
                    skipButton.interactable = false;
                }
            }
        }
    }

    public void Skip()
    {
        // Advances the stored index first; the next button, at most index 17, is unlocked and its
        // text lit.
        PlayerPrefs.SetInt("mission", currentMissionNumber + 1);
        if (currentMissionNumber <= 16)
        {
            buttons[currentMissionNumber + 1].interactable = true;
            missionText[currentMissionNumber + 1].color = new Color32(255, 255, 255, 255);
        }
        buttons[currentMissionNumber].GetComponent<RectTransform>().sizeDelta = new Vector2(115, 95);
        buttons[currentMissionNumber].GetComponent<RawImage>().texture = final;
        // Awake re-reads the new index into currentMissionNumber and repaints every finished
        // button, including the one just left.
        Awake();
        // Gems are deducted after the button refresh, and the menu's gem display is then redrawn
        // from the stored total.
        PlayerPrefs.SetInt("TotalGems", PlayerPrefs.GetInt("TotalGems") - skipCost);
        mainMenu.GetComponent<MainMenu>().SetGems(getGems());
        Close();
    }

    public void Collect()
    {
        // Same advance-and-repaint sequence as Skip, except the tier reward is added instead of a
        // cost being subtracted.
        PlayerPrefs.SetInt("mission", currentMissionNumber + 1);
        if (currentMissionNumber <= 16)
        {
            buttons[currentMissionNumber + 1].interactable = true;
            missionText[currentMissionNumber + 1].color = new Color32(255, 255, 255, 255);
        }
        buttons[currentMissionNumber].GetComponent<RectTransform>().sizeDelta = new Vector2(115, 95);
        buttons[currentMissionNumber].GetComponent<RawImage>().texture = final;
        Awake();
        PlayerPrefs.SetInt("TotalGems", PlayerPrefs.GetInt("TotalGems") + gemsReward);
        mainMenu.GetComponent<MainMenu>().SetGems(getGems());
        Close();
    }

    public void Close()
    {
        claimWindow.SetActive(false);
        skipWindow.SetActive(false);
    }

    public int getGems()
    {
        return PlayerPrefs.GetInt("TotalGems");
    }

    public void Back()
    {
        // Back is also reached from Update on Escape; closing both windows first means a reopened
        // panel shows neither dialog.
        Close();
        missions.SetActive(false);
        mainMenu.SetActive(true);
    }
}
