// Stand-in for Unity's Social API (the platform's sign-in and leaderboard service), written for
// this project. There is no service here: sign-in is refused unless a test's own call lets the
// player in (Social.allowSignIn); a score report while nobody is signed in fails; what it is
// asked is logged and kept.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public void Authenticate(Action<bool> callback)
            {
                authenticated = allowSignIn;
                Debug.Log("[Social] sign-in " + (authenticated ? "accepted" : "refused"));
                callback(authenticated);
            }
        }

        static LocalUser user = new LocalUser();

        /// <summary>Set by tests only: lets the next sign-in through.</summary>
        public static bool allowSignIn;
        /// <summary>The scores accepted, as "board: score", and each time the leaderboard was shown.</summary>
        public static readonly List<string> reported = new List<string>();
        public static int leaderboardShown;

        public static ILocalUser localUser { get { return user; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated;
            Debug.Log("[Social] report " + score + " to " + board + (ok ? "" : ": refused, not signed in"));
            if (ok) reported.Add(board + ": " + score);
            callback(ok);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("[Social] show leaderboard" + (user.authenticated ? "" : ": not signed in"));
            if (user.authenticated) leaderboardShown++;
        }

        internal static void Reset()
        {
            user = new LocalUser();
            reported.Clear();
            leaderboardShown = 0;
        }
    }
}
