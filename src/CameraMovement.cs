/*
 * Moves the camera each frame to follow the player. Its height follows a scaled part of the
 * player's Y, clamped below by minY, while X moves by the player's push force. It starts its
 * AudioSource once the character is set up and stops it after the game-over sound.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {

	public float initialHeightDifference;
	public float differenceDivider;

	public float positionX = 0f;

	public float minY;
	
	private float charStartY;
	private float charCurrentY;

	private float heightToMoveTo;
	private float startZ;
	
	public Transform playerTransform;
	public PlayerMovement playerMovement;
	
	public bool hasStartedMusic = false;

	void Start(){
		startZ = transform.position.z;
		charStartY = playerTransform.position.y;
	}
	
	void Update(){
		if(playerMovement.hasSetupCharacter == true && hasStartedMusic == false){
			audio.Play();
			hasStartedMusic = true;
		}
		
		// After death the camera keeps following only if more than one extra life remains and
		// instructions are off.
		if(playerMovement.died == false || (playerMovement.extraLives > 1 && playerMovement.instructionsOn == false)){
	
			if(Time.timeScale != 0f && playerMovement.testStationaryChar == false && playerMovement.gamePaused == false){

				charCurrentY = playerTransform.position.y;
				// Example: start Y 2, current Y 10, divider 5 and offset 1 give 2 + 2 + 1 = 5.
				heightToMoveTo = charStartY + charCurrentY/differenceDivider + initialHeightDifference;
			
				if(heightToMoveTo < minY){
					heightToMoveTo = minY;
				}

				positionX += playerMovement.pushForce.x * Time.deltaTime;
				transform.position = new Vector3(positionX + 7f, heightToMoveTo, startZ);
			}
		}
		
		if(playerMovement.playedGameOverSound == true){
			audio.Stop();
		}
	}
	
}
