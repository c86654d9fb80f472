/*
 * Drives the in-game window of a runner in which the player jumps and throws spears. It covers the
 * character select screen, the single and unlimited upgrade shops, an in-app purchase screen, the
 * tutorial steps, the pause menu and the game-over screen. SetupGameWindow subscribes every button
 * handler and loads the saved character, and OnDisable removes those subscriptions again. Screen
 * state lives in the public showing* flags at the end of the class, and each handler checks them
 * before acting, so only the visible screen responds to a tap. UpdateGUI redraws whichever screen
 * the flags select, and every move to another game window goes through a loading window whose
 * callback closes this one.
 */
using System.Collections;
using UnityEngine;
using System;

using Chartboost;

public class GameWindow : Window
{
	public delegate void CoinsAndGemsChanged();
	/// <summary>
	/// Raised at the end of every UpdateGUI call, whichever screen is showing, so listeners can
	/// redraw coin and gem counts after any refresh.
	/// </summary>
	public event CoinsAndGemsChanged coinsAndGemsChanged;

	/// <summary>
	/// When true, a throw on the right half of the screen needs a swipe. When false, a touch down
	/// on the right half throws at once. See HandleInputElementinputAction.
	/// </summary>
	public bool swipeToThrow;
	/// <summary>
	/// Set when the player jumps out of the third or sixth tutorial step. While it is set, lifting
	/// a finger off a left instructions button ends the held jump.
	/// </summary>
	public bool jumpingOnThirdInstruction;
	public InputElement leftButton;
	public InputElement rightButton;
	
	public InputElement singlePlayerButton;
	public InputElement multiPlayerButton;
	public InputElement unlockBtn;
	public InputElement charImageBtn;
	public InputElement yesBtn;
	public InputElement noBtn;
	
	public InputElement okMultiplayerRequirementBtn;
	public InputElement okButtonOnMultiplayerUnlockedBtn;

	public InputElement maleBtn;
	public InputElement femaleBtn;
	
	public InputElement maleBtnArrow;
	public InputElement femaleBtnArrow;
	
	public InputElement updateTextureProfilerBtn;
	
	public InputElement menuBtnStartScreen;
	public InputElement menuBtnUpgradesScreen;
	public InputElement getCoinsBtnStartScreen;
	public InputElement getCoinsBtnUpgradesScreen;
	
	public InputElement iapCoins1;
	public InputElement iapCoins2;
	public InputElement iapCoins3;
	public InputElement iapCoins4;
	public InputElement freeCoins;
	
	public InputElement iapAllChars;
	
	public InputElement iapGems1;
	public InputElement iapGems2;
	public InputElement iapGems3;
	public InputElement iapGems4;
	public InputElement freeGems;
	
	public InputElement iapAllUpgrades;
	
	public InputElement closeInAppPurchaseScreenBtn;
	
	public InputElement characterSelectBtnFromUpgrades;
	public InputElement playFromUpgradesButton;
	public InputElement playAgainSinglePlayerButton;
	
	public InputElement multiplayerGameOverButton;
	public InputElement characterSelectBtn;
	public InputElement leaderboardBtn;
	public InputElement moreGamesBtn;
	public InputElement menuBtnGameOverScreen;
	public InputElement getCoinsBtnGameOverScreen;
	public InputElement tryAgainBtn;
	
	public InputElement instructionsBtnLeft1;
	public InputElement instructionsBtnRight1;
	public InputElement instructionsBtnLeft2;
	public InputElement instructionsBtnLeft3;
	public InputElement instructionsBtnLeft4;
	public InputElement instructionsBtnLeft5;
	public InputElement instructionsBtnRight4;
	public InputElement instructionsBtnRight5;
	public InputElement instructionsBtnRight6;
	
	public InputElement pauseBtn;
	public InputElement resumeBtn;
	public InputElement closeAppBtn;
	
	/// <summary>
	/// Each GameObject array below is a group that handlers show or hide together with
	/// SetActiveRecursively. Most groups are also swept by EnableRenderersRecursively in
	/// YieldBeforeUpdatingGui and Update.
	/// </summary>
	public GameObject[] startScreenGui;
	/// <summary>
	/// Shown only until a game has been started once (the lastChar key exists) or until any
	/// character-select control is used, which calls DisableSexChoiceArrow.
	/// </summary>
	public GameObject[] sexChoiceArrowGui;
	public GameObject[] singleAndMultiPlayerButtons;
	public GameObject[] unlockButton;
	public GameObject[] woodenDialogBox;
	public GameObject[] multiplayerLockedDialogBox;
	public GameObject[] multiplayerUnlockedNowDialogBox;
	public GameObject[] upgradesScreenCorners;
	public GameObject[] upgradesScreenTitleTextSP;
	public GameObject[] upgradesScreenTitleTextMP;
	public GameObject[] singleUpgradesScreen;
	public GameObject[] singleUpgradeTicks;
	public GameObject[] singleUpgradeUnlimitedText;
	public GameObject[] unlimUpgradesScreen;
	public GameObject[] unlimUpgradeTicks;
	public GameObject[] unlimUpgradeUnlimitedText;
	public GameObject[] inGameGui;
	public GameObject[] singlePlayerInGameCorner;
	public GameObject[] dallenexInGameCorner;
	public GameObject[] instructionsGui1Left;
	public GameObject[] instructionsGui1Right;
	public GameObject[] instructionsGui2;
	public GameObject[] instructionsGui3;
	public GameObject[] instructionsGui4;
	public GameObject[] instructionsGui5;
	public GameObject[] instructionsGui6;
	public GameObject[] instructionsGui7;
	public GameObject[] instructionsGui8;
	public GameObject[] instructionsGuiThumb;
	public GameObject[] gameOverGui;
	public GameObject[] gameOverGuiSinglePlayer;
	public GameObject[] gameOverGuiMultiplayer;
	public GameObject[] gameOverMiddleButton;
	public GameObject[] tryAgain;
	public GameObject[] inAppPurchaseGui;
	/// <summary>
	/// These root renderers are switched off after each sweep that enables group renderers, so the
	/// sweep does not leave them visible.
	/// </summary>
	public GameObject[] disableRenderers;
	public GameObject[] pauseMenuGui;
	
	/// <summary>
	/// Replaced in PauseButton with every object tagged SpearAnim. ResumeButton walks the same
	/// array to restore animation speed.
	/// </summary>
	public GameObject[] spearsGOs;
	
	/// <summary>
	/// Muted when play starts, and unmuted on the game-over screen when the sfx preference is 1.
	/// </summary>
	public AudioSource drumsMusic;
	public AudioSource unlockedCharSoundEffect;
	
	public Animation instructionCircleAnim;
	public Transform instructionCircle;
	
	public Transform femaleBtnTrans;
	public Transform maleBtnTrans;
	
	/// <summary>
	/// UpdateGUI moves buttonsParent to one of these two anchors depending on whether Tapjoy is
	/// enabled in GameSettings. The free coins and free gems buttons are shown only in the enabled
	/// case.
	/// </summary>
	public Transform positionForButtonsWhenTapjoyEnabled;
	public Transform positionForButtonsWhenTapjoyDisabled;
	
	/// <summary>
	/// Positions for totalCoinsDescText in the multiplayer game-over layout, chosen by score size:
	/// over 10,000, over 100,000 and over 1,000,000 respectively.
	/// </summary>
	public Transform posForTotalCoinsDescText1;
	public Transform posForTotalCoinsDescText2;
	public Transform posForTotalCoinsDescText3;
	
	public tk2dTextMesh livesNumberText;
	public tk2dTextMesh spearsText;
	public tk2dTextMesh powerText;
	public tk2dTextMesh characterText;
	public tk2dTextMesh costText;
	public tk2dTextMesh singlePlayerButtonText;
	public tk2dTextMesh multiPlayerButtonText;
	public tk2dTextMesh charNameOnWoodenDialogBox;
	public tk2dTextMesh charCostOnWoodenDialogBox;
	public tk2dTextMesh coinsAmount1;
	public tk2dTextMesh coinsAmount2;
	public tk2dTextMesh coinsAmount3;
	public tk2dTextMesh coinsAmount4;
	public tk2dTextMesh gemsAmount1;
	public tk2dTextMesh gemsAmount2;
	public tk2dTextMesh gemsAmount3;
	public tk2dTextMesh gemsAmount4;
	
	public tk2dTextMesh opponentName;
	public tk2dTextMesh upgradeCost1;
	public tk2dTextMesh upgradeCost2;
	public tk2dTextMesh upgradeCost3;
	public tk2dTextMesh upgradeCost4;
	public tk2dTextMesh upgradeCost5;
	public tk2dTextMesh upgradeCost6;
	public tk2dTextMesh upgradeCost7;
	
	public tk2dTextMesh totalCostForSingleUpgrades;
	
	public tk2dTextMesh upgradeUnlimGemsCost1;
	public tk2dTextMesh upgradeUnlimGemsCost2;
	public tk2dTextMesh upgradeUnlimGemsCost3;
	public tk2dTextMesh upgradeUnlimGemsCost4;
	public tk2dTextMesh upgradeUnlimGemsCost5;
	public tk2dTextMesh upgradeUnlimGemsCost6;
	public tk2dTextMesh upgradeUnlimGemsCost7;
	
	public tk2dTextMesh opponentNameOnGameOver;
	public tk2dTextMesh currentUsersNameOnGameOver;
	
	public tk2dTextMesh balloonBonusSPText;
	public tk2dTextMesh birdBonusSPText;
	public tk2dTextMesh distanceSPText;
	public tk2dTextMesh pigBonusSPText;
	public tk2dTextMesh totalCoinsThisPlaySPText;
	
	public tk2dTextMesh balloonBonusMPText;
	public tk2dTextMesh birdBonusMPText;
	public tk2dTextMesh distanceMPText;
	public tk2dTextMesh pigBonusMPText;
	public tk2dTextMesh totalCoinsThisPlayMPText;
	
	public tk2dTextMesh opponentBalloonBonusText;
	public tk2dTextMesh opponentBirdBonusText;
	public tk2dTextMesh opponentDistanceText;
	public tk2dTextMesh opponentPigBonusText;
	public tk2dTextMesh opponentTotalCoinsThisPlayText;
	public tk2dTextMesh myWinCoinBonusText;
	public tk2dTextMesh myWinExpBonusText;
	public tk2dTextMesh myTotalCoinsGainedAfterWinBonus;
	
	public tk2dTextMesh highScoreText;
	public tk2dTextMesh highScoreTextStartScreen;
	public tk2dTextMesh charName;
	
	public tk2dTextMesh rightButtonTextOnGameOver;
	
	public bool checkForTapPoints;
	
	public bool showingGameOverTryAgain = true;
	/// <summary>
	/// Index into the character list, cast directly to UnitDefinition.UnitType. Even indexes are
	/// male, and the next odd index is the female of the same pair. So indexes 0 and 1 both display
	/// as character 1, and 2 and 3 as character 2.
	/// </summary>
	[HideInInspector] public int characterSelected;
	
	[HideInInspector] public int myWinCoinBonus;
	[HideInInspector] public int myWinExpBonus;
	
	/// <summary>
	/// Wrap bound for characterSelected. The left and right buttons step by two and rely on the
	/// wrap to keep the index's parity, which holds when this count is even.
	/// </summary>
	public DefaultInt numberOfCharacters;
	/// <summary>
	/// When true, buying one character also writes the unlock key of its partner in the pair.
	/// </summary>
	public DefaultBool unlockBothSexes;
	public Renderer topUnlockedText;
	public Renderer charCostCoinImage;
	public Renderer charCostText;
	public Renderer unlockCoinImageOnUnlockWood;
	public Renderer padlockImage;
	public Renderer winBonusText;
	
	/// <summary>
	/// Seconds that ShowAlertAfterYield waits before looking up and firing an alert.
	/// </summary>
	public float delayBeforeAnAlert = 2.0f;
	/// <summary>
	/// Alpha of the left and right arrow sprites while pressed (activeBtnA) and at rest
	/// (startBtnA). The play button is also returned to startBtnA when play starts.
	/// </summary>
	public float activeBtnA;
	public float startBtnA;
	
	/// <summary>
	/// Screen x of the latest gameplay touch. It is compared against halfScreenWidth to split the
	/// screen into a jump side and a throw side.
	/// </summary>
	public float touchXPos;
	/// <summary>
	/// Computed once in SetupGameWindow, so it does not follow later changes to Screen.width.
	/// </summary>
	public float halfScreenWidth;

	private int lives;
	private int spears;
	private int power;
	private int cost;
	
	public tk2dSprite leftButtonSprite;
	public tk2dSprite rightButtonSprite;
	public tk2dSprite playButtonSprite;
	
	/// <summary>
	/// Icon slots reused for the character's power: 1 alone for grade one, 2a and 2b for grade two,
	/// and 1 with 3a and 3b for grade three. SetUpCharSelectGui picks their sprite here and their
	/// visibility through the matching Renderer fields below.
	/// </summary>
	public tk2dSprite	powerSprite1;
	public tk2dSprite	powerSprite2a;
	public tk2dSprite powerSprite2b;
	public tk2dSprite powerSprite3a;
	public tk2dSprite powerSprite3b;
	
	public Renderer powerSpriteR1;
	public Renderer powerSpriteR2a;
	public Renderer powerSpriteR2b;
	public Renderer powerSpriteR3a;
	public Renderer powerSpriteR3b;
	 
	/// <summary>
	/// Spear count icons, laid out like the power icons: 1 for one spear, 2a and 2b for two, and 1
	/// with 3a and 3b for three.
	/// </summary>
	public Renderer spearSprite1;
	public Renderer spearSprite2a;
	public Renderer spearSprite2b;
	public Renderer spearSprite3a;
	public Renderer spearSprite3b;
	 
	/// <summary>
	/// Life icons: heartSprite1 for one extra life, 2a and 2b for two. Any other count shows no
	/// hearts.
	/// </summary>
	public Renderer heartSprite1;
	public Renderer heartSprite2a;
	public Renderer heartSprite2b;
	 
	public GameObject inGameHeader;
	public GameObject gameOverBg;
	
	public ShopWindowTypes activeShopWindow;
	
	public GameObject buttonsParent;
	public GameObject freeCoinsBtnGo;
	public GameObject freeGemsBtnGo;
	public GameObject totalCoinsDescText;
	
	/// <summary>
	/// Watched by Update while the start screen shows. A disabled renderer on any of them triggers
	/// a renderer sweep, and any of them being active triggers SetActiveRecursivelyFalse.
	/// </summary>
	public GameObject testGo1;
	public GameObject testGo2;
	public GameObject testGo3;
	
	public PlayerMovement playerMovement;
	public CharacterManager characterManager;
	public GlobalCameraInputHandler globalCameraInputHandler1;
	public CameraInputHandler cameraInputHandler2;
	public InGameObjectManager inGameObjectManager;
	public FloorManager floorManager;

	/// <summary>
	/// Definition for the current characterSelected. It is refreshed by SetupGameWindow and by the
	/// start-screen branch of UpdateGUI, and it is read for cost, name and stats by every
	/// char-select handler.
	/// </summary>
	private UnitDefinition characterType;
	
	public DallenexOpponentScoreCalculator dallenexOpponentScoreCalculator;
	
	public ShopWindowUpgrades shopWindowUpgradesSingle;
	public ShopWindowUpgrades shopWindowUpgradesUnlim;
	
	public TapjoyCheckTapPoints tapjoyCheckTapPoints;
	
	public ResizeText resizeNameText;
	
	/// <summary>
	/// Where closing the purchase screen returns to. SetReturnWindow turns this value into three
	/// from* flags, and GAMEOVER is represented by all three being false.
	/// </summary>
	public enum ReturnWindows
	{
		CHARACTERSELECT,
		SINGLEUPGRADES,
		UNLIMUPGRADES,
		GAMEOVER
	}
	
	public enum ShopWindowTypes
	{
		NONE,
		SINGLE,
		UNLIM,
		IAPS
	}
	
