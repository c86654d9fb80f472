/*
 * Runs the main menu window. OnEnable hooks each button to a handler and OnDisable unhooks them,
 * and three screen flags decide which presses count: play, shop, more games and options act only
 * while no options, shop or Dallenex intro screen is showing, and the sound, music and
 * instructions toggles act only inside options. Each toggle is stored as a 0/1 PlayerPrefs int and
 * copied into a tk2d label. A static path posts the best score to a score server through a helper
 * object, stores the returned rank in memory and PlayerPrefs, and raises NewGlobalRank.
 */
using System.Collections;
using Chartboost;
using UnityEngine;

public class MainMenuWindowNew : Window
{
    /// <summary>
    /// Each InputElement below gets its handler in OnEnable and loses it in OnDisable, so the two
    /// lists must stay in step or a handler will fire twice or keep running after this window is
    /// disabled.
    /// </summary>
    public InputElement playButton;

    public InputElement shopButton;

    public InputElement moreGamesButton;

    public InputElement optionsButton;

    public InputElement freeCoins;

    public InputElement sfxBtn;

    public InputElement musicBtn;

    public InputElement instructionsBtn;

    public InputElement xClose;

    /// <summary>
    /// Shares XCloseButtonInput with xClose, so one handler decides whether options or shop is
    /// closed.
    /// </summary>
    public InputElement xCloseFromShop;

    public InputElement achievementsBtn;

    public InputElement leaderboardBtn;

    public InputElement delAchievementsBtn;

    public InputElement resetPlayerPrefsButton;

    /// <summary>
    /// This flag and the two after it act as a modal state: most handlers check all three and
    /// ignore a press while any is true.
    /// </summary>
    public bool showingDallenexIntro;

    public bool showingShopScreens;

    public bool showingOptionsScreen;

    /// <summary>
    /// Set by the first accepted play press and cleared nowhere in this class, so later play
    /// presses on this instance are ignored while the loading window takes over.
    /// </summary>
    public bool movingBetweenWindows;

    public GameObject[] dallenexIntro;

    /// <summary>
    /// Shown when options opens and hidden by the close handler; every entry must be non-null or
    /// the loops throw.
    /// </summary>
    public GameObject[] optionsGui;

    public GameObject[] shopGui;

    /// <summary>
    /// Reactivated when the shop is closed through XCloseButtonInput.
    /// </summary>
    public GameObject[] buttonsToTurnOffWhenShopIsShowing;

    /// <summary>
    /// The three labels below show "On" or "Off" for the matching PlayerPrefs key and are refreshed
    /// when options opens and on each toggle.
    /// </summary>
    public tk2dTextMesh sfxOnOff;

    public tk2dTextMesh musicOnOff;

    public tk2dTextMesh instructionsOnOff;

    /// <summary>
    /// These coin and gem labels are filled by GetCurrentIapValues from the StoreHandler pack
    /// sizes.
    /// </summary>
    public tk2dTextMesh coinsAmount1;

    public tk2dTextMesh coinsAmount2;

    public tk2dTextMesh coinsAmount3;

    public tk2dTextMesh coinsAmount4;

    public tk2dTextMesh gemsAmount1;

    public tk2dTextMesh gemsAmount2;

    public tk2dTextMesh gemsAmount3;

    public tk2dTextMesh gemsAmount4;

    public event CoinsAndGemsChanged coinsAndGemsChanged;

    public AudioMuting audioMuting;

    public GlobalCameraInputHandler globalCameraInputHandler;

    public UpgradeManager upgradeManager;

    public TapjoyCheckTapPoints tapjoyCheckTapPoints;

    /// <summary>
    /// Lazily created the first time UpdateGlobalRank runs, because a static method has no
    /// MonoBehaviour of its own to run a coroutine on.
    /// </summary>
    private static StaticScript coroutineHelper = null;

    /// <summary>
    /// Last known global rank, shared by every instance and saved to PlayerPrefs under "globalRank"
    /// after each server reply.
    /// </summary>
    public static int globalRank;

    /// <summary>
    /// Raised after each rank request finishes, including when the server gave no usable rank and
    /// the stored value was kept.
    /// </summary>
    public static event System.Action NewGlobalRank;

