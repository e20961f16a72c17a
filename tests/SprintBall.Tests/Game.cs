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
    // No test reaches the internet: the web requests go to a proxy on this machine, by default a
    // port with nothing behind it.
    public static string Proxy = "http://127.0.0.1:9";

    /// <summary>
    /// Each call gets a new, empty PlayerPrefs file. prefs runs after the path is set and before
    /// the host starts, so the game sees those values from its first frame.
    /// </summary>
    public static void Start(Action prefs = null)
    {
        Environment.SetEnvironmentVariable("SPRINTBALL_PREFS", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
        prefs?.Invoke();
        // A fixed seed gives the same path and gems on every run.
        UnityEngine.Random.InitState(1);
        Restart();
    }

    // Starts the program again, with the PlayerPrefs that it left.
    public static void Restart()
    {
        // This is copied at every start, so a DateServer has to exist before Start or Restart to
        // be used.
        HttpClient.DefaultProxy = new WebProxy(Proxy);
        // These stub switches are reset because a test may change them, and later tests expect an
        // ad that is ready and finished and a store that declines.
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        UnityPurchasing.storePays = false;
        Leaderboards.onMenuScene = 1;
        Input.SetTouch(null);
        Input.acceleration = Vector3.zero;
        Host.Start();
    }

    public static string Do(params string[] commands) => string.Concat(commands.Select(Host.Execute));

    public static string Printed(params string[] commands) => Printed(() => Do(commands));

    /// <summary>
    /// The console is put back in finally, so a failing command doesn't leave later output
    /// captured.
    /// </summary>
    public static string Printed(Action play)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            play();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // Starts a run from the menu: Play, then the camera's 1.3 s start.
    public static GameObject Play()
    {
        Do("click Play", "wait 2.7");
        return GameObject.Find("Player");
    }

    // Steers the ball along the path with touches, a frame at a time, as a player would.
    public static void Steer(float seconds, Func<bool> until = null)
    {
        // The loop stops as soon as until returns true. With no until it runs the full time.
        for (int i = 0; i < seconds / Engine.FrameTime && until?.Invoke() != true; i++)
        {
            var player = GameObject.Find("Player");
            // It aims from where the ball will be 0.3 s ahead, not from where it is.
            var ball = player.transform.position + player.GetComponent<Rigidbody>().velocity * 0.3f;
            // Trigger colliders are skipped. The target is the solid tile nearest to 1.5 units
            // ahead of that point.
            var next = UnityEngine.Object.FindObjectsOfType<BoxCollider>().Where(c => c.tag == "Tile" && !c.isTrigger && c.transform.position.z > ball.z)
                .OrderBy(c => Math.Abs(c.transform.position.z - ball.z - 1.5f)).First().transform.position;
            // A dead zone of 0.3 on either side keeps the ball from swinging when it is already in
            // line.
            Do(next.x < ball.x - 0.3f ? "touch left" : next.x > ball.x + 0.3f ? "touch right" : "touch none", "wait 0.02");
        }
        // No touch is left held for the next commands.
        Do("touch none");
    }

    // Rolls the ball off the side of the path.
    public static void Fall() => Do("touch left", "wait 2", "touch none");

    public static bool Shown(string name) => GameObject.Find(name) != null;

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
