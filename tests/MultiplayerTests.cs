/*
 * Plays ghost challenges and PvP games through the client singleton. The constructor starts the
 * overlay by making AwakeDallenex, keeps its game extension and the client, and turns the
 * instructions off. Tests run real game windows from RunScene, finish them with RunToTheEnd, and
 * check the saved ghosts, coin and experience rewards, the reward strings and the requests the
 * client recorded. A reward string turns to a waiting text once that ghost or PvP has been won,
 * even for a new extension instance. The record of payouts is therefore not held by one extension
 * object.
 */
using DallenexAPI;
using UnityEngine;
using Xunit;

public class MultiplayerTests : HostTest
{
	JungleJoeExtension extension;
	DallenexClientAPI client;
	/// <summary>
	/// The other user, id 7, whose ghosts are played; the PvP save must be addressed to this id.
	/// </summary>
	DallenexUser rival = new DallenexUser { id = 7, name = "Rival" };

	public MultiplayerTests()
	{
		Make<AwakeDallenex>();
		extension = (JungleJoeExtension)DallenexOverlay.instance.extension;
		client = DallenexClientAPI.instance;
		PlayerPrefs.SetInt("instructions", 0);
	}

	// The runner jumps for the given time, then stops and runs until the last life is lost.
	static int RunToTheEnd(GameWindow window, float jumping)
	{
		PlayerMovement pm = window.playerMovement;
		RunTests.Jumping(pm, jumping);
		GameOverTests.Until(() => window.showingGameOverScreen);
		EngineHost.Step(2);
		return pm.currentTotalScore;
	}

	// From the game-over screen to character select with the challenges open, as its multiplayer
	// button goes.
	static GameWindow ChallengeAnother(GameWindow window)
	{
		Tap(window.multiplayerGameOverButton);
		Seconds(0.3f);
		// The button must lead to a new window built by the loader, not back to the old one.
		Assert.True(RunScene.window != window && RunScene.window.showingDallenexChallengeScreen);
		return RunScene.window;
	}

