// Stand-in for the services Unity reaches that are not here (Audio mixer, Analytics, Social):
// plain own code. A mixer keeps its values; an analytics event is written to the console; the
// social platform refuses sign-in, as no game service is here, unless a test's own call allows
// it, and records what a signed-in player reports and opens.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();

        public bool SetFloat(string n, float value) { m_Values[n] = value; return true; }
        public bool GetFloat(string n, out float value) { return m_Values.TryGetValue(n, out value); }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, object> kv in eventData) parts.Add(kv.Key + "=" + kv.Value);
            Console.WriteLine("Analytics: " + customEventName + " {" + string.Join(", ", parts) + "}");
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ILeaderboard
    {
        string id { get; set; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }

    /// <summary>The platform on this machine: sign-in is refused unless allowed, and what a signed-in player reports is kept.</summary>
    public class Local : ISocialPlatform, ILocalUser
    {
        /// <summary>Only a test's own call sets it: no game service is here to sign in to.</summary>
        public bool signInAllowed;
        public readonly List<KeyValuePair<string, long>> reportedScores = new List<KeyValuePair<string, long>>();
        public int leaderboardShown;

        public bool authenticated { get; private set; }
        public ILocalUser localUser { get { return this; } }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = signInAllowed;
            callback(authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated) reportedScores.Add(new KeyValuePair<string, long>(board, score));
            callback(authenticated);
        }

        public void ShowLeaderboardUI()
        {
            if (authenticated) leaderboardShown++;
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform s_Active;

        public static ISocialPlatform Active
        {
            get { return s_Active ?? (s_Active = new Local()); }
            set { s_Active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}
