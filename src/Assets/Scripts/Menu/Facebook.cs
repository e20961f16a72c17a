/*
 * Opens a fixed external web page through Application.OpenURL when startFacebookPage is called.
 */
using UnityEngine;

public class Facebook : MonoBehaviour
{
    public void startFacebookPage()
    {
        Application.OpenURL("https://www.facebook.com/Sprint-Ball-1000000000000000/");
    }
}