	[Fact]
	public void MultiplayerChallenges()
	{
		PlayerPrefs.SetInt("lastChar", 8);
		PlayerPrefs.SetInt("totalCoins", 2000);
		GameWindow first = RunScene.Play(100);
		RunTests.SpearAt(first.inGameObjectManager.inGameObjects2[0], 0, 2.9f);
		// With no jumping the runner meets the obstacles, so the run ends, and its score becomes
		// the saved ghost's rating.
		int recorded = RunToTheEnd(first, 0);
		Assert.Equal(2000 + recorded, PlayerPrefs.GetInt("totalCoins"));
		Assert.True(Printed("Dallenex: SaveGhostRequest SUCCESS"));
		Ghost ghost = client.ghosts[0].ghost;
		Assert.Equal(recorded, ghost.rating);
		// This low rating pays the 50-coin minimum that GetCoinGain also gives for a rating of
		// 200.
		Assert.Equal("+50 Coins\n+1 Exp", extension.GhostReward(ghost));

		// RunScene builds each window with the chance last set, so obstacles are off for the next
		// window and the second run lasts while jumping.
		RunScene.obstacleChance = 0;
		GameWindow second = ChallengeAnother(first);
		extension.PlayGhost(ghost);
		// PlayGhost puts the stored GhostData on the window and opens its upgrades screen, with a
		// win bonus equal to the ghost's coin reward.
		Assert.Same(client.ghosts[0], second.ghostData);
		Assert.Equal(50, second.myWinCoinBonus);
		Assert.True(second.showingSingleUpgradesScreen);
		Assert.Equal("Player", second.opponentName.text);
		RunScene.Started();
		DallenexOpponentScoreCalculator opponent = second.dallenexOpponentScoreCalculator;
		Assert.Equal(recorded.ToString(), opponent.opponenetFinalScore.text);
		Assert.Equal("Face(Clone)", second.characterManager.dallenexFaceManager.charFace.name);
		RunTests.Jumping(second.playerMovement, 1);
		Assert.Equal(1f, opponent.opponentBonusScoreMultiplier);
		// The opponent's running total is this run's rounded distance plus the opponent's rounded
		// bonus plus the 50 win coins.
		Assert.Equal(Mathf.Round(second.playerMovement.distanceTraveled) + Mathf.Round(opponent.opponentCurrentBonusScore) + 50, opponent.opponentTotalCoins);

		// Twenty seconds of jumping beat the ghost. The opponent's replay must stop within 10 of
		// the recorded score.
		int mine = RunToTheEnd(second, 20);
		Assert.Equal(0f, opponent.opponentBonusScoreMultiplier);
		Assert.Equal(50f, opponent.opponentCoins);
		Assert.InRange(opponent.opponentTotalCoins, recorded - 10, recorded + 10);
		Assert.True(mine > recorded && opponent.wonChallenge);
		Assert.Equal(1, PlayerPrefs.GetInt("timesWon1"));
		// The win adds this run's score plus the 50 bonus to the earlier coins, counts one win and
		// one exp, and marks the ghost as paid, so replaying it sends no request.
		Assert.Equal(2000 + recorded + mine + 50, PlayerPrefs.GetInt("totalCoins"));
		Assert.Equal(1, client.userManager.localUser.progress.exp);
		Assert.Equal("Waiting\nOn User", extension.GhostReward(ghost));
		int requests = client.requests.Count;
		extension.PlayGhost(ghost);
		Assert.Equal(requests, client.requests.Count);
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	[Fact]
	public void RewardsFollowHistoryAndRank()
	{
		// At rank 10 a rating of 3000 pays 300 coins and 42 exp. The asserts below pin the low and
		// high ends: 50 and 10000 coins, 10 and 70 exp.
		Ghost ghost = new Ghost { id = 3, rating = 3000, user = rival };
		client.userManager.localUser.progress.rank = 10;
		Assert.Equal(50, extension.GetCoinGain(new Ghost { rating = 200 }));
		Assert.Equal(10000, extension.GetCoinGain(new Ghost { rating = 200000 }));
		Assert.Equal(70, extension.GetExpGain(new Ghost { rating = 5000 }));
		Assert.Equal(10, extension.GetExpGain(new Ghost { rating = 100 }));
		Assert.Equal("+300 Coins\n+42 Exp", extension.GhostReward(ghost));

		// A loss pays nothing and leaves the reward open; a win pays and closes it.
		extension.GhostComplete(ghost, false);
		Assert.Equal(0, PlayerPrefs.GetInt("totalCoins", 0));
		Assert.Equal("+300 Coins\n+42 Exp", extension.GhostReward(ghost));
		extension.GhostComplete(ghost, true);
		Assert.Equal(300, PlayerPrefs.GetInt("totalCoins", 0));
		Assert.Equal(42, client.userManager.localUser.progress.exp);

		// A new extension still sees ghost 3 as paid but not ghost 4. A PvP won through it reads
		// as paid from the first extension too.
		JungleJoeExtension later = new JungleJoeExtension();
		Assert.Equal("Waiting\nOn User", later.GhostReward(ghost));
		Assert.Equal("+300 Coins\n+42 Exp", later.GhostReward(new Ghost { id = 4, rating = 3000, user = rival }));
		PvP pvp = new PvP { theirGhost = ghost };
		Assert.Equal("+300 Coins\n+42 Exp", later.PvPReward(pvp));
		later.PvPComplete(pvp, true);
		Assert.Equal("Waiting\nOn User", extension.PvPReward(pvp));
		// The world challenge rating follows the stored best score, and is 0 when there is none.
		Assert.Equal(0, extension.GetWorldChallengeRating());
		PlayerPrefs.SetFloat("bestScore", 1234f);
		Assert.Equal(1234, extension.GetWorldChallengeRating());
	}

	[Fact]
	public void LoadingRefusesSecondTap()
	{
		GhostData stored = new GhostData { ghost = new Ghost { id = 5, rating = 900, user = rival }, data = "{}" };
		client.ghosts.Add(stored);
		GameWindow window = RunScene.Load();

		// Held answers keep the first request pending, so the repeat ghost and the PvP must be
		// refused while the loader shows.
		client.holdAnswers = true;
		extension.PlayGhost(stored.ghost);
		extension.PlayGhost(stored.ghost);
		extension.PlayPvP(new PvP { theirGhost = stored.ghost });
		Assert.Single(client.requests);
		Assert.Null(window.currentPvP);
		Assert.True(DallenexOverlay.instance.loaderShown);
		client.AnswerHeld();
		Assert.False(DallenexOverlay.instance.loaderShown);
		Assert.Same(stored, window.ghostData);
		Assert.Equal("Rival", window.opponentName.text);

		client.holdAnswers = false;
		window.ghostData = null;
		// A ghost the client doesn't hold fails: the loader must close and the window keep no
		// ghost, yet a valid ghost still loads afterwards.
		extension.PlayGhost(new Ghost { id = 99, rating = 900, user = rival });
		Assert.True(Printed("GhostDataRequest FAILED"));
		Assert.False(DallenexOverlay.instance.loaderShown);
		Assert.Null(window.ghostData);
		extension.PlayGhost(stored.ghost);
		Assert.Same(stored, window.ghostData);
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	[Fact]
	public void PvPChallenges()
	{
		PlayerPrefs.SetInt("earntOverMultiplayerCoinRequirement", 1);
		// A first-game PvP fetches nothing: no request is made, and the window plays it without
		// GhostData.
		PvP invite = new PvP { theirGhost = new Ghost { id = 0, user = rival }, isFirstGame = true };
		GameWindow first = RunScene.Load();
		extension.PlayPvP(invite);
		Assert.Empty(client.requests);
		Assert.Same(invite, first.currentPvP);
		Assert.Null(first.ghostData);
		RunScene.Started();
		int theirs = RunToTheEnd(first, 3);
		Assert.True(first.playerMovement.wonPvp);
		// The run is saved as a PvP addressed to the rival, not as a ghost.
		SavePvPRequest saved = (SavePvPRequest)client.requests.Find(r => r is SavePvPRequest);
		Assert.Equal(7, saved.userId);
		Assert.DoesNotContain(client.requests, r => r is SaveGhostRequest);
		Assert.Equal("Waiting\nOn User", extension.PvPReward(invite));

		// The rival's reply carries the saved run as its data, so the second run plays against the
		// first.
		GhostData reply = new GhostData { ghost = new Ghost { id = 8, rating = 2000, user = rival }, data = saved.json };
		client.ghosts.Add(reply);
		PvP answer = new PvP { theirGhost = reply.ghost };
		GameWindow second = ChallengeAnother(first);
		// A failed fetch must leave the window out of multiplayer.
		extension.PlayPvP(new PvP { theirGhost = new Ghost { id = 99, user = rival } });
		Assert.True(Printed("GhostDataRequest FAILED"));
		Assert.True(second.currentPvP == null && !second.usingDallenex);
		extension.PlayPvP(answer);
		Assert.Same(reply, second.ghostData);
		// A rating of 2000 gives a 200-coin win bonus.
		Assert.Equal(200, second.myWinCoinBonus);
		RunScene.Started();
		int mine = RunToTheEnd(second, 0);
		// A lost PvP stays unpaid, so its reward string still shows.
		Assert.True(mine < theirs && !second.playerMovement.wonPvp);
		Assert.Equal("+200 Coins\n+1 Exp", extension.PvPReward(answer));
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	[Fact]
	public void AResurrectedChallengeKeepsItsGhostToGameOver()
	{
		GhostData stored = new GhostData { ghost = new Ghost { id = 5, rating = 900, user = rival }, data = "{\"header\":{\"finalScore\":\"900\", \"charNumber\":\"CHAR1\"},\"events\":[]}" };
		client.ghosts.Add(stored);
		GameWindow window = RunScene.Load();
		extension.PlayGhost(stored.ghost);
		// With resurrection bought, the first death opens a new window. The challenge must carry
		// over without the upgrades screen and reach game over showing both scores.
		window.playerMovement.boughtResurrectionUpgrade = true;
		RunScene.Started();
		GameOverTests.Until(() => RunScene.window != window);
		Seconds(0.2f);
		GameWindow again = RunScene.window;
		Assert.Same(stored, again.ghostData);
		Assert.False(again.showingSingleUpgradesScreen);
		int score = RunToTheEnd(again, 0);
		Assert.Equal(score.ToString(), again.totalCoinsThisPlayMPText.text);
		Assert.Equal("900", again.opponentTotalCoinsThisPlayText.text);
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}
}