	/// <summary>
	/// Makes the full setup in StartPlaying run only once per instance. Later calls only refresh
	/// the multiplayer corner.
	/// </summary>
	private bool startedPlaying;
	
	/// <summary>
	/// Tunable settings with defaults, read through implicit conversion to bool or int.
	/// engagementsEnabled gates the one-time score ping. chartboostStart is how many game-overs
	/// must be counted before an interstitial is considered. chartboostDuration is the minimum gap
	/// in minutes between interstitials. scoreReqToPingDallenex is the best score that must be
	/// exceeded for the ping.
	/// </summary>
	public DefaultBool engagementsEnabled = new DefaultBool() { name = "EngagementsEnabled", defaultedValue = true };
	public DefaultInt chartboostStart = new DefaultInt() { name = "ChartboostStart", defaultedValue = 1 };
	public DefaultInt chartboostDuration = new DefaultInt() { name = "ChartboostDuration", defaultedValue = 7 };
	public DefaultInt scoreReqToPingDallenex = new DefaultInt() { name = "ScoreReqToPingDallenex", defaultedValue = 200 };
	
	private JungleJoeExtension jungleJoeExtension;
	
	
	/// <summary>
	/// Opponent data for a multiplayer run. If either is non-null, the game-over screen uses its
	/// multiplayer layout. CharacterSelectButton clears both.
	/// </summary>
	public DallenexAPI.GhostData ghostData;
	public DallenexAPI.PvP currentPvP;
	
	public delegate void GameDelegate();
	/// <summary>
	/// Raised from the first StartPlaying call only, before the menu character is deleted and the
	/// in-game one is created.
	/// </summary>
	public event GameDelegate StartPlayingEvent;
	
	/// <summary>
	/// Static, so it is shared across window instances. It is reset in SetupGameWindow and
	/// OnDisable so a pause cannot carry over into the next window. While it is true, the
	/// instructions buttons ignore taps.
	/// </summary>
	public static bool gamePausedFromPauseBtn = false;
	
	/// <summary>
	/// Static for the life of the process. Starting 100 days in the past makes the first eligible
	/// game-over pass the time-gap check. impressionCount counts game-overs since the last
	/// interstitial was shown.
	/// </summary>
	public static DateTime lastCbInterTime = DateTime.UtcNow.AddDays(-100);
	public static int impressionCount = 0;
	
	/// <summary>
	/// Unity calls this after a scene loads. It re-enables the component, lets SetupGameWindow
	/// queue its character-select alert again, and asks Chartboost to prefetch the default
	/// interstitial so that ActivateGameOverScreen may find one cached.
	/// </summary>
	private void OnLevelWasLoaded() {
		this.enabled = true;
		triedToTriggerAlert = false;
		CBBinding.cacheInterstitial("default");
	}
	
	/// <summary>
	/// Entry point after the window loads. C# events accept duplicate handlers, so calling this
	/// twice without an OnDisable in between would make every button run its handler twice.
	/// </summary>
	public void SetupGameWindow()
	{
		SessionHandler.onNewSession += MainMenuWindowNew.UpdateGlobalRank;
		
		// A saved lastChar means a game has been started before, because StartPlaying writes it.
		// In that case the hint arrow pointing at the sex buttons is hidden.
		if(PlayerPrefs.HasKey("lastChar")) {
			showingSexChoiceArrow = false;
			for(int i = 0; i < sexChoiceArrowGui.Length; i++) {
				sexChoiceArrowGui[i].SetActiveRecursively(false);
			}
		} else {
			showingSexChoiceArrow = true;
			for(int i = 0; i < sexChoiceArrowGui.Length; i++) {
				sexChoiceArrowGui[i].SetActiveRecursively(true);
			}
		}
		
		gamePausedFromPauseBtn = false;
		
		// Example: on a 1080-pixel-wide screen the split between jump side and throw side is at x
		// = 540.
		halfScreenWidth = Screen.width * 0.5f;
		
		showingStartScreen = true;
		
		// Full-screen gameplay input. Jumps and throws come through this handler, which ignores
		// taps while any menu screen is showing.
		globalCameraInputHandler1.inputAction += HandleInputElementinputAction;
		
		ChangeButtonStateCharSelect(true);
		ChangeButtonStateGameOver(true);
		ChangeButtonStateSingleUpgradesScreen(true);
		ChangeButtonStateInAppPurchase(true);
		ChangeButtonStateInstructions(true);
		
		pauseBtn.inputAction += PauseButton;
		resumeBtn.inputAction += ResumeButton;
		closeAppBtn.inputAction += CloseAppButton;
		
		if(PlayerPrefs.HasKey("lastChar")) {
			characterSelected = PlayerPrefs.GetInt("lastChar");
		} else {
			characterSelected = 0;
		}
		// The index is cast straight to the enum, so the character list order must match the
		// values of UnitType.
		UnitDefinition.UnitType unitType = (UnitDefinition.UnitType) characterSelected;
		characterType = UnitManager.instance.GetDefinitionByType(unitType);
		
		// An even index means a male character is shown. The chosen sex button is placed at z 1.9
		// and the other one at 2.2.
		if(characterSelected % 2 == 0) {
			viewingMaleChars = true;
			
			femaleBtnTrans.position = new Vector3(femaleBtnTrans.position.x, femaleBtnTrans.position.y, 2.2f);
			maleBtnTrans.position = new Vector3(maleBtnTrans.position.x, maleBtnTrans.position.y, 1.9f);
			
		} else {
			viewingMaleChars = false;
			
			femaleBtnTrans.position = new Vector3(femaleBtnTrans.position.x, femaleBtnTrans.position.y, 1.9f);
			maleBtnTrans.position = new Vector3(maleBtnTrans.position.x, maleBtnTrans.position.y, 2.2f);
		}
		
		// Integer division maps each male/female pair to one displayed number. For example, index
		// 4 or 5 gives (6 or 7) / 2 = 3.
		int characterNumber = (characterSelected + 2) / 2;
		characterText.text = characterNumber + ".";
		
		rightButtonSprite.color = new Color(1.0f, 1.0f, 1.0f, startBtnA);
		leftButtonSprite.color = new Color(1.0f, 1.0f, 1.0f, startBtnA);
		
		// The first pair is always unlocked, so HasUnlockedCharacter is true for indexes 0 and 1
		// even on a fresh install.
		PlayerPrefs.SetInt("char0", 1);
		PlayerPrefs.SetInt("char1", 1);

		// Part of the GUI setup runs on the next frame; see YieldBeforeUpdatingGui.
		StartCoroutine("YieldBeforeUpdatingGui");

		Tracking.TrackThis("CharacterSelect");

		// Limits the character-select alert to once per scene load. OnLevelWasLoaded clears the
		// flag.
		if (!triedToTriggerAlert) {
			triedToTriggerAlert = true;
			StartCoroutine(ShowAlertAfterYield("CharacterSelectAlert", delayBeforeAnAlert));
		}
	}

	/// <summary>
	/// Receives the overlay's visibility. While the overlay is open, both camera input handlers are
	/// disabled, so taps on the overlay do not reach the game. The null checks let either handler
	/// be unassigned.
	/// </summary>
	private void ChangeCameraEnabledness(bool isOpen) {
		if (globalCameraInputHandler1 != null) {
			globalCameraInputHandler1.enabled = !isOpen;
		}

		if (cameraInputHandler2 != null) {
			cameraInputHandler2.enabled = !isOpen;
		}

	}

	/// <summary>
	/// This subscription follows the OnEnable/OnDisable pairing. The button subscriptions are
	/// instead made in SetupGameWindow and removed in OnDisable.
	/// </summary>
	private void OnEnable() {
		DallenexOverlay.onVisibilityChanged += ChangeCameraEnabledness;
	}

	/// <summary>
	/// Undoes the subscriptions made by SetupGameWindow. The globalCameraInputHandler1 check uses
	/// Unity's object test, so a destroyed handler is skipped rather than dereferenced.
	/// </summary>
	private void OnDisable() {
		DallenexOverlay.onVisibilityChanged -= ChangeCameraEnabledness;
		SessionHandler.onNewSession -= MainMenuWindowNew.UpdateGlobalRank;

		gamePausedFromPauseBtn = false;
		if (globalCameraInputHandler1) {
			globalCameraInputHandler1.inputAction -= HandleInputElementinputAction;
		}
		
		ChangeButtonStateCharSelect(false);
		ChangeButtonStateGameOver(false);
		ChangeButtonStateInAppPurchase(false);
		ChangeButtonStateSingleUpgradesScreen(false);
		ChangeButtonStateInstructions(false);
		
		pauseBtn.inputAction -= PauseButton;
		resumeBtn.inputAction -= ResumeButton;
		closeAppBtn.inputAction -= CloseAppButton;

	}
	
	/// <summary>
	/// Adds or removes the character-select and upgrades-screen handlers in one place, keeping the
	/// two lists symmetric. The menu and get-coins handlers are shared with other screens and check
	/// the showing* flags themselves. SetDallenexWindowAsOpen keeps showingDallenexChallengeScreen
	/// matched to the overlay, and that flag blocks char-select taps while the overlay is open.
	/// </summary>
	private void ChangeButtonStateCharSelect(bool enable)
	{
		
		if(enable) {
			leftButton.inputAction += LeftButton;
			rightButton.inputAction += RightButton;
			singlePlayerButton.inputAction += SinglePlayerButton;
			multiPlayerButton.inputAction += MultiPlayerButton;
			charImageBtn.inputAction += CharactersImageButton;
			unlockBtn.inputAction += UnlockButton;
			yesBtn.inputAction += YesButtonCharSelected;
			noBtn.inputAction += NoButtonCharSelected;
			okMultiplayerRequirementBtn.inputAction += OkButtonOnMultiplayerCoinRequirementWindow;
			okButtonOnMultiplayerUnlockedBtn.inputAction += OkButtonOnMultiplayerUnlockedWindow;
			getCoinsBtnStartScreen.inputAction += GetCoinsButton;
			getCoinsBtnUpgradesScreen.inputAction += GetCoinsButton;
			menuBtnStartScreen.inputAction += MenuButton;
			menuBtnUpgradesScreen.inputAction += MenuButton;
			maleBtn.inputAction += MaleButton;
			maleBtnArrow.inputAction += MaleButton;
			femaleBtn.inputAction += FemaleButton;
			femaleBtnArrow.inputAction += FemaleButton;
			updateTextureProfilerBtn.inputAction += UpdateTextureProfiler;
			
			DallenexOverlay.onVisibilityChanged += SetDallenexWindowAsOpen;
		} else {
			leftButton.inputAction -= LeftButton;
			rightButton.inputAction -= RightButton;
			singlePlayerButton.inputAction -= SinglePlayerButton;
			multiPlayerButton.inputAction -= MultiPlayerButton;
			unlockBtn.inputAction -= UnlockButton;
			yesBtn.inputAction -= YesButtonCharSelected;
			noBtn.inputAction -= NoButtonCharSelected;
			okMultiplayerRequirementBtn.inputAction -= OkButtonOnMultiplayerCoinRequirementWindow;
			okButtonOnMultiplayerUnlockedBtn.inputAction -= OkButtonOnMultiplayerUnlockedWindow;
			charImageBtn.inputAction -= CharactersImageButton;
			getCoinsBtnStartScreen.inputAction -= GetCoinsButton;
			getCoinsBtnUpgradesScreen.inputAction -= GetCoinsButton;
			menuBtnStartScreen.inputAction -= MenuButton;
			menuBtnUpgradesScreen.inputAction -= MenuButton;
			maleBtn.inputAction -= MaleButton;
			maleBtnArrow.inputAction -= MaleButton;
			femaleBtn.inputAction -= FemaleButton;
			femaleBtnArrow.inputAction -= FemaleButton;
			updateTextureProfilerBtn.inputAction -= UpdateTextureProfiler;
			
			DallenexOverlay.onVisibilityChanged -= SetDallenexWindowAsOpen;
		}
	}
	
	/// <summary>
	/// Game-over buttons. characterSelectBtn here and characterSelectBtnFromUpgrades below share
	/// CharacterSelectButton, which works out the current screen from the flags.
	/// </summary>
	private void ChangeButtonStateGameOver(bool enable)
	{
		
		if(enable) {
			playAgainSinglePlayerButton.inputAction += PlayAgainSinglePlayerButton;
			
			multiplayerGameOverButton.inputAction += MultiplayerGameOverButton;
			characterSelectBtn.inputAction += CharacterSelectButton;
			leaderboardBtn.inputAction += LeaderboardButton;
			moreGamesBtn.inputAction += MoreGamesButton;
			menuBtnGameOverScreen.inputAction += MenuButton;
			getCoinsBtnGameOverScreen.inputAction += GetCoinsButton;
			tryAgainBtn.inputAction += TryAgainButton;
		} else {
			playAgainSinglePlayerButton.inputAction -= PlayAgainSinglePlayerButton;
			
			multiplayerGameOverButton.inputAction -= MultiplayerGameOverButton;
			characterSelectBtn.inputAction -= CharacterSelectButton;
			leaderboardBtn.inputAction -= LeaderboardButton;
			moreGamesBtn.inputAction -= MoreGamesButton;
			menuBtnGameOverScreen.inputAction -= MenuButton;
			getCoinsBtnGameOverScreen.inputAction -= GetCoinsButton;
			tryAgainBtn.inputAction -= TryAgainButton;
		}
	}
	
	private void ChangeButtonStateSingleUpgradesScreen(bool enable)
	{
		
		if(enable) {
			playFromUpgradesButton.inputAction += PlayFromUpgradesButton;
			characterSelectBtnFromUpgrades.inputAction += CharacterSelectButton;
		} else {
			playFromUpgradesButton.inputAction -= PlayFromUpgradesButton;
			characterSelectBtnFromUpgrades.inputAction -= CharacterSelectButton;
		}
	}
	
	/// <summary>
	/// Wires the free-coins offer button and the close button of the purchase screen.
	/// </summary>
	private void ChangeButtonStateInAppPurchase(bool enable)
	{
		if(enable) {
			freeCoins.inputAction += FreeCoins;
			
			closeInAppPurchaseScreenBtn.inputAction += CloseInAppPurchaseScreen;
		} else {
			freeCoins.inputAction -= FreeCoins;
			
			closeInAppPurchaseScreenBtn.inputAction -= CloseInAppPurchaseScreen;
		}
	}
	
	/// <summary>
	/// All left instruction buttons share one handler, and all right ones share another. The
	/// handlers pick the tutorial step from the showingInstructions flags, not from which element
	/// was pressed.
	/// </summary>
	private void ChangeButtonStateInstructions(bool enable)
	{
		if(enable) {
			instructionsBtnLeft1.inputAction += InstructionsButtonLeft;
			instructionsBtnRight1.inputAction += InstructionsButtonRight;
			instructionsBtnLeft2.inputAction += InstructionsButtonLeft;
			instructionsBtnLeft3.inputAction += InstructionsButtonLeft;
			instructionsBtnLeft4.inputAction += InstructionsButtonLeft;
			instructionsBtnLeft5.inputAction += InstructionsButtonLeft;
			
			instructionsBtnRight4.inputAction += InstructionsButtonRight;
			instructionsBtnRight5.inputAction += InstructionsButtonRight;
			instructionsBtnRight6.inputAction += InstructionsButtonRight;
		} else {
			instructionsBtnLeft1.inputAction -= InstructionsButtonLeft;
			instructionsBtnRight1.inputAction -= InstructionsButtonRight;
			instructionsBtnLeft2.inputAction -= InstructionsButtonLeft;
			instructionsBtnLeft3.inputAction -= InstructionsButtonLeft;
			instructionsBtnLeft4.inputAction -= InstructionsButtonLeft;
			instructionsBtnLeft5.inputAction -= InstructionsButtonLeft;
			
			instructionsBtnRight4.inputAction -= InstructionsButtonRight;
			instructionsBtnRight5.inputAction -= InstructionsButtonRight;
			instructionsBtnRight6.inputAction -= InstructionsButtonRight;
		}
	}
	
