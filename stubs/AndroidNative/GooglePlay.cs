// Stand-in for the Google Play Games sign-in and leaderboard plug-in (namespace UnionAssets.FLE): own
// code, nothing leaves the machine. connect() signs in at once, and the leaderboards are kept here, in
// memory, with this player's submitted scores.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnionAssets.FLE
{
    public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }
    public enum GPBoardTimeSpan { ALL_TIME, WEEK }
    public enum GPCollectionType { PUBLIC }

    /// <summary>One object of T for the whole run, made on first use and kept across scene loads.</summary>
    public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T current;

        public static T instance
        {
            get
            {
                if (current == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    current = go.AddComponent<T>();
                }
                return current;
            }
        }

        public static bool HasInstance => current != null;
    }

    public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
    {
        readonly Dictionary<string, List<Action>> listeners = new Dictionary<string, List<Action>>();
        bool connected;

        public static GPConnectionState state =>
            HasInstance && instance.connected ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED;

        public void addEventListener(string eventName, Action handler)
        {
            if (!listeners.TryGetValue(eventName, out List<Action> list)) listeners[eventName] = list = new List<Action>();
            list.Add(handler);
        }

        public void removeEventListener(string eventName, Action handler)
        {
            if (listeners.TryGetValue(eventName, out List<Action> list)) list.Remove(handler);
        }

        /// <summary>Signs in at once and tells the "player_connected" listeners.</summary>
        public void connect()
        {
            connected = true;
            if (listeners.TryGetValue("player_connected", out List<Action> list))
                foreach (Action a in list.ToArray()) a();
        }
    }

    public class GooglePlayerTemplate
    {
        public string name;
    }

    public class GooglePlayResult { }
    public class GP_GamesResult { }

    public class GPScore
    {
        public long score;
        public long rank;
    }

    public class GPLeaderBoard
    {
        internal readonly List<(long score, DateTime when)> scores = new List<(long, DateTime)>();

        /// <summary>The best score submitted in the span (WEEK: the last 7 days) and its rank among the
        /// scores this board holds; score and rank 0 when there is none.</summary>
        public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection)
        {
            DateTime since = span == GPBoardTimeSpan.WEEK ? DateTime.Now.AddDays(-7) : DateTime.MinValue;
            long[] held = scores.Where(s => s.when >= since).Select(s => s.score).ToArray();
            if (held.Length == 0) return new GPScore();
            long best = held.Max();
            return new GPScore { score = best, rank = 1 + held.Count(s => s > best) };
        }
    }

    public class GooglePlayManager : SA_Singleton<GooglePlayManager>
    {
        readonly Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();
        public static event Action<GP_GamesResult> ActionScoreSubmited;
        public static event Action<GooglePlayResult> ActionScoreRequestReceived;
        public GooglePlayerTemplate player = new GooglePlayerTemplate { name = "Player" };

        public GPLeaderBoard GetLeaderBoard(string leaderboardId)
        {
            if (!boards.TryGetValue(leaderboardId, out GPLeaderBoard board))
                boards[leaderboardId] = board = new GPLeaderBoard();
            return board;
        }

        public void SubmitScoreById(string leaderboardId, long score)
        {
            GetLeaderBoard(leaderboardId).scores.Add((score, DateTime.Now));
            ActionScoreSubmited?.Invoke(new GP_GamesResult());
        }

        public void LoadPlayerCenteredScores(string leaderboardId, GPBoardTimeSpan span, GPCollectionType collection, int maxResults)
        {
            GetLeaderBoard(leaderboardId);
            ActionScoreRequestReceived?.Invoke(new GooglePlayResult());
        }

        /// <summary>Prints the board: each score this player submitted, best first.</summary>
        public void ShowLeaderBoardById(string leaderboardId)
        {
            Debug.Log("Leaderboard " + leaderboardId);
            int rank = 1;
            foreach (var s in GetLeaderBoard(leaderboardId).scores.OrderByDescending(s => s.score))
                Debug.Log($"{rank++}. {player.name} {s.score} {s.when:yyyy-MM-dd}");
        }
    }
}
