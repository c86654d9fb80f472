// Stand-in for the Dallenex online service SDK's play history (the SDK's client side, working): the last run played of each user, kept in PlayerPrefs under its name.
using System.Collections.Generic;
using UnityEngine;

namespace DallenexAPI
{
	public class GhostHistory
	{
		public enum State { NeverPlayed, HasPlayed, PlayedOlder }

		private string name;

		public GhostHistory(string name)
		{
			this.name = name;
		}

		public State GetPlayState(Ghost ghost)
		{
			int playedId;
			if (!Load().TryGetValue(ghost.user.id, out playedId))
			{
				return State.NeverPlayed;
			}
			return playedId == ghost.id ? State.HasPlayed : State.PlayedOlder;
		}

		public void RecordPlay(Ghost ghost)
		{
			Dictionary<int, int> played = Load();
			played[ghost.user.id] = ghost.id;
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<int, int> pair in played)
			{
				pairs.Add(pair.Key + ":" + pair.Value);
			}
			PlayerPrefs.SetString(name, string.Join(",", pairs.ToArray()));
		}

		// "userId:ghostId,userId:ghostId"
		private Dictionary<int, int> Load()
		{
			Dictionary<int, int> played = new Dictionary<int, int>();
			foreach (string pair in PlayerPrefs.GetString(name, "").Split(','))
			{
				if (pair.Length > 0)
				{
					string[] ids = pair.Split(':');
					played[int.Parse(ids[0])] = int.Parse(ids[1]);
				}
			}
			return played;
		}
	}
}
