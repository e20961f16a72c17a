/*
 * Runs a ball-skin shop screen. On start it shades each skin button by whether its PlayerPrefs
 * entry marks it owned, then highlights the skin whose index is stored under "ball". Each BallN
 * button handler does one of two things: for an unowned skin it opens a purchase or unlock popup,
 * and for an owned skin it moves the highlight, saves the new index and passes that skin's texture
 * to MainMenu. Buying takes two steps: a BallN call records buttonNumber and ballCost in fields,
 * and Yes later reads them to deduct gems, mark the skin owned and select it. Ownership, the
 * selected index, the gem total and mission progress are all read from or written to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Balls : MonoBehaviour
{

    /// <summary>
    /// balls is this shop panel and mainMenu carries the MainMenu component that receives textures
    /// and gem counts. buyBALL and unlock are the two popups that Close hides.
    /// </summary>
    public GameObject balls, mainMenu, buyBALL, unlock;
    /// <summary>
    /// images is indexed in parallel with imgBttn, so entry n in both arrays is the same skin;
    /// every index stored under "ball" must be valid for both.
    /// </summary>
    public Texture[] images;
    public Button yes;
    public Button[] imgBttn;
    /// <summary>
    /// These hold the index and price of the last skin button pressed, so that Yes knows what to
    /// charge and unlock. Only the BallN methods set them.
    /// </summary>
    int buttonNumber, ballCost;

    public void Start()
    {

        // The ownership key is "" + button, which is the button's string form from Unity's
        // Object.ToString and includes its object name. Each button therefore needs a distinct
        // name, and renaming one makes its stored purchase read as empty.
        for (int i = 0; i < imgBttn.Length; i++)
        {
            // Any non-empty stored value counts as owned for shading, while the BallN methods
            // select a skin only when the value is exactly "free".
            if (PlayerPrefs.GetString("" + imgBttn[i]).Equals(string.Empty))// if the ball is not paid make it darker
            {
                imgBttn[i].GetComponent<RawImage>().color = new Color32(255, 255, 255, 100);
            }
            else// if it is paid make it darker but not too much
            {
                imgBttn[i].GetComponent<RawImage>().color = new Color32(255, 255, 255, 210);
            }
        }

        // GetInt returns 0 when "ball" was never saved, so on a first run skin 0 is highlighted; a
        // stored index outside imgBttn would throw here.
        imgBttn[PlayerPrefs.GetInt("ball")].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);//make the current ball brighter
        imgBttn[PlayerPrefs.GetInt("ball")].transform.localScale = new Vector3(1.1f, 1.1f);//make the current ball bigger
        // Writing "free" on every start keeps the currently selected skin selectable through its
        // BallN handler even if its own entry was empty.
        PlayerPrefs.SetString("" + imgBttn[PlayerPrefs.GetInt("ball")], "free");// the 1st ball is paid due to default
    }

    private void Update()
    {
        // Escape hides both popups and then leaves the shop through Back, which hides this panel
        // and shows mainMenu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Close();
            Back();
        }
    }

    public Texture getTexture() //gets current skin's texture
    {
        // Uses the same stored index as Start, so it yields images[0] when nothing has been saved
        // yet.
        return images[PlayerPrefs.GetInt("ball")];
    }

    public int getGems() //used get total amount of gems
    {
        return PlayerPrefs.GetInt("TotalGems");
    }

    public void Back()
    {
        // Closing the popups first means none is still active when the shop panel is shown again.
        Close();
        balls.SetActive(false);
        mainMenu.SetActive(true);
    }

    public void Ball0() //the rest methods are similar
    {
        // Both fields are set before BuyBall so that a later Yes charges 100 and unlocks index 0.
        ballCost = 100;
        buttonNumber = 0;
        // For an unowned skin only the popup opens; the "free" test below still fails, so
        // selection waits until Yes writes the entry.
        if (PlayerPrefs.GetString("" + imgBttn[0]).Equals(string.Empty))
        {
            BuyBall();
        }
        // Owned path, for example with "ball" = 3: pressing skin 0 brightens and enlarges button
        // 0, dims and shrinks button 3, stores 0 and sends images[0] to MainMenu.
        if (PlayerPrefs.GetString("" + imgBttn[0]).Equals("free"))
        {
            imgBttn[0].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[0].transform.localScale = new Vector3(1.1f, 1.1f);
            // Skipped when this skin is already current, because Deselect would otherwise undo the
            // highlight just applied.
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            
            PlayerPrefs.SetInt("ball", 0);
            mainMenu.GetComponent<MainMenu>().SetBall(images[0]);
        }

    }

    public void Ball1()
    {
        ballCost = 100;
        // From here each handler repeats Ball0 with its own fixed index, which must match the
        // skin's position in both imgBttn and images.
        buttonNumber = 1;
        if (PlayerPrefs.GetString("" + imgBttn[1]).Equals(string.Empty))
        {
            BuyBall();
        }
        if (PlayerPrefs.GetString("" + imgBttn[1]).Equals("free"))
        {
            imgBttn[1].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[1].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 1);
            mainMenu.GetComponent<MainMenu>().SetBall(images[1]);
        }

    }

    public void Ball2()
    {
        ballCost = 100;
        buttonNumber = 2;
        if (PlayerPrefs.GetString("" + imgBttn[2]).Equals(string.Empty))
        {
            BuyBall();
        }
        if (PlayerPrefs.GetString("" + imgBttn[2]).Equals("free"))
        {
            imgBttn[2].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[2].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 2);
            mainMenu.GetComponent<MainMenu>().SetBall(images[2]);
        }

    }

    public void Ball3()
    {
        ballCost = 100;
        buttonNumber = 3;
        if (PlayerPrefs.GetString("" + imgBttn[3]).Equals(string.Empty))
        {
            BuyBall();
        }
        if (PlayerPrefs.GetString("" + imgBttn[3]).Equals("free"))
        {
            imgBttn[3].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[3].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 3);
            mainMenu.GetComponent<MainMenu>().SetBall(images[3]);
        }

    }

    public void Ball4()
    {
        ballCost = 100;
        buttonNumber = 4;
        if (PlayerPrefs.GetString("" + imgBttn[4]).Equals(string.Empty))
        {
            BuyBall();
        }
        if (PlayerPrefs.GetString("" + imgBttn[4]).Equals("free"))
        {
            imgBttn[4].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[4].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 4);
            mainMenu.GetComponent<MainMenu>().SetBall(images[4]);
        }

    }

    public void Ball5()
    {
        ballCost = 100;
        buttonNumber = 5;
        if (PlayerPrefs.GetString("" + imgBttn[5]).Equals(string.Empty))
        {
            BuyBall();
        }
        if (PlayerPrefs.GetString("" + imgBttn[5]).Equals("free"))
        {
            imgBttn[5].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[5].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 5);
            mainMenu.GetComponent<MainMenu>().SetBall(images[5]);
        }

    }

    public void Ball6()
    {
        ballCost = 100;
        buttonNumber = 6;
        if (PlayerPrefs.GetString("" + imgBttn[6]).Equals(string.Empty))
        {
            BuyBall();
        }
        if (PlayerPrefs.GetString("" + imgBttn[6]).Equals("free"))
        {
            imgBttn[6].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[6].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 6);
            mainMenu.GetComponent<MainMenu>().SetBall(images[6]);
        }

    }

    public void Ball7()
    {
        ballCost = 100;
        buttonNumber = 7;
        if (PlayerPrefs.GetString("" + imgBttn[7]).Equals(string.Empty))
        {
            BuyBall();
        }
        if (PlayerPrefs.GetString("" + imgBttn[7]).Equals("free"))
        {
            imgBttn[7].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[7].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 7);
            mainMenu.GetComponent<MainMenu>().SetBall(images[7]);
        }

    }

    public void Ball8()
    {
        ballCost = 100;
        buttonNumber = 8;
        if (PlayerPrefs.GetString("" + imgBttn[8]).Equals(string.Empty))
        {
            BuyBall();
        }
        if (PlayerPrefs.GetString("" + imgBttn[8]).Equals("free"))
        {
            imgBttn[8].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[8].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 8);
            mainMenu.GetComponent<MainMenu>().SetBall(images[8]);
        }

    }

    public void Ball9()
    {
        ballCost = 100;
        buttonNumber = 9;
        if (PlayerPrefs.GetString("" + imgBttn[9]).Equals(string.Empty))
        {
            BuyBall();
        }
        if (PlayerPrefs.GetString("" + imgBttn[9]).Equals("free"))
        {
            imgBttn[9].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[9].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 9);
            mainMenu.GetComponent<MainMenu>().SetBall(images[9]);
        }

    }

    /// <summary>
    /// Skins 0 to 11 open the purchase popup directly when unowned, with no progress requirement.
    /// </summary>
    public void Ball10()
    {
        ballCost = 100;
        buttonNumber = 10;
        if (PlayerPrefs.GetString("" + imgBttn[10]).Equals(string.Empty))
        {
            BuyBall();
        }
        if (PlayerPrefs.GetString("" + imgBttn[10]).Equals("free"))
        {
            imgBttn[10].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[10].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 10);
            mainMenu.GetComponent<MainMenu>().SetBall(images[10]);
        }

    }

    public void Ball11()
    {
        ballCost = 100;
        buttonNumber = 11;
        if (PlayerPrefs.GetString("" + imgBttn[11]).Equals(string.Empty))
        {
            BuyBall();
        }
        if (PlayerPrefs.GetString("" + imgBttn[11]).Equals("free"))
        {
            imgBttn[11].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[11].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 11);
            mainMenu.GetComponent<MainMenu>().SetBall(images[11]);
        }

    }

    /// <summary>
    /// Skins 12 to 23 add a progress check before the purchase popup, so an unowned skin here can
    /// lead to either popup.
    /// </summary>
    public void Ball12()
    {
        ballCost = 100;
        buttonNumber = 12;
        if (PlayerPrefs.GetString("" + imgBttn[12]).Equals(string.Empty))
        {
            // For example, a stored "mission" of 6 leads to the unlock popup and 7 leads to the
            // purchase popup.
            if (readyToUnlock())
            {
                BuyBall();
            }
            else
            {
                // When blocked the entry stays empty, so the selection block below is skipped and
                // nothing changes apart from the popup.
                unlockBlocked();
            }
        }
        if (PlayerPrefs.GetString("" + imgBttn[12]).Equals("free"))
        {
            imgBttn[12].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[12].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 12);
            mainMenu.GetComponent<MainMenu>().SetBall(images[12]);
        }

    }

    public void Ball13()
    {
        ballCost = 100;
        buttonNumber = 13;
        if (PlayerPrefs.GetString("" + imgBttn[13]).Equals(string.Empty))
        {
            if (readyToUnlock())
            {
                BuyBall();
            }
            else
            {
                unlockBlocked();
            }
        }
        if (PlayerPrefs.GetString("" + imgBttn[13]).Equals("free"))
        {
            imgBttn[13].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[13].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 13);
            mainMenu.GetComponent<MainMenu>().SetBall(images[13]);
        }

    }

    public void Ball14()
    {
        ballCost = 100;
        buttonNumber = 14;
        if (PlayerPrefs.GetString("" + imgBttn[14]).Equals(string.Empty))
        {
            if (readyToUnlock())
            {
                BuyBall();
            }
            else
            {
                unlockBlocked();
            }
        }
        if (PlayerPrefs.GetString("" + imgBttn[14]).Equals("free"))
        {
            imgBttn[14].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[14].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 14);
            mainMenu.GetComponent<MainMenu>().SetBall(images[14]);
        }

    }

    public void Ball15()
    {
        ballCost = 100;
        buttonNumber = 15;
        if (PlayerPrefs.GetString("" + imgBttn[15]).Equals(string.Empty))
        {
            if (readyToUnlock())
            {
                BuyBall();
            }
            else
            {
                unlockBlocked();
            }
        }
        if (PlayerPrefs.GetString("" + imgBttn[15]).Equals("free"))
        {
            imgBttn[15].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[15].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 15);
            mainMenu.GetComponent<MainMenu>().SetBall(images[15]);
        }

    }

    public void Ball16()
    {
        ballCost = 100;
        buttonNumber = 16;
        if (PlayerPrefs.GetString("" + imgBttn[16]).Equals(string.Empty))
        {
            if (readyToUnlock())
            {
                BuyBall();
            }
            else
            {
                unlockBlocked();
            }
        }
        if (PlayerPrefs.GetString("" + imgBttn[16]).Equals("free"))
        {
            imgBttn[16].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[16].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 16);
            mainMenu.GetComponent<MainMenu>().SetBall(images[16]);
        }

    }

    public void Ball17()
    {
        ballCost = 100;
        buttonNumber = 17;
        if (PlayerPrefs.GetString("" + imgBttn[17]).Equals(string.Empty))
        {
            if (readyToUnlock())
            {
                BuyBall();
            }
            else
            {
                unlockBlocked();
            }
        }
        if (PlayerPrefs.GetString("" + imgBttn[17]).Equals("free"))
        {
            imgBttn[17].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[17].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 17);
            mainMenu.GetComponent<MainMenu>().SetBall(images[17]);
        }

    }

    public void Ball18()
    {
        ballCost = 100;
        buttonNumber = 18;
        if (PlayerPrefs.GetString("" + imgBttn[18]).Equals(string.Empty))
        {
            if (readyToUnlock())
            {
                BuyBall();
            }
            else
            {
                unlockBlocked();
            }
        }
        if (PlayerPrefs.GetString("" + imgBttn[18]).Equals("free"))
        {
            imgBttn[18].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[18].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 18);
            mainMenu.GetComponent<MainMenu>().SetBall(images[18]);
        }

    }

    public void Ball19()
    {
        ballCost = 100;
        buttonNumber = 19;
        if (PlayerPrefs.GetString("" + imgBttn[19]).Equals(string.Empty))
        {
            if (readyToUnlock())
            {
                BuyBall();
            }
            else
            {
                unlockBlocked();
            }
        }
        if (PlayerPrefs.GetString("" + imgBttn[19]).Equals("free"))
        {
            imgBttn[19].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[19].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 19);
            mainMenu.GetComponent<MainMenu>().SetBall(images[19]);
        }

    }

    public void Ball20()
    {
        ballCost = 100;
        buttonNumber = 20;
        if (PlayerPrefs.GetString("" + imgBttn[20]).Equals(string.Empty))
        {
            if (readyToUnlock())
            {
                BuyBall();
            }
            else
            {
                unlockBlocked();
            }
        }
        if (PlayerPrefs.GetString("" + imgBttn[20]).Equals("free"))
        {
            imgBttn[20].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[20].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 20);
            mainMenu.GetComponent<MainMenu>().SetBall(images[20]);
        }

    }

    public void Ball21()
    {
        ballCost = 100;
        buttonNumber = 21;
        if (PlayerPrefs.GetString("" + imgBttn[21]).Equals(string.Empty))
        {
            if (readyToUnlock())
            {
                BuyBall();
            }
            else
            {
                unlockBlocked();
            }
        }
        if (PlayerPrefs.GetString("" + imgBttn[21]).Equals("free"))
        {
            imgBttn[21].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[21].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 21);
            mainMenu.GetComponent<MainMenu>().SetBall(images[21]);
        }

    }

    public void Ball22()
    {
        ballCost = 100;
        buttonNumber = 22;
        if (PlayerPrefs.GetString("" + imgBttn[22]).Equals(string.Empty))
        {
            if (readyToUnlock())
            {
                BuyBall();
            }
            else
            {
                unlockBlocked();
            }
        }
        if (PlayerPrefs.GetString("" + imgBttn[22]).Equals("free"))
        {
            imgBttn[22].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[22].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 22);
            mainMenu.GetComponent<MainMenu>().SetBall(images[22]);
        }

    }

    /// <summary>
    /// This is the highest fixed index, so imgBttn and images each need at least 24 entries for
    /// every handler to run.
    /// </summary>
    public void Ball23()
    {
        ballCost = 100;
        buttonNumber = 23;
        if (PlayerPrefs.GetString("" + imgBttn[23]).Equals(string.Empty))
        {
            if (readyToUnlock())
            {
                BuyBall();
            }
            else
            {
                unlockBlocked();
            }
        }
        if (PlayerPrefs.GetString("" + imgBttn[23]).Equals("free"))
        {
            imgBttn[23].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            imgBttn[23].transform.localScale = new Vector3(1.1f, 1.1f);
            if (PlayerPrefs.GetInt("ball") != buttonNumber)
            {
                Deselect(PlayerPrefs.GetInt("ball"));
            }
            PlayerPrefs.SetInt("ball", 23);
            mainMenu.GetComponent<MainMenu>().SetBall(images[23]);
        }

    }

    /// <summary>
    /// Only shows the purchase popup and sets whether Yes can be clicked; no gems change until Yes
    /// runs.
    /// </summary>
    public void BuyBall() // checks if we have enough gems. uf not, make "yes" button no clickable
    {
        // The unlock popup is hidden first so that the two popups never show together.
        unlock.SetActive(false);
        buyBALL.SetActive(true);
        // The threshold is a literal 100 rather than ballCost; the two agree because every BallN
        // sets ballCost to 100. For example, 99 gems disables yes and 100 enables it.
        if (PlayerPrefs.GetInt("TotalGems") >= 100)
        {
            yes.interactable = true;
        }
        else
        {
            yes.interactable = false;
        }
    }

    public bool readyToUnlock() //we have to complete 1st world completely to be able to buy from a shop
    {
        // A missing "mission" key reads as 0 and returns false. The check passes from mission 7
        // upward: 6 gives false and 7 gives true.
        if(PlayerPrefs.GetInt("mission") > 6)
        {
            return true;
        }
        return false;
    }

    public void unlockBlocked()
    {
        // The reverse of BuyBall's panel swap, so only the unlock popup is visible.
        buyBALL.SetActive(false);
        unlock.SetActive(true);
    }

    public void Close()
    {
        buyBALL.SetActive(false);
        unlock.SetActive(false);
    }

    /// <summary>
    /// Depends on buttonNumber and ballCost from the most recent BallN call; yes is only
    /// interactable when BuyBall saw at least 100 gems. For example, with 250 gems and skin 5
    /// pending, 150 is stored and then shown through SetGems.
    /// </summary>
    public void Yes() //buying a skin
    {
        buyBALL.SetActive(false);
        PlayerPrefs.SetInt("TotalGems", PlayerPrefs.GetInt("TotalGems") - ballCost);
        // Marking the skin "free" lets later presses of its BallN handler take the select path
        // instead of reopening this popup.
        PlayerPrefs.SetString("" + imgBttn[buttonNumber], "free");
        mainMenu.GetComponent<MainMenu>().SetBall(images[buttonNumber]);
        mainMenu.GetComponent<MainMenu>().SetGems(getGems());
        imgBttn[buttonNumber].GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
        imgBttn[buttonNumber].transform.localScale = new Vector3(1.1f, 1.1f);
        // Deselect must read the old "ball" before the next line overwrites it; swapping the two
        // lines would dim the skin that was just bought. If the skin bought is somehow the current
        // one, it is dimmed right after being highlighted.
        Deselect(PlayerPrefs.GetInt("ball"));
        PlayerPrefs.SetInt("ball", buttonNumber);
    }

    /// <summary>
    /// Alpha 210 and scale 1 match the owned-but-unselected look Start gives, so a deselected skin
    /// still reads as bought. j must be a valid imgBttn index.
    /// </summary>
    public void Deselect(int j) // make the last chosen skin darker
    {
        imgBttn[j].GetComponent<RawImage>().color = new Color32(255, 255, 255, 210);
        imgBttn[j].transform.localScale = new Vector3(1f, 1f);
    }

    
}
