using System.Reflection;
using DallenexAPI;
using UnityEngine;
using Xunit;

public class MultiplayerTests : HostTest
{
	[Fact]
	public void MultiplayerChallenges()
	{
		Make<AwakeDallenex>();
		JungleJoeExtension extension = (JungleJoeExtension)DallenexOverlay.instance.extension;
		DallenexClientAPI client = DallenexClientAPI.instance;

		GameWindow first = Scene();
		Seconds(0.5f);
		Run(first);
		Seconds(1f);
		first.playerMovement.RecordTimedGhostEvent("p", "1");
		Seconds(1f);
		first.playerMovement.RecordTimedGhostEvent("b", "10");
		first.playerMovement.currentTotalScore = 400;
		GameOver(first);
		Assert.Equal(400, PlayerPrefs.GetInt("totalCoins"));
		Assert.True(Printed("Dallenex: SaveGhostRequest SUCCESS"));
		Ghost ghost = client.ghosts[0].ghost;
		Assert.Equal(400, ghost.rating);
		Assert.Equal("+50 Coins\n+1 Exp", extension.GhostReward(ghost));

		first.Close();
		GameWindow second = Scene();
		Seconds(0.1f);
		extension.PlayGhost(ghost);
		Assert.Same(client.ghosts[0], second.ghostData);
		Assert.False(DallenexOverlay.instance.loaderShown);
		Assert.Equal(50, second.myWinCoinBonus);
		Assert.True(second.showingSingleUpgradesScreen);
		Assert.Equal("Player", second.opponentName.text);

		Run(second);
		DallenexOpponentScoreCalculator opponent = second.dallenexOpponentScoreCalculator;
		Assert.Equal("400", opponent.opponenetFinalScore.text);
		Seconds(1.1f);
		Assert.Equal(1f, opponent.opponentBonusScoreMultiplier);
		Assert.Equal(second.playerMovement.balloonCoins, opponent.opponentCoins);
		Seconds(1f);
		Assert.Equal(second.playerMovement.balloonCoins + 2 * second.playerMovement.birdCoins, opponent.opponentCoins);
		DallenexFaceManager face = second.characterManager.dallenexFaceManager;
		Assert.Equal("Face(Clone)", face.charFace.name);
		Assert.True(face.dallenexFaceBox.renderer.enabled);

		second.playerMovement.currentTotalScore = 401;
		GameOver(second);
		Assert.True(opponent.wonChallenge);
		Assert.Equal(1, PlayerPrefs.GetInt("timesWon1"));
		Assert.Equal(400 + 401 + 50, PlayerPrefs.GetInt("totalCoins"));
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
		Make<AwakeDallenex>();
		JungleJoeExtension extension = (JungleJoeExtension)DallenexOverlay.instance.extension;
		DallenexUser rival = new DallenexUser { id = 7, name = "Rival" };
		Ghost ghost = new Ghost { id = 3, rating = 3000, user = rival };
		DallenexClientAPI.instance.userManager.localUser.progress.rank = 10;
		Assert.Equal(50, extension.GetCoinGain(new Ghost { rating = 200 }));
		Assert.Equal(10000, extension.GetCoinGain(new Ghost { rating = 200000 }));
		Assert.Equal(70, extension.GetExpGain(new Ghost { rating = 5000 }));
		Assert.Equal(10, extension.GetExpGain(new Ghost { rating = 100 }));
		Assert.Equal("+300 Coins\n+42 Exp", extension.GhostReward(ghost));

		extension.GhostComplete(ghost, false);
		Assert.Equal(0, PlayerPrefs.GetInt("totalCoins", 0));
		Assert.Equal("+300 Coins\n+42 Exp", extension.GhostReward(ghost));
		extension.GhostComplete(ghost, true);
		Assert.Equal(300, PlayerPrefs.GetInt("totalCoins", 0));
		Assert.Equal(42, DallenexClientAPI.instance.userManager.localUser.progress.exp);

		JungleJoeExtension later = new JungleJoeExtension();
		Assert.Equal("Waiting\nOn User", later.GhostReward(ghost));
		Assert.Equal("+300 Coins\n+42 Exp", later.GhostReward(new Ghost { id = 4, rating = 3000, user = rival }));
		PvP pvp = new PvP { theirGhost = ghost };
		Assert.Equal("+300 Coins\n+42 Exp", later.PvPReward(pvp));
		later.PvPComplete(pvp, true);
		Assert.Equal("Waiting\nOn User", extension.PvPReward(pvp));
		Assert.Equal(0, extension.GetWorldChallengeRating());
		PlayerPrefs.SetFloat("bestScore", 1234f);
		Assert.Equal(1234, extension.GetWorldChallengeRating());
	}

