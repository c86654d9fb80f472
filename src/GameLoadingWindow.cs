/*
 * Acts as a holding window that records how the next game should start through its setter methods:
 * ghost data, PvP data, the resurrection score and upgrade flags, and flags for opening windows.
 * It then loads either the game window or the main menu scene. Both loaders turn global camera
 * input off before loading, and turn it back on in the load callback after this window has closed.
 * The setters only store values in public fields.
 */
using UnityEngine;

public class GameLoadingWindow : Window {

	public bool openDallenexWindow = false;
	public bool dallenexOn = false;
	public bool comeFromTryAgain = false;
	public bool resurrecting = false;
	public bool resurrectingWithGhost = false;
	public bool comeFromTryAgainWithPvp = false;
	public bool _upgradeBird = false;
	public bool _upgradePig = false;
	public bool _upgradeVoodoo = false;
	public bool _upgradeExtraSpear = false;
	public bool _upgradeLavaBoots = false;
	public bool _upgradeMagicSpear = false;
	public float savedScoreBeforeRes = 0;
	
	public DallenexAPI.GhostData ghostData = null;
	public DallenexAPI.PvP pvpToUse;


	public void LoadMainGameWindow(bool goToCharSelect) 
	{
		GlobalCameraInputHandler.SetEnabled(false);
		// Close runs only inside the callback, so this window stays open until the GameWindow from
		// "GameWindowNew" has loaded.
		LoadWindow<GameWindow>("GameWindowNew", delegate(GameWindow newWindow) 
		{
			Close();
			GlobalCameraInputHandler.SetEnabled(true);
		});
    }

    public void LoadMainMenu()
    {
        GlobalCameraInputHandler.SetEnabled(false);
        LoadWindow<MainMenuWindowNew>("StartSceneNew", LoadMainMenuWindowNew);
    }

    /// <summary>
    /// Callback for the main menu load. It closes this window only once the new one exists, then
    /// restores camera input.
    /// </summary>
    private void LoadMainMenuWindowNew(MainMenuWindowNew window)
    {
        Close();
        GlobalCameraInputHandler.SetEnabled(true);
    }


    public void UseGhostData(DallenexAPI.GhostData gd)
    {
        ghostData = gd;
    }

    public void TryAgainGhostData(DallenexAPI.GhostData gd)
    {
        TryAgainGhostData(null, gd);
    }

    /// <summary>
    /// A non-null PvP object selects the PvP try-again flag, otherwise the plain try-again flag is
    /// set. Either way gd replaces any earlier ghost data, and flags set by earlier calls stay set.
    /// </summary>
    public void TryAgainGhostData(DallenexAPI.PvP pvpToUseFromTryAgain, DallenexAPI.GhostData gd)
    {
        if (pvpToUseFromTryAgain != null)
        {
            pvpToUse = pvpToUseFromTryAgain;
            comeFromTryAgainWithPvp = true;
        }
        else
        {
            comeFromTryAgain = true;
        }

        ghostData = gd;
    }

    public void DallenexOn()
    {
        dallenexOn = true;
    }

    public void Resurrecting(float scoreRecievedFromGameWindow)
    {
        // Resurrection without upgrades: all six upgrade flags are passed as false.
        Resurrecting(scoreRecievedFromGameWindow, false, false, false, false, false, false);
    }

    /// <summary>
    /// Overwrites the saved score and every upgrade flag, so a later call replaces all values from
    /// an earlier one. Resurrecting itself is flagged separately by ResurrectingSinglePlayer or
    /// ResurrectingWithGhostData.
    /// </summary>
    public void Resurrecting(float scoreRecievedFromGameWindow, bool upgradeBird, bool upgradePig, bool upgradeVoodoo, bool upgradeExtraSpear, bool upgradeLavaBoots, bool upgradeMagicSpear)
    {
        savedScoreBeforeRes = scoreRecievedFromGameWindow;
        _upgradeBird = upgradeBird;
        _upgradePig = upgradePig;
        _upgradeVoodoo = upgradeVoodoo;
        _upgradeExtraSpear = upgradeExtraSpear;
        _upgradeLavaBoots = upgradeLavaBoots;
        _upgradeMagicSpear = upgradeMagicSpear;
    }

    public void ResurrectingSinglePlayer()
    {
        resurrecting = true;
    }

    public void ResurrectingWithGhostData(DallenexAPI.GhostData gd)
    {
        resurrectingWithGhost = true;
        ghostData = gd;
    }

    public void MakeDallenexWindowOpen()
    {
        openDallenexWindow = true;
    }
}
