// Stand-in for the Google Play Games plug-in's PlayGamesPlatform; not Google's code. There is no
// account or server here: each call is printed.
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) =>
            Console.WriteLine("Google Play Games: initialized; no account or server here");

        public static void Activate() => Console.WriteLine("Google Play Games: activated as the Social platform");
    }
}
