/*
 * Tests of the game window's character-select start screen, driven by taps: browsing characters by
 * arrow and by sex, unlocking them with coins, the shop offered when coins run short, the
 * multiplayer coin gate, restoring the last character, and the rank request on resume.
 * GameWindowTest builds the scene for each test. It seeds the coin, gem and instruction values in
 * PlayerPrefs and builds one character object shared by every slot. It then makes GameWindow with
 * its screens, shop windows and managers wired, adds SetupGameWindow pointing at it, and steps two
 * frames before any test asserts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The game window scene: GameWindow started by SetupGameWindow, with the shop screens,
// character manager and blank run parts the scene wires into it.
public abstract class GameWindowTest : HostTest
{
	protected GameWindow gw;
	protected ShopWindowUpgrades single, unlim;
	protected PlayerMovement pm;

	protected void Scene(int coins, int gems = 0)
	{
		PlayerPrefs.SetInt("totalCoins", coins);
		PlayerPrefs.SetInt("totalGems", gems);
		// An instructions value of 0 marks them as already seen; GameOverTests.Instructions
		// expects it to become 0 once they finish.
		PlayerPrefs.SetInt("instructions", 0);
		// One character with the LLeg and LArm sprites and the spear renderer under the arm,
		// repeated 24 times below so every slot shares it.
		GameObject character = new GameObject("Character");
		Child(character, "LLeg").AddComponent<tk2dSprite>();
		GameObject arm = Child(character, "LArm");
		arm.AddComponent<tk2dSprite>();
		Child(arm, "SpearImage-NotThrown").AddComponent<Renderer>();
		pm = Blank<PlayerMovement>();
		gw = Make<GameWindow>(w => {
			// 24 matches the 24 entries given to the character manager below.
			w.numberOfCharacters.defaultedValue = 24;
			w.unlockBothSexes.defaultedValue = true;
			w.testGo1.SetActive(false);
			w.testGo2.SetActive(false);
			w.testGo3.SetActive(false);
			// Each screen is a one-element array of child objects, so the tests check element
			// [0].active.
			w.startScreenGui = Objects(w, 1);
			w.sexChoiceArrowGui = Objects(w, 1);
			w.singleUpgradesScreen = Objects(w, 1);
			w.unlimUpgradesScreen = Objects(w, 1);
			w.inAppPurchaseGui = Objects(w, 1);
			w.gameOverGui = Objects(w, 1);
			w.woodenDialogBox = Objects(w, 1);
			w.multiplayerLockedDialogBox = Objects(w, 1);
			// Seven ticks, one for each upgrade type 0 to 6 given to the seven upgrade buttons,
			// each with a "tick" child holding a renderer.
			w.singleUpgradeTicks = Objects(w, 7);
			foreach (GameObject tick in w.singleUpgradeTicks) {
				Child(tick, "tick").AddComponent<Renderer>();
			}
			w.playerMovement = pm;
			w.globalCameraInputHandler1 = Make<GlobalCameraInputHandler>();
			w.characterManager = Make<CharacterManager>(c => {
				c.gameWindow = w;
				c.playerMovement = pm;
				c.characters = Enumerable.Repeat(character, 24).ToArray();
				c.startingCharacterBalloonPop = Make<BalloonPop>();
			});
			w.shopWindowUpgradesSingle = single = Make<ShopWindowUpgrades>(s => {
				s.gameWindow = w;
				s.woodenDialogBox = Objects(s, 1);
				// Upgrade types are taken by casting 0 to 6, so button i sells UpgradeType i.
				s.upgradeButtons = Enumerable.Range(0, 7).Select(i => Make<IndividualUpgradeButton>(b => {
					b.upgradeTypeE = (UpgradeType)i;
					b.balloonPop = Make<BalloonPop>();
				})).ToArray();
			});
			w.shopWindowUpgradesUnlim = unlim = Make<ShopWindowUpgrades>(s => {
				s.gameWindow = w;
				s.woodenDialogBox = Objects(s, 1);
			});
			w.inGameObjectManager = Blank<InGameObjectManager>();
			w.inGameObjectManager.gameWindow = w;
			w.floorManager = Blank<FloorManager>();
			w.resizeNameText = Make<ResizeText>();
			w.tapjoyCheckTapPoints = Make<TapjoyCheckTapPoints>();
		});
		Make<SetupGameWindow>(s => s.gameWindow = gw);
		// Two frames pass before the test's first assertion.
		EngineHost.Step(2);
	}

	// A run part these tests do not run: present, never woken.
	static T Blank<T>() where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static GameObject[] Objects(Component owner, int count)
	{
		// Children named gui0, gui1 and so on, under the owner's object.
		return Enumerable.Range(0, count).Select(i => Child(owner.gameObject, "gui" + i)).ToArray();
	}

	protected void NoException()
	{
		// Any captured output line that contains "Exception" fails the test.
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}
}

public class CharacterSelectTests : GameWindowTest
{
	[Fact]
	public void CharacterSelect()
	{
		Scene(3000);
		Assert.Equal("Jungle Joe", gw.charName.text);
		Assert.Equal("x1", gw.livesNumberText.text);
		Assert.True(gw.singleAndMultiPlayerButtons.All(b => b.active) && !gw.padlockImage.enabled);
		Assert.True(gw.sexChoiceArrowGui[0].active);

		// With 24 characters, stepping left from index 0 is expected to land on 22. Taking male
		// characters at even indexes, that is the last male.
		Tap(gw.leftButton);
		Assert.False(gw.sexChoiceArrowGui[0].active);
		Assert.Equal(22, gw.characterSelected);
		Assert.Equal("Voodoo Vince", gw.charName.text);
		Assert.Equal("x2", gw.livesNumberText.text);
		Assert.Equal("x3", gw.spearsText.text);
		// The stats for 22 match CHAR23 in GameSettingsTests: 2 lives, 3 spears and a cost of
		// 75000.
		Assert.Equal("MAX\n dolls!", gw.powerText.text);
		Assert.True(gw.heartSprite2a.enabled && gw.spearSprite3b.enabled && gw.powerSpriteR3b.enabled && !gw.powerSpriteR2a.enabled);
		Assert.True(gw.padlockImage.enabled);
		Assert.Equal("75000", gw.costText.text);

		// Right after the female button, from 22, is expected to show Jungle Jane. The male arrow
		// and right then reach Tiki Tom.
		Tap(gw.femaleBtn);
		Tap(gw.rightButton);
		Assert.Equal("Jungle Jane", gw.charName.text);
		Tap(gw.maleBtnArrow);
		Tap(gw.rightButton);
		Assert.Equal("Tiki Tom", gw.charName.text);
		Assert.Equal("Attracts A Few\nMore  hearts", gw.powerText.text);

		Tap(gw.unlockBtn);
		Assert.Equal("Unlock Tiki Tom?", gw.charNameOnWoodenDialogBox.text);
		Assert.Equal("1000 coins", gw.charCostOnWoodenDialogBox.text);
		Assert.True(gw.woodenDialogBox[0].active);
		Tap(gw.yesBtn);
		// 3000 − 1000 = 2000. Unlocking one character also sets its partner, so both char2 and
		// char3 become 1.
		Assert.Equal(2000, PlayerPrefs.GetInt("totalCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("char2"));
		Assert.Equal(1, PlayerPrefs.GetInt("char3"));
		Assert.False(gw.padlockImage.enabled || gw.woodenDialogBox[0].active);

		// The single-player button opens the upgrades screen only for an unlocked character;
		// compare LastCharacterIsRestored, where a locked one stays put.
		Tap(gw.singlePlayerButton);
		Assert.True(gw.showingSingleUpgradesScreen && gw.singleUpgradesScreen[0].active && !gw.startScreenGui[0].active);
		NoException();
	}

	[Fact]
	public void TooFewCoinsOfferTheShopAndAFemaleUnlocksHerPartner()
	{
		Scene(999);
		Tap(gw.femaleBtn);
		Tap(gw.rightButton);
		Tap(gw.charImageBtn);
		Assert.Equal("Not enough coins!", gw.charNameOnWoodenDialogBox.text);
		// While the dialog is open the arrow is ignored, so the selection stays at 3.
		Tap(gw.leftButton);
		Assert.Equal(3, gw.characterSelected);
		Tap(gw.noBtn);
		Assert.False(gw.showingWoodenDialogBox);
		Tap(gw.unlockBtn);
		// With 999 of the 1000 coins needed, the yes button opens the in-app purchase screen and
		// spends nothing.
		Tap(gw.yesBtn);
		Assert.True(gw.showingInAppPurchaseScreen && gw.inAppPurchaseGui[0].active && !gw.startScreenGui[0].active);
		Assert.Equal(999, PlayerPrefs.GetInt("totalCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("char3", 0));

		Tap(gw.closeInAppPurchaseScreenBtn);
		Assert.True(gw.showingStartScreen);
		PlayerPrefs.SetInt("totalCoins", 1000);
		Tap(gw.unlockBtn);
		Tap(gw.yesBtn);
		Assert.Equal(0, PlayerPrefs.GetInt("totalCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("char3"));
		Assert.Equal(1, PlayerPrefs.GetInt("char2"));
		// Unlocking 3 sets only its partner 2; char4 is untouched.
		Assert.Equal(0, PlayerPrefs.GetInt("char4", 0));
		NoException();
	}

	[Fact]
	public void MultiplayerLockedUntilOver1000CoinsThenStaysOpen()
	{
		Scene(1000);
		Tap(gw.multiPlayerButton);
		// 1000 coins is not enough; the gate needs more than 1000.
		Assert.True(gw.showingMultiplayerCoinRequirementWindow && gw.multiplayerLockedDialogBox[0].active);
		Tap(gw.rightButton);
		// The arrow is ignored while the multiplayer dialog is shown.
		Assert.Equal(0, gw.characterSelected);
		Tap(gw.okMultiplayerRequirementBtn);
		Assert.False(gw.multiplayerLockedDialogBox[0].active);

		PlayerPrefs.SetInt("totalCoins", 1001);
		Tap(gw.multiPlayerButton);
		Assert.True(gw.showingDallenexChallengeScreen);
		Assert.True(Printed("DallenexOverlay: Open"));
		DallenexOverlay.Close();
		// Once multiplayer has opened, dropping to 0 coins does not bring the requirement window
		// back.
		PlayerPrefs.SetInt("totalCoins", 0);
		Tap(gw.multiPlayerButton);
		Assert.False(gw.showingMultiplayerCoinRequirementWindow);
	}

	[Fact]
	public void LastCharacterIsRestored()
	{
		PlayerPrefs.SetInt("lastChar", 5);
		Scene(0);
		Assert.False(gw.viewingMaleChars);
		Assert.Equal("Bongo Bella", gw.charName.text);
		// For saved index 5 the screen shows "3.", and the female view is chosen.
		Assert.Equal("3.", gw.characterText.text);
		Tap(gw.maleBtn);
		Assert.Equal("Bongo Bob", gw.charName.text);
		Tap(gw.singlePlayerButton);
		Assert.False(gw.showingSingleUpgradesScreen);
	}

	[Fact]
	public void AResumeAsksForTheRankOnceWhateverGameWindowsWereLeft()
	{
		SessionHandler.Init();
		for (int i = 0; i < 3; i++) {
			// The first pass has no window yet; later passes destroy the previous window before
			// building a new scene.
			if (gw != null) {
				Object.Destroy(gw.gameObject);
			}
			Scene(0);
		}
		EngineHost.SetPaused(true);
		EngineHost.SetPaused(false);
		// After three scenes, one pause and one resume must give exactly one rank request.
		Assert.Single(EngineHost.output, l => l.StartsWith("Loading global rank for score"));
	}
}
