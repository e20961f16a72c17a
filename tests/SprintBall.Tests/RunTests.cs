/*
 * Checks a run in Scene1. It covers the ball's start, its rolling and scoring, gem pickups, and
 * the camera and particle system that follow the ball and stop once it falls. It also covers
 * steering by touch and by tilt, speed by difficulty, scoring only on the ground, missions that
 * depend on difficulty, and how the chosen ball looks. The private speed field is read by
 * reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RunTests
{
    static int Score => ScoreManager.ScoreM.Score;
    /// <summary>
    /// The ball's audio sources in component order. The test checks index 1 once the ball rolls and
    /// index 0 after steering.
    /// </summary>
    static AudioSource[] Sounds => Game.Get<PlayerScript>("Player").GetComponents<AudioSource>();

    [Fact]
    public void TheBallRollsOverThePathScoringPickingUpGemsFollowedByCameraUntilItFalls()
    {
        Game.Start(() => { PlayerPrefs.SetString("music", "on"); PlayerPrefs.SetString("effects", "on"); });
        // 2.5 s after Play the ball still waits at z -12, and 0.3 s later it is moving. Game.Play
        // waits 2.7 s for this reason.
        Game.Do("click Play", "wait 2.5");
        var player = GameObject.Find("Player");
        Assert.Equal(-12f, player.transform.position.z);
        Game.Do("wait 0.3");
        Assert.True(player.transform.position.z > -12f);
        Assert.True(Sounds[1].isPlaying);

        // The gems are collected before steering so that the picked-up ones can be counted
        // afterwards as deactivated.
        var gems = Object.FindObjectsOfType<SphereCollider>().Where(c => c.tag == "Pickup").Select(c => c.gameObject).ToList();
        Game.Steer(12);
        Assert.True(Score >= 10);
        Assert.True(GemsManager.GemsM.Gems >= 1);
        Assert.Contains("Score: " + Score, Host.Show());
        Assert.Contains("Gems: " + GemsManager.GemsM.Gems, Host.Show());
        Assert.Equal(GemsManager.GemsM.Gems, gems.Count(g => !g.activeSelf));
        Assert.True(Sounds[0].isPlaying);
        var camera = GameObject.Find("Main Camera").transform;
        // The camera keeps an offset of (0, 4, -8) from the ball and the particles keep (0, 0,
        // -1).
        Assert.Equal(new Vector3(0, 4, -8).ToString(), (camera.position - player.transform.position).ToString());
        Assert.Equal(new Vector3(0, 0, -1).ToString(), (GameObject.Find("Particle System").transform.position - player.transform.position).ToString());

        // Holding left for 1.5 s rolls the ball off the path. From then on the camera and
        // particles stay where they are.
        Game.Do("touch left", "wait 1.5", "touch none");
        Assert.True(Game.Shown("InBetween"));
        var particles = GameObject.Find("Particle System").transform;
        var stayed = (camera.position, particles.position);
        Game.Do("wait 1");
        Assert.Equal(stayed, (camera.position, particles.position));
    }

    [Fact]
    public void TouchesAndTiltSteerTheBall()
    {
        Game.Start();
        var player = Game.Play();
        float x = player.transform.position.x;
        // A short touch must move the ball more than 0.1 in x. The camera also turns about y while
        // steering.
        Game.Do("touch left", "wait 0.3", "touch none");
        Assert.True(player.transform.position.x < x - 0.1f);
        x = player.transform.position.x;
        Game.Do("touch right", "wait 0.5", "touch none");
        Assert.True(player.transform.position.x > x + 0.1f);
        Assert.True(GameObject.Find("Main Camera").transform.eulerAngles.y != 0);

        // In gyroscope mode the tilt command steers through Input.acceleration instead of touches.
        Game.Start(() => PlayerPrefs.SetString("move", "gyroscope"));
        player = Game.Play();
        x = player.transform.position.x;
        Game.Do("tilt -0.5", "wait 0.5");
        Assert.True(player.transform.position.x < x - 0.1f);
        x = player.transform.position.x;
        // Tilting right must first undo the leftward drift, so only a net move right is asked for.
        Game.Do("tilt 0.5", "wait 1");
        Assert.True(player.transform.position.x > x);
    }

    /// <summary>
    /// Each row gives a difficulty, the score at which speed steps up, and the speed before and
    /// after: easy 15 to 15.5 at 10, medium 20 to 20.25 at 15, hard 25 to 25.1 at 20.
    /// </summary>
    [Theory]
    [InlineData("easy", 10, 15f, 15.5f)]
    [InlineData("medium", 15, 20f, 20.25f)]
    [InlineData("hard", 20, 25f, 25.1f)]
    public void SpeedStartsByDifficultyAndStepsUpAtItsScores(string difficulty, int step, float start, float stepped)
    {
        var speed = typeof(PlayerScript).GetField("speed", BindingFlags.NonPublic | BindingFlags.Instance);
        Game.Start(() => PlayerPrefs.SetString("difficulty", difficulty));
        var ball = Game.Play().GetComponent<PlayerScript>();
        Assert.Equal(start, speed.GetValue(ball));
        // One point below the step leaves the speed alone. At the step the speed changes within a
        // 0.1 s wait and is compared to 3 decimals.
        ScoreManager.ScoreM.Score = step - 1;
        Game.Do("wait 0.1");
        Assert.Equal(start, speed.GetValue(ball));
        ScoreManager.ScoreM.Score = step;
        Game.Do("wait 0.1");
        Assert.Equal(stepped, (float)speed.GetValue(ball), 3);
    }

    [Fact]
    public void ATileEnteredOffTheGroundScoresNothing()
    {
        Game.Start();
        var player = Game.Play();
        Game.Steer(10, () => Score == 3);
        // The ball is lifted 3 units above a tile at least 4 ahead. Passing through tiles while
        // off the ground adds no score.
        var tile = Object.FindObjectsOfType<BoxCollider>().First(c => c.tag == "Tile" && c.transform.position.z > player.transform.position.z + 4).transform.position;
        player.transform.position = tile + new Vector3(0, 3, 0);
        Game.Do("wait 0.5");
        Assert.Equal(3, Score);
        // Back on the path, the score rises again.
        Game.Steer(1.5f);
        Assert.True(Score > 3);
    }

    [Fact]
    public void AMissionIsCompletedOnlyAtItsDifficulty()
    {
        // Mission 0 is met by a score of 10. On medium it stays unset, and on the default easy it
        // is marked "complete".
        Game.Start(() => PlayerPrefs.SetString("difficulty", "medium"));
        Game.Play();
        Game.Steer(12, () => Score >= 10);
        Game.Do("wait 0.1");
        Assert.Equal("", PlayerPrefs.GetString("mission0"));

        Game.Start();
        Game.Play();
        Game.Steer(12, () => Score >= 10);
        Game.Do("wait 0.1");
        Assert.Equal("complete", PlayerPrefs.GetString("mission0"));
        Assert.True(Game.Shown("MissionComplete"));
        // The MissionComplete notice is gone within a second.
        Game.Do("wait 1");
        Assert.False(Game.Shown("MissionComplete"));
    }

    [Fact]
    public void TheChosenBallColoursOrTexturesTheBall()
    {
        // Ball 4 is coloured gold (255, 215, 0). Ball 15 gets a texture instead.
        Game.Start(() => PlayerPrefs.SetInt("ball", 4));
        var renderer = Game.Play().GetComponent<Renderer>();
        Assert.Equal((Color)new Color32(255, 215, 0, 255), renderer.material.color);

        Game.Start(() => PlayerPrefs.SetInt("ball", 15));
        Assert.Equal("BallTexture15", Game.Play().GetComponent<Renderer>().material.mainTexture.name);
    }
}
