using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the README's start command does, with its own empty PlayerPrefs file, and
// plays typed commands through the example host.
static class Game
{
    public static void Start(Action prefs = null)
    {
        Environment.SetEnvironmentVariable("SPRINTBALL_PREFS", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
        prefs?.Invoke();
        Restart();
    }

    // Starts the program again, with the PlayerPrefs that it left.
    public static void Restart()
    {
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9"); // no test reaches the internet
        Advertisement.ready = true;
        UnityPurchasing.storePays = false;
        Leaderboards.onMenuScene = 1;
        Input.SetTouch(null);
        Input.acceleration = Vector3.zero;
        Host.Start();
    }

    public static string Do(params string[] commands) => string.Concat(commands.Select(Host.Execute));

    public static string Printed(params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            Do(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static bool Shown(string name) => GameObject.Find(name) != null;

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
