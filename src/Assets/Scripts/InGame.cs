/*
 * Runs the resume countdown and a short mission message. count hides the in-between panel and
 * starts startCount. That coroutine shows textures 3, 2 and 1 at 760×760, then texture 0 at
 * 400×150, one second each, before hiding the image and letting the player continue.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InGame : MonoBehaviour
{
    public GameObject inBetween;
    public Texture[] textures;
    public RawImage countDown, message;


    public void count()
    {
        inBetween.SetActive(false);
        StartCoroutine(startCount());
    }
    public IEnumerator startCount()
    {

        countDown.GetComponent<RectTransform>().sizeDelta = new Vector2(760, 760);
        countDown.texture = textures[3];
        countDown.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        countDown.texture = textures[2];
        yield return new WaitForSeconds(1f);
        countDown.texture = textures[1];
        yield return new WaitForSeconds(1f);

        countDown.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 150);
        countDown.texture = textures[0];
        yield return new WaitForSeconds(1f);
        countDown.gameObject.SetActive(false);

        PlayerScript.Instance.continueGame();
    }

    /// <summary>
    /// Shows the message image for one second; callers must start it as a coroutine.
    /// </summary>
    public IEnumerator missionComplete()
    {
        message.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        message.gameObject.SetActive(false);
    }
}
