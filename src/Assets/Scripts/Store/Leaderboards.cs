using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

public class Leaderboards : MonoBehaviour
{
    public static int onMenuScene = 1;

    public void Awake()
    {
#if UNITY_ANDROID
        if (!Social.localUser.authenticated)
        {
            if(onMenuScene == 1)
            {
                PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();

                PlayGamesPlatform.DebugLogEnabled = true;
                PlayGamesPlatform.InitializeInstance(config);
                PlayGamesPlatform.Activate();

                SignIn();
            }
        }
#endif
        onMenuScene = 0;

    }

    public void ShowLeaderBoardUI()
    {
#if UNITY_ANDROID
        Social.ShowLeaderboardUI();
#endif
    }

    public void SignIn()
    {
#if UNITY_ANDROID
        Social.localUser.Authenticate((bool success) => { });
#endif
    }

    public void AddScoreToLeaderBoard(long score)
    {
#if UNITY_ANDROID
        Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) => { });
#endif
    }


}
