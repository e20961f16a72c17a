/*
 * Drives the main menu canvas: each navigation method hides this canvas and activates the chosen
 * panel. Start shows the ball texture and gem count taken from the Balls component, and other
 * panels call SetGems to refresh the gem display.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class MainMenu : MonoBehaviour
{
    public Animator startGame;
    public GameObject options, balls, missions, shop, gift;
    public RawImage[] images;
	public RawImage ball, title;
	public Texture [] textures;
    private Canvas mainMenu;

    public void Start()
    {
        mainMenu = GetComponent<Canvas>();
        SetBall(balls.GetComponent<Balls>().getTexture());
        SetGems(balls.GetComponent<Balls>().getGems());
    }

    public void StartG()
    {
        startGame.SetTrigger("start");
        // The scene loads 1.3 s after the trigger, and only if the Animator is initialized;
        // otherwise the trigger is set but no load happens.
        if (startGame.isInitialized)
        {
            StartCoroutine(StartGm());
        }
    }

    IEnumerator StartGm()
    {
        yield return new WaitForSeconds(1.3f);
        SceneManager.LoadScene("Scene1");
    }

    public void Options()
    {
        mainMenu.gameObject.SetActive(false);
        options.SetActive(true);
    }

    public void ChooseBall()
    {
        mainMenu.gameObject.SetActive(false);
        balls.SetActive(true);
    }

    public void Missions()
    {
        mainMenu.gameObject.SetActive(false);
        missions.SetActive(true);
    }

    public void Shop()
    {
        mainMenu.gameObject.SetActive(false);
        shop.SetActive(true);
    }

    public void SetBall(Texture img)
    {
        ball.texture = img;
    }

    /// <summary>
    /// Pulses the gift image between alpha 180 for 0.3 s and full alpha for 0.4 s until DailyReward
    /// reports the gift was checked. The check runs once per 0.7 s cycle, so the image always ends
    /// at full alpha.
    /// </summary>
    public IEnumerator startGiftAnimation()
    {
        while (!gift.GetComponent<DailyReward>().giftIsChecked())
        {
            gift.GetComponent<RawImage>().color = new Color32(255, 255, 255, 180);
            yield return new WaitForSeconds(0.3f);
            gift.GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
            yield return new WaitForSeconds(0.4f);
        }
    }

    public void SetGems(int gems)
    {
        // Rendering of the count is left to Figure.figureS.setImages, which receives the image
        // slots, the texture set and the count.
        Figure.figureS.setImages(images, textures, gems);
    }
}