    private void Awake()
    {
        this.CheckIfGameSettingsHaveChanged();
    }

    protected override void Start()
    {
        base.Start();
        // Asks Chartboost to cache its more-apps page ahead of time, so a later showMoreApps call
        // from OpenMoreGames has content ready.
        CBBinding.cacheMoreApps();
        Debug.Log("Caching more chartboost cb apps");
        // Requests the rank for the saved best score each time the menu starts.
        MainMenuWindowNew.UpdateGlobalRank();
    }

    private void OnEnable()
    {
        this.playButton.inputAction += this.PlayButtonInput;
        this.shopButton.inputAction += this.ShopButtonInput;
        this.moreGamesButton.inputAction += this.MoreGamesButtonInput;
        this.optionsButton.inputAction += this.OptionsButtonInput;
        this.freeCoins.inputAction += this.FreeCoins;
        this.sfxBtn.inputAction += this.SfxButtonInput;
        this.musicBtn.inputAction += this.MusicButtonInput;
        this.instructionsBtn.inputAction += this.InstructionsButtonInput;
        this.xClose.inputAction += this.XCloseButtonInput;
        this.xCloseFromShop.inputAction += this.XCloseButtonInput;
        this.achievementsBtn.inputAction += this.AchievementsButton;
        this.leaderboardBtn.inputAction += this.LeaderboardButton;
        this.delAchievementsBtn.inputAction += this.DeleteAchievementsButton;
        this.resetPlayerPrefsButton.inputAction += this.ResetPlayerPrefsButton;
        // Ties camera input to the overlay so taps behind an open overlay don't reach the scene.
        DallenexOverlay.onVisibilityChanged += this.ToggleGlobalCamera;
        GameSettings.gameSettingsUpdated += this.CheckIfGameSettingsHaveChanged;
        // Seeds each missing setting with 1, so on first run sfx, music and instructions all start
        // on and the options labels read "On".
        if (!PlayerPrefs.HasKey("sfx"))
        {
            PlayerPrefs.SetInt("sfx", 1);
        }
        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetInt("music", 1);
        }
        if (!PlayerPrefs.HasKey("instructions"))
        {
            PlayerPrefs.SetInt("instructions", 1);
        }
        Tracking.TrackThis("MainMenu");
    }

    private void OnDisable()
    {
        this.playButton.inputAction -= this.PlayButtonInput;
        this.shopButton.inputAction -= this.ShopButtonInput;
        this.moreGamesButton.inputAction -= this.MoreGamesButtonInput;
        this.optionsButton.inputAction -= this.OptionsButtonInput;
        this.freeCoins.inputAction -= this.FreeCoins;
        this.sfxBtn.inputAction -= this.SfxButtonInput;
        this.musicBtn.inputAction -= this.MusicButtonInput;
        this.instructionsBtn.inputAction -= this.InstructionsButtonInput;
        this.xClose.inputAction -= this.XCloseButtonInput;
        this.xCloseFromShop.inputAction -= this.XCloseButtonInput;
        this.achievementsBtn.inputAction -= this.AchievementsButton;
        this.leaderboardBtn.inputAction -= this.LeaderboardButton;
        this.delAchievementsBtn.inputAction -= this.DeleteAchievementsButton;
        this.resetPlayerPrefsButton.inputAction -= this.ResetPlayerPrefsButton;
        DallenexOverlay.onVisibilityChanged -= this.ToggleGlobalCamera;
        GameSettings.gameSettingsUpdated -= this.CheckIfGameSettingsHaveChanged;
    }

    private void ToggleGlobalCamera(bool isOpen)
    {
        // The handler field may be unassigned; in that case the overlay leaves camera input alone.
        if (this.globalCameraInputHandler != null)
        {
            // Open overlay disables camera input, closed overlay enables it again.
            this.globalCameraInputHandler.enabled = !isOpen;
        }
    }

    private void UpdateTextureProfiler(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.DOWN)
        {
            print("UpdateTextureProfiler Button pressed and coroutine started");
            TextureProfiler.GetInstance().Profile();
            base.StartCoroutine("UpdateTextureProfilerIE");
        }
    }

    private IEnumerator UpdateTextureProfilerIE()
    {
        while (true)
        {
            yield return new WaitForSeconds(5f);
            TextureProfiler.GetInstance().Profile();
        }
    }

    private void CheckIfGameSettingsHaveChanged()
    {
    }

    private void PlayButtonInput(InputElement element, InputElement.InputAction action, IInput input)
    {
        // Besides the three screen flags, movingBetweenWindows blocks repeated taps from starting
        // a second loading window.
        if (!this.showingOptionsScreen && !this.showingShopScreens && !this.showingDallenexIntro && action == InputElement.InputAction.DOWN && !this.movingBetweenWindows)
        {
            this.movingBetweenWindows = true;
            Tracking.TrackThis("Menu_PlayBtn");
            this.OpenLoadingWindow();
        }
    }

    private void ShopButtonInput(InputElement element, InputElement.InputAction action, IInput input)
    {
        // The shop button shows a Chartboost interstitial at the "default" location and doesn't
        // change showingShopScreens.
        if (!this.showingOptionsScreen && !this.showingShopScreens && !this.showingDallenexIntro && action == InputElement.InputAction.DOWN)
        {
            Debug.Log("cbst1");
            CBBinding.showInterstitial("default");
            Debug.Log("cbst2");
        }
    }

    public static void UpdateGlobalRank()
    {
        // The best score is kept as a float and floored before sending, e.g. 1234.9 becomes 1234;
        // a missing key sends 0.
        MainMenuWindowNew.UpdateGlobalRank(Mathf.FloorToInt(PlayerPrefs.GetFloat("bestScore", 0f)));
    }

    public static void UpdateGlobalRank(int score)
    {
        // Checked every call so the helper object is made once and reused for later rank requests.
        if (MainMenuWindowNew.coroutineHelper == null)
        {
            MainMenuWindowNew.coroutineHelper = new GameObject("coroutineHelper").AddComponent<StaticScript>();
        }
        // A missing "GlobalRankEnabled" entry counts as enabled; when it is false only a warning
        // is logged and globalRank keeps its value.
        if (GameSettings.instance.definition.data.GetBool("GlobalRankEnabled", true))
        {
            MainMenuWindowNew.coroutineHelper.StartCoroutine(MainMenuWindowNew.UpdateBestScoreAndRetrieveRank(score));
        }
        else
        {
            Debug.LogWarning("Not loading global rank; disabled");
        }
    }

    private static IEnumerator UpdateBestScoreAndRetrieveRank(int score)
    {
        Debug.LogWarning("Loading global rank for score: " + score.ToString());
        // Builds a POST form that AuthWWWFrom fills with its fields, then the score, then an auth
        // key taken from the project key in build settings.
        WWWForm form = new WWWForm();
        AuthWWWFrom auth = new AuthWWWFrom(form);
        auth.Populate();
        auth.Add("bestscore", score);
        auth.AddAuthKey(GameSettings.instance.buildSettings.projectKey);
        WWW www = new WWW("https://scores.example/studio/voodoorun/global/", form);
        // Suspends the coroutine until the request completes; the lines after it run whether it
        // succeeded or not.
        yield return www;
        JSONWrapper json = new JSONWrapper(www.text);
        Debug.LogWarning("Loading global rank: " + www.text);
        // The saved PlayerPrefs rank, or the in-memory one if nothing is saved, is passed as
        // GetInt's second argument, so it is the value used when "output" can't be read from the
        // reply.
        MainMenuWindowNew.globalRank = json.GetInt("output", PlayerPrefs.GetInt("globalRank", MainMenuWindowNew.globalRank));
        // Persisting here lets the fallback on the next request start from the most recent rank.
        PlayerPrefs.SetInt("globalRank", MainMenuWindowNew.globalRank);
        Debug.LogWarning("Loadedglobal rank for score: " + score + " rank: " + MainMenuWindowNew.globalRank);
        // Null when nobody has subscribed; the check avoids a NullReferenceException.
        if (MainMenuWindowNew.NewGlobalRank != null)
        {
            MainMenuWindowNew.NewGlobalRank();
        }
    }

    public static void OpenMoreGames()
    {
        print("Pressed more games...");
        // Chooses one path in order: the Chartboost more-apps page when Chartboost is enabled,
        // otherwise the settings' URL when moreGamesType is exactly "external", otherwise a fixed
        // store page; each non-Chartboost path is tracked with its own label.
        if (GameSettings.instance.definition.chartboostEnabled)
        {
            print("Should show more apps...");
            CBBinding.showMoreApps();
            print("Did it show more apps?");
        }
        else if (GameSettings.instance.definition.moreGamesType == "external")
        {
            print("moreGamesType == external");
            Tracking.TrackThisWithString("ClickMoreGames", "External");
            Application.OpenURL(GameSettings.instance.definition.moreGamesURL);
        }
        else
        {
            print("moreGamesType == something other than external");
            Tracking.TrackThisWithString("ClickMoreGames", "StudioOnItunes");
            Application.OpenURL("https://itunes.apple.com/us/artist/example-studio/id000000000?uo=4");
        }
    }

    private void MoreGamesButtonInput(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (!this.showingOptionsScreen && !this.showingShopScreens && !this.showingDallenexIntro && action == InputElement.InputAction.DOWN)
        {
            // Routed through the static method so other code can open more games without this
            // window.
            MainMenuWindowNew.OpenMoreGames();
        }
    }

    private void Cbst1(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (!this.showingOptionsScreen && !this.showingShopScreens && !this.showingDallenexIntro && action == InputElement.InputAction.DOWN)
        {
            Debug.LogError("Set this up 1");
        }
    }

    private void Cbst2(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (!this.showingOptionsScreen && !this.showingShopScreens && !this.showingDallenexIntro && action == InputElement.InputAction.DOWN)
        {
            Debug.LogError("Set this up 2");
        }
    }

    private void LoadTestWindow()
    {
        GlobalCameraInputHandler.SetEnabled(false);
        base.LoadWindow<GameLoadingWindowFromMainMenu>("GameLoadingWindowFromMainMenu", delegate(GameLoadingWindowFromMainMenu newWindow)
        {
            GlobalCameraInputHandler.SetEnabled(true);
            newWindow.LoadTestWindow();
            this.Close();
        });
    }

    private void OptionsButtonInput(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (!this.showingOptionsScreen && !this.showingShopScreens && !this.showingDallenexIntro && action == InputElement.InputAction.DOWN)
        {
            // Fires a remote "chartboostinter" action before the options screen is shown.
            RemoteActionManager.HandleRemoteAction(new RemoteAction
            {
                type = "chartboostinter"
            });
            Tracking.TrackThis("Menu_OptionsBtn");
            // Triggers the "OptionsAlert" alert group only if game settings define one.
            this.TryTriggerAlert("OptionsAlert");
            this.showingOptionsScreen = true;
            // Setting the flag before showing the GUI makes the main buttons ignore presses and
            // the toggles accept them from here on.
            for (int i = 0; i < this.optionsGui.Length; i++)
            {
                this.optionsGui[i].SetActiveRecursively(true);
            }
            // Any stored value other than 1, or a missing key read as 0, shows "Off".
            if (PlayerPrefs.GetInt("sfx") == 1)
            {
                this.sfxOnOff.text = "On";
            }
            else
            {
                this.sfxOnOff.text = "Off";
            }
            if (PlayerPrefs.GetInt("music") == 1)
            {
                this.musicOnOff.text = "On";
            }
            else
            {
                this.musicOnOff.text = "Off";
            }
            if (PlayerPrefs.GetInt("instructions") == 1)
            {
                this.instructionsOnOff.text = "On";
            }
            else
            {
                this.instructionsOnOff.text = "Off";
            }
            // tk2d text meshes only show a changed text after Commit, so all three labels are
            // committed together at the end.
            this.sfxOnOff.Commit();
            this.musicOnOff.Commit();
            this.instructionsOnOff.Commit();
        }
    }

    private void FreeCoins(InputElement element, InputElement.InputAction action, IInput input)
    {
        // Unlike the other handlers this one needs the shop to be showing, and does nothing unless
        // Tapjoy is enabled in game settings.
        if (this.showingShopScreens && action == InputElement.InputAction.DOWN && GameSettings.instance.definition.tapJoyEnabled)
        {
            TapjoyPlugin.ShowOffers();
        }
    }

    private void SfxButtonInput(InputElement element, InputElement.InputAction action, IInput input)
    {
        // Inverse of the main-button check: a toggle works only while options is open and neither
        // the shop nor the intro is showing.
        if (this.showingOptionsScreen && !this.showingShopScreens && !this.showingDallenexIntro && action == InputElement.InputAction.DOWN)
        {
            // GetInt without a default reads a missing key as 0, so the first press after the key
            // is gone turns sound effects on.
            if (PlayerPrefs.GetInt("sfx") == 1)
            {
                PlayerPrefs.SetInt("sfx", 0);
                this.sfxOnOff.text = "Off";
                Tracking.TrackThis("Options_SfxOffBtn");
            }
            else
            {
                PlayerPrefs.SetInt("sfx", 1);
                this.sfxOnOff.text = "On";
                Tracking.TrackThis("Options_SfxOnBtn");
            }
            // Passes the new 0 or 1 straight to AudioMuting after the key has been written.
            this.audioMuting.MuteAllSfx(PlayerPrefs.GetInt("sfx"));
            this.sfxOnOff.Commit();
        }
    }

    private void MusicButtonInput(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (this.showingOptionsScreen && !this.showingShopScreens && !this.showingDallenexIntro && action == InputElement.InputAction.DOWN)
        {
            // Here a missing key is read as 1 (on), so the first press after the key is gone turns
            // music off.
            if (PlayerPrefs.GetInt("music", 1) == 1)
            {
                PlayerPrefs.SetInt("music", 0);
                this.musicOnOff.text = "Off";
                Tracking.TrackThis("Options_MusicOffBtn");
            }
            else
            {
                PlayerPrefs.SetInt("music", 1);
                this.musicOnOff.text = "On";
                Tracking.TrackThis("Options_MusicOnBtn");
            }
            this.audioMuting.MuteMusic(PlayerPrefs.GetInt("music", 1));
            this.musicOnOff.Commit();
        }
    }

    private void InstructionsButtonInput(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (this.showingOptionsScreen && !this.showingShopScreens && !this.showingDallenexIntro && action == InputElement.InputAction.DOWN)
        {
            // Only the stored value and the label change; no audio or gameplay call is made here,
            // and readers of the "instructions" key see the new value next time they read it.
            if (PlayerPrefs.GetInt("instructions") == 1)
            {
                PlayerPrefs.SetInt("instructions", 0);
                this.instructionsOnOff.text = "Off";
                Tracking.TrackThis("Options_InstructionsOffBtn");
            }
            else
            {
                PlayerPrefs.SetInt("instructions", 1);
                this.instructionsOnOff.text = "On";
                Tracking.TrackThis("Options_InstructionsOnBtn");
            }
            this.instructionsOnOff.Commit();
        }
    }

    private void XCloseButtonInput(InputElement element, InputElement.InputAction action, IInput input)
    {
        // Options is closed first; if both options and shop flags were true, one press closes only
        // options and a second press closes the shop.
        if (action == InputElement.InputAction.DOWN)
        {
            if (this.showingOptionsScreen)
            {
                this.showingOptionsScreen = false;
                for (int i = 0; i < this.optionsGui.Length; i++)
                {
                    this.optionsGui[i].SetActiveRecursively(false);
                }
            }
            else if (this.showingShopScreens)
            {
                this.showingShopScreens = false;
                for (int i = 0; i < this.shopGui.Length; i++)
                {
                    this.shopGui[i].SetActiveRecursively(false);
                }
                // Undoes what the shop hides, bringing the main menu buttons back.
                for (int i = 0; i < this.buttonsToTurnOffWhenShopIsShowing.Length; i++)
                {
                    this.buttonsToTurnOffWhenShopIsShowing[i].SetActiveRecursively(true);
                }
                // Stops the Tapjoy tap-points check that runs while the shop is open.
                this.tapjoyCheckTapPoints.TapPointsCheckToggle(false);
            }
        }
    }

    private void LeaderboardButton(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.DOWN)
        {
            Application.LoadLevel("CBTestScene");
            if (!this.showingOptionsScreen && !this.showingShopScreens && !this.showingDallenexIntro)
            {
            }
        }
    }

    private void AchievementsButton(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.DOWN && !this.showingOptionsScreen && !this.showingShopScreens && !this.showingDallenexIntro)
        {
        }
    }

    private void DeleteAchievementsButton(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.DOWN && !this.showingOptionsScreen && !this.showingShopScreens && !this.showingDallenexIntro)
        {
        }
    }

    private void ResetPlayerPrefsButton(InputElement element, InputElement.InputAction action, IInput input)
    {
        // Wipes every PlayerPrefs key, then seeds 150 gems and 50000 coins; the sfx, music and
        // instructions defaults are not rewritten until OnEnable runs again.
        if (action == InputElement.InputAction.DOWN && !this.showingOptionsScreen && !this.showingShopScreens && !this.showingDallenexIntro)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("totalGems", 150);
            PlayerPrefs.SetInt("totalCoins", 50000);
        }
    }

    private void OnMenuWindowLoaded(GameLoadingWindowFromMainMenu window)
    {
        GlobalCameraInputHandler.SetEnabled(true);
        window.LoadMainGameWindow();
        this.Close();
    }

    /// <summary>
    /// Opens the loading window, which then starts the main game; callers outside this class can
    /// use it too.
    /// </summary>
    public void OpenLoadingWindow()
    {
        // Camera input stays off while the loading window is built and is switched back on inside
        // the callback.
        GlobalCameraInputHandler.SetEnabled(false);
        // The callback runs once the loading window exists: it starts the main game in that window
        // and then closes this menu.
        base.LoadWindow<GameLoadingWindowFromMainMenu>("GameLoadingWindowFromMainMenu", delegate(GameLoadingWindowFromMainMenu newWindow)
        {
            GlobalCameraInputHandler.SetEnabled(true);
            newWindow.LoadMainGameWindow();
            this.Close();
        });
    }

    private void TryTriggerAlert(string stringToPass)
    {
        // A fresh definition is passed by ref for GetAlert to fill; the alert is triggered only if
        // GetAlert returns true for the given key.
        AlertGroupDefinition alertGroupDefinition = new AlertGroupDefinition();
        if (GameSettingsDefinitionAlertExtension.GetAlert(GameSettings.instance.definition, ref alertGroupDefinition, stringToPass))
        {
            Alerts.TryTriggerAlert(alertGroupDefinition);
        }
    }

    /// <summary>
    /// Writes the four coin and four gem pack sizes from StoreHandler into their labels and commits
    /// each label so the new text shows.
    /// </summary>
    private void GetCurrentIapValues()
    {
        // Each amount is cast to int before being formatted with thousands separators, so any
        // fractional part is dropped.
        this.coinsAmount1.text = StringExtensions.ThousandSeperate((int)StoreHandler.amountOfCoins1) + " Coins";
        this.coinsAmount2.text = StringExtensions.ThousandSeperate((int)StoreHandler.amountOfCoins2) + " Coins";
        this.coinsAmount3.text = StringExtensions.ThousandSeperate((int)StoreHandler.amountOfCoins3) + " Coins";
        this.coinsAmount4.text = StringExtensions.ThousandSeperate((int)StoreHandler.amountOfCoins4) + " Coins";
        this.coinsAmount1.Commit();
        this.coinsAmount2.Commit();
        this.coinsAmount3.Commit();
        this.coinsAmount4.Commit();
        this.gemsAmount1.text = StringExtensions.ThousandSeperate((int)StoreHandler.amountOfGems1) + " Gems";
        this.gemsAmount2.text = StringExtensions.ThousandSeperate((int)StoreHandler.amountOfGems2) + " Gems";
        this.gemsAmount3.text = StringExtensions.ThousandSeperate((int)StoreHandler.amountOfGems3) + " Gems";
        this.gemsAmount4.text = StringExtensions.ThousandSeperate((int)StoreHandler.amountOfGems4) + " Gems";
        this.gemsAmount1.Commit();
        this.gemsAmount2.Commit();
        this.gemsAmount3.Commit();
        this.gemsAmount4.Commit();
    }

    public delegate void CoinsAndGemsChanged();
}
