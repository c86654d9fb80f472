/*
 * Collects start-up options for the next game through setter calls, then loads either the game
 * window or the main menu. Before either load it instantiates a material manager prefab under
 * matManagerParent. When the game window arrives, this window closes, camera input is re-enabled,
 * and the stored flags are replayed onto the new window in a fixed order: DallenexOn, skipping
 * character select, resurrection, opening the Dallenex window, then ghost and PvP data. The
 * setters must run before loading finishes, because the callback reads the fields at that point.
 */
using UnityEngine;

public class GameLoadingWindowFromMainMenu : Window 
{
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
	
	public GameObject matManager;
	public Transform matManagerParent;
	public DallenexAPI.GhostData ghostData = null;
	public DallenexAPI.PvP pvpToUse;
	
	/// <summary>
	/// Loads with goToCharSelect true, so StartPlayWithoutCharSelectScreen is not called on the new
	/// window.
	/// </summary>
	public void LoadMainGameWindow()
	{
		LoadMainGameWindow(true);
	}

    public void LoadTestWindow() 
	{
		GlobalCameraInputHandler.SetEnabled(false);
		LoadWindow<DallenexOverlayTest>("DallenexOverlayTest", delegate(DallenexOverlayTest newWindow) 
		{
			Close();
			GlobalCameraInputHandler.SetEnabled(true);
		});
	}
	
	public void LoadMainGameWindow(bool goToCharSelect) 
	{
		// Resources.Load returns null when no "MaterialManager" resource exists, and Instantiate
		// then throws, so the prefab must sit in a Resources folder.
		matManager = Instantiate(Resources.Load("MaterialManager")) as GameObject;
		matManager.transform.parent = matManagerParent;
		GlobalCameraInputHandler.SetEnabled(false);
		LoadWindow<GameWindow>("GameWindowNew", delegate(GameWindow newWindow) 
		{
			Close();
			GlobalCameraInputHandler.SetEnabled(true);
			
			if(dallenexOn == true)
			{
				newWindow.DallenexOn();
			}
			
			// Character select is skipped only on a fresh start. Example: goToCharSelect false
			// with resurrecting true skips this call and takes the resurrection branch below
			// instead.
			if(goToCharSelect == false && comeFromTryAgain == false && resurrectingWithGhost == false && resurrecting == false)
			{
				newWindow.StartPlayWithoutCharSelectScreen();
			}

			if(resurrecting == true)
			{
				// Hands over the score saved before death together with the six upgrade flags, all
				// false if the short Resurrecting overload was used.
				newWindow.StartPlayAfterResurrecting(savedScoreBeforeRes, _upgradeBird, _upgradePig, _upgradeVoodoo, _upgradeExtraSpear, _upgradeLavaBoots, _upgradeMagicSpear);
			}
			
			if(openDallenexWindow == true)
			{
				newWindow.OpenDallenexWindow(true);
			}

			if(dallenexOn == true)
			{
				newWindow.DallenexOn();
			}
			
			// Ghost data picks one of three paths. The first is try-again, which applies the PvP
			// data and DallenexOn before the ghost data when PvP was set. The second is
			// resurrection against the ghost with the saved score and upgrades. The third is a
			// plain ghost run. Try-again wins when it and resurrectingWithGhost are both set.
			if(ghostData != null)
			{
				if(comeFromTryAgain == true || comeFromTryAgainWithPvp == true)
				{
					if(comeFromTryAgainWithPvp == true)
					{
						newWindow.UsePvPData(pvpToUse);
						newWindow.DallenexOn();
					}
					
					newWindow.UseGhostData(ghostData);
				}
				else if(resurrectingWithGhost == true)
				{
					newWindow.StartPlayAfterResurrecting(ghostData, savedScoreBeforeRes, _upgradeBird, _upgradePig, _upgradeVoodoo, _upgradeExtraSpear, _upgradeLavaBoots, _upgradeMagicSpear);
				}
				else
				{
					newWindow.UseGhostData(ghostData);	
				}
			}
		});
	}


	
	public void LoadMainMenu()
	{
		// The main menu uses its own "MaterialManagerMM" prefab, parented the same way as the
		// game's.
		matManager = Instantiate(Resources.Load("MaterialManagerMM")) as GameObject;
		matManager.transform.parent = matManagerParent;
		GlobalCameraInputHandler.SetEnabled(false);
		LoadWindow<MainMenuWindowNew>("StartSceneNew", LoadMainMenuWindowNew);
	}
	
	void LoadMainMenuWindowNew(MainMenuWindowNew window) {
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
	/// A non-null PvP object sets the PvP try-again flag, otherwise the plain one; gd replaces
	/// earlier ghost data and earlier flags stay set.
	/// </summary>
	public void TryAgainGhostData(DallenexAPI.PvP pvpToUseFromTryAgain, DallenexAPI.GhostData gd)
	{
		if(pvpToUseFromTryAgain != null)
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
		Resurrecting(scoreRecievedFromGameWindow, false, false, false, false, false, false);
	}
	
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
