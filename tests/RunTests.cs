/*
 * Builds the game scene in code and plays it. RunScene registers builders for the game scene and
 * the loader scene, then opens the loader. Each time the game scene loads, Build creates a
 * GameWindow with its children, tuned values and placeholder prefabs, and stores the newest window
 * in a static field. RunTests then press the left half of the screen to jump and the right half to
 * throw spears, step frames, and check distance, score, lives, pickups and game over. Jumping and
 * SpearAt also drive the multiplayer runs.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using OT = InGameObject.ObjectType;

// The game scene "GameWindowNew" as the editor holds it: every object under the window, the tuned
// values the editor sets, and the prefabs (character, platform, pooled items, spear) as placeholders.
internal static class RunScene
{
	// The loader opens the game window on its upgrades screen; play starts the run. Each game
	// window the loader opens is built with the obstacle chance and runner last given.
	public static GameWindow window;
	/// <summary>
	/// These are static because the scene builder runs later, when the loader changes level, and
	/// reads them rather than Load's arguments.
	/// </summary>
	public static float obstacleChance;
	public static bool ai;

	public static GameWindow Play(float obstacleChance = 0, bool ai = false)
	{
		Load(obstacleChance, ai);
		// Play from the upgrades screen, then eight frames for the run to get going.
		HostTest.Tap(window.playFromUpgradesButton);
		EngineHost.Step(8);
		return window;
	}

	public static GameWindow Load(float obstacleChance = 0, bool ai = false)
	{
		RunScene.obstacleChance = obstacleChance;
		RunScene.ai = ai;
		// The lambda reads the static fields, so setting obstacleChance later changes every window
		// built afterwards.
		EngineHost.scenes["GameWindowNew"] = () => window = Build(RunScene.obstacleChance, RunScene.ai);
		EngineHost.scenes["GameLoadingWindowFromMainMenu"] = () => HostTest.Make<GameLoadingWindowFromMainMenu>();
		HostTest.Make<GameLoadingWindowFromMainMenu>().LoadMainGameWindow(false);
		// Three frames let the loader bring in the game scene and the new window start.
		EngineHost.Step(3);
		return window;
	}

	public static GameWindow Started()
	{
		// Assumes a window is already loaded and waiting on its upgrades screen.
		EngineHost.Step(3);
		HostTest.Tap(window.playFromUpgradesButton);
		EngineHost.Step(8);
		return window;
	}

	static GameWindow Build(float obstacleChance, bool ai)
	{
		GameWindow gw = HostTest.Make<GameWindow>(w => {
			// Each public GameObject[] field of the window gets one child named after the field,
			// so code that switches those groups finds an object.
			foreach (FieldInfo f in typeof(GameWindow).GetFields()) {
				if (f.FieldType == typeof(GameObject[])) {
					f.SetValue(w, new[] { Child(w.gameObject, f.Name) });
				}
			}
			// 24 matches the character and face arrays filled below.
			w.numberOfCharacters.defaultedValue = 24;
		});
		PlayerMovement pm = Under(gw, HostTest.Make<PlayerMovement>(p => {
			p.name = "PlayerMovement-FeetPos";
			p.feetPos = p.transform;
			p.gameWindowT = gw.transform;
			p.movementSpeedDF.defaultedValue = 15;
			p.yMovementSpeedDF.defaultedValue = 40;
			p.lengthOfTimeToJumpDF.defaultedValue = 0.3f;
			p.lengthOfTimeToDoubleJumpDF.defaultedValue = 0.5f;
			p.lengthOfInvincibilityDF.defaultedValue = 8;
			p.lengthOfInvincibilityWhenHurtDF.defaultedValue = 2;
			p.distanceTraveledMultiplierDF.defaultedValue = 1;
			p.balloonCoinsDF.defaultedValue = 50;
			p.birdCoinsDF.defaultedValue = 10;
			p.startWithMaxSpears.defaultedValue = true;
			p.runAnimSpeedModifier = 1;
			p.flashInterval = 0.1f;
			p.magicSpearThrowingDelay = 0.2f;
			p.spearPosPrefab = Prefab("SpearPos", s => s.AddComponent<MoveSidewaysSpear>());
			// All four spear prefabs share one placeholder. Its Tip child does the hit testing and
			// is tagged SpearTip, which is how SpearAt finds it.
			p.spearMalePrefab = p.spearFemalePrefab = p.spearMaleMagicPrefab = p.spearFemaleMagicPrefab = Prefab("Spear", s => {
				s.tag = "SpearAnim";
				s.AddComponent<Animation>();
				SpearHitTesting tip = Child(s, "Tip").AddComponent<SpearHitTesting>();
				tip.gameObject.tag = "SpearTip";
				tip.anim = s.animation;
			});
		}));
		FloorManager fm = Under(gw, HostTest.Make<FloorManager>(f => {
			// Platforms are 20 to 30 wide with gaps of 3 to 4; ARun checks the gap of at least 3
			// between each of the four.
			f.numberOfPlatforms = 4;
			f.playerMovement = pm;
			f.prefab = Prefab("Platform", p => p.AddComponent<GeekSpriteWorldSizing>()).transform;
			f.minSize = new Vector3(20, 5, 1);
			f.maxSize = new Vector3(30, 5, 1);
			f.minGap = new Vector3(3, 0, 0);
			f.maxGap = new Vector3(4, 0, 0);
			f.minY = -7;
			f.maxY = -3;
		}));
		InGameObjectManager igm = Under(gw, HostTest.Make<InGameObjectManager>(m => {
			m.gameWindow = gw;
			m.numberOfSpears = m.numberOfBirds = 2;
			// Every DefaultInt of the manager becomes 2 and every DefaultFloat 100, before the
			// three obstacle chances are set from the argument.
			foreach (FieldInfo f in typeof(InGameObjectManager).GetFields()) {
				if (f.GetValue(m) is DefaultInt count) {
					count.defaultedValue = 2;
				} else if (f.GetValue(m) is DefaultFloat chance) {
					chance.defaultedValue = 100;
				}
			}
			// Rocks, pillars and spiked balloons follow obstacleChance; the tests use 0 or 100.
			m.spawnChanceRock.defaultedValue = m.spawnChancePillar.defaultedValue = m.spawnChanceSpikedBalloon.defaultedValue = obstacleChance;
			m.rockPrefab = Pooled("Rock", "Obstacle", OT.ROCK);
			m.spikedBalloonsPrefab = Pooled("SpikedBalloon", "Obstacle", OT.SPIKEDBALLOON);
			m.standingWallsPrefab = Pooled("Pillar", "Obstacle", OT.STANDINGPILLAR);
			m.spearsPrefab = Pooled("WeaponSpear", "WeaponSpear", OT.WEAPONSPEAR);
			m.heartsPrefab = Pooled("Heart", "SpearableBalloon", OT.SPEARABLEHEART);
			m.pigsPrefab = Pooled("Pig", "SpearableBalloon", OT.SPEARABLEPIG);
			m.voodooPrefab = Pooled("Voodoo", "SpearableBalloon", OT.SPEARABLEVOODOO);
			m.birdsPrefab = Pooled("Bird", "SpearableFlying", OT.MOVINGBIRD);
			m.magicSpearPrefab = Pooled("MagicSpear", "MagicSpearBalloon", OT.MAGICSPEAR);
		}));
		CameraMovement cam = Under(gw, HostTest.Make<CameraMovement>(c => {
			c.name = "Main Camera";
			c.playerTransform = pm.transform;
			c.playerMovement = pm;
			c.differenceDivider = 2;
			c.minY = -5;
		}));
		MoveSideways2 trees = Under(gw, HostTest.Make<MoveSideways2>(m => {
			m.movesWithCamera = true;
			m.differenceDivider = 3;
			m.xMovementDivider = 2;
		}));
		Under(gw, HostTest.Make<MoveSideways>(m => {
			m.playerTransform = pm.transform;
			m.playerMovement = pm;
			m.differenceDivider = 4;
			m.xMovementDivider = 0.5f;
		}));
		Under(gw, HostTest.Make<BackgroundManager>(b => {
			b.prefab = Prefab("Background", null).transform;
			b.player = pm.transform;
			b.numberOfImages = 4;
			b.minSize = 40;
			b.maxSize = 50;
			b.maxGap = new Vector3(5, 0, 0);
		}));
		Child(gw.gameObject, "GlobalRankTextOutput").AddComponent<tk2dTextMesh>();
		Under(gw, HostTest.Make<ActivePowerupsInGame>(a => {
			a.gameObject.AddComponent<tk2dSprite>();
			a.upgradeTypeE = UpgradeType.MAGICSPEAR;
			a.playerMovement = pm;
		}));
		gw.playerMovement = pm;
		gw.floorManager = fm;
		gw.inGameObjectManager = igm;
		gw.globalCameraInputHandler1 = Under(gw, HostTest.Make<GlobalCameraInputHandler>());
		gw.shopWindowUpgradesSingle = Under(gw, HostTest.Make<ShopWindowUpgrades>(s => s.gameWindow = gw));
		gw.shopWindowUpgradesUnlim = Under(gw, HostTest.Make<ShopWindowUpgrades>(s => s.gameWindow = gw));
		// The window and the runner share one opponent calculator.
		gw.dallenexOpponentScoreCalculator = pm.dallenexOpponentScoreCalculator = Under(gw, HostTest.Make<DallenexOpponentScoreCalculator>(d => {
			d.gameWindow = gw;
			d.playerMovement = pm;
		}));
		gw.characterManager = Under(gw, HostTest.Make<CharacterManager>(c => {
			c.gameWindow = gw;
			c.playerMovement = pm;
			c.characters = new GameObject[24];
			// Every slot holds the same prefab, so any stored character number gets the same
			// placeholder.
			Array.Fill(c.characters, Prefab("Character", Character));
			c.charStart.position = pm.transform.position;
			c.inGameCharacterParent = Child(pm.gameObject, "Character parent");
			c.startingCharacterBalloonPop = Under(gw, HostTest.Make<BalloonPop>());
			c.moveSideways2 = trees;
			c.dallenexFaceManager = Under(gw, HostTest.Make<DallenexFaceManager>(f => {
				f.dallenexOpponentScoreCalculator = gw.dallenexOpponentScoreCalculator;
				f.characterFaces = new GameObject[24];
				Array.Fill(f.characterFaces, Prefab("Face", p => { Child(p, "Mouth").AddComponent<tk2dSprite>(); Child(p, "Eyes").AddComponent<tk2dSprite>(); }));
			}));
		}));
		pm.floorManager = fm;
		pm.inGameObjectManager = igm;
		pm.gameWindow = gw;
		pm.scoreRepositioner = Under(gw, HostTest.Make<ScoreRepositioner>(s => s.textMesh = pm.totalScoreText));
		// One balloon-pop object serves all four of the runner's pop effects.
		pm.pigPopBalloon = pm.lifeLostBalloonPop = pm.lavaBootsBalloonPop = pm.extraLifeBalloonPop = Under(gw, HostTest.Make<BalloonPop>());
		// Only an AI run gets an AiManager, set to play perfectly.
		if (ai) {
			pm.aiManager = Under(gw, HostTest.Make<AiManager>(a => {
				a.playerMovement = pm;
				a.floorManager = fm;
				a.perfectAi = true;
			}));
		}
		Under(gw, HostTest.Make<SetupGameWindow>(s => s.gameWindow = gw));
		return gw;
	}

	/// <summary>
	/// Parents the component under the window and returns it, so it can be assigned inline.
	/// </summary>
	static T Under<T>(GameWindow gw, T c) where T : Component
	{
		c.transform.parent = gw.transform;
		return c;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	// A prefab: the blank Resources placeholder, given its parts once.
	static GameObject Prefab(string name, Action<GameObject> parts)
	{
		GameObject prefab = (GameObject)Resources.Load(name);
		// The Renderer marks a placeholder that already has its parts. A second call with the same
		// name skips the parts, and that call's own parts are ignored.
		if (prefab.GetComponent<Renderer>() == null) {
			prefab.AddComponent<Renderer>();
			parts?.Invoke(prefab);
		}
		return prefab;
	}

	static void Character(GameObject c)
	{
		c.tag = "Character";
		c.AddComponent<Animation>();
		foreach (string part in new[] { "Face/Eyes", "Face/Mouth", "LArm", "RArm", "LLeg", "RLeg", "LArm/SpearImage-NotThrown" }) {
			// Face parts go under a Face child made on first use. The spear image goes under LArm,
			// which is made earlier in the list, so LArm must come before it.
			Transform parent = part.StartsWith("Face/") ? c.transform.Find("Face") ?? Child(c, "Face").transform : part.StartsWith("LArm/") ? c.transform.Find("LArm") : c.transform;
			// The name is the text after the slash, or the whole part when there is none, since
			// IndexOf then gives -1.
			GameObject sprite = Child(parent.gameObject, part.Substring(part.IndexOf('/') + 1));
			sprite.AddComponent<tk2dSprite>();
			sprite.AddComponent<Renderer>();
			sprite.tag = "CharacterRenderer";
		}
		c.transform.Find("LArm").gameObject.AddComponent<Animation>();
		foreach (string spare in new[] { "SpareSpear1", "SpareSpear2" }) {
			Child(c, spare).AddComponent<Renderer>();
			c.transform.Find(spare).gameObject.AddComponent<Animation>();
		}
		Child(c, "InvincibilityEffect").AddComponent<ParticleEmitter>();
	}

	static GameObject Pooled(string name, string tag, OT type)
	{
		return Prefab(name, p => {
			p.tag = tag;
			InGameObject o = p.AddComponent<InGameObject>();
			o.objectType = type;
			o.recycleOffset = 10;
			o.spriteAnim = p.AddComponent<Animation>();
			o.spriteToChange = p.AddComponent<tk2dSprite>();
			o.additionalAudioSource = p.AddComponent<AudioSource>();
			o.textTransform = p.transform;
			// Rocks get a child sprite that cycles two frames; birds get a sideways mover tied
			// back to their InGameObject.
			if (type == OT.ROCK) {
				o.cycleSpriteAnimation = Child(p, "Sprite").AddComponent<CycleSpriteAnimation>();
				o.cycleSpriteAnimation.gameObject.AddComponent<tk2dSprite>();
				o.cycleSpriteAnimation.spriteNames = new[] { "crab1", "crab2" };
			} else if (type == OT.MOVINGBIRD) {
				o.moveSideways = p.AddComponent<MoveSideways2>();
				o.moveSideways.bird = true;
				o.moveSideways.inGameObject = o;
				o.moveSideways.xMovementDivider = 3;
			}
		});
	}
}

public class RunTests : HostTest
{
	/// <summary>
	/// Screen points on the left and right halves: left jumps, right throws a spear.
	/// </summary>
	static readonly Vector3 left = new Vector3(200, 300, 0), right = new Vector3(800, 300, 0);

	// The player's thumb on the left half: a short held jump near each platform's edge.
	internal static void Jumping(PlayerMovement pm, float seconds)
	{
		// There are seconds * 60 passes of at least one frame each, and every jump adds 18 held
		// frames, so a run lasts longer than the time given.
		for (int f = 0; f < seconds * 60; f++) {
			// Jumps only when allowed and within 2 units of the far edge, pfXb, of the current
			// platform.
			if (pm.canJump && pm.feetPos.position.x > pm.floorManager.PlatformsPositionsArray[pm.currentPlatform].pfXb - 2) {
				EngineHost.PointerDown(left);
				EngineHost.Step(18);
				EngineHost.PointerUp();
			}
			EngineHost.Step(1);
		}
	}

	[Fact]
	public void ARun()
	{
		PlayerPrefs.SetInt("instructions", 0);
		GameWindow gw = RunScene.Play();
		PlayerMovement pm = gw.playerMovement;
		PlatformPositionsObject[] pfs = gw.floorManager.PlatformsPositionsArray;
		Assert.True(pm.hasSetupCharacter);
		Assert.Equal(2, gw.inGameObjectManager.inGameObjects1.Length);
		// Each of the first four platforms ends at least 3 before the next begins.
		Assert.All(new[] { 0, 1, 2 }, i => Assert.True(pfs[i].pfXb + 3 <= pfs[i + 1].pfXa));
		float firstEdge = pfs[0].pfXa;
		int placed = 0;
		// All four background images must lie at z 0.
		foreach (Transform bg in GameObject.Find("BackgroundManager").GetComponent<BackgroundManager>().parentOfBgImages) {
			Assert.Equal(0f, bg.position.z);
			placed++;
		}
		Assert.Equal(4, placed);

		Jumping(pm, 8);
		Assert.False(pm.died);
		// Passed platforms are moved forward, so the first entry now starts further on.
		Assert.True(pfs[0].pfXa > firstEdge);
		Assert.True(pm.currentTotalScore > 100);
		// With no pickups, the score is just the rounded distance.
		Assert.Equal(Mathf.Round(pm.distanceTraveled), pm.currentTotalScore);
		Assert.Equal(pm.currentTotalScore.ToString(), pm.totalScoreText.text);
		Assert.Contains(gw.floorManager.spearableBalloon, b => b.enabled);
		Assert.DoesNotContain(gw.floorManager.magicSpearBalloon, b => b.enabled);

		// Pause must hold the runner still for a second, and resume must move it again within a
		// tenth.
		Tap(gw.pauseBtn);
		float x = pm.transform.position.x;
		Seconds(1);
		Assert.Equal(x, pm.transform.position.x);
		Tap(gw.resumeBtn);
		Seconds(0.1f);
		Assert.True(pm.transform.position.x > x);

		// Without jumping the runner dies and the run ends, adding the score to coins.
		Seconds(6);
		Assert.True(pm.died);
		Assert.True(gw.showingGameOverScreen);
		Assert.Equal(pm.currentTotalScore, PlayerPrefs.GetInt("totalCoins"));
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	static float Peak(PlayerMovement pm, int frames)
	{
		// The highest y over the frames, taken after each step.
		float peak = float.MinValue;
		for (int f = 0; f < frames; f++) {
			EngineHost.Step(1);
			peak = Math.Max(peak, pm.transform.position.y);
		}
		return peak;
	}

	[Fact]
	public void JumpFollowsTheHoldAndDoublesOnceInTheAir()
	{
		PlayerPrefs.SetInt("instructions", 0);
		PlayerMovement pm = RunScene.Play().playerMovement;
		// A press with an instant release gives a short jump; a 30-frame hold must reach over 1.5
		// times as high.
		EngineHost.PointerDown(left);
		EngineHost.PointerUp();
		float tapped = Peak(pm, 45);
		Assert.True(pm.canJump);

		EngineHost.PointerDown(left);
		float held = Peak(pm, 30);
		EngineHost.PointerUp();
		EngineHost.PointerDown(right);
		EngineHost.PointerUp();
		EngineHost.Step(2);
		// The right tap mid-air threw a spear and left the double-jump count at 0 before the held
		// double jump.
		Assert.Equal(0, pm.doubleJumpNumber);
		Assert.Equal(0, pm.numberOfSpears);
		EngineHost.PointerDown(left);
		float doubled = Peak(pm, 25);
		EngineHost.PointerUp();
		// A further tap after the double jump must add nothing: the counts stay at 2 jumps and 1
		// double.
		EngineHost.PointerDown(left);
		EngineHost.PointerUp();
		Peak(pm, 10);
		// On failure the message shows the three peaks.
		Assert.True(tapped > 0.5f && held > tapped * 1.5f && doubled > held + 1, tapped + " " + held + " " + doubled);
		Assert.Equal(2, pm.jumpNumber);
		Assert.Equal(1, pm.doubleJumpNumber);
	}

	[Fact]
	public void AnObstacleCostsALifeAndTheLastOneEndsTheRun()
	{
		PlayerPrefs.SetInt("instructions", 0);
		// This character starts with two extra lives, and with every obstacle spawning, a hit must
		// come within 20 half-second rounds.
		PlayerPrefs.SetInt("lastChar", 8);
		GameWindow gw = RunScene.Play(100);
		PlayerMovement pm = gw.playerMovement;
		Assert.Equal(2, pm.extraLives);
		// Set to 1 so the hit can be seen resetting it to 0.
		pm.bonusScoreMultiplier = 1;
		for (int f = 0; f < 20 && pm.extraLives == 2; f++) {
			Jumping(pm, 0.5f);
		}
		Assert.Equal(1, pm.extraLives);
		Assert.Equal(0, pm.bonusScoreMultiplier);
		// The recorded ghost JSON must end with the event the hit logs.
		Assert.EndsWith("{\"message\":\"u\", \"content\":\"0\"}}]}", pm.timedGhostRecorder.ConvertToJSON());
		// A lost life gives invincibility, not death.
		Assert.True(pm.invincible && !pm.died);
		Assert.Equal("1", pm.extraLivesText.text);
		for (int f = 0; f < 40 && !pm.died; f++) {
			Jumping(pm, 0.5f);
		}
		// Time for the game-over screen to appear after the last death.
		Seconds(2.5f);
		Assert.True(gw.showingGameOverScreen);
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	// Throws a spear and, as its flight clip would, carries the tip to the point.
	internal static void SpearAt(InGameObject target, float dx, float dy)
	{
		// A disabled target is first placed on the next platform so there is something to hit.
		if (!target.enabled) {
			target.RepositionObject(target.playerMovement.nextPlatform);
		}
		// A quarter second of jumping, then a right tap throws. The newest SpearTip is moved to
		// the target's centre offset by dx and dy, and two frames later the target must be hit.
		Jumping(target.playerMovement, 0.25f);
		EngineHost.PointerDown(right);
		EngineHost.PointerUp();
		EngineHost.Step(2);
		GameObject[] tips = GameObject.FindGameObjectsWithTag("SpearTip");
		GameObject tip = tips[tips.Length - 1];
		tip.transform.position = new Vector3((target.objXa + target.objXb) / 2 + dx, target.objY + dy, 0);
		EngineHost.Step(2);
		Assert.False(target.enabled);
	}

	[Fact]
	public void SpearedTargetsPayByKind()
	{
		PlayerPrefs.SetInt("instructions", 0);
		PlayerPrefs.SetInt("lastChar", 4);
		GameWindow gw = RunScene.Play();
		PlayerMovement pm = gw.playerMovement;
		InGameObjectManager pools = gw.inGameObjectManager;
		Assert.Equal(2, pm.numberOfSpears);
		// Each throw uses a spear. This hit sets the bonus multiplier to 1 and shows x2, and the
		// tip is gone afterwards.
		SpearAt(pools.inGameObjects2[0], 0, 2.9f);
		Assert.Equal(1, pm.numberOfSpears);
		Assert.Equal(1, pm.bonusScoreMultiplier);
		Assert.Equal("x2", pm.pigMultiplierText.text);
		Assert.Empty(GameObject.FindGameObjectsWithTag("SpearTip"));

		// This hit leaves the runner carrying a spear. After pausing and resuming, its sprite must
		// be the magic one.
		SpearAt(pools.inGameObjects9[0], 0.5f, -0.3f);
		Assert.True(pm.carryingSpear);
		Tap(gw.pauseBtn);
		Seconds(12);
		Tap(gw.resumeBtn);
		Seconds(0.1f);
		Assert.Equal(pm.spearSprite.GetSpriteIdByName("spearMagic"), pm.spearSprite.spriteId);
		SpearAt(pools.inGameObjects4[0], -0.2f, 0.2f);
		SpearAt(pools.inGameObjects1[0], 0, 2.9f);
		SpearAt(pools.inGameObjects3[0], 0, 2.9f);
		// After every hit, spears and lives are back at 2 and the runner is invincible. Birds paid
		// 20 and balloons 150, so the score is distance plus bonus plus 170, rounded.
		Assert.Equal(2, pm.numberOfSpears);
		Assert.Equal(2, pm.extraLives);
		Assert.True(pm.invincible);
		Assert.Equal(20, pm.totalCoinsFromBirds);
		Assert.Equal(150, pm.totalCoinsFromBalloons);
		Assert.Equal(Mathf.Round(pm.distanceTraveled + pm.currentBonusScore + 170), pm.currentTotalScore);
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	[Fact]
	public void TheAiRunnerJumpsTheGaps()
	{
		PlayerPrefs.SetInt("instructions", 0);
		PlayerMovement pm = RunScene.Play(0, true).playerMovement;
		Seconds(5);
		Assert.False(pm.died);
		// Within five seconds the perfect AI must reach platform 2 or 3 without dying and must
		// jump more than once.
		Assert.InRange(pm.currentPlatform, 2, 3);
		Assert.True(pm.jumpNumber > 1);
	}
}