	/// <summary>
	/// Walks only the children of trans2, depth first, setting each child's renderer. The renderer
	/// of trans2 itself is left as it is. GameObjects without a renderer are skipped, but their
	/// children are still visited.
	/// </summary>
	public void EnableRenderersRecursively(Transform trans2, bool boo)
	{
        foreach (Transform transBit in trans2) {
			 if(transBit.gameObject.renderer) {
				transBit.gameObject.renderer.enabled = boo;
			 }
			EnableRenderersRecursively(transBit,boo);	
		}
	}
	
	/// <summary>
	/// Creates the menu character and sets up its stat icons, then waits one frame before enabling
	/// renderers under every GUI group. Tick marks and the unlimited text are switched off, and the
	/// single-upgrades shop restores what was bought and used last game. The disableRenderers list
	/// is switched off after the sweeps. If the start screen is still showing, the non-start groups
	/// are then deactivated before UpdateGUI runs.
	/// </summary>
	IEnumerator YieldBeforeUpdatingGui()
	{
		characterManager.CreateCharacterInGui(characterSelected);
		SetUpCharSelectGui();
		
		// Everything after this line runs on the next frame.
		yield return null;
		
		for(int i = 0; i < inGameGui.Length; i++) {
			EnableRenderersRecursively(inGameGui[i].transform,true);
		}
		
		for(int i = 0; i < singlePlayerInGameCorner.Length; i++) {
			EnableRenderersRecursively(singlePlayerInGameCorner[i].transform,true);
		}
		
		for(int i = 0; i < dallenexInGameCorner.Length; i++) {
			EnableRenderersRecursively(dallenexInGameCorner[i].transform,true);
		}
		
		for(int i = 0; i < woodenDialogBox.Length; i++) {
			EnableRenderersRecursively(woodenDialogBox[i].transform,true);
		}
		
		for(int i = 0; i < multiplayerLockedDialogBox.Length; i++) {
			EnableRenderersRecursively(multiplayerLockedDialogBox[i].transform,true);
		}
		
		for(int i = 0; i < multiplayerUnlockedNowDialogBox.Length; i++) {
			EnableRenderersRecursively(multiplayerUnlockedNowDialogBox[i].transform,true);
		}
		
		
		for(int i = 0; i < upgradesScreenCorners.Length; i++) {
			EnableRenderersRecursively(upgradesScreenCorners[i].transform,true);
		}
		
		for(int i = 0; i < singleUpgradesScreen.Length; i++) {
			EnableRenderersRecursively(singleUpgradesScreen[i].transform,true);
		}
		for(int i = 0; i < singleUpgradeTicks.Length; i++) {
			EnableRenderersRecursively(singleUpgradeTicks[i].transform,false);
		}
		shopWindowUpgradesSingle.SetWhichUpgradesHaveBeenBoughtUnlimited();
		shopWindowUpgradesSingle.ActivateUpgradesUsedLastGame();
		shopWindowUpgradesSingle.SetActiveTicks();
		for(int i = 0; i < singleUpgradeUnlimitedText.Length; i++) {
			EnableRenderersRecursively(singleUpgradeUnlimitedText[i].transform,false);
		}
		shopWindowUpgradesSingle.DisplayCostsOfAllUpgrades();
		
		for(int i = 0; i < unlimUpgradesScreen.Length; i++) {
			EnableRenderersRecursively(unlimUpgradesScreen[i].transform,true);
		}
		
		for(int i = 0; i < instructionsGui1Right.Length; i++) {
			EnableRenderersRecursively(instructionsGui1Right[i].transform,true);
		}
		
		for(int i = 0; i < instructionsGui1Left.Length; i++) {
			EnableRenderersRecursively(instructionsGui1Left[i].transform,true);
		}
		
		for(int i = 0; i < instructionsGui2.Length; i++) {
			EnableRenderersRecursively(instructionsGui2[i].transform,true);
		}
		
		for(int i = 0; i < instructionsGui3.Length; i++) {
			EnableRenderersRecursively(instructionsGui3[i].transform,true);
		}
		
		for(int i = 0; i < instructionsGui4.Length; i++) {
			EnableRenderersRecursively(instructionsGui4[i].transform,true);
		}
		
		for(int i = 0; i < instructionsGui5.Length; i++) {
			EnableRenderersRecursively(instructionsGui5[i].transform,true);
		}
		
		for(int i = 0; i < instructionsGui6.Length; i++) {
			EnableRenderersRecursively(instructionsGui6[i].transform,true);
		}
		
		for(int i = 0; i < instructionsGui7.Length; i++) {
			EnableRenderersRecursively(instructionsGui7[i].transform,true);
		}
		
		for(int i = 0; i < instructionsGui8.Length; i++) {
			EnableRenderersRecursively(instructionsGui8[i].transform,true);
		}
		
		for(int i = 0; i < instructionsGuiThumb.Length; i++) {
			EnableRenderersRecursively(instructionsGuiThumb[i].transform,true);
		}
		
		for(int i = 0; i < pauseMenuGui.Length; i++) {
			EnableRenderersRecursively(pauseMenuGui[i].transform,true);
		}
		
		for(int i = 0; i < gameOverGui.Length; i++) {
			EnableRenderersRecursively(gameOverGui[i].transform,true);
		}
		
		for(int i = 0; i < gameOverGuiSinglePlayer.Length; i++) {
			EnableRenderersRecursively(gameOverGuiSinglePlayer[i].transform,true);
		}
		
		for(int i = 0; i < gameOverMiddleButton.Length; i++) {
			EnableRenderersRecursively(gameOverMiddleButton[i].transform,true);
		}
		
		for(int i = 0; i < tryAgain.Length; i++) {
			EnableRenderersRecursively(tryAgain[i].transform,true);
		}
		
		for(int i = 0; i < inAppPurchaseGui.Length; i++) {
			EnableRenderersRecursively(inAppPurchaseGui[i].transform,true);
		}
		
		// Done after every sweep above; Update repeats this step after its own sweep.
		for(int i = 0; i < disableRenderers.Length; i++) {
			disableRenderers[i].renderer.enabled = false;
		}
		
		// The other groups are deactivated only while the start screen is showing. Their renderers
		// stay enabled for whenever those groups are next activated.
		if(showingStartScreen) {
			SetActiveRecursivelyFalse();
		}
		
		UpdateGUI();
	}
	
	/// <summary>
	/// Deactivates every group outside the start screen: in-game HUD and corners, dialog boxes,
	/// both upgrade screens, all tutorial steps, the pause menu, and the game-over and purchase
	/// screens. startScreenGui and the sex-choice arrow are not touched.
	/// </summary>
	private void SetActiveRecursivelyFalse()
	{
		for(int i=0;i<inGameGui.Length;i++){
			inGameGui[i].SetActiveRecursively(false);
		}
		for(int i=0;i<singlePlayerInGameCorner.Length;i++){
			singlePlayerInGameCorner[i].SetActiveRecursively(false);
		}
		for(int i=0;i<dallenexInGameCorner.Length;i++){
			dallenexInGameCorner[i].SetActiveRecursively(false);
		}
		for(int i=0;i<woodenDialogBox.Length;i++){
			woodenDialogBox[i].SetActiveRecursively(false);
		}
		for(int i=0;i<multiplayerLockedDialogBox.Length;i++){
			multiplayerLockedDialogBox[i].SetActiveRecursively(false);
		}
		for(int i=0;i<multiplayerUnlockedNowDialogBox.Length;i++){
			multiplayerUnlockedNowDialogBox[i].SetActiveRecursively(false);
		}
		for(int i=0;i<upgradesScreenCorners.Length;i++){
			upgradesScreenCorners[i].SetActiveRecursively(false);
		}
		for(int i=0;i<singleUpgradesScreen.Length;i++){
			singleUpgradesScreen[i].SetActiveRecursively(false);
		}
		for(int i=0;i<singleUpgradeTicks.Length;i++){
			singleUpgradeTicks[i].SetActiveRecursively(false);
		}
		for(int i=0;i<singleUpgradeUnlimitedText.Length;i++){
			singleUpgradeUnlimitedText[i].SetActiveRecursively(false);
		}
		for(int i=0;i<unlimUpgradesScreen.Length;i++){
			unlimUpgradesScreen[i].SetActiveRecursively(false);
		}
		for(int i=0;i<instructionsGui1Left.Length;i++){
			instructionsGui1Left[i].SetActiveRecursively(false);
		}
		for(int i=0;i<instructionsGui1Right.Length;i++){
			instructionsGui1Right[i].SetActiveRecursively(false);
		}
		for(int i=0;i<instructionsGui2.Length;i++){
			instructionsGui2[i].SetActiveRecursively(false);
		}
		for(int i=0;i<instructionsGui3.Length;i++){
			instructionsGui3[i].SetActiveRecursively(false);
		}
		for(int i=0;i<instructionsGui4.Length;i++){
			instructionsGui4[i].SetActiveRecursively(false);
		}
		for(int i=0;i<instructionsGui5.Length;i++){
			instructionsGui5[i].SetActiveRecursively(false);
		}
		for(int i=0;i<instructionsGui6.Length;i++){
			instructionsGui6[i].SetActiveRecursively(false);
		}
		for(int i=0;i<instructionsGui7.Length;i++){
			instructionsGui7[i].SetActiveRecursively(false);
		}
		for(int i=0;i<instructionsGui8.Length;i++){
			instructionsGui8[i].SetActiveRecursively(false);
		}
		for(int i=0;i<instructionsGuiThumb.Length;i++){
			instructionsGuiThumb[i].SetActiveRecursively(false);
		}
		for(int i=0;i<pauseMenuGui.Length;i++){
			pauseMenuGui[i].SetActiveRecursively(false);
		}
		for(int i=0;i<gameOverGui.Length;i++){
			gameOverGui[i].SetActiveRecursively(false);
		}
		for(int i=0;i<gameOverGuiSinglePlayer.Length;i++){
			gameOverGuiSinglePlayer[i].SetActiveRecursively(false);
		}
		for(int i=0;i<gameOverMiddleButton.Length;i++){
			gameOverMiddleButton[i].SetActiveRecursively(false);
		}
		for(int i=0;i<tryAgain.Length;i++){
			tryAgain[i].SetActiveRecursively(false);
		}
		for(int i=0;i<inAppPurchaseGui.Length;i++){
			inAppPurchaseGui[i].SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Does work only while the start screen shows. testGo1 to testGo3 act as markers. If any of
	/// their renderers has been switched off, the GUI is refreshed and renderers under the
	/// gameplay, tutorial, game-over and purchase groups are switched back on. If any of them has
	/// become active, every non-start group is deactivated again.
	/// </summary>
	void Update()
	{	
		if(showingStartScreen) {
			if(!testGo1.renderer.enabled || !testGo2.renderer.enabled || !testGo3.renderer.enabled) {
			
				UpdateGUI();
				
				for(int i=0;i<singlePlayerInGameCorner.Length;i++){
					EnableRenderersRecursively(singlePlayerInGameCorner[i].transform,true);
				}
				for(int i=0;i<dallenexInGameCorner.Length;i++){
					EnableRenderersRecursively(dallenexInGameCorner[i].transform,true);
				}
				for(int i=0;i<inGameGui.Length;i++) {
					EnableRenderersRecursively(inGameGui[i].transform,true);
				}
				for(int i=0;i<instructionsGui1Left.Length;i++){
					EnableRenderersRecursively(instructionsGui1Left[i].transform,true);
				}
				for(int i=0;i<instructionsGui1Right.Length;i++){
					EnableRenderersRecursively(instructionsGui1Right[i].transform,true);
				}
				for(int i=0;i<instructionsGui2.Length;i++){
					EnableRenderersRecursively(instructionsGui2[i].transform,true);
				}
				for(int i=0;i<instructionsGui3.Length;i++){
					EnableRenderersRecursively(instructionsGui3[i].transform,true);
				}
				for(int i=0;i<instructionsGui4.Length;i++){
					EnableRenderersRecursively(instructionsGui4[i].transform,true);
				}
				for(int i=0;i<instructionsGui5.Length;i++){
					EnableRenderersRecursively(instructionsGui5[i].transform,true);
				}
				for(int i=0;i<instructionsGui6.Length;i++){
					EnableRenderersRecursively(instructionsGui6[i].transform,true);
				}
				for(int i=0;i<instructionsGui7.Length;i++){
					EnableRenderersRecursively(instructionsGui7[i].transform,true);
				}
				for(int i=0;i<instructionsGui8.Length;i++){
					EnableRenderersRecursively(instructionsGui8[i].transform,true);
				}
				for(int i=0;i<instructionsGuiThumb.Length;i++){
					EnableRenderersRecursively(instructionsGuiThumb[i].transform,true);
				}
				for(int i=0;i<gameOverGui.Length;i++){
					EnableRenderersRecursively(gameOverGui[i].transform,true);
				}
				for(int i=0;i<gameOverGuiSinglePlayer.Length;i++){
					EnableRenderersRecursively(gameOverGuiSinglePlayer[i].transform,true);
				}
				for(int i=0;i<inAppPurchaseGui.Length;i++){
					EnableRenderersRecursively(inAppPurchaseGui[i].transform,true);
				}
				
				// Repeated after the sweep so the listed renderers stay off.
				for(int i = 0; i < disableRenderers.Length; i++) {
					disableRenderers[i].renderer.enabled = false;
				}
				
			}
			
			if(testGo1.active || testGo2.active || testGo3.active) {
				SetActiveRecursivelyFalse();
			}
		}
	}
	
	/// <summary>
	/// Moves forward two places so the same sex stays shown, wrapping at numberOfCharacters. With
	/// six characters, index 4 goes to 5, then 6 wraps to 0; index 5 goes to 6, which wraps to 0,
	/// then 1. Touch down only changes the arrow's alpha; the selection changes on release.
	/// </summary>
	private void RightButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		
		// Every char-select handler shares this guard: the start screen is showing, and no wooden
		// dialog, overlay or coin-requirement window is on top of it.
		if(showingStartScreen && !showingWoodenDialogBox && !showingDallenexChallengeScreen && !showingMultiplayerCoinRequirementWindow) {
			
			if(action == InputElement.InputAction.DOWN) {
				rightButtonSprite.color = new Color(1.0f, 1.0f, 1.0f, activeBtnA);
			} else if(action == InputElement.InputAction.UP) {
				DisableSexChoiceArrow();
				Tracking.TrackThis("CharSelect_RightBtn");
				
				characterSelected++;
				if(characterSelected >= numberOfCharacters) {
					characterSelected = 0;
				}
				characterSelected++;
				if(characterSelected >= numberOfCharacters) {
					characterSelected = 0;
				}
				UpdateGUI();
				rightButtonSprite.color = new Color(1.0f, 1.0f, 1.0f, startBtnA);
			}
			
		}
	}
	
	/// <summary>
	/// Mirror of RightButton: two steps back, wrapping to numberOfCharacters - 1. With six
	/// characters, index 0 goes to 5, then 4; index 1 goes to 0, then wraps to 5.
	/// </summary>
	private void LeftButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		
		if(showingStartScreen && !showingWoodenDialogBox && !showingDallenexChallengeScreen && !showingMultiplayerCoinRequirementWindow) {
			
			if(action == InputElement.InputAction.DOWN) {
				leftButtonSprite.color = new Color(1.0f, 1.0f, 1.0f, activeBtnA);
			} else if(action == InputElement.InputAction.UP) {
				DisableSexChoiceArrow();
				Tracking.TrackThis("CharSelect_LeftBtn");
				
				characterSelected--;
				if(characterSelected < 0) {
					characterSelected = numberOfCharacters - 1;
				}
				characterSelected--;
				if(characterSelected < 0) {
					characterSelected = numberOfCharacters - 1;
				}
				UpdateGUI();
				leftButtonSprite.color = new Color(1.0f, 1.0f, 1.0f, startBtnA);
			}
		}

	}
	
