/*
 * Fills the game-over screen and handles its buttons. Start turns off the ad and no-ads buttons
 * that cannot be used, then draws score, gems, high score and total gems as digit images through
 * Figure. Along the way it saves a new high score and adds this run's gems to the stored total.
 * The reward coroutines animate the gem counters and store the bonus. Reset and Back play the
 * restart animation before loading a scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndGameManager : MonoBehaviour
{
    public GameObject endGame;
    public Texture[] textures;
    public RawImage[] scoreImages, gemsImages, highscoreImages, totalgemsImages;
    public Animator gameOver;
    public Button moreGems, doubleGems, noAds;

    void Start()
    {
        if ((endGame.GetComponent<AdsManager>()).adNotAvailable() == true)
        {
            moreGems.interactable = false;
            doubleGems.interactable = false;
        }
        if (PlayerPrefs.GetString("noAds").Equals("adsRemoved"))
            noAds.interactable = false;
        setScore();
        setGems();
        setHighScore();
        setTotalGems();
    }

    private void stop()
    {
        enabled = false;
    }

    private void setScore()
    {
        // A missing ScoreManager.ScoreM surfaces as NullReferenceException here, and the score is
        // then shown as 0.
        try
        {
            Figure.figureS.setImages(scoreImages, textures, ScoreManager.ScoreM.Score);
        }
        catch (System.NullReferenceException)
        {
            Figure.figureS.setImages(scoreImages, textures, 0);
        }
    }

    private void setGems()
    {
        try
        {
            Figure.figureS.setImages(gemsImages, textures, GemsManager.GemsM.Gems);
        }
        catch (System.NullReferenceException)
        {
            Figure.figureS.setImages(gemsImages, textures, 0);
        }
    }

    private void setHighScore()
    {
        int score;
        int highScore = PlayerPrefs.GetInt("HighScore");
        try
        {
            score = ScoreManager.ScoreM.Score;
        }
        catch (System.NullReferenceException)
        {
            score = 0;
        }
        // Only a strictly higher score is saved and sent to the Leaderboards component on this
        // object; the display always reads the stored value.
        if (score > highScore)
        {
            PlayerPrefs.SetInt("HighScore", score);
            this.gameObject.GetComponent<Leaderboards>().AddScoreToLeaderBoard(score);
        }
        Figure.figureS.setImages(highscoreImages, textures, PlayerPrefs.GetInt("HighScore"));
    }

    private void setTotalGems()
    {
        int gemsNumber;
        int totalGemsNumber = PlayerPrefs.GetInt("TotalGems");
        try
        {
            gemsNumber = GemsManager.GemsM.Gems;
        }
        catch (System.NullReferenceException)
        {
            gemsNumber = 0;
        }
        // The run's gems are added each time Start runs, so the stored total already includes them
        // before any reward coroutine starts.
        PlayerPrefs.SetInt("TotalGems", totalGemsNumber + gemsNumber);
        setGemsImages(totalgemsImages, PlayerPrefs.GetInt("TotalGems"));
    }

    public void Reset()
    {
        gameOver.SetTrigger("restart");
        // The scene change is scheduled only when the animator is initialized; the 1.5-second wait
        // lets the restart animation play first.
        if (gameOver.isInitialized)
        {
            StartCoroutine(returnToGame());
        }

    }

    private IEnumerator returnToGame()
    {
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene("Scene1");
    }
    public void Back()
    {
        gameOver.SetTrigger("restart");
        if (gameOver.isInitialized)
        {
            StartCoroutine(returnToMainMenu());
        }

    }

    public void setGemsImages(RawImage[] images, int number)
    {

        Figure.figureS.setImages(images, textures, number);
    }
    private IEnumerator returnToMainMenu()
    {
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene("MainMenu");
    }

    public void showAdMoreGems()
    {
        endGame.GetComponent<AdsManager>().ShowAd("50moreGems");
    }
    public void showAdDoubleGems()
    {
        endGame.GetComponent<AdsManager>().ShowAd("doubleGems");
    }
    /// <summary>
    /// Both reward buttons are disabled at the start. Example: total 100 and gems 5, the loop runs
    /// i from 100 to 105 and j from 5 to 10 in six steps of 0.1 seconds, ending on 105 and 10. Then
    /// 5 more gems are stored, making 105.
    /// </summary>
    public IEnumerator doubleGemsNumber()
    {
        moreGems.interactable = false;
        doubleGems.interactable = false;
        int actualGemsNumber;
        try
        {
            actualGemsNumber = GemsManager.GemsM.Gems;
        }
        catch (System.NullReferenceException)
        {
            actualGemsNumber = 0;
        }
        int totalGemsNumber = PlayerPrefs.GetInt("TotalGems");
        for (int i = totalGemsNumber, j = actualGemsNumber; i <= totalGemsNumber + actualGemsNumber; i++, j++)
        {
            setGemsImages(totalgemsImages, i);
            setGemsImages(gemsImages, j);
            yield return new WaitForSeconds(0.1f);
        }
        PlayerPrefs.SetInt("TotalGems", PlayerPrefs.GetInt("TotalGems") + actualGemsNumber);
    }
    public IEnumerator moreGemsNumber()
    {
        moreGems.interactable = false;
        doubleGems.interactable = false;
        int totalGemsNumber = PlayerPrefs.GetInt("TotalGems");
        // Counts the total display up by 30 in 31 steps of 0.1 seconds, then stores the 30 extra
        // gems.
        for (int i = totalGemsNumber; i <= totalGemsNumber + 30; i++)
        {
            setGemsImages(totalgemsImages, i);
            yield return new WaitForSeconds(0.1f);
        }
        PlayerPrefs.SetInt("TotalGems", PlayerPrefs.GetInt("TotalGems") + 30);

    }

    public void RemoveADS()
    {
        IAPManager.Instance.BuyNoAds();
        // The button is disabled only if the preference already reads "adsRemoved" when BuyNoAds
        // returns.
        if (PlayerPrefs.GetString("noAds").Equals("adsRemoved"))
            noAds.interactable = false;
    }
}
