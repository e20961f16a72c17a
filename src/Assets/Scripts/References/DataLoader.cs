/*
 * Fills in default "move" and "difficulty" preferences when they are unset, which PlayerPrefs
 * reports as an empty string.
 */
using UnityEngine;

public class DataLoader : MonoBehaviour
{
    private void Start()
    {
        if (PlayerPrefs.GetString("move").Equals(""))
            PlayerPrefs.SetString("move", "leftright");
        if (PlayerPrefs.GetString("difficulty").Equals(""))
            PlayerPrefs.SetString("difficulty", "easy");
    }
}