	/// <summary>
	/// On release, a locked character does nothing here. An unlocked one is tracked and the
	/// single-upgrades screen opens. The Debug.Log lines print the event arguments.
	/// </summary>
	public void SinglePlayerButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		
		if(showingStartScreen && !showingWoodenDialogBox && !showingDallenexChallengeScreen && !showingMultiplayerCoinRequirementWindow && action == InputElement.InputAction.UP) {
			DisableSexChoiceArrow();
			if(HasUnlockedCharacter()) {
				Debug.Log(element);
				Debug.Log(action);
				Debug.Log(input);
				Tracking.TrackThisWithString("CharChosen", characterType.nameOfChar);
				Tracking.TrackThis("CharSelect_SinglePlayerBtn");
				OpenScreen("singleUpgradesScreen");
			}
		}
	}
	
	/// <summary>
	/// The coin requirement is checked before the unlock status. With the flag unset and 1000
	/// coins, the requirement window opens. At 1001 coins the flag is saved as 1, so multiplayer
	/// stays open even if coins later drop. Only after that does an unlocked character open the
	/// overlay; a locked one does nothing.
	/// </summary>
	public void MultiPlayerButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		
		if(showingStartScreen && !showingWoodenDialogBox && !showingDallenexChallengeScreen && !showingMultiplayerCoinRequirementWindow && action == InputElement.InputAction.UP) {
			DisableSexChoiceArrow();
			if(PlayerPrefs.GetInt("earntOverMultiplayerCoinRequirement", 0) == 0 && PlayerPrefs.GetInt("totalCoins",0) <= 1000) {
				ShowMultiplayerCoinRequirementWindow();
			} else {
				PlayerPrefs.SetInt("earntOverMultiplayerCoinRequirement", 1);
				if(HasUnlockedCharacter()) {
					Tracking.TrackThisWithString("CharChosen", characterType.nameOfChar);
					Tracking.TrackThis("CharSelect_MultiPlayerBtn");
					OpenDallenexWindow(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Tapping the character picture plays an unlocked character in single player, and offers to
	/// buy a locked one.
	/// </summary>
	public void CharactersImageButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		
		if(showingStartScreen && !showingWoodenDialogBox && !showingDallenexChallengeScreen && !showingMultiplayerCoinRequirementWindow && action == InputElement.InputAction.UP) {
			DisableSexChoiceArrow();
			if(HasUnlockedCharacter()) {
				Tracking.TrackThisWithString("CharChosen", characterType.nameOfChar);
				Tracking.TrackThis("CharSelect_SinglePlayerBtn");
				OpenScreen("singleUpgradesScreen");
			} else {
				CheckIfCanAffordAndShowDialogBox();
			}
		}
	}
	
	/// <summary>
	/// Acts only for locked characters. UpdateGUI shows the unlock button only in that case.
	/// </summary>
	public void UnlockButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		
		if(showingStartScreen && !showingWoodenDialogBox && !showingDallenexChallengeScreen && !showingMultiplayerCoinRequirementWindow && action == InputElement.InputAction.UP) {
			DisableSexChoiceArrow();
			if(!HasUnlockedCharacter()) {
				CheckIfCanAffordAndShowDialogBox();
			}
		}
	}
	
	/// <summary>
	/// Always opens the wooden dialog; ableToBuy decides its text and what Yes does. With a cost of
	/// 500, 500 coins can buy and 499 cannot. A missing totalCoins key is tracked as
	/// CharUnlockFailed1 and too few coins as CharUnlockFailed2. Both failure cases also try the
	/// need-more-coins alert.
	/// </summary>
	private void CheckIfCanAffordAndShowDialogBox()
	{
		if(PlayerPrefs.HasKey("totalCoins")) {
				if(PlayerPrefs.GetInt("totalCoins") >= characterType.cost) {
					ableToBuy = true;
					ChangeWoodenDialogBoxState(true);
				} else {
					Tracking.TrackThisWithStringInt("CharUnlockFailed2", characterType.nameOfChar, characterType.cost);
					TryTriggerAlert("NeedMoreCoinsToBuyCharacterAlert");
					ableToBuy = false;
					ChangeWoodenDialogBoxState(true);
				}
			} else {
				ableToBuy = false;
				ChangeWoodenDialogBoxState(true);
				Tracking.TrackThisWithStringInt("CharUnlockFailed1", characterType.nameOfChar, characterType.cost);
				TryTriggerAlert("NeedMoreCoinsToBuyCharacterAlert");
		}
	}
	
	/// <summary>
	/// A character counts as unlocked if its own char&lt;index&gt; key is 1 or the unlockedAllChars
	/// key is 1. Absent keys read as 0.
	/// </summary>
	private bool HasUnlockedCharacter()
	{
		if(PlayerPrefs.GetInt("char" + characterSelected, 0) == 1 || PlayerPrefs.GetInt("unlockedAllChars", 0) == 1) {
			return true;
		} else {
			return false;	
		}
	}
	
	/// <summary>
	/// Yes in the wooden dialog. If ableToBuy is set, the cost is taken from totalCoins and
	/// char&lt;index&gt; is set. With unlockBothSexes on, the partner is unlocked too: a male at
	/// index 2 also unlocks 3, and a female at 3 also unlocks 2. Otherwise the start screen is
	/// swapped for the purchase screen, with character select as the return window. UpdateGUI then
	/// redraws before the dialog closes.
	/// </summary>
	private void YesButtonCharSelected(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(showingStartScreen && showingWoodenDialogBox && !showingDallenexChallengeScreen && !showingMultiplayerCoinRequirementWindow && action == InputElement.InputAction.UP) {
			if(ableToBuy) {
				Tracking.TrackThisWithStringInt("CharUnlocked", characterType.nameOfChar, characterType.cost);
				unlockedCharSoundEffect.Play();
				TryTriggerAlert("UnlockedCharAlert");
				PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - characterType.cost);
				PlayerPrefs.SetInt("char" + characterSelected, 1);
				if(unlockBothSexes) {
					if(characterType.male) {
						PlayerPrefs.SetInt("char" + (characterSelected + 1), 1);
					} else {
						PlayerPrefs.SetInt("char" + (characterSelected - 1), 1);
					}
				}
			} else {
				Tracking.TrackThis("CharSelect_ShopBtnNotEnoughCoins");
				StartCoroutine(ShowAlertAfterYield("CharSelectShopAlertFromNotEnoughCoins", delayBeforeAnAlert));
				// Only the start-screen group is hidden here, not the other groups that
				// OpenIapWindow hides.
				showingStartScreen = false;
				SetReturnWindow(ReturnWindows.CHARACTERSELECT);
				for(int i=0;i<startScreenGui.Length;i++){
					startScreenGui[i].SetActiveRecursively(false);
				}
				showingInAppPurchaseScreen = true;
				for(int i=0;i<inAppPurchaseGui.Length;i++){
					inAppPurchaseGui[i].SetActiveRecursively(true);
				}
			}
			UpdateGUI();
			ChangeWoodenDialogBoxState(false);
		}
	}
	
	private void NoButtonCharSelected(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(showingStartScreen && showingWoodenDialogBox && !showingDallenexChallengeScreen && !showingMultiplayerCoinRequirementWindow && action == InputElement.InputAction.UP) {
			ChangeWoodenDialogBoxState(false);
		}
	}
	
	/// <summary>
	/// Handles two separate cases. From the start screen or either upgrades screen, any open dialog
	/// or the overlay blocks it. From game over, only the overlay blocks it. movingBetweenWindows
	/// is set before loading, so a second tap during the load is ignored.
	/// </summary>
	private void MenuButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(action == InputElement.InputAction.UP) {
			if(showingStartScreen || showingSingleUpgradesScreen || showingUnlimUpgradesScreen) {
				if(!showingWoodenDialogBox && !showingDallenexChallengeScreen && !movingBetweenWindows && !showingMultiplayerCoinRequirementWindow) {
					movingBetweenWindows = true;
					DisableSexChoiceArrow();
					Tracking.TrackThis("CharSelect_MenuBtn");
					LoadMainMenuWindow();
				}
			}
			
			if(showingGameOverScreen && !showingDallenexChallengeScreen && !movingBetweenWindows) {
				movingBetweenWindows = true;
				DisableSexChoiceArrow();
				Tracking.TrackThis("GameOver_MenuBtn");
				LoadMainMenuWindow();
			}
		}
	}
	
	/// <summary>
	/// Records where the purchase screen was opened from, checking screens in the order start,
	/// single upgrades, unlimited upgrades, and otherwise game over. Only the start and game-over
	/// cases schedule an alert. The multiplayer-unlocked window also blocks this button.
	/// </summary>
	private void GetCoinsButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(showingStartScreen || showingGameOverScreen || showingSingleUpgradesScreen || showingUnlimUpgradesScreen) {
			if(!showingWoodenDialogBox && !showingDallenexChallengeScreen && !showingMultiplayerCoinRequirementWindow && !showingMultiplayerUnlockedWindow && action == InputElement.InputAction.UP) {
				DisableSexChoiceArrow();
				
				if(showingStartScreen) {
					Tracking.TrackThis("CharSelect_ShopBtn");
					StartCoroutine(ShowAlertAfterYield("CharSelectShopAlert", delayBeforeAnAlert));
					SetReturnWindow(ReturnWindows.CHARACTERSELECT);
				} else if(showingSingleUpgradesScreen) {
					Tracking.TrackThis("SingleUpgrades_ShopBtn");
					SetReturnWindow(ReturnWindows.SINGLEUPGRADES);
				} else if(showingUnlimUpgradesScreen) {
					Tracking.TrackThis("UnlimUpgrades_ShopBtn");
					SetReturnWindow(ReturnWindows.UNLIMUPGRADES);
				} else {
					Tracking.TrackThis("GameOver_ShopBtn");
					StartCoroutine(ShowAlertAfterYield("GameOverShopAlert", delayBeforeAnAlert));
					SetReturnWindow(ReturnWindows.GAMEOVER);
				}
				OpenIapWindow();
			}
		}
	}
	
	/// <summary>
	/// Sets exactly one from* flag, or none for GAMEOVER. The final else in
	/// CloseInAppPurchaseScreen treats the no-flag case as the game-over screen.
	/// </summary>
	public void SetReturnWindow(ReturnWindows returnWindow)
	{
		fromCharSelectToInAppPurchase = (returnWindow == ReturnWindows.CHARACTERSELECT);
		fromSingleUpgradesToIapWindow = (returnWindow == ReturnWindows.SINGLEUPGRADES);
		fromUnlimUpgradesToIapWindow = (returnWindow == ReturnWindows.UNLIMUPGRADES);
	}
	
	/// <summary>
	/// Hides every screen the shop can be opened from and shows the purchase group. UpdateGUI tests
	/// the start screen before the purchase screen, so showingStartScreen must be false before it
	/// runs, and the assignments above ensure that.
	/// </summary>
	public void OpenIapWindow()
	{
		showingStartScreen = false;
		showingGameOverScreen = false;
		showingSingleUpgradesScreen = false;
		
		for(int i=0;i<startScreenGui.Length;i++){
			startScreenGui[i].SetActiveRecursively(false);
		}
		for(int i=0;i<upgradesScreenCorners.Length;i++){
			upgradesScreenCorners[i].SetActiveRecursively(false);
		}
		for(int i=0;i<singleUpgradesScreen.Length;i++){
			singleUpgradesScreen[i].SetActiveRecursively(false);
		}
		for(int i=0;i<unlimUpgradesScreen.Length;i++){
			unlimUpgradesScreen[i].SetActiveRecursively(false);
		}
		for(int i=0;i<gameOverGui.Length;i++){
			gameOverGui[i].SetActiveRecursively(false);
		}
		for(int i=0;i<gameOverGuiSinglePlayer.Length;i++){
			gameOverGuiSinglePlayer[i].SetActiveRecursively(false);
		}
		for(int i=0;i<gameOverGuiMultiplayer.Length;i++){
			gameOverGuiMultiplayer[i].SetActiveRecursively(false);
		}
		
		showingInAppPurchaseScreen = true;
		for(int i=0;i<inAppPurchaseGui.Length;i++){
			inAppPurchaseGui[i].SetActiveRecursively(true);
		}
		
		UpdateGUI();
	}
	
	/// <summary>
	/// Acts only while a female is shown. One step back reaches the male of the same pair, for
	/// example 5 to 4. The sex buttons are then reordered in z, with the unselected one placed at
	/// 10.2.
	/// </summary>
	private void MaleButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(showingStartScreen && !showingWoodenDialogBox && !showingDallenexChallengeScreen && !showingMultiplayerCoinRequirementWindow) {
			if(action == InputElement.InputAction.UP) {
				DisableSexChoiceArrow();
				if(!viewingMaleChars) {
					Tracking.TrackThis("CharSelect_MaleBtn");
					viewingMaleChars = true;
					
					characterSelected--;
					if(characterSelected < 0) {
						characterSelected = numberOfCharacters - 1;
					}
					
					femaleBtnTrans.position = new Vector3(femaleBtnTrans.position.x, femaleBtnTrans.position.y, 10.2f);
					maleBtnTrans.position = new Vector3(maleBtnTrans.position.x, maleBtnTrans.position.y, 1.9f);
					
					UpdateGUI();
				}
			}
		}
	}
	
	/// <summary>
	/// Mirror of MaleButton: one step forward from a male reaches the female of its pair, for
	/// example 4 to 5.
	/// </summary>
	private void FemaleButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		
		if(showingStartScreen && !showingWoodenDialogBox && !showingDallenexChallengeScreen && !showingMultiplayerCoinRequirementWindow) {
			if(action == InputElement.InputAction.UP) {
				DisableSexChoiceArrow();
				if(viewingMaleChars) {
					Tracking.TrackThis("CharSelect_FemaleBtn");
					viewingMaleChars = false;
					
					characterSelected++;
					if(characterSelected >= numberOfCharacters) {
						characterSelected = 0;
					}
					
					femaleBtnTrans.position = new Vector3(femaleBtnTrans.position.x, femaleBtnTrans.position.y, 1.9f);
					maleBtnTrans.position = new Vector3(maleBtnTrans.position.x, maleBtnTrans.position.y, 10.2f);
					
					UpdateGUI();
				}
			}
		}
	}
	
	/// <summary>
	/// Profiles once on release and starts a coroutine that profiles again every five seconds. Each
	/// further press starts another such loop alongside the first.
	/// </summary>
	private void UpdateTextureProfiler(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(action == InputElement.InputAction.UP) {
			print("UpdateTextureProfiler Button pressed and coroutine started");
			TextureProfiler.GetInstance().Profile();
			StartCoroutine("UpdateTextureProfilerIE");
		}
	}
	
	/// <summary>
	/// This loop never ends by itself.
	/// </summary>
	private IEnumerator UpdateTextureProfilerIE()
	{
		while(true) {
			yield return new WaitForSeconds(5.0f);
			TextureProfiler.GetInstance().Profile();	
		}
	}
	
	/// <summary>
	/// Switches this window into multiplayer mode. If the upgrades screen is showing, UpdateGUI
	/// then shows its multiplayer title and opponent name.
	/// </summary>
	public void DallenexOn()
	{
		usingDallenex = true;
	
		UpdateGUI();
	}
	
	/// <summary>
	/// Shows one of three screens by name: startScreen, singleUpgradesScreen or
	/// unlimUpgradesScreen. Each group and flag is set from a comparison, so any other name hides
	/// all of them and clears all three flags. The upgrade corners are shared by both upgrade
	/// screens. The purchase and game-over flags are not changed here.
	/// </summary>
	public void OpenScreen(string screenToOpen)
	{
		showingStartScreen = (screenToOpen == "startScreen");
		showingSingleUpgradesScreen = (screenToOpen == "singleUpgradesScreen");
		showingUnlimUpgradesScreen = (screenToOpen == "unlimUpgradesScreen");
		
		for(int i=0;i<startScreenGui.Length;i++){
			startScreenGui[i].SetActiveRecursively(screenToOpen == "startScreen");
		}
		for(int i=0;i<upgradesScreenCorners.Length;i++){
			upgradesScreenCorners[i].SetActiveRecursively(screenToOpen == "singleUpgradesScreen" || screenToOpen == "unlimUpgradesScreen");
		}	
		for(int i=0;i<singleUpgradesScreen.Length;i++){
			singleUpgradesScreen[i].SetActiveRecursively(screenToOpen == "singleUpgradesScreen");
		}
		for(int i=0;i<singleUpgradeTicks.Length;i++){
			singleUpgradeTicks[i].SetActiveRecursively(screenToOpen == "singleUpgradesScreen");
		}
		for(int i=0;i<singleUpgradeUnlimitedText.Length;i++){
			singleUpgradeUnlimitedText[i].SetActiveRecursively(screenToOpen == "singleUpgradesScreen");
		}
		for(int i=0;i<unlimUpgradesScreen.Length;i++){
			unlimUpgradesScreen[i].SetActiveRecursively(screenToOpen == "unlimUpgradesScreen");
		}
		for(int i=0;i<unlimUpgradeTicks.Length;i++){
			unlimUpgradeTicks[i].SetActiveRecursively(screenToOpen == "unlimUpgradesScreen");
		}
		for(int i=0;i<unlimUpgradeUnlimitedText.Length;i++){
			unlimUpgradeUnlimitedText[i].SetActiveRecursively(screenToOpen == "unlimUpgradesScreen");
		}
		
		UpdateGUI();
	}
	
	private void ShowMultiplayerCoinRequirementWindow()
	{
		ChangeMultiplayerCoinRequirementWindowState(true);
	}
	
	/// <summary>
	/// The flag and the dialog group change together, so the flag that blocks char-select taps
	/// always matches what is shown.
	/// </summary>
	private void ChangeMultiplayerCoinRequirementWindowState(bool show)
	{
		showingMultiplayerCoinRequirementWindow = show;
		
		for(int i=0;i<multiplayerLockedDialogBox.Length;i++){
			multiplayerLockedDialogBox[i].SetActiveRecursively(show);
		}
	}
	
	/// <summary>
	/// Closes only when the requirement window is the one showing.
	/// </summary>
	private void OkButtonOnMultiplayerCoinRequirementWindow(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(showingMultiplayerCoinRequirementWindow && action == InputElement.InputAction.UP) {
			ChangeMultiplayerCoinRequirementWindowState(false);
		}
	}
	
	private void ChangeMultiplayerUnlockedWindowState(bool show)
	{
		showingMultiplayerUnlockedWindow = show;
		
		for(int i=0;i<multiplayerUnlockedNowDialogBox.Length;i++){
			multiplayerUnlockedNowDialogBox[i].SetActiveRecursively(show);
		}
	}
	
	private void OkButtonOnMultiplayerUnlockedWindow(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(action == InputElement.InputAction.UP) {
			ChangeMultiplayerUnlockedWindowState(false);
		}
	}
	
	/// <summary>
	/// Normal start, with no score carried over from before a resurrection.
	/// </summary>
	public void StartPlaying()
	{
		StartPlaying(0);
	}
	
	/// <summary>
	/// The first call per instance does the full switch into play. Stats go to playerMovement, and
	/// the menus are replaced by the HUD. The multiplayer corner is used only when usingDallenex
	/// and ghostData are both set. Spawn chances are set, StartPlayingEvent fires, the menu
	/// character is swapped for the in-game one, and early floor objects are created. A later call
	/// only swaps the corners when multiplayer data has arrived since.
	/// </summary>
	public void StartPlaying(float savedScoreBeforeRes)
	{
		if(!startedPlaying) {
			startedPlaying = true;
			drumsMusic.mute = true;
			
			playerMovement.maxSpears = (int) characterType.maxSpears;
			playerMovement.extraLives = (int) characterType.lives;
			
			// Saving this is what hides the sex-choice arrow on later visits.
			PlayerPrefs.SetInt("lastChar",characterSelected);
			
			showingStartScreen = false;
			for(int i = 0; i < startScreenGui.Length; i++) {
				startScreenGui[i].SetActiveRecursively(false);
			}
			for(int i = 0; i < inGameGui.Length; i++) {
				inGameGui[i].SetActiveRecursively(true);
			}
			if(usingDallenex && ghostData != null) {
				for(int i = 0; i < dallenexInGameCorner.Length; i++) {
					dallenexInGameCorner[i].SetActiveRecursively(true);
				}
			} else {
				for(int i = 0; i < singlePlayerInGameCorner.Length; i++) {
					singlePlayerInGameCorner[i].SetActiveRecursively(true);
				}
			}
			playButtonSprite.color = new Color(1.0f, 1.0f, 1.0f, startBtnA);
			inGameObjectManager.SetSpawnChances();
			
			if(StartPlayingEvent != null) {
				StartPlayingEvent();
			}
			
			characterManager.DeleteGuiChar();
			characterManager.StartCoroutine("CreateCharacterInGame", characterSelected);
			// From now on, the purchase screen returns to game over.
			SetReturnWindow(ReturnWindows.GAMEOVER);
	
			floorManager.CreateObjectsOnEarlyPfs();
			
			// A score carried over from before a resurrection is added to coinsBeforeRes. Zero
			// means there is none, so nothing is added.
			if(savedScoreBeforeRes != 0) {
				playerMovement.coinsBeforeRes += savedScoreBeforeRes;
			}
		} else {
			if(usingDallenex && ghostData != null) {
				for(int i = 0; i < dallenexInGameCorner.Length; i++) {
					dallenexInGameCorner[i].SetActiveRecursively(true);
				}
				for(int i = 0; i < singlePlayerInGameCorner.Length; i++) {
					singlePlayerInGameCorner[i].SetActiveRecursively(false);
				}
				UpdateGUI();
			}
		}
	}
	
	/// <summary>
	/// Called with the overlay's visibility through onVisibilityChanged, and directly by
	/// OpenDallenexWindow.
	/// </summary>
	private void SetDallenexWindowAsOpen(bool boo)
	{
		showingDallenexChallengeScreen = boo;
	}
	
	public void OpenDallenexWindow(bool boo)
	{
		// Closing is not requested here. Passing false only clears the flag; DallenexOverlay
		// reports its own visibility through SetDallenexWindowAsOpen.
		if(boo) {
			DallenexOverlay.Open();
		}
		
		SetDallenexWindowAsOpen(boo);
	}

	/// <summary>
	/// Waits two seconds, then asks Unity to unload assets that nothing references.
	/// </summary>
	private IEnumerator YieldThenUnload()
	{
		yield return new WaitForSeconds(2.0f);
		
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// The character image button is inactive exactly while the dialog is open. Texts are set and
	/// committed only on opening. With ableToBuy they read "Unlock &lt;name&gt;?" and "&lt;cost&gt;
	/// coins", and resizeNameText checks the name text; otherwise they ask the player to go to the
	/// shop.
	/// </summary>
	private void ChangeWoodenDialogBoxState(bool open)
	{
		showingWoodenDialogBox = open;
		charImageBtn.active = !open;
		if(open) {
			if(ableToBuy) {
				charNameOnWoodenDialogBox.text = "Unlock " + characterType.nameOfChar + "?";
				charCostOnWoodenDialogBox.text = characterType.cost + " coins";
				resizeNameText.ResizeCheck();
			} else {
				charNameOnWoodenDialogBox.text = "Not enough coins!";
				charCostOnWoodenDialogBox.text = "Go to shop?";
			}
			charNameOnWoodenDialogBox.Commit();
			charCostOnWoodenDialogBox.Commit();
		}
		for(int i=0;i<woodenDialogBox.Length;i++){
			woodenDialogBox[i].SetActiveRecursively(open);
		}
	}
	
	/// <summary>
	/// Hides the arrow group the first time any character-select control is used; later calls do
	/// nothing.
	/// </summary>
	private void DisableSexChoiceArrow()
	{
		if(showingSexChoiceArrow) {
			showingSexChoiceArrow = false;
			for(int i = 0; i < sexChoiceArrowGui.Length; i++) {
				sexChoiceArrowGui[i].SetActiveRecursively(false);
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the stat icons from characterType. All heart, spear and power renderers are
	/// switched off first, then the set for each value is switched on; values outside the handled
	/// ranges leave that row empty. If powerGrade is not 1 to 3, powerText keeps its previous
	/// content and the noun is appended to it. For example, grade 3 with power 0 gives "MAX", a
	/// line break, then " birds!".
	/// </summary>
	public void SetUpCharSelectGui()
	{
		heartSprite1.enabled = false;
		heartSprite2a.enabled = false;
		heartSprite2b.enabled = false;
		
		spearSprite1.enabled = false;
		spearSprite2a.enabled = false;
		spearSprite2b.enabled = false;
		spearSprite3a.enabled = false;
		spearSprite3b.enabled = false;
		
		powerSpriteR1.enabled = false;
		powerSpriteR2a.enabled = false;
		powerSpriteR2b.enabled = false;
		powerSpriteR3a.enabled = false;
		powerSpriteR3b.enabled = false;
		
		// Three spears show sprite 1 together with 3a and 3b, while two spears show 2a and 2b, so
		// each count has its own layout.
		if(characterType.maxSpears == 1) {
			spearSprite1.enabled = true;
		} else if(characterType.maxSpears == 2) {
			spearSprite2a.enabled = true;
			spearSprite2b.enabled = true;
		} else if(characterType.maxSpears == 3) {
			spearSprite1.enabled = true;
			spearSprite3a.enabled = true;
			spearSprite3b.enabled = true;
		}
		
		if(characterType.powerGrade == 1) {
			powerText.text = "Attracts A Few\nMore ";
			powerSpriteR1.enabled = true;
		}
		else if(characterType.powerGrade == 2) {
			powerText.text = "Attracts Loads\nMore ";
			powerSpriteR2a.enabled = true;
			powerSpriteR2b.enabled = true;
		}
		else if(characterType.powerGrade == 3) {
			powerText.text = "MAX\n";
			powerSpriteR1.enabled = true;
			powerSpriteR3a.enabled = true;
			powerSpriteR3b.enabled = true;
		}
		
		if(characterType.lives == 1) {
			heartSprite1.enabled = true;
		} else if(characterType.lives == 2) {
			heartSprite2a.enabled = true;
			heartSprite2b.enabled = true;
		}
		
		// The power type picks both the noun and the sprite name used by all five power icons.
		if(characterType.power == 0) {
			powerText.text = powerText.text + " birds";
			powerSprite1.spriteId = powerSprite1.GetSpriteIdByName("birdyImage");
			powerSprite2a.spriteId = powerSprite2a.GetSpriteIdByName("birdyImage");
			powerSprite2b.spriteId = powerSprite2b.GetSpriteIdByName("birdyImage");
			powerSprite3a.spriteId = powerSprite3a.GetSpriteIdByName("birdyImage");
			powerSprite3b.spriteId = powerSprite3b.GetSpriteIdByName("birdyImage");
		}
		else if (characterType.power == 1) {
			powerText.text = powerText.text + " hearts";
			powerSprite1.spriteId = powerSprite1.GetSpriteIdByName("heart1");
			powerSprite2a.spriteId = powerSprite2a.GetSpriteIdByName("heart1");
			powerSprite2b.spriteId = powerSprite2b.GetSpriteIdByName("heart1");
			powerSprite3a.spriteId = powerSprite3a.GetSpriteIdByName("heart1");
			powerSprite3b.spriteId = powerSprite3b.GetSpriteIdByName("heart1");
		} else if (characterType.power == 2) {
			powerText.text = powerText.text + " pigs";
			powerSprite1.spriteId = powerSprite1.GetSpriteIdByName("piggyImage");
			powerSprite2a.spriteId = powerSprite2a.GetSpriteIdByName("piggyImage");
			powerSprite2b.spriteId = powerSprite2b.GetSpriteIdByName("piggyImage");
			powerSprite3a.spriteId = powerSprite3a.GetSpriteIdByName("piggyImage");
			powerSprite3b.spriteId = powerSprite3b.GetSpriteIdByName("piggyImage");
		} else if (characterType.power == 3) {
			powerText.text = powerText.text + " dolls";
			powerSprite1.spriteId = powerSprite1.GetSpriteIdByName("voodooPower");
			powerSprite2a.spriteId = powerSprite2a.GetSpriteIdByName("voodooPower");
			powerSprite2b.spriteId = powerSprite2b.GetSpriteIdByName("voodooPower");
			powerSprite3a.spriteId = powerSprite3a.GetSpriteIdByName("voodooPower");
			powerSprite3b.spriteId = powerSprite3b.GetSpriteIdByName("voodooPower");
		}
		
		if(characterType.powerGrade == 3) {
			powerText.text += "!";	
		}
	}
	
	/// <summary>
	/// All screen flags are cleared before the affordability check. If CanBuyAllSingleUpgrades
	/// returns true, the upgrade groups are hidden and play starts. If not, OpenScreen sets
	/// showingSingleUpgradesScreen back to true and redraws the screen.
	/// </summary>
	private void PlayFromUpgradesButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(action == InputElement.InputAction.UP && showingSingleUpgradesScreen) {
			showingSingleUpgradesScreen = false;
			showingUnlimUpgradesScreen = false;
			showingInAppPurchaseScreen = false;
			
			print("PlayFromUpgradesButton and checking whether we can afford these upgrades");
			
			if(shopWindowUpgradesSingle.CanBuyAllSingleUpgrades()) {
			
				for(int i=0;i<upgradesScreenCorners.Length;i++){
					upgradesScreenCorners[i].SetActiveRecursively(false);
				}
				
				for(int i=0;i<singleUpgradesScreen.Length;i++){
					singleUpgradesScreen[i].SetActiveRecursively(false);
				}
				for(int i=0;i<singleUpgradeTicks.Length;i++){
					singleUpgradeTicks[i].SetActiveRecursively(false);
				}
				StartPlaying();
			} else {
				OpenScreen("singleUpgradesScreen");
			}
		}
	}
	
	/// <summary>
	/// Pauses on touch down, but not while a tutorial step is on screen. Every object tagged
	/// SpearAnim is found again at this moment, and its animation states are frozen by setting
	/// their speed to 0. The pause menu group is then shown.
	/// </summary>
	private void PauseButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(action == InputElement.InputAction.DOWN && (!showingInstructions1Left && !showingInstructions1Right && !showingInstructions2 && !showingInstructions3 && !showingInstructions4 && !showingInstructions5 && !showingInstructions6 && !showingInstructions7 && !showingInstructions8)) {
			gamePausedFromPauseBtn = true;
			playerMovement.PauseGame(true);
			
			spearsGOs = GameObject.FindGameObjectsWithTag("SpearAnim");
			foreach(GameObject go in spearsGOs) {
				foreach(AnimationState anim in go.animation) {
					anim.speed = 0;	
				}
			}
			
			for(int i=0;i<pauseMenuGui.Length;i++){
				pauseMenuGui[i].SetActiveRecursively(true);
			}
		}
	}
	
	/// <summary>
	/// Set by the instructions handlers when a half of tutorial step one is dismissed, and cleared
	/// at the end of every HandleInputElementinputAction call.
	/// </summary>
	public bool pressingInstructons1Left;
	public bool pressingInstructons1Right;
	
	/// <summary>
	/// Limits a right-half touch to one throw: cleared on touch down and set when a throw is
	/// triggered.
	/// </summary>
	public bool spearThrown;
	
	/// <summary>
	/// Ignored while any menu screen shows or the game is paused. Left of halfScreenWidth, touch
	/// down starts a held jump and release ends it, freezing the thumb hint if it is showing. Right
	/// of it, a throw happens only if the player carries a spear, is set up, and has not already
	/// thrown during this touch. A touch exactly on the half line neither jumps nor throws.
	/// </summary>
	private void HandleInputElementinputAction(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(!showingStartScreen && !showingGameOverScreen && !showingInAppPurchaseScreen && !playerMovement.gamePaused) {
			touchXPos = input.GetPosition().x;
			if(action == InputElement.InputAction.DOWN) {
				if(touchXPos < halfScreenWidth) {
					
					playerMovement.stillJumping = true;
					playerMovement.jumpInputReceived = true;
					
				} else {
					
					spearThrown = false;
				}
			} else if(action == InputElement.InputAction.UP) {
				if(touchXPos < halfScreenWidth) {
					if(instructionsGuiThumb[0].active) {
						ChangeThumbInstruction(true, false);
					}
					playerMovement.stillJumping = false;
				}
			}
			if(touchXPos > halfScreenWidth && !spearThrown && playerMovement.carryingSpear && playerMovement.hasSetupCharacter) {
				if(swipeToThrow) {
						
					// A swipe counts when this input's movement exceeds 2% of the screen width and
					// GlobalMovement is negative in both x and y. On a 1080-pixel-wide screen,
					// that means more than 21.6 pixels.
					if(input.DeltaMovement().magnitude > Screen.width * 0.02f) {
						if(input.GlobalMovement().y < 0) {
							if(input.GlobalMovement().x < 0) {
								playerMovement.throwSpear = true;
								spearThrown = true;
							}
						}
					}
				} else {
					if(action == InputElement.InputAction.DOWN && !playerMovement.gamePaused) {
						playerMovement.throwSpear = true;
						spearThrown = true;
					}
				}
			}
		}
		// These clears run for every input, including ignored ones.
		pressingInstructons1Right = false;
		pressingInstructons1Left = false;
	}
	
	/// <summary>
	/// Unpauses on release unless a tutorial step is showing, in which case the game stays paused
	/// for that step. Spear animations frozen by PauseButton restart at speed 1. Destroyed spear
	/// objects fail Unity's object test and are skipped.
	/// </summary>
	private void ResumeButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(action == InputElement.InputAction.UP) {
			gamePausedFromPauseBtn = false;
			if(!showingInstructions1Left && !showingInstructions1Right && !showingInstructions2 && !showingInstructions3 && !showingInstructions4 && !showingInstructions5 && !showingInstructions6 && !showingInstructions7 && !showingInstructions8) {
				playerMovement.PauseGame(false);
			}
			
			foreach(GameObject go in spearsGOs) {
				if(go) {
					foreach(AnimationState anim in go.animation) {
						anim.speed = 1f;	
					}
				}
			}
			
			for(int i=0;i<pauseMenuGui.Length;i++){
				pauseMenuGui[i].SetActiveRecursively(false);
			}
		}
	}
	
	/// <summary>
	/// Application.Quit has no effect inside the Unity editor.
	/// </summary>
	private void CloseAppButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(action == InputElement.InputAction.UP) {
			Application.Quit();
		}
	}
	
	/// <summary>
	/// Handles the jump-side tutorial steps on touch down, in the priority order 1-left, 2, 3, 5,
	/// 6. Step one has two halves, and the game resumes only after both are dismissed, in either
	/// order. Steps 2, 3, 5 and 6 each close, show the animated thumb hint, mark their step done in
	/// playerMovement, resume play, and start a held jump, so the dismissing tap also jumps. Taps
	/// are ignored while the pause button's pause is on.
	/// </summary>
	private void InstructionsButtonLeft(InputElement element, InputElement.InputAction action, IInput input)
	{
		pressingInstructons1Left = false;
	   
		if(action == InputElement.InputAction.DOWN && !gamePausedFromPauseBtn) {
			if(showingInstructions1Left) {
				pressingInstructons1Left = true;
				showingInstructions1Left = false;
				if(!showingInstructions1Right) {
					ChangeInstructionsState(1, false);
					playerMovement.PauseGame(false);
				}
				
				for(int i=0;i<instructionsGui1Left.Length;i++){
					instructionsGui1Left[i].SetActiveRecursively(false);
				}
			} else if(showingInstructions2) {
				ChangeInstructionsState(2, false);
				ChangeThumbInstruction(true, true);
				playerMovement.doneJumpInstruction1 = true;
				playerMovement.PauseGame(false);
				
				playerMovement.stillJumping = true;
				playerMovement.jumpInputReceived = true;
			} else if(showingInstructions3) {
				jumpingOnThirdInstruction = true;
				ChangeInstructionsState(3, false);
				ChangeThumbInstruction(true, true);
				playerMovement.doneDoubleJumpInstruction1 = true;
				playerMovement.PauseGame(false);
				
				playerMovement.stillJumping = true;
				playerMovement.jumpInputReceived = true;
			} else if(showingInstructions5) {
				ChangeInstructionsState(5, false);
				ChangeThumbInstruction(true, true);
				playerMovement.doneJumpInstruction2 = true;
				playerMovement.PauseGame(false);
				
				playerMovement.stillJumping = true;
				playerMovement.jumpInputReceived = true;
			} else if(showingInstructions6) {
				jumpingOnThirdInstruction = true;
				ChangeInstructionsState(6, false);
				ChangeThumbInstruction(true, true);
				playerMovement.doneDoubleJumpInstruction2 = true;
				playerMovement.PauseGame(false);
				
				playerMovement.stillJumping = true;
				playerMovement.jumpInputReceived = true;
			}
		} else if(action == InputElement.InputAction.UP && !gamePausedFromPauseBtn) {
			if(jumpingOnThirdInstruction) {
				playerMovement.stillJumping = false;
			}
		}
	}
	
	/// <summary>
	/// Throw-side tutorial steps. On touch down, it handles the right half of step one (mirroring
	/// the left), and step 4, which resumes play and throws a spear. On release, step 7 advances to
	/// step 8, and step 8 ends the tutorial. The release checks look only at steps 7 and 8.
	/// </summary>
	private void InstructionsButtonRight(InputElement element, InputElement.InputAction action, IInput input)
	{
		pressingInstructons1Right = false;
		
		if(action == InputElement.InputAction.DOWN && !gamePausedFromPauseBtn) {
			if(showingInstructions1Right) {
				pressingInstructons1Right = true;
				showingInstructions1Right = false;
				if(!showingInstructions1Left) {
					ChangeInstructionsState(1, false);
					playerMovement.PauseGame(false);
				}
				for(int i=0;i<instructionsGui1Right.Length;i++){
					instructionsGui1Right[i].SetActiveRecursively(false);
				}
			} else if(showingInstructions4) {
				ChangeInstructionsState(4, false);
				playerMovement.PauseGame(false);
				playerMovement.throwSpear = true;
			}
		}
		if(action == InputElement.InputAction.UP && !gamePausedFromPauseBtn) {
			if(showingInstructions7) {
				ChangeInstructionsState(7, false);
				ChangeInstructionsState(8, true);
				showingInstructions8 = true;
			} else if(showingInstructions8) {
				ChangeInstructionsState(8, false);
				
				if(playerMovement.extraLives > 1) {
					// we have some balloons
					playerMovement.instructionsOn = false;
					playerMovement.lifeLostBalloonPop.StartCoroutine("PopNow");
				}
				
				// Step 8 always unpauses, whether or not the balloon pop was started.
				playerMovement.PauseGame(false);
			}
		}
	}
	
	/// <summary>
	/// Shows or hides one tutorial step and keeps its flag matched to its group; step 1 covers both
	/// halves at once. Hiding step 8 also saves the instructions preference as 0 and switches
	/// instructionsOn off in playerMovement, which ends the tutorial. A number outside 1 to 8 does
	/// nothing.
	/// </summary>
	public void ChangeInstructionsState(int i, bool boo)
	{
		if(i == 1) {
			showingInstructions1Left = boo;
			showingInstructions1Right = boo;
			for(int j=0;j<instructionsGui1Left.Length;j++){
				instructionsGui1Left[j].SetActiveRecursively(boo);
			}
			for(int j=0;j<instructionsGui1Right.Length;j++){
				instructionsGui1Right[j].SetActiveRecursively(boo);
			}
		}
		if(i == 2) {
			showingInstructions2 = boo;
			for(int j=0;j<instructionsGui2.Length;j++){
				instructionsGui2[j].SetActiveRecursively(boo);
			}
		}
		if(i == 3) {
			showingInstructions3 = boo;
			for(int j=0;j<instructionsGui3.Length;j++){
				instructionsGui3[j].SetActiveRecursively(boo);
			}
		}
		if(i == 4) {
			showingInstructions4 = boo;
			for(int j=0;j<instructionsGui4.Length;j++){
				instructionsGui4[j].SetActiveRecursively(boo);
			}
		}
		if(i == 5) {
			showingInstructions5 = boo;
			for(int j=0;j<instructionsGui5.Length;j++){
				instructionsGui5[j].SetActiveRecursively(boo);
			}
		}
		if(i == 6) {
			showingInstructions6 = boo;
			for(int j=0;j<instructionsGui6.Length;j++){
				instructionsGui6[j].SetActiveRecursively(boo);
			}
		}
		if(i == 7) {
			showingInstructions7 = boo;
			for(int j=0;j<instructionsGui7.Length;j++){
				instructionsGui7[j].SetActiveRecursively(boo);
			}
		}
		if(i == 8) {
			showingInstructions8 = boo;
			for(int j=0;j<instructionsGui8.Length;j++){
				instructionsGui8[j].SetActiveRecursively(boo);
			}
			if(!boo) {
				PlayerPrefs.SetInt("instructions", 0);
				playerMovement.instructionsOn = false;
			}
		}
	}
	
	/// <summary>
	/// The circle is reset to scale 1 only when the hint goes from hidden to shown, so an already
	/// visible hint keeps its current scale. With startAnim, the animation restarts from the
	/// beginning at speed 0.37. Without it, every state's speed is set to 0, freezing the animation
	/// in place. Because instructionsGuiThumb[0] is read, the array must not be empty.
	/// </summary>
	public void ChangeThumbInstruction(bool active, bool startAnim)
	{
		if(!instructionsGuiThumb[0].active && active) {
			instructionCircle.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		
		for(int i=0;i<instructionsGuiThumb.Length;i++){
			instructionsGuiThumb[i].SetActiveRecursively(active);
		}
		if(startAnim) {
			foreach(AnimationState anim in instructionCircleAnim) {
				anim.speed = 0.37f;
			}
			instructionCircleAnim.Stop();
			instructionCircleAnim.Play();
		} else {
			foreach(AnimationState anim in instructionCircleAnim) {
				anim.speed = 0.0f;	
			}
		}
	}
	
	/// <summary>
	/// Opens the Tapjoy offer wall, only on the purchase screen and only when Tapjoy is enabled in
	/// GameSettings.
	/// </summary>
	private void FreeCoins(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(showingInAppPurchaseScreen && action == InputElement.InputAction.UP) {
			if(GameSettings.instance.definition.tapJoyEnabled)
				TapjoyPlugin.ShowOffers();
		}
	}
	
	/// <summary>
	/// Returns to the screen recorded by SetReturnWindow: the start screen, single or unlimited
	/// upgrades, or by default game over. The game-over case picks the single-player or multiplayer
	/// layout from usingDallenex. All from* flags are then cleared, tap point checking (started by
	/// the purchase branch of UpdateGUI) is switched off, and the target screen is redrawn.
	/// </summary>
	private void CloseInAppPurchaseScreen(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(showingInAppPurchaseScreen) {
			if(action == InputElement.InputAction.UP) {
				showingInAppPurchaseScreen = false;
				for(int i=0;i<inAppPurchaseGui.Length;i++){
					inAppPurchaseGui[i].SetActiveRecursively(false);
				}
				if(fromCharSelectToInAppPurchase) {
					showingStartScreen = true;
					showingSingleUpgradesScreen = false;
					showingUnlimUpgradesScreen = false;
					showingGameOverScreen = false;
					for(int i=0;i<startScreenGui.Length;i++){
						startScreenGui[i].SetActiveRecursively(true);
					}
				} else if(fromSingleUpgradesToIapWindow) {
					showingStartScreen = false;
					showingSingleUpgradesScreen = true;
					showingUnlimUpgradesScreen = false;
					showingGameOverScreen = false;
					OpenScreen("singleUpgradesScreen");
				} else if(fromUnlimUpgradesToIapWindow) {
					
					showingStartScreen = false;
					showingSingleUpgradesScreen = false;
					showingUnlimUpgradesScreen = true;
					showingGameOverScreen = false;
					OpenScreen("unlimUpgradesScreen");
				} else {
					showingStartScreen = false;
					showingSingleUpgradesScreen = false;
					showingUnlimUpgradesScreen = false;
					showingGameOverScreen = true;
					for(int i=0;i<gameOverGui.Length;i++){
						gameOverGui[i].SetActiveRecursively(true);
					}
					if(usingDallenex) {
						for(int i=0;i<gameOverGuiMultiplayer.Length;i++){
							gameOverGuiMultiplayer[i].SetActiveRecursively(true);
						}
					} else {
						for(int i=0;i<gameOverGuiSinglePlayer.Length;i++){
							gameOverGuiSinglePlayer[i].SetActiveRecursively(true);
						}
					}
				}
				
				fromCharSelectToInAppPurchase = false;
				fromSingleUpgradesToIapWindow = false;
				fromUnlimUpgradesToIapWindow = false;
				
				tapjoyCheckTapPoints.TapPointsCheckToggle(false);
				UpdateGUI();
			}
		}
	}
	
	private void OnTappointsEarnedEvent(int i)
	{
		if(i <= 0) {
			return;
		}
	}
	
	private void OnTapPointsReceived(int i)
	{
		if(i <= 0) {
			return;
		}
	}
	
	/// <summary>
	/// Reloads the game through the loading window with no ghost data and without going to
	/// character select. It is ignored while an interstitial is visible or while either multiplayer
	/// dialog shows, and movingBetweenWindows stops a second load.
	/// </summary>
	private void PlayAgainSinglePlayerButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(showingGameOverScreen && !showingMultiplayerUnlockedWindow && !showingMultiplayerCoinRequirementWindow) {
			if(action == InputElement.InputAction.UP && !movingBetweenWindows && !Chartboost.CBBinding.isImpressionVisible()) {
				movingBetweenWindows = true;
				Tracking.TrackThis("GameOver_PlayAgain");
				Tracking.TrackThisWithString("CharChosen", characterType.nameOfChar);
				GoToLoadingWindow();
			}
		}
	}
	
	/// <summary>
	/// The challenge-another path reloads through the loading window, asking it to land on
	/// character select and open the overlay.
	/// </summary>
	private void MultiplayerGameOverButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(showingGameOverScreen && !showingMultiplayerUnlockedWindow && !showingMultiplayerCoinRequirementWindow) {
			// Locked as on the start screen: until the flag is saved or coins exceed 1000. This
			// check happens before the UP filter, so a touch DOWN alone can open the requirement window.
			if(PlayerPrefs.GetInt("earntOverMultiplayerCoinRequirement", 0) == 0 && PlayerPrefs.GetInt("totalCoins",0) <= 1000) {
				ShowMultiplayerCoinRequirementWindow();
			} else {
				if(action == InputElement.InputAction.UP && !movingBetweenWindows) {
					movingBetweenWindows = true;
					
					if(dallenexOpponentScoreCalculator.wonChallenge) {
						Tracking.TrackThis("GameOver_ChallengeAnotherAfterWinning");
					} else {
						Tracking.TrackThis("GameOver_ChallengeAnotherAfterLosing");
					}
					
					GoToLoadingWindow(null, true, true);
				}
			}
		}
	}
	
	/// <summary>
	/// Steps back one screen. Single upgrades or the purchase screen go to the start screen,
	/// unlimited upgrades go to single upgrades, and game over reloads to character select.
	/// Whenever the guard passes, multiplayer data and mode are cleared, so leaving through this
	/// button also leaves multiplayer.
	/// </summary>
	private void CharacterSelectButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(action == InputElement.InputAction.UP && !CBBinding.isImpressionVisible() && !movingBetweenWindows && !showingMultiplayerUnlockedWindow && !showingMultiplayerCoinRequirementWindow) {
			if(showingSingleUpgradesScreen || showingInAppPurchaseScreen) {
				OpenScreen("startScreen");
			} else if(showingUnlimUpgradesScreen) {
				OpenScreen("singleUpgradesScreen");
			} else if(showingGameOverScreen) {
				movingBetweenWindows = true;
				GoToLoadingWindow(null, true, false);
			}
			
			ghostData = null;
			currentPvP = null;
			usingDallenex = false;
		}
	}
	
	/// <summary>
	/// Only multiplayer runs can be retried. With both a PvP match and ghost data, the same match
	/// is replayed. With only ghost data, it is replayed only if the challenge was lost.
	/// </summary>
	private void TryAgainButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(showingGameOverScreen && !showingMultiplayerUnlockedWindow && !showingMultiplayerCoinRequirementWindow) {
			if(action == InputElement.InputAction.UP && !movingBetweenWindows) {
				movingBetweenWindows = true;
				if(usingDallenex) {
					if(ghostData != null && currentPvP != null) {
						TryAgain(currentPvP, ghostData);
					} else if(!dallenexOpponentScoreCalculator.wonChallenge) {
						Tracking.TrackThis("GameOver_TryAgain");
						TryAgain(ghostData);
					}
				}
			}
		}
	}
	
	private void LeaderboardButton(InputElement element, InputElement.InputAction action, IInput input)
	{
	}
	
	/// <summary>
	/// Opens the more-games page through MainMenuWindowNew, under the same guards as play again
	/// plus the interstitial check.
	/// </summary>
	private void MoreGamesButton(InputElement element, InputElement.InputAction action, IInput input)
	{
		if(showingGameOverScreen && !showingMultiplayerUnlockedWindow && !showingMultiplayerCoinRequirementWindow && !CBBinding.isImpressionVisible() && action == InputElement.InputAction.UP) {
			MainMenuWindowNew.OpenMoreGames();
		}
	}

	
	
	/// <summary>
	/// Called when a run ends. It replaces the HUD with the game-over group, picks the multiplayer
	/// or single-player layout from usingDallenex, and hides the matching corner. It then schedules
	/// the game-over alert, sets the game-over flag so UpdateGUI fills in the scores, and may show
	/// an interstitial before that refresh.
	/// </summary>
	public void ActivateGameOverScreen()
	{
		if(engagementsEnabled) {
			// The ping is sent at most once per install. The _HasDallenexPing flag is set right
			// after starting it, before the request has finished. The best score must be strictly
			// above scoreReqToPingDallenex (200 by default).
			if(PlayerPrefs.GetInt("_HasDallenexPing",0) == 0 && PlayerPrefs.GetFloat("bestScore", 0.0f) > scoreReqToPingDallenex) {
				Debug.Log("Pinging Tapjoy and Dallenex URLs: " + PlayerPrefs.GetFloat("bestScore", 0.0f) + "/" + scoreReqToPingDallenex);
				if(GameSettings.instance.definition.tapJoyEnabled)
					TapjoyPlugin.ActionComplete("YOUR_TAPJOY_ACTION_ID");
				StartCoroutine("PingDallenexServer");
				PlayerPrefs.SetInt("_HasDallenexPing",1);
			} else {
				Debug.Log("Wont ping score to low? " + PlayerPrefs.GetFloat("bestScore", 0.0f) + "/" + scoreReqToPingDallenex);
			}
		}
		
		
		for(int i=0;i<inGameGui.Length;i++){
			inGameGui[i].SetActiveRecursively(false);
		}
		
		for(int i=0;i<gameOverGui.Length;i++){
			gameOverGui[i].SetActiveRecursively(true);
		}
		if(usingDallenex) {
			for(int i=0;i<gameOverGuiMultiplayer.Length;i++){
				EnableRenderersRecursively(gameOverGuiMultiplayer[i].transform,true);
			}
			for(int i=0;i<gameOverGuiMultiplayer.Length;i++){
				gameOverGuiMultiplayer[i].SetActiveRecursively(true);
			}
			
			for(int i=0;i<dallenexInGameCorner.Length;i++){
				dallenexInGameCorner[i].SetActiveRecursively(false);
			}
			
		} else {
			for(int i=0;i<gameOverGuiSinglePlayer.Length;i++){
				gameOverGuiSinglePlayer[i].SetActiveRecursively(true);
			}
			for(int i=0;i<singlePlayerInGameCorner.Length;i++){
				singlePlayerInGameCorner[i].SetActiveRecursively(false);
			}
		}
		
		StartCoroutine(ShowAlertAfterYield("GameOverAlert", delayBeforeAnAlert));
		
		showingGameOverScreen = true;
		
		// With the defaults (start 1, gap 7 minutes), every game-over is eligible, and an
		// interstitial shows if one is cached and the last one was more than 7 minutes ago. For
		// example, a game-over 5 minutes after the last showing only increments impressionCount,
		// while one at 8 minutes shows an interstitial and resets the count. If nothing is cached,
		// a cache request is made, and if the second check still finds nothing, no interstitial is
		// shown this time.
		if(GameSettings.instance.definition.chartboostEnabled) {
			impressionCount++;
				if(impressionCount >= chartboostStart) {
					Debug.Log("lastCbInterTime = " + lastCbInterTime);
					if(!CBBinding.hasCachedInterstitial("default")) {
						Debug.Log("Nothing cached for ChartBoost");
						CBBinding.cacheInterstitial("default");
					}
					if(CBBinding.hasCachedInterstitial("default")) {
						if(lastCbInterTime < DateTime.UtcNow.AddMinutes(-chartboostDuration)) {
							Debug.Log(DateTime.UtcNow.AddMinutes(-chartboostDuration));
							lastCbInterTime = DateTime.UtcNow;
							Chartboost.CBBinding.showInterstitial("default");
							impressionCount = 0;
						}
					}
				}
		}
		UpdateGUI();
	}
	
	/// <summary>
	/// Posts a form filled by AuthWWWFrom with the project key, waits for the response and logs its
	/// text.
	/// </summary>
	IEnumerator PingDallenexServer()
	{
		Debug.Log("pinging");
		
		WWWForm form = new WWWForm();
        AuthWWWFrom auth = new AuthWWWFrom(form);
        auth.Populate();
        auth.AddAuthKey(GameSettings.instance.buildSettings.projectKey);
        WWW www = new WWW("https://www.dallenex.com/conv/27/", form);
		yield return www;
		
		Debug.Log(www.text);
	}
	
	/// <summary>
	/// Redraws the one screen chosen by the flags, tested in the order start, purchase, single
	/// upgrades, game over. If no flag is set, only the event at the end fires. Callers must set
	/// the flags before calling this method.
	/// </summary>
	public void UpdateGUI()
	{
		if(showingStartScreen) {
			// The definition is refreshed here, so every char-select change shows the new
			// character's stats, cost and unlock state.
			UnitDefinition.UnitType unitType = (UnitDefinition.UnitType) characterSelected;
			characterType = UnitManager.instance.GetDefinitionByType(unitType);
			livesNumberText.text = "x" + characterType.lives;
			spearsText.text = "x" + characterType.maxSpears;
			charName.text = characterType.nameOfChar;
			SetUpCharSelectGui();
			
			// Unlocked characters show the play buttons and hide the cost, coin icons and padlock.
			// Locked ones show the cost and the unlock button instead.
			if(HasUnlockedCharacter()) {
				costText.text = string.Empty;
				topUnlockedText.enabled = true;
				charCostCoinImage.enabled = false;
				charCostText.enabled = false;
				unlockCoinImageOnUnlockWood.enabled = false;
				padlockImage.enabled = false;
				for(int i = 0; i < singleAndMultiPlayerButtons.Length; i++) {
					singleAndMultiPlayerButtons[i].SetActiveRecursively(true);
				}
				for(int i = 0; i < unlockButton.Length; i++) {
					unlockButton[i].SetActiveRecursively(false);
				}
			} else {
				costText.text = (string)characterType.cost;
				topUnlockedText.enabled = false;
				charCostCoinImage.enabled = true;
				charCostText.enabled = true;
				unlockCoinImageOnUnlockWood.enabled = true;
				padlockImage.enabled = true;
				for(int i = 0; i < singleAndMultiPlayerButtons.Length; i++) {
					singleAndMultiPlayerButtons[i].SetActiveRecursively(false);
				}
				for(int i = 0; i < unlockButton.Length; i++) {
					unlockButton[i].SetActiveRecursively(true);
				}
			}
			highScoreTextStartScreen.text = Mathf.Round(PlayerPrefs.GetFloat("bestScore", 0)).ToString();
			
			int characterNumber = (characterSelected + 2) / 2;
			characterText.text = characterNumber + ".";
			// The menu character is destroyed and recreated on every start-screen refresh, even
			// when the index has not changed.
			characterManager.DeleteGuiChar();
			characterManager.CreateCharacterInGui(characterSelected);
			
			livesNumberText.Commit();
			spearsText.Commit();
			powerText.Commit();
			characterText.Commit();
			costText.Commit();
			multiPlayerButtonText.Commit();
			singlePlayerButtonText.Commit();
			charName.Commit();
			
			highScoreTextStartScreen.Commit();
		} else if(showingInAppPurchaseScreen) {
			// Tap point checking starts here and is stopped by CloseInAppPurchaseScreen.
			GetCurrentIapValues();
			
			if(GameSettings.instance.definition.tapJoyEnabled) {
				buttonsParent.transform.position = positionForButtonsWhenTapjoyEnabled.position;
				freeCoinsBtnGo.SetActiveRecursively(true);
				freeGemsBtnGo.SetActiveRecursively(true);
			} else {
				buttonsParent.transform.position = positionForButtonsWhenTapjoyDisabled.position;
				freeCoinsBtnGo.SetActiveRecursively(false);
				freeGemsBtnGo.SetActiveRecursively(false);
			}

			tapjoyCheckTapPoints.TapPointsCheckToggle(true);
		} else if(showingSingleUpgradesScreen) {
			// In multiplayer, the title switches to its multiplayer version and the opponent's
			// name is shown. The PvP name is set after the ghost name, so it wins when both exist.
			if(usingDallenex) {
				for(int i = 0; i < upgradesScreenTitleTextSP.Length; i++) {
					upgradesScreenTitleTextSP[i].SetActiveRecursively(false);
				}
				for(int i = 0; i < upgradesScreenTitleTextMP.Length; i++) {
					upgradesScreenTitleTextMP[i].SetActiveRecursively(true);
				}
				if(ghostData != null) {
					opponentName.text = ghostData.ghost.user.GetPresentableName();
				}
				if(currentPvP != null) {
					opponentName.text = currentPvP.theirGhost.user.GetPresentableName();
				}
				opponentName.Commit();
			} else {
				for(int i = 0; i < upgradesScreenTitleTextSP.Length; i++) {
					upgradesScreenTitleTextSP[i].SetActiveRecursively(true);
				}
				for(int i = 0; i < upgradesScreenTitleTextMP.Length; i++) {
					upgradesScreenTitleTextMP[i].SetActiveRecursively(false);
				}
			}
		} else if(showingGameOverScreen) {
			
			// The sfx preference defaults to 1, so the drums come back on unless the preference
			// was set to another value.
			if(PlayerPrefs.GetInt("sfx", 1) == 1) {
				drumsMusic.mute = false;
			}
			
			// Uses the multiplayer layout whenever either opponent record exists, regardless of
			// usingDallenex.
			if(ghostData != null || currentPvP != null) {
				for(int i=0;i<dallenexInGameCorner.Length;i++){
					dallenexInGameCorner[i].SetActiveRecursively(false);
				}
				for(int i=0;i<singlePlayerInGameCorner.Length;i++){
					singlePlayerInGameCorner[i].SetActiveRecursively(false);
				}
			
				for(int i=0;i<gameOverGuiMultiplayer.Length;i++){
					gameOverGuiMultiplayer[i].SetActiveRecursively(true);
				}
				
				totalCoinsThisPlayMPText.text =  playerMovement.currentTotalScore.ToString();
				balloonBonusMPText.text =  playerMovement.totalCoinsFromBalloons.ToString();
				birdBonusMPText.text = playerMovement.totalCoinsFromBirds.ToString();
				distanceMPText.text = Mathf.Round(playerMovement.distanceTraveledFinal).ToString();
				pigBonusMPText.text = Mathf.Round(playerMovement.currentBonusScore).ToString();
				
				if(opponentTotalCoinsThisPlayText != null) {
					if(dallenexOpponentScoreCalculator.timedGhostPlayer != null && dallenexOpponentScoreCalculator.timedGhostPlayer.header != null) {
					opponentTotalCoinsThisPlayText.text = dallenexOpponentScoreCalculator.timedGhostPlayer.header.finalScore.ToString();
					// Rebuilt from the opponent's counts: (extraLivesGained + pigsHit +
					// dollsSpeared) times this player's balloonCoins. With 2 + 3 + 1 = 6 and 50
					// coins each, it reads 300.
					opponentBalloonBonusText.text = ((dallenexOpponentScoreCalculator.timedGhostPlayer.header.extraLivesGained +
					dallenexOpponentScoreCalculator.timedGhostPlayer.header.pigsHit + 
					dallenexOpponentScoreCalculator.timedGhostPlayer.header.dollsSpeared) * playerMovement.balloonCoins).ToString();
					opponentBirdBonusText.text = dallenexOpponentScoreCalculator.timedGhostPlayer.header.birdBonus.ToString();
					opponentDistanceText.text = Mathf.Round(dallenexOpponentScoreCalculator.timedGhostPlayer.header.distanceTravelled).ToString();
					opponentPigBonusText.text = Mathf.Round(dallenexOpponentScoreCalculator.timedGhostPlayer.header.pigBonus).ToString();
					} else {
						opponentTotalCoinsThisPlayText.text = "0";
						opponentBalloonBonusText.text = "0";
						opponentBirdBonusText.text = "0";
						opponentDistanceText.text = "0";
						opponentPigBonusText.text = "0";
					}
				}
				
				rightButtonTextOnGameOver.text = "Multiplayer";
				rightButtonTextOnGameOver.scale = new Vector3(3.2f, 3.2f, 3.2f);
				
				// A win adds the coin gain from the extension to the total shown: a score of 1200
				// with a 300 gain shows 1500. A loss against a ghost shows a bonus of 0. With no
				// ghost, a PvP challenge was just sent, so the text says so and no bonus is added.
				if(dallenexOpponentScoreCalculator.wonChallenge) {
					jungleJoeExtension = DallenexOverlay.instance.extension as JungleJoeExtension;
					myWinExpBonusText.text = "You won +" + jungleJoeExtension.GetExpGain(ghostData.ghost) + " xp";
					myWinCoinBonusText.text = jungleJoeExtension.GetCoinGain(ghostData.ghost).ToString();
					myTotalCoinsGainedAfterWinBonus.text = (playerMovement.currentTotalScore+jungleJoeExtension.GetCoinGain(ghostData.ghost)).ToString();
				}
				else if (ghostData != null) {
					myWinExpBonusText.text = "Unlucky! You lost";
                    myWinCoinBonusText.text = string.Empty;
					myTotalCoinsGainedAfterWinBonus.text = playerMovement.currentTotalScore.ToString();
					myWinCoinBonusText.text = "0";
				} else {
					myWinExpBonusText.scale = new Vector3(3.4f, 3.4f, 3.4f);
					myWinExpBonusText.text = "Your challenge has been sent!";
					myWinCoinBonusText.text = string.Empty;
					myTotalCoinsGainedAfterWinBonus.text = playerMovement.currentTotalScore.ToString();
					myWinCoinBonusText.text = "0";
				}
				
				// Try again is offered only after losing against ghost data.
				if(dallenexOpponentScoreCalculator.wonChallenge || ghostData == null) {
					for(int i=0;i<tryAgain.Length;i++){
						tryAgain[i].SetActiveRecursively(false);
					}
				}
				else if (!dallenexOpponentScoreCalculator.wonChallenge && ghostData != null) {
					for(int i=0;i<tryAgain.Length;i++){
						tryAgain[i].SetActiveRecursively(true);
					}
				}
				
				currentUsersNameOnGameOver.text = DallenexAPI.DallenexClientAPI.instance.userManager.localUser.GetPresentableName();

				// The PvP name is preferred. When currentPvP is null, ghostData is non-null here,
				// because entering this branch needs one of them.
				if(currentPvP != null) {
                    opponentNameOnGameOver.text = currentPvP.theirGhost.user.GetPresentableName();
				} else {
                    opponentNameOnGameOver.text = ghostData.ghost.user.GetPresentableName();
				}

				currentUsersNameOnGameOver.Commit();
				opponentNameOnGameOver.Commit();
				
				// Moves the description beside the total as the number gets longer. For example,
				// 150,000 uses the second position, and 10,000 or less leaves it where it is.
				if(playerMovement.currentTotalScore > 1000000) {
					totalCoinsDescText.transform.position = posForTotalCoinsDescText3.position;
				} else if(playerMovement.currentTotalScore > 100000) {
					totalCoinsDescText.transform.position = posForTotalCoinsDescText2.position;
				} else if(playerMovement.currentTotalScore > 10000) {
					totalCoinsDescText.transform.position = posForTotalCoinsDescText1.position;
				}
				
				opponentTotalCoinsThisPlayText.Commit();
				opponentBalloonBonusText.Commit();
				opponentBirdBonusText.Commit();
				opponentDistanceText.Commit();
				opponentPigBonusText.Commit();
				balloonBonusMPText.Commit();
				birdBonusMPText.Commit();
				distanceMPText.Commit();
				pigBonusMPText.Commit();
				totalCoinsThisPlayMPText.Commit();
				
				myWinExpBonusText.Commit();
				myWinCoinBonusText.Commit();
				myTotalCoinsGainedAfterWinBonus.Commit();
				
			} else {
				
				// The single-player layout shows the same five numbers without opponent data.
				for(int i=0;i<gameOverGuiSinglePlayer.Length;i++){
					gameOverGuiSinglePlayer[i].SetActiveRecursively(true);
				}
				
				totalCoinsThisPlaySPText.text =  playerMovement.currentTotalScore.ToString();
				balloonBonusSPText.text =  playerMovement.totalCoinsFromBalloons.ToString();
				birdBonusSPText.text = playerMovement.totalCoinsFromBirds.ToString();
				distanceSPText.text = Mathf.Round(playerMovement.distanceTraveledFinal).ToString();
				pigBonusSPText.text = Mathf.Round(playerMovement.currentBonusScore).ToString();
				
				rightButtonTextOnGameOver.text = "Multiplayer";
				
				balloonBonusSPText.Commit();
				birdBonusSPText.Commit();
				distanceSPText.Commit();
				pigBonusSPText.Commit();
				totalCoinsThisPlaySPText.Commit();
			}
			
			// The best score is rounded to a whole number; an absent key reads as 0.
			highScoreText.text = Mathf.Round(PlayerPrefs.GetFloat("bestScore")).ToString();
			
			highScoreText.Commit();	
			
			rightButtonTextOnGameOver.Commit();
			
			// The middle button is shown in both layouts.
			for(int i=0;i<gameOverMiddleButton.Length;i++){
				gameOverMiddleButton[i].SetActiveRecursively(true);
			}
		}
		
		if(coinsAndGemsChanged != null) {
			coinsAndGemsChanged();
		}
	}
	
	/// <summary>
	/// Hides try again and records that it was hidden in showingGameOverTryAgain.
	/// </summary>
	public void DisableTryAgainButton()
	{
		showingGameOverTryAgain = false;
		for(int i=0;i<tryAgain.Length;i++){
			tryAgain[i].SetActiveRecursively(false);
		}	
	}
	
	/// <summary>
	/// Fills the four coin-pack and four gem-pack labels from StoreHandler amounts, cast to int and
	/// thousand-separated, then commits each label.
	/// </summary>
	private void GetCurrentIapValues()
	{
		coinsAmount1.text = StringExtensions.ThousandSeperate((int)StoreHandler.amountOfCoins1) + " Coins";
		coinsAmount2.text = StringExtensions.ThousandSeperate((int)StoreHandler.amountOfCoins2) + " Coins";
		coinsAmount3.text = StringExtensions.ThousandSeperate((int)StoreHandler.amountOfCoins3) + " Coins";
		coinsAmount4.text = StringExtensions.ThousandSeperate((int)StoreHandler.amountOfCoins4) + " Coins";
		
		coinsAmount1.Commit();
		coinsAmount2.Commit();
		coinsAmount3.Commit();
		coinsAmount4.Commit();
		
		gemsAmount1.text = StringExtensions.ThousandSeperate((int)StoreHandler.amountOfGems1) + " Gems";
		gemsAmount2.text = StringExtensions.ThousandSeperate((int)StoreHandler.amountOfGems2) + " Gems";
		gemsAmount3.text = StringExtensions.ThousandSeperate((int)StoreHandler.amountOfGems3) + " Gems";
		gemsAmount4.text = StringExtensions.ThousandSeperate((int)StoreHandler.amountOfGems4) + " Gems";
		
		gemsAmount1.Commit();
		gemsAmount2.Commit();
		gemsAmount3.Commit();
		gemsAmount4.Commit();
	}

	/// <summary>
	/// Plain replay: no ghost, no character select and no overlay.
	/// </summary>
	public void GoToLoadingWindow() {
		GoToLoadingWindow(null, false, false);		
	}
	
	/// <summary>
	/// Global input is switched off until the loading window is ready, then switched back on in the
	/// callback. Ghost data takes priority over opening the overlay. The loading window is then
	/// told whether to land on character select, and this window closes itself last. Inside this
	/// method, the ghostData parameter hides the field of the same name.
	/// </summary>
	public void GoToLoadingWindow(DallenexAPI.GhostData ghostData, bool goToCharacterSelect, bool openDallenexWindow) {
		GlobalCameraInputHandler.SetEnabled(false);
		
		LoadWindow<GameLoadingWindowFromMainMenu>("GameLoadingWindowFromMainMenu", delegate(GameLoadingWindowFromMainMenu newWindow){
			GlobalCameraInputHandler.SetEnabled(true);
			
			if(ghostData != null) {
				newWindow.UseGhostData(ghostData);
			} else if(openDallenexWindow) {
				newWindow.MakeDallenexWindowOpen();
			}
			
			newWindow.LoadMainGameWindow(goToCharacterSelect);
			
			Close();
		});
	}

	/// <summary>
	/// Single-player resurrection, with no ghost data.
	/// </summary>
	public void ReloadLevelAfterRes(float coinsUponDeath) {
		ReloadLevelAfterRes(coinsUponDeath, null);
	}

	/// <summary>
	/// Reloads the level after a resurrection, carrying the coins at death and every upgrade flag.
	/// Lava boots are passed only if owned and not yet used, so owned-and-used gives false. With
	/// ghost data, the new window resumes the ghost run in multiplayer; without it, in single
	/// player.
	/// </summary>
	public void ReloadLevelAfterRes(float coinsUponDeath, DallenexAPI.GhostData ghostData) {
		GlobalCameraInputHandler.SetEnabled(false);
		
		LoadWindow<GameLoadingWindowFromMainMenu>("GameLoadingWindowFromMainMenu", delegate(GameLoadingWindowFromMainMenu newWindow){
			GlobalCameraInputHandler.SetEnabled(true);
			
			if(ghostData != null) {
				newWindow.ResurrectingWithGhostData(ghostData);
				newWindow.DallenexOn();
			} else {
				newWindow.ResurrectingSinglePlayer();
			}
			
			newWindow.Resurrecting(coinsUponDeath, playerMovement.birdUpgrade, playerMovement.pigUpgrade, playerMovement.voodooUpgrade, playerMovement.extraSpearUpgrade, (!playerMovement.lavaBootsBeenUsed && playerMovement.lavaBootsUpgrade), playerMovement.magicSpearUpgrade);
		
			
			newWindow.LoadMainGameWindow(false);
			
			Close();
		});
	}

	public void TryAgain(DallenexAPI.GhostData ghostData) {
		TryAgain(null, ghostData);
	}

	/// <summary>
	/// Replays a multiplayer run. The new window gets the PvP match and ghost together when both
	/// exist, or the ghost alone otherwise. It is switched to multiplayer in every case, and it
	/// loads the game window directly rather than character select.
	/// </summary>
	public void TryAgain(DallenexAPI.PvP currentPvP, DallenexAPI.GhostData ghostData) {
		GlobalCameraInputHandler.SetEnabled(false);
		
		LoadWindow<GameLoadingWindowFromMainMenu>("GameLoadingWindowFromMainMenu", delegate(GameLoadingWindowFromMainMenu newWindow){
			GlobalCameraInputHandler.SetEnabled(true);

			if(ghostData != null) {
				if(currentPvP != null) {
					newWindow.TryAgainGhostData(currentPvP, ghostData);
				}
				else {
					newWindow.TryAgainGhostData(ghostData);
				}
			}
			
			newWindow.DallenexOn();
			
			newWindow.LoadMainGameWindow(false);
			
			Close();
		});
	}

	/// <summary>
	/// Stops the timed ghost opponent before leaving, then goes to the main menu through the
	/// loading window. Input is re-enabled before this window closes.
	/// </summary>
	public void LoadMainMenuWindow() {
		dallenexOpponentScoreCalculator.DeactivateTimedGhostPlayer();
		
		GlobalCameraInputHandler.SetEnabled(false);
		
		LoadWindow<GameLoadingWindowFromMainMenu>("GameLoadingWindowFromMainMenu", delegate(GameLoadingWindowFromMainMenu newWindow){
			newWindow.LoadMainMenu();

			GlobalCameraInputHandler.SetEnabled(true);
			
			Close();
		});
	}

	/// <summary>
	/// Closes this window before re-enabling global input, the reverse of the order used in the
	/// LoadMainMenuWindow callback, then hands off to the loading window's main menu.
	/// </summary>
	private void LoadMainMenu(GameLoadingWindowFromMainMenu window) {
		Close();

		GlobalCameraInputHandler.SetEnabled(true);
		
		window.LoadMainMenu();
	}
	
	/// <summary>
	/// Same close-then-enable order, for a main menu window that has already loaded.
	/// </summary>
	private void OnMenuWindowLoaded(MainMenuWindowNew window) {
		Close();
		
		GlobalCameraInputHandler.SetEnabled(true);
	}
	
	/// <summary>
	/// Skips character select: switches the tick renderers back on (YieldBeforeUpdatingGui switched
	/// them off) and opens the single-upgrades screen.
	/// </summary>
	public void StartPlayWithoutCharSelectScreen()
	{
		for(int i = 0; i < singleUpgradeTicks.Length; i++) {
			EnableRenderersRecursively(singleUpgradeTicks[i].transform, true);
		}
		
		OpenScreen("singleUpgradesScreen");
	}
	
	public void StartPlayAfterResurrecting(float savedScoreBeforeRes, bool _upgradeBird, bool _upgradePig, bool _upgradeVoodoo, bool _upgradeExtraSpear, bool _upgradeLavaBoots, bool _upgradeMagicSpear)
	{
		StartPlayAfterResurrecting(null, savedScoreBeforeRes, _upgradeBird, _upgradePig, _upgradeVoodoo, _upgradeExtraSpear, _upgradeLavaBoots, _upgradeMagicSpear);
	}

	/// <summary>
	/// Copies the upgrade flags from before the resurrection into playerMovement and starts play
	/// with the saved score. A null gd leaves any current ghostData unchanged.
	/// </summary>
	public void StartPlayAfterResurrecting(DallenexAPI.GhostData gd, float savedScoreBeforeRes, bool _upgradeBird, bool _upgradePig, bool _upgradeVoodoo, bool _upgradeExtraSpear, bool _upgradeLavaBoots, bool _upgradeMagicSpear)
	{		
		if(gd != null) {
			ghostData = gd;
		}
		
		playerMovement.birdUpgradeFromBeforeRes = _upgradeBird;
		playerMovement.pigUpgradeFromBeforeRes = _upgradePig;
		playerMovement.voodooUpgradeFromBeforeRes = _upgradeVoodoo;
		playerMovement.extraSpearFromBeforeRes = _upgradeExtraSpear;
		playerMovement.lavaBootsFromBeforeRes = _upgradeLavaBoots;
		playerMovement.magicSpearFromBeforeRes = _upgradeMagicSpear;
		
		StartPlaying(savedScoreBeforeRes);
	}

	/// <summary>
	/// Enters multiplayer against a ghost and opens the single-upgrades screen. UpdateGUI then
	/// shows that screen's multiplayer title and the opponent's name.
	/// </summary>
	public void UseGhostData(DallenexAPI.GhostData gd) {
		ghostData = gd;
		usingDallenex = true;
		OpenScreen("singleUpgradesScreen");
	}

	/// <summary>
	/// Stores the match and enables multiplayer without changing screens or redrawing.
	/// </summary>
	public void UsePvPData(DallenexAPI.PvP pvp) {
		currentPvP = pvp;
		usingDallenex = true;
	}
	
	public void RestartLevel()
	{
	}
	
	public void LoadGame()
	{
	}
	
	/// <summary>
	/// The wait is not cancelled when the screen changes, so the alert still fires after the delay.
	/// </summary>
	private IEnumerator ShowAlertAfterYield(string alertToShow, float timeToWait)
	{
		yield return new WaitForSeconds(timeToWait);
		
		TryTriggerAlert(alertToShow);
	}
	
	/// <summary>
	/// Looks up the named alert group in GameSettings and triggers it only if it is found; unknown
	/// names do nothing.
	/// </summary>
	private void TryTriggerAlert(string stringToPass)
	{
		AlertGroupDefinition alertGroup = new AlertGroupDefinition();
		if(GameSettings.instance.definition.GetAlert(ref alertGroup, stringToPass)) {
			Alerts.TryTriggerAlert(alertGroup);
		}
	}
	
	public bool triedToTriggerAlert;
	
	/// <summary>
	/// Multiplayer mode. It selects the multiplayer game-over layout and upgrades title, and it is
	/// the only mode in which try again acts.
	/// </summary>
	public bool usingDallenex;
	public bool ableToBuy;
	public bool showingWoodenDialogBox;
	/// <summary>
	/// Set before any window load so repeated taps during the load are ignored. Each load ends with
	/// this window closing.
	/// </summary>
	public bool movingBetweenWindows;
	
	/// <summary>
	/// Screen flags read by every handler. Screen-changing methods set them before calling
	/// UpdateGUI.
	/// </summary>
	public bool showingStartScreen;
	public bool showingSexChoiceArrow;
	public bool showingDallenexChallengeScreen;
	public bool showingMultiplayerCoinRequirementWindow;
	public bool showingMultiplayerUnlockedWindow;
	public bool showingSingleUpgradesScreen;
	public bool showingUnlimUpgradesScreen;
	/// <summary>
	/// Written only as a set by SetReturnWindow and cleared together when the purchase screen
	/// closes.
	/// </summary>
	public bool fromCharSelectToInAppPurchase;
	public bool fromSingleUpgradesToIapWindow;
	public bool fromUnlimUpgradesToIapWindow;
	/// <summary>
	/// One flag per tutorial step, kept matched to its group by ChangeInstructionsState. Step one
	/// has a left flag and a right flag.
	/// </summary>
	public bool showingInstructions1Left;
	public bool showingInstructions1Right;
	public bool showingInstructions2;
	public bool showingInstructions3;
	public bool showingInstructions4;
	public bool showingInstructions5;
	public bool showingInstructions6;
	public bool showingInstructions7;
	public bool showingInstructions8;
	public bool showingGameOverScreen;
	public bool showingInAppPurchaseScreen;
	/// <summary>
	/// True when an even index is shown. MaleButton and FemaleButton act only when pressing them
	/// would change this flag.
	/// </summary>
	public bool viewingMaleChars;
}
