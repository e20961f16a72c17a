/*
 * Checks the daily gift. The game reads the current time from the Date header of a web request,
 * and DateServer answers that request through the proxy that Game.Restart installs. Without a
 * DateServer the default proxy port has nothing behind it. The request then gets no answer, and
 * the gift reports no internet. A gift is due once 24 hours have passed since the stored PlayDate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A web server on loopback that answers every request with its Date header.
public sealed class DateServer : IDisposable
{
    /// <summary>
    /// Port 0 lets the system pick a free port, which is read back to build the proxy address.
    /// </summary>
    private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    public readonly DateTimeOffset Date = new DateTimeOffset(2026, 12, 10, 12, 0, 0, TimeSpan.Zero);

    public DateServer()
    {
        listener.Start();
        // This has to happen before Game.Start, which copies Game.Proxy into
        // HttpClient.DefaultProxy.
        Game.Proxy = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        Task.Run(async () =>
        {
            // Connections are served one at a time for as long as the listener runs. Each gets one
            // read of up to 4096 bytes, left unparsed, and one reply, then the connection is
            // closed.
            while (true)
            {
                using var client = await listener.AcceptTcpClientAsync();
                var stream = client.GetStream();
                await stream.ReadAsync(new byte[4096]);
                // The "r" format writes the date in the form HTTP uses for Date headers.
                await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nDate: " + Date.ToString("r") + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
            }
        });
    }

    // PlayDate as the game stores it, that long before the server's date.
    public string Before(TimeSpan time) => Convert.ToString(Convert.ToDateTime(Date.ToString("r")) - time);

    public void Dispose()
    {
        listener.Stop();
        // Putting the default proxy back makes later tests get no answer again.
        Game.Proxy = "http://127.0.0.1:9";
    }
}

public class RewardTests
{
    /// <summary>
    /// Joins the names of the reward windows on screen, so one name means exactly one window is
    /// shown.
    /// </summary>
    static string Window() => string.Join(",", new[] { "Unclaimed", "Claimed", "NoInternet" }.Where(Game.Shown));

    [Fact]
    public void TheGiftBlinksWhenDueAndCollectAddsThirtyGemsOnceADay()
    {
        using var server = new DateServer();
        Game.Start(() => PlayerPrefs.SetInt("TotalGems", 5));
        var alphas = new HashSet<float>();
        // Forty 0.02 s frames cover 0.8 s, long enough to see the gift's alpha take both of its
        // values.
        for (int i = 0; i < 40; i++)
        {
            Game.Do("wait 0.02");
            alphas.Add(Game.Get<RawImage>("Gift").color.a);
        }
        Assert.Equal(2, alphas.Count);

        Game.Do("click Gift");
        Assert.Equal("Unclaimed", Window());
        Assert.False(Game.Get<Button>("Gift").interactable);
        Game.Do("click Collect");
        // 5 + 30 = 35, and PlayDate is set to the server's time.
        Assert.Equal(35, PlayerPrefs.GetInt("TotalGems"));
        Assert.Equal(server.Before(TimeSpan.Zero), PlayerPrefs.GetString("PlayDate"));
        Assert.False(Game.Shown("DailyReward"));
        Assert.True(Game.Get<Button>("Gift").interactable);
        // The menu's gem count climbs to the new total: 15 after one second, 35 after 3.2 s.
        Game.Do("wait 1");
        Assert.Contains("Gems: 15", Host.Show());
        Game.Do("wait 2.2");
        Assert.Contains("Gems: 35", Host.Show());

        // Restarting on the same PlayerPrefs, with the same server date, finds the reward already
        // claimed.
        Game.Restart();
        Game.Do("click Gift");
        Assert.Equal("Claimed", Window());
        Game.Do("click Close");
        Assert.False(Game.Shown("DailyReward"));
        Assert.True(Game.Get<Button>("Gift").interactable);
        Assert.Contains("Gems: 35", Host.Show());
    }

    [Fact]
    public void WithNoDateFromTheWebTheGiftSaysNoInternetConnection()
    {
        Game.Start();
        Game.Do("click Gift");
        Assert.Equal("NoInternet", Window());
    }

    [Fact]
    public void ARewardIsDueADayAfterTheLastOneAndNotBefore()
    {
        using var server = new DateServer();
        // Exactly 24 hours before the server's date is due, and 23 hours is not.
        Game.Start(() => PlayerPrefs.SetString("PlayDate", server.Before(TimeSpan.FromHours(24))));
        Game.Do("click Gift");
        Assert.Equal("Unclaimed", Window());

        Game.Start(() => PlayerPrefs.SetString("PlayDate", server.Before(TimeSpan.FromHours(23))));
        Game.Do("click Gift");
        Assert.Equal("Claimed", Window());
    }
}
