/*
 * Shows and stores four menu settings in PlayerPrefs: movement (leftright or gyroscope),
 * difficulty (easy, medium or hard), and music and effects (on or off). Start reads each key,
 * writes a default when the stored value is missing or unrecognised, and styles the buttons to
 * match. Each public handler writes its key and restyles the same way, so the stored value and the
 * look stay in step. Music and effects also drive an Animator on their button through on and off
 * triggers.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour
{
	public GameObject options, mainMenu;
	public Button leftRight, gyroscope, easy, medium, hard, music, effects;
	/// <summary>
	/// Animators of the music and effects buttons are fetched in Start, so Music and Effects rely
	/// on Start having run first.
	/// </summary>
	private Animator musicONOFF, effectsONOFF;

	public void Start()
	{
		musicONOFF = music.GetComponent<Animator>();
		effectsONOFF = effects.GetComponent<Animator>();
		// The chosen movement button is drawn at scale 1.1 and full alpha, and the other at scale
		// 1 and alpha 100.
		if (PlayerPrefs.GetString ("move").Equals ("leftright")) 
		{
			leftRight.transform.localScale = new Vector3 (1.1f, 1.1f);
			gyroscope.transform.localScale = new Vector3 (1f, 1f);
			leftRight.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 255);
			gyroscope.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
		} 
		else if (PlayerPrefs.GetString ("move").Equals ("gyroscope")) 
		{
			leftRight.transform.localScale = new Vector3 (1f, 1f);
			gyroscope.transform.localScale = new Vector3 (1.1f, 1.1f);
			leftRight.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
			gyroscope.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 255);
		} 
		else 
		{
			// A missing or unknown move value becomes leftright, both stored and shown.
			PlayerPrefs.SetString ("move", "leftright");
			leftRight.transform.localScale = new Vector3 (1.1f, 1.1f);
			gyroscope.transform.localScale = new Vector3 (1f, 1f);
			leftRight.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 255);
			gyroscope.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
		}

		// For difficulty, the chosen button keeps scale 1 and full alpha while the other two
		// shrink to 0.9 at alpha 100.
		if (PlayerPrefs.GetString ("difficulty").Equals ("easy")) 
		{
			easy.transform.localScale = new Vector3 (1f, 1f);
			medium.transform.localScale = new Vector3 (0.9f, 0.9f);
			hard.transform.localScale = new Vector3 (0.9f, 0.9f);
			easy.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 255);
			medium.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
			hard.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
		} 
		else if (PlayerPrefs.GetString ("difficulty").Equals ("medium")) 
		{
			easy.transform.localScale = new Vector3 (0.9f, 0.9f);
			medium.transform.localScale = new Vector3 (1f, 1f);
			hard.transform.localScale = new Vector3 (0.9f, 0.9f);
			easy.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
			medium.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 255);
			hard.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
		} 
		else if (PlayerPrefs.GetString ("difficulty").Equals ("hard")) 
		{
			easy.transform.localScale = new Vector3 (0.9f, 0.9f);
			medium.transform.localScale = new Vector3 (0.9f, 0.9f);
			hard.transform.localScale = new Vector3 (1f, 1f);
			easy.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
			medium.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
			hard.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 255);
		} 
		else 
		{
			// A missing or unknown difficulty is saved as easy.
			PlayerPrefs.SetString ("difficulty", "easy");
			easy.transform.localScale = new Vector3 (1f, 1f);
			medium.transform.localScale = new Vector3 (0.9f, 0.9f);
			hard.transform.localScale = new Vector3 (0.9f, 0.9f);
			easy.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 255);
			medium.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
			hard.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
		}

		// Only the on state fires a trigger at startup; off leaves the Animator in whatever state
		// it starts in.
		if (PlayerPrefs.GetString ("music").Equals ("on")) 
		{
			music.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 255);
			musicONOFF.SetTrigger ("musicON");
		} 
		else if (PlayerPrefs.GetString ("music").Equals ("off")) 
		{
			music.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
		} 
		else 
		{
			// Any value other than on or off, including a missing key, is stored as off.
			PlayerPrefs.SetString ("music", "off");
			music.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
		}

		if (PlayerPrefs.GetString ("effects").Equals ("on")) 
		{
			effects.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 255);
			effectsONOFF.SetTrigger ("effectsON");
		} 
		else if (PlayerPrefs.GetString ("effects").Equals ("off")) 
		{
			effects.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
		} 
		else 
		{
			// Effects defaults to off in the same way as music.
			PlayerPrefs.SetString ("effects", "off");
			effects.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
		}
	}

    private void Update()
    {
        // Escape, which Unity also reports for the Android back button, returns to the main menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Back();
        }
    }

    /// <summary>
    /// Back only swaps panel visibility; each handler has already saved its setting, so nothing is
    /// written here.
    /// </summary>
    public void Back()
	{
		options.SetActive (false);
		mainMenu.SetActive (true);
	}

	/// <summary>
	/// Saves the choice and repeats the leftright styling from Start; after this, gyroscope sits at
	/// scale 1 and alpha 100.
	/// </summary>
	public void LeftRightMove()
	{
		PlayerPrefs.SetString ("move", "leftright");
		leftRight.transform.localScale = new Vector3 (1.1f, 1.1f);
		gyroscope.transform.localScale = new Vector3 (1f, 1f);
		leftRight.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 255);
		gyroscope.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
	}

	/// <summary>
	/// The opposite of LeftRightMove: gyroscope gets scale 1.1 and full alpha.
	/// </summary>
	public void GyroscopeMove()
	{
		PlayerPrefs.SetString ("move", "gyroscope");
		leftRight.transform.localScale = new Vector3 (1f, 1f);
		gyroscope.transform.localScale = new Vector3 (1.1f, 1.1f);
		leftRight.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
		gyroscope.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 255);
	}

	/// <summary>
	/// Each difficulty handler saves its level and applies the same one-selected, two-shrunk
	/// styling as Start.
	/// </summary>
	public void Easy()
	{
		PlayerPrefs.SetString ("difficulty", "easy");
		easy.transform.localScale = new Vector3 (1f, 1f);
		medium.transform.localScale = new Vector3 (0.9f, 0.9f);
		hard.transform.localScale = new Vector3 (0.9f, 0.9f);
		easy.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 255);
		medium.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
		hard.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
	}

	public void Medium()
	{
		PlayerPrefs.SetString ("difficulty", "medium");
		easy.transform.localScale = new Vector3 (0.9f, 0.9f);
		medium.transform.localScale = new Vector3 (1f, 1f);
		hard.transform.localScale = new Vector3 (0.9f, 0.9f);
		easy.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
		medium.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 255);
		hard.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
	}

	public void Hard()
	{
		PlayerPrefs.SetString ("difficulty", "hard");
		easy.transform.localScale = new Vector3 (0.9f, 0.9f);
		medium.transform.localScale = new Vector3 (0.9f, 0.9f);
		hard.transform.localScale = new Vector3 (1f, 1f);
		easy.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
		medium.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
		hard.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 255);
	}

	/// <summary>
	/// Music toggles on anything but off: a stored on turns off, and off turns on. Once Start has
	/// normalised the key, it holds one of the two. Each change also fires the matching Animator
	/// trigger.
	/// </summary>
	public void Music()
	{
		if (PlayerPrefs.GetString ("music").Equals ("off")) 
		{
			PlayerPrefs.SetString ("music", "on");
			music.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 255);
			musicONOFF.SetTrigger ("musicON");
		} 
		else 
		{
			PlayerPrefs.SetString ("music", "off");
			music.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
			musicONOFF.SetTrigger ("musicOFF");
		}
	}

	/// <summary>
	/// Same toggle as Music, for the effects key and its effectsON and effectsOFF triggers.
	/// </summary>
	public void Effects()
	{
		if (PlayerPrefs.GetString ("effects").Equals ("off")) 
		{
			PlayerPrefs.SetString ("effects", "on");
			effects.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 255);
			effectsONOFF.SetTrigger ("effectsON");
		} 
		else 
		{
			PlayerPrefs.SetString ("effects", "off");
			effects.GetComponent<RawImage> ().color = new Color32 (255, 255, 255, 100);
			effectsONOFF.SetTrigger ("effectsOFF");
		}
	}
}
