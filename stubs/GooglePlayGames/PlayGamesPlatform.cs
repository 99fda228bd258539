// Stand-in for the Google Play Games sign-in service (GooglePlayGames.PlayGamesPlatform and its configuration).
// The service is not rebuilt: Authenticate answers from a setting of the host's (GPGS_SIGN_IN=accept, or
// PlayGamesPlatform.SignInAnswer), refused by default as there is no account here. It records what it was asked.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool SignInAnswer = Environment.GetEnvironmentVariable("GPGS_SIGN_IN") == "accept";
        public static bool DebugLogEnabled;
        static PlayGamesPlatform instance;
        public static PlayGamesPlatform Instance { get { if (instance == null) instance = new PlayGamesPlatform(); return instance; } }

        bool signedIn;
        public PlayGamesClientConfiguration Configuration { get; private set; }
        // What the service was asked, in order, so a run can print it.
        public readonly List<string> Calls = new List<string>();
        public readonly List<string> Unlocked = new List<string>();

        public static void InitializeInstance(PlayGamesClientConfiguration config) { instance = new PlayGamesPlatform { Configuration = config }; }
        public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get { return signedIn; } }
        public void Authenticate(Action<bool> callback)
        {
            signedIn = SignInAnswer;
            Record("authenticate: " + (signedIn ? "signed in" : "refused"));
            callback(signedIn);
        }
        public void SignOut() { signedIn = false; Record("sign out"); }
        public void ShowAchievementsUI() { Record("show achievements"); }
        public void ReportProgress(string id, double progress, Action<bool> callback)
        {
            if (signedIn && progress >= 100.0 && !Unlocked.Contains(id)) Unlocked.Add(id);
            Record("report " + id + " " + progress + ": " + (signedIn ? "ok" : "not signed in"));
            callback(signedIn);
        }
        void Record(string call) { Calls.Add(call); Debug.Log("[play games] " + call); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}
