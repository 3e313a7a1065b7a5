// Stand-in for the Google Play games plug-in's GooglePlayManager, GPLeaderBoard and GPScore: leaderboards and
// achievements of Play Games. There is no server and no other player: scores the signed-in player submits
// are kept in memory and ranked per time span (higher is better, daily and weekly boards follow the Pacific
// day as the service does); results come on the next frame, as from the service.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static event Action<GP_LeaderboardResult> ActionScoreSubmited;
	public static event Action<GP_LeaderboardResult> ActionScoresListLoaded;

	/// The signed-in player.
	public GooglePlayerTemplate player = new GooglePlayerTemplate { name = "Player" };

	// Service side: every submitted score per leaderboard id. Device side: the boards loaded so far.
	Dictionary<string, List<GPScore>> submitted = new Dictionary<string, List<GPScore>>();
	Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();
	HashSet<string> unlocked = new HashSet<string>();
	Dictionary<string, int> steps = new Dictionary<string, int>();
	List<Action> pending = new List<Action>();

	static bool Connected { get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; } }

	static DateTime PacificNow { get { return DateTime.UtcNow.AddHours(-7); } }

	/// The board as last loaded, or null before its first load.
	public GPLeaderBoard GetLeaderBoard(string leaderboardId)
	{
		GPLeaderBoard board;
		return boards.TryGetValue(leaderboardId, out board) ? board : null;
	}

	public void SubmitScoreById(string leaderboardId, long score)
	{
		bool ok = Connected;
		if (ok)
		{
			if (!submitted.ContainsKey(leaderboardId)) submitted[leaderboardId] = new List<GPScore>();
			submitted[leaderboardId].Add(new GPScore(0, score, new GooglePlayerTemplate { name = player.name }, PacificNow));
		}
		pending.Add(() => Raise(ActionScoreSubmited, leaderboardId, ok));
	}

	/// Loads up to maxResults ranked entries of the span around the player (the top ones when the player has none).
	public void LoadPlayerCenteredScores(string leaderboardId, GPBoardTimeSpan span, GPCollectionType collection, int maxResults)
	{
		bool ok = Connected;
		pending.Add(() =>
		{
			if (ok)
			{
				List<GPScore> ranked = Ranked(leaderboardId, span);
				int me = ranked.FindIndex(s => s.Player.name == player.name);
				int start = Mathf.Clamp(me - maxResults / 2, 0, Mathf.Max(ranked.Count - maxResults, 0));
				if (!boards.ContainsKey(leaderboardId)) boards[leaderboardId] = new GPLeaderBoard();
				boards[leaderboardId].scores[span] = ranked.GetRange(start, Mathf.Min(maxResults, ranked.Count - start));
			}
			Raise(ActionScoresListLoaded, leaderboardId, ok);
		});
	}

	/// The service's own leaderboard screen: prints the board's all-time ranking.
	public void ShowLeaderBoardById(string leaderboardId)
	{
		Debug.Log("[Play Games] leaderboard " + leaderboardId);
		foreach (GPScore s in Ranked(leaderboardId, GPBoardTimeSpan.ALL_TIME))
			Debug.Log("[Play Games] " + s.Rank + ". " + s.Player.name + " " + s.LongScore);
	}

	/// The service's own achievements screen: prints the unlocked ones and the steps made.
	public void ShowAchievementsUI()
	{
		foreach (string id in unlocked) Debug.Log("[Play Games] unlocked " + id);
		foreach (KeyValuePair<string, int> kv in steps) Debug.Log("[Play Games] " + kv.Key + " steps " + kv.Value);
	}

	public void UnlockAchievementById(string achievementId)
	{
		if (Connected) unlocked.Add(achievementId);
	}

	public void IncrementAchievementById(string achievementId, int numsteps)
	{
		if (!Connected) return;
		int n;
		steps.TryGetValue(achievementId, out n);
		steps[achievementId] = n + numsteps;
	}

	void Update()
	{
		List<Action> now = new List<Action>(pending);
		pending.Clear();
		foreach (Action a in now) a();
	}

	void Raise(Action<GP_LeaderboardResult> action, string leaderboardId, bool ok)
	{
		if (action != null) action(new GP_LeaderboardResult { LeaderboardId = leaderboardId, IsSucceeded = ok });
	}

	/// Each player's best of the span, highest first (an earlier score wins a tie), ranked from 1.
	List<GPScore> Ranked(string leaderboardId, GPBoardTimeSpan span)
	{
		List<GPScore> all;
		if (!submitted.TryGetValue(leaderboardId, out all)) return new List<GPScore>();
		DateTime today = PacificNow.Date;
		DateTime from = span == GPBoardTimeSpan.TODAY ? today
			: span == GPBoardTimeSpan.WEEK ? today.AddDays(-(int)today.DayOfWeek) : DateTime.MinValue;
		return all.Where(s => s.time >= from)
			.GroupBy(s => s.Player.name)
			.Select(g => g.OrderByDescending(s => s.LongScore).ThenBy(s => s.time).First())
			.OrderByDescending(s => s.LongScore).ThenBy(s => s.time)
			.Select((s, i) => new GPScore(i + 1, s.LongScore, s.Player, s.time)).ToList();
	}
}

public class GPLeaderBoard
{
	internal Dictionary<GPBoardTimeSpan, List<GPScore>> scores = new Dictionary<GPBoardTimeSpan, List<GPScore>>();

	// The loaded entries of the span (one collection: the only player is in every one).
	List<GPScore> Loaded(GPBoardTimeSpan span)
	{
		List<GPScore> list;
		return scores.TryGetValue(span, out list) ? list : new List<GPScore>();
	}

	/// The loaded entry at that rank, or null when it is not loaded.
	public GPScore GetScore(int rank, GPBoardTimeSpan span, GPCollectionType collection)
	{
		return Loaded(span).Find(s => s.Rank == rank);
	}

	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection)
	{
		string me = GooglePlayManager.Instance.player.name;
		return Loaded(span).Find(s => s.Player.name == me);
	}
}

public class GPScore
{
	public int Rank { get; private set; }
	public long LongScore { get; private set; }
	public GooglePlayerTemplate Player { get; private set; }
	internal DateTime time;

	internal GPScore(int rank, long score, GooglePlayerTemplate player, DateTime time)
	{
		Rank = rank;
		LongScore = score;
		Player = player;
		this.time = time;
	}
}

public class GooglePlayerTemplate
{
	public string name;
}

public class GP_LeaderboardResult
{
	public string LeaderboardId;
	public bool IsSucceeded;
}

public enum GPBoardTimeSpan { ALL_TIME, WEEK, TODAY }

public enum GPCollectionType { GLOBAL }
