/*
 * Opens a store details page through the platform's URL handler when rateApp runs.
 */
using UnityEngine;

public class Rate : MonoBehaviour
{
    public void rateApp()
    {
        Application.OpenURL("market://details?id=YOUR_APP_ID");
    }
}
