/*
 * Turns Dallenex world ghosts and PvP matches into playable runs and rewards. Each reward label
 * and each play request first checks a per-mode GhostHistory, either world or pvp. A fresh request
 * shows a loader, asks the server for one ghost's data, and hands that data to the GameWindow in
 * OnGhostLoaded. PlayGhost, PlayPvP and OnGhostLoaded share the challengeIsBeingLoaded flag so
 * that only one load is in flight at a time.
 */
using UnityEngine;
using DallenexAPI;
using SimpleJSON;

public class JungleJoeExtension : DallenexExtension
{
	[HideInInspector]
	public int savedCoinBonus;
	[HideInInspector]
	public int savedExpGain;

	public readonly GhostHistory ghostHistoryWorld = new GhostHistory("world");
	public readonly GhostHistory ghostHistoryPvp = new GhostHistory("pvp");

	/// <summary>
	/// The flag is set just before a ghost request is sent and cleared in OnGhostLoaded. While it
	/// is set, PlayGhost and PlayPvP return without doing anything.
	/// </summary>
	private bool challengeIsBeingLoaded = false;

	public GameWindow gameWindow
	{
		get
		{
			// The window is looked up from the default WindowManager on every access rather than
			// stored.
			return WindowManager.defaultManager.getWindowOfType<GameWindow>();
		}
	}

	public override string GetFacebookIntroText ()
	{
		return "Find friends\nFriend leaderboards\nEarn bonus Coins\nEarn even more XP";
	}

	public override string GetWelcomeIntroText ()
	{
		return "Turn-based Multiplayer\nChallenge friends\nEarn bonus Coins+XP";
	}
	
	public override Advert GetAdvert ()
	{
		return null;
	}
	
	public override bool AllowGuests()
	{
		return false;
	}
	
	public override bool FacebookEnabled()
	{
		return false;
	}

	public int GetCoinGain(Ghost ghost)
	{
		int rating = ghost.rating;
		// The rating is divided as an integer and then clamped. For example, 1234 gives 123; 300
		// gives 30, which is raised to 50; and 200000 gives 20000, which is capped at 10000.
		int coins = rating / 10;
		coins = Mathf.Max(coins, 50);
		return Mathf.Min(coins, 10000);
	}
	
	public int GetExpGain(Ghost ghost)
	{
		float rating = ghost.rating;
		// The gain grows with the rating and with the square of the local user's rank. For
		// example, rating 2500 at rank 4 gives 0.5 × 0.7 × 16 = 5.6, which is truncated to 5.
		double exp = (rating / 5000f) * 0.7 * DallenexClientAPI.instance.userManager.localUser.progress.rank * DallenexClientAPI.instance.userManager.localUser.progress.rank;
		int expGain = (int)(exp);
		// The rank sets the minimum. For example, rating 500 at rank 3 gives 0.63, which truncates
		// to 0, so 3 is returned.
		return Mathf.Max(expGain, DallenexClientAPI.instance.userManager.localUser.progress.rank);
	}
	
	public int GetPvpCoinsForInvite()
	{
		return 100;
	}

	public override string GhostReward (Ghost ghost)
	{
		if (ghostHistoryWorld.GetPlayState(ghost) == GhostHistory.State.HasPlayed)
		{
			return "Waiting\nOn User";
		}
		else if ((ghostHistoryWorld.GetPlayState(ghost) == GhostHistory.State.PlayedOlder) || (ghostHistoryWorld.GetPlayState(ghost) == GhostHistory.State.NeverPlayed))
		{
			return "+"+GetCoinGain(ghost)+" Coins\n"+"+"+GetExpGain(ghost)+" Exp";
		}
		// This line is reached only when the play state is none of the three states checked above.
		return "This never gets returned";
	}

	public override string PvPReward (PvP pvp)
	{
		if (ghostHistoryPvp.GetPlayState(pvp.theirGhost) == GhostHistory.State.HasPlayed)
		{
			return "Waiting\nOn User";
		}
		else if ((ghostHistoryPvp.GetPlayState(pvp.theirGhost) == GhostHistory.State.PlayedOlder) || (ghostHistoryPvp.GetPlayState(pvp.theirGhost) == GhostHistory.State.NeverPlayed))
		{
			return "+"+GetCoinGain(pvp.theirGhost)+" Coins\n"+"+"+GetExpGain(pvp.theirGhost)+" Exp";
		}
		return "This never gets returned";
	}

