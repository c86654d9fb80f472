/*
 * Drives a character's idle look. On the start screen it plays the body and arm idle animations at
 * a set speed, opens the right arm and sets Z scales. For characters below index 15 it runs a
 * blink loop. Awake finds GameWindow, which Start then needs when choosing eye sprites.
 */
using UnityEngine;
using System.Collections;

public class IdleAnimation : MonoBehaviour {
	
	public tk2dSprite eyesSprite;
	public tk2dSprite rArmSprite;
	public tk2dSprite lArmSprite;
	public tk2dSprite lLegSprite;
	
	public float minTimeBetweenBlinks;
	public float maxTimeBetweenBlinks;
	public float blinkingTime;
	public float idleSpeedModifier;
	public bool black;
	public string eyesOpenString;
	public string eyesClosedString;
	
	public GameWindow gameWindow;
	public PlayerMovement playerMovement;
	public Animation leftArm;
	
	public tk2dSprite[] spritesToChangeZ;
	public float[] spritesZScale;
	
	// Use this for initialization
	void Awake () {
		gameWindow = GameObject.Find("GameWindow").GetComponent<GameWindow>();
		
		if(gameWindow.showingStartScreen == true){
			animation["IdleMain"].speed = idleSpeedModifier;
			leftArm.animation["IdleMainArm"].speed = idleSpeedModifier;
			animation.Play("IdleMain");
			leftArm.Play("IdleMainArm");

			rArmSprite.spriteId = rArmSprite.GetSpriteIdByName("Rarm_Open");
			
			if(spritesToChangeZ.Length != spritesZScale.Length){
				print("Incorrect lengths of arrays");
			}
			// Arrays are paired by index up to the shorter length, so a mismatch only logs and
			// skips the extra entries.
			for(int i = 0; i < spritesToChangeZ.Length && i < spritesZScale.Length; i++){
				spritesToChangeZ[i].scale = new Vector3(spritesToChangeZ[i].scale.x, spritesToChangeZ[i].scale.y, spritesZScale[i]);
			}
		}
	
	}

	void Start(){
		playerMovement = GameObject.Find("PlayerMovement-FeetPos").GetComponent<PlayerMovement>();
		
		if(gameWindow.characterSelected < 15){
			eyesOpenString = "eyes_Open";
			if(!black){
				eyesClosedString = "eyes_Closed";
			} else {
				// Black characters get their own closed-eye sprite.
				eyesClosedString = "eyes_ClosedBlack";
			}
			StartCoroutine("AnimateBlinking");
		}
	}
	
	void OnEnable(){
		if(!animation.isPlaying){
			animation.Play();
		}
	}
	
	
	IEnumerator AnimateBlinking(){
		while(true){
			// Opens the eyes, waits a random span, then closes them if the player is still alive
			// and unpaused; after blinkingTime the loop opens them again. While dead or paused it
			// only rechecks every blinkingTime.
			if(playerMovement.died == false && GameWindow.gamePausedFromPauseBtn == false && eyesSprite){
				eyesSprite.spriteId = eyesSprite.GetSpriteIdByName(eyesOpenString);
				yield return new WaitForSeconds(Random.Range(minTimeBetweenBlinks, maxTimeBetweenBlinks));
				if(playerMovement.died == false && GameWindow.gamePausedFromPauseBtn == false && eyesSprite){
					eyesSprite.spriteId = eyesSprite.GetSpriteIdByName(eyesClosedString);
				}
			}
			yield return new WaitForSeconds(blinkingTime);
		}
	}
}