	[Fact]
	public void LoadingRefusesSecondTap()
	{
		Make<AwakeDallenex>();
		JungleJoeExtension extension = (JungleJoeExtension)DallenexOverlay.instance.extension;
		DallenexClientAPI client = DallenexClientAPI.instance;
		DallenexUser rival = new DallenexUser { id = 7, name = "Rival" };
		GhostData stored = new GhostData { ghost = new Ghost { id = 5, rating = 900, user = rival }, data = "{}" };
		client.ghosts.Add(stored);
		GameWindow window = Scene();
		Seconds(0.1f);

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
		Make<AwakeDallenex>();
		JungleJoeExtension extension = (JungleJoeExtension)DallenexOverlay.instance.extension;
		DallenexClientAPI client = DallenexClientAPI.instance;
		DallenexUser rival = new DallenexUser { id = 7, name = "Rival" };
		PvP invite = new PvP { theirGhost = new Ghost { id = 0, user = rival }, isFirstGame = true };

		GameWindow first = Scene();
		Seconds(0.1f);
		extension.PlayPvP(invite);
		Assert.Empty(client.requests);
		Assert.Same(invite, first.currentPvP);
		Assert.Null(first.ghostData);
		Run(first);
		first.playerMovement.currentTotalScore = 300;
		GameOver(first);
		SavePvPRequest saved = (SavePvPRequest)client.requests.Find(r => r is SavePvPRequest);
		Assert.Equal(7, saved.userId);
		Assert.DoesNotContain(client.requests, r => r is SaveGhostRequest);
		Assert.Equal("Waiting\nOn User", extension.PvPReward(invite));

		GhostData reply = new GhostData { ghost = new Ghost { id = 8, rating = 2000, user = rival }, data = saved.json };
		client.ghosts.Add(reply);
		PvP answer = new PvP { theirGhost = reply.ghost };
		first.Close();
		GameWindow second = Scene();
		Seconds(0.1f);
		extension.PlayPvP(answer);
		Assert.Same(reply, second.ghostData);
		Assert.Equal(200, second.myWinCoinBonus);
		Run(second);
		second.playerMovement.currentTotalScore = 300;
		GameOver(second);
		Assert.False(second.playerMovement.wonPvp);
		Assert.Equal("+200 Coins\n+1 Exp", extension.PvPReward(answer));
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	// A game scene as the level holds it: the window with the player, the opponent's calculator and
	// the character builder under it.
	static GameWindow Scene()
	{
		if (GameObject.Find("GlobalRankTextOutput") == null) {
			new GameObject("GlobalRankTextOutput").AddComponent<tk2dTextMesh>();
		}
		GameWindow window = Make<GameWindow>();
		PlayerMovement player = Make<PlayerMovement>(p => p.gameWindow = window);
		DallenexOpponentScoreCalculator opponent = Make<DallenexOpponentScoreCalculator>(o => { o.gameWindow = window; o.playerMovement = player; });
		GameObject face = new GameObject("Face");
		face.SetActive(false);
		Part(face, "Mouth");
		Part(face, "Eyes");
		window.playerMovement = player;
		player.extraLifePowerupImage = Make<ActivePowerupsInGame>(a => { a.playerMovement = player; a.gameObject.AddComponent<tk2dSprite>(); });
		window.dallenexOpponentScoreCalculator = player.dallenexOpponentScoreCalculator = opponent;
		window.shopWindowUpgradesSingle = Make<ShopWindowUpgrades>(s => s.gameWindow = window);
		window.characterManager = Make<CharacterManager>(c => {
			c.gameWindow = window;
			c.playerMovement = player;
			c.characters = new GameObject[] { Character() };
			c.startingCharacterBalloonPop = Make<BalloonPop>();
			c.moveSideways2 = Make<MoveSideways2>(m => m.enabled = false);
			c.dallenexFaceManager = Make<DallenexFaceManager>(f => { f.dallenexOpponentScoreCalculator = opponent; f.characterFaces = new GameObject[] { face }; });
		});
		foreach (Component c in new Component[] { player, player.extraLifePowerupImage, opponent, window.shopWindowUpgradesSingle, window.characterManager, face.transform, window.characterManager.characters[0].transform }) {
			c.transform.parent = window.transform;
		}
		return window;
	}

	static GameObject Character()
	{
		GameObject character = new GameObject("Character");
		character.tag = "Character";
		foreach (string path in new[] { "Face/Eyes", "Face/Mouth", "LArm/SpearImage-NotThrown", "RArm", "LLeg", "RLeg", "SpareSpear1", "SpareSpear2" }) {
			GameObject parent = character;
			foreach (string name in path.Split('/')) {
				Transform child = parent.transform.Find(name);
				parent = child != null ? child.gameObject : Part(parent, name);
			}
		}
		Part(character, "InvincibilityEffect").AddComponent<ParticleEmitter>();
		return character;
	}

	static GameObject Part(GameObject parent, string name)
	{
		GameObject part = new GameObject(name);
		part.transform.parent = parent.transform;
		part.AddComponent<tk2dSprite>();
		return part;
	}

	// The run as the game starts it (CharacterManager builds the character and sets up the player),
	// paused so the host drives what happens in it.
	static void Run(GameWindow window)
	{
		window.characterManager.StartCoroutine("CreateCharacterInGame", 0);
		EngineHost.Step(6);
		window.playerMovement.PauseGame(true);
	}

	static void GameOver(GameWindow window)
	{
		typeof(PlayerMovement).GetMethod("OnGameOver", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.playerMovement, null);
		Seconds(2.1f);
	}
}