	public override void PlayPvP (PvP pvp)
	{
		if (ghostHistoryPvp.GetPlayState(pvp.theirGhost) == GhostHistory.State.HasPlayed)
		{
			return;
		}
		else if ((ghostHistoryPvp.GetPlayState(pvp.theirGhost) == GhostHistory.State.PlayedOlder) || (ghostHistoryPvp.GetPlayState(pvp.theirGhost) == GhostHistory.State.NeverPlayed))
		{
			if (challengeIsBeingLoaded)
			{
				return;
			}
			// UsePvPData is called before any request is sent, so currentPvP is already set when
			// OnGhostLoaded runs.
			gameWindow.UsePvPData(pvp);
			// A first game has no opponent ghost to fetch, so the run starts at once with null
			// ghost data.
			if (!pvp.isFirstGame)
			{
				challengeIsBeingLoaded = true;
				DallenexOverlay.instance.ShowLoader("Loading ghost / challenge");
				DallenexAPI.DallenexClientAPI.instance.HandleRequest<GhostDataRequest, GhostDataRequestResult>(new GhostDataRequest(new int[] { pvp.theirGhost.id }), OnGhostLoaded);
				// The win bonuses are stored as soon as the request is sent, before its result
				// arrives.
				gameWindow.myWinCoinBonus = GetCoinGain(pvp.theirGhost);
				gameWindow.myWinExpBonus = GetExpGain(pvp.theirGhost);
			}
			else
			{
				DallenexOverlay.instance.HideLoader();
				DallenexOverlay.Close();
				gameWindow.UseGhostData(null);
			}
		}
	}

	public override void PlayGhost (Ghost ghost)
	{
		if (ghostHistoryWorld.GetPlayState(ghost) == GhostHistory.State.HasPlayed)
		{
			return;
		}
		else if ((ghostHistoryWorld.GetPlayState(ghost) == GhostHistory.State.PlayedOlder) || (ghostHistoryWorld.GetPlayState(ghost) == GhostHistory.State.NeverPlayed))
		{
			if (challengeIsBeingLoaded)
			{
				return;
			}
			challengeIsBeingLoaded = true;
			DallenexOverlay.instance.ShowLoader("Loading ghost / challenge");
			DallenexAPI.DallenexClientAPI.instance.HandleRequest<GhostDataRequest, GhostDataRequestResult>(new GhostDataRequest(new int[] { ghost.id }), OnGhostLoaded);
			gameWindow.myWinCoinBonus = GetCoinGain(ghost);
			gameWindow.myWinExpBonus = GetExpGain(ghost);
		}
	}

	private void OnGhostLoaded(GhostDataRequest request, GhostDataRequestResult result, RequestState state)
	{
		// The flag is cleared before the result is checked, so a failed or empty load still lets
		// the next play request through.
		challengeIsBeingLoaded = false;
		DallenexOverlay.instance.HideLoader();
		DallenexOverlay.Close();
		if (state.result == RequestState.Result.SUCCESS)
		{
			// Only one id was requested, so only the first entry is used. An empty list starts no
			// run.
			if (result.ghosts.Count > 0)
			{
				GhostData gd = result.ghosts[0];
				gameWindow.UseGhostData(gd);
			}
		}
		else if (gameWindow.currentPvP != null)
		{
			// A failed head-to-head load drops what PlayPvP set, so the next run is an ordinary one.
			gameWindow.currentPvP = null;
			gameWindow.usingDallenex = false;
		}
	}

	public override void GhostComplete (Ghost ghost, bool didWin)
	{
		if (didWin)
		{
			DallenexAPI.DallenexClientAPI.instance.HandleRequest<AddProgressRequest, AddProgressRequesttResult>(new AddProgressRequest(GetExpGain(ghost)), delegate (AddProgressRequest request, AddProgressRequesttResult result, RequestState state){return;});

			// Coins are added only to the local PlayerPrefs total, while experience goes to the
			// server through the request above, whose callback ignores its result.
			PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins", 0) + GetCoinGain(ghost));
			// Only wins are recorded, so a lost ghost keeps its play state and can be played
			// again.
			ghostHistoryWorld.RecordPlay(ghost);
		}
	}

	public override void PvPComplete (PvP pvp, bool didWin)
	{
		if (didWin)
		{
			// A PvP win only updates the pvp history. No coins or experience are granted here.
			ghostHistoryPvp.RecordPlay(pvp.theirGhost);
		}
	}

	public override int GetWorldChallengeRating ()
	{
		// The saved best score is read as a float and floored, so 1234.9 gives 1234. The result is
		// 0 if no score has been saved.
		return Mathf.FloorToInt(PlayerPrefs.GetFloat("bestScore", 0f));
	}
}
