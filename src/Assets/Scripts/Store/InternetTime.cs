/*
 * Checks once at startup whether at least a day has passed since the stored play date, using the
 * Date header of a web response as the current time. Start launches GetInternetTime, which records
 * whether a header came back and then calls checkDay. When checkDay returns true, it starts the
 * gift animation on the MainMenu component of the same object. checkDay keeps the new time as a
 * string for getNewStringDate but does not write PlayDate itself.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System;
using UnityEngine.UI;

public class InternetTime : MonoBehaviour
{
    private bool internetConnection;

    private string netTime;

    private String stringDate;

    private String newStringDate;

    private TimeSpan difference;

    private DateTime oldDate;

    private DateTime newDate;

    public void Start()
    {
        internetConnection = false;
        StartCoroutine(GetInternetTime());
    }


    public IEnumerator GetInternetTime()
    {

        UnityWebRequest myHttpWebRequest = UnityWebRequest.Get("http://www.microsoft.com");

        yield return myHttpWebRequest.SendWebRequest();

        // Null when no response arrived, and this null is the only signal used for the connection
        // flag.
        netTime = myHttpWebRequest.GetResponseHeader("date");

        if (netTime == null)
        {
            internetConnection = false;
        }
        else
        {
            internetConnection = true;
        }

        if (checkDay())
        {
            StartCoroutine(GetComponent<MainMenu>().startGiftAnimation());
        }
    }

    public bool hasInternetConnection()
    {
        return internetConnection;
    }


    public string getNewStringDate()
    {
        return newStringDate;
    }

    public bool checkDay()
    {
        stringDate = PlayerPrefs.GetString("PlayDate");

        if (stringDate.Equals(String.Empty))
        {
            // Convert.ToDateTime returns DateTime.MinValue for a null string, so a missing header
            // leads to false here.
            newDate = Convert.ToDateTime(netTime);

            if (newDate.Equals(DateTime.MinValue))
            {
                return false;
            }

            newStringDate = Convert.ToString(newDate);

            return true;
        }
        else
        {
            oldDate = Convert.ToDateTime(stringDate);
            newDate = Convert.ToDateTime(netTime);

            if (newDate.Equals(DateTime.MinValue))
            {
                return false;
            }

            difference = newDate - oldDate;

            // Days counts whole 24-hour spans: from 10:00 one day to 09:00 the next is 23 hours,
            // Days is 0, and no gift is given.
            if (difference.Days >= 1)
            {
                newStringDate = Convert.ToString(newDate);
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
