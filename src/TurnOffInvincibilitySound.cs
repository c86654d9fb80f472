/*
 * Mutes an invincibility sound unless its InGameObject currently owns the shared invincibility
 * number and the player hasn't died with one or fewer extra lives; otherwise it follows the sfx
 * setting, with no saved setting counting as on.
 */
using UnityEngine;

public class TurnOffInvincibilitySound : MonoBehaviour {

	public InGameObject inGameObject;
	public PlayerMovement playerMovement;
	public bool needToPause = true;
	public bool needToPlay = true;
	
	// Use this for initialization
	void Start () {
		playerMovement = GameObject.Find("PlayerMovement-FeetPos").GetComponent<PlayerMovement>();
	}
	
	
	void Update(){
		if (InGameObject.invincibleSoundPlaying != inGameObject.myInvincibleNumber || (playerMovement.died == true && playerMovement.extraLives <= 1)){
			audio.mute = true;
		} else {
			if(PlayerPrefs.HasKey("sfx")){
				if (PlayerPrefs.GetInt("sfx") == 1) {
					audio.mute = false;
				} else {
					audio.mute = true;
				}
			} else {
				audio.mute = false;
			}
		}

		// The two flags make pausing and resuming each happen once per change of gamePaused, and
		// resuming plays only while the player is invincible.
		if (playerMovement.gamePaused == true && needToPause == true){
			needToPause = false;
			needToPlay = true;
			audio.Pause();
		}
		if (playerMovement.gamePaused == false && needToPlay == true){	
			if (playerMovement.invincible == true){
				audio.Play();
			}
			needToPlay = false;
			needToPause = true;
		}
	}
}
