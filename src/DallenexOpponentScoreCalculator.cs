/*
 * Replays a recorded opponent run next to the player and recomputes the opponent's score each
 * frame. The score uses the player's current distance plus bonus and coins driven by ghost events.
 * StartPlaying must run first: it loads the ghost data, hooks HandleGhostEvent and shows the
 * recorded final score. Events change coins and the bonus multiplier until a "d" event stops
 * scoring. OnGameOver compares the player's score with the recorded final score and reports the
 * result, and DeactivateTimedGhostPlayer unhooks the event.
 */
using UnityEngine;
using DallenexAPI;

public class DallenexOpponentScoreCalculator : MonoBehaviour {
	
	int multiplierAsInt;
	
	public float opponentCoins;
	
	public float opponentBonusToAdd;
	public float opponentCurrentBonusScore;
	public float opponentSavedBonusScore;
	public float opponentSavedDistanceAtTimeOfMultiplierChange;
	public float opponentBonusScoreMultiplier;	
	
	public float opponentTotalCoins;
	
	bool died = false;
	
	private bool startedPlayingGhost = false;
	
	public bool wonChallenge = false;
	
	public tk2dTextMesh opponenetFinalScore;
	
	public GameWindow gameWindow;
	public PlayerMovement playerMovement;
	
	public TimedGhostPlayer<JungleJoeGhostData, JungleJoeGhostHeader> timedGhostPlayer;
	
	string stringToAdd;
	
	public void StartPlaying(){
		if(gameWindow.usingDallenex == true){
			if(gameWindow.ghostData != null){
				timedGhostPlayer = new TimedGhostPlayer<JungleJoeGhostData, JungleJoeGhostHeader>();
				timedGhostPlayer.Load(gameWindow.ghostData.data);
				timedGhostPlayer.OnEvent += HandleGhostEvent;
				opponenetFinalScore.text = timedGhostPlayer.header.finalScore.ToString();
				opponenetFinalScore.Commit();
			}else{
				timedGhostPlayer = null;
			}
			
			opponentBonusScoreMultiplier = 0;
			startedPlayingGhost = true;
		}
	}

	void Update(){
		if(startedPlayingGhost && !died){
			CalculateScore();
		}
	}

	void HandleGhostEvent (JungleJoeGhostData jungleJoeGhostData)
	{
		if(jungleJoeGhostData.message == "p"){
			multiplierAsInt = System.Convert.ToInt32(jungleJoeGhostData.content);
			// Banks the bonus earned so far and the current distance before the multiplier rises,
			// so earlier distance keeps its old rate.
			MultiplierHasJustChanged(multiplierAsInt);
			opponentCoins += playerMovement.balloonCoins;
			opponentBonusScoreMultiplier += 1;
		}
		
		if(jungleJoeGhostData.message == "h"){
			opponentCoins += playerMovement.balloonCoins;
		}
		
		
		if(jungleJoeGhostData.message == "b"){
			int coinsToAdd;
			// Bird coins scale with multiplier + 1; for example, birdCoins 10 at multiplier 2
			// gives 30.
			coinsToAdd = (int)(playerMovement.birdCoins*(opponentBonusScoreMultiplier + 1));
			opponentCoins += coinsToAdd;
		}
		if(jungleJoeGhostData.message == "v"){
			opponentCoins += playerMovement.balloonCoins;
		}
		if(jungleJoeGhostData.message == "u"){
			MultiplierHasJustChanged(0);
			opponentBonusScoreMultiplier = 0;
		}
		if(jungleJoeGhostData.message == "d"){
			died = true;
		}
		
	}
	
	void CalculateScore(){
		// At multiplier 0 the current bonus is left as it is, so after a reset the banked bonus
		// still counts toward the total.
		if(opponentBonusScoreMultiplier > 0){
			// Only distance since the last multiplier change is multiplied: saved 50, distance 120
			// against 100 at the change, and multiplier 2 give 50 + 40 = 90.
			opponentBonusToAdd = (playerMovement.distanceTraveled - opponentSavedDistanceAtTimeOfMultiplierChange) * opponentBonusScoreMultiplier;
			opponentCurrentBonusScore = opponentSavedBonusScore + opponentBonusToAdd;
		}
		// Each part is rounded separately and the sum is cast to int, though it is stored in a
		// float.
		opponentTotalCoins = (int)(Mathf.Round(playerMovement.distanceTraveled) + Mathf.Round (opponentCurrentBonusScore) + Mathf.Round(opponentCoins));
	}

	void MultiplierHasJustChanged(int newMultiplier){	
		opponentSavedBonusScore = opponentCurrentBonusScore;
		opponentSavedDistanceAtTimeOfMultiplierChange = playerMovement.distanceTraveled;
    }
	
	public void OnGameOver(int totalCoinsThisPlay){
	if(timedGhostPlayer != null){
		
		JungleJoeExtension jj = DallenexOverlay.instance.extension as JungleJoeExtension;
		int coinBonus = jj.GetCoinGain(gameWindow.ghostData.ghost);
		int expBonus = jj.GetExpGain(gameWindow.ghostData.ghost);
		print ("coinBonus = " + coinBonus + "   expBonus = " + expBonus);
		
		
		
		print ("ghost.rating = " + gameWindow.ghostData.ghost.rating + "   timedGhostPlayer.header.finalScore = " + timedGhostPlayer.header.finalScore);
			// A tie counts as a loss. A win adds one to a per-user PlayerPrefs count, but only
			// when logged in.
			if(playerMovement.currentTotalScore > timedGhostPlayer.header.finalScore){
				wonChallenge = true;
				if(DallenexClientAPI.instance != null && DallenexClientAPI.instance.isLoggedIn == true){
					PlayerPrefs.SetInt("timesWon" + DallenexClientAPI.instance.userManager.localUser.id, PlayerPrefs.GetInt("timesWon" + DallenexClientAPI.instance.userManager.localUser.id, 0) + 1);
				}
				gameWindow.DisableTryAgainButton();
				
			}
		DallenexOverlay.instance.extension.GhostComplete(gameWindow.ghostData.ghost, playerMovement.currentTotalScore > timedGhostPlayer.header.finalScore);
	}
		
	}
	
	public void DeactivateTimedGhostPlayer(){
		if(timedGhostPlayer != null){
			timedGhostPlayer.OnEvent -=  HandleGhostEvent;
			timedGhostPlayer = null;
		}
	}
	

	
	
}
