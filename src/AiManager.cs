/*
 * Drives a PlayerMovement automatically each frame while the player is alive. It reads the current
 * and next platform bounds from FloorManager.PlatformsPositionsArray and sets jumpInputReceived
 * once the feet pass a randomized point before the current platform's right edge. It keeps
 * stillJumping true until the feet pass the next platform's left edge. While the player is
 * airborne it steps a simulated height forward to estimate the jump peak and a landing x. A double
 * jump is requested through a delayed coroutine.
 */
using UnityEngine;
using System.Collections;

public class AiManager : MonoBehaviour {
	
	public PlayerMovement playerMovement;
	public FloorManager floorManager;
	
	public float randomDistanceBeforeEdgeOfPlatform;
	public float randomDistanceBeforeNextObstacle;
	public float randomDistanceBeforePeakOfJumpToAllowDoubleJump;
	
	public float gapSize;
	
	public float currentPfa;
	public float currentPfb;
	public float currentPfy;
	public float nextPfa;
	public float nextPfb;
	public float nextPfy;
	
	public float feetPosX;
	public float feetPosY;
	public float currSpeed;

	public float workingXDistance;
	
	/// <summary>
	/// Shared by every AiManager: each Awake uses the current value as its z and then decrements
	/// it, so successive instances get lower z values. OnLevelWasLoaded resets it to -1.
	/// </summary>
	public static float zDifferenceForAi;
	
	public int i;
	
	public bool randomValuesSetForThisPf;
	
	public bool finalXPosNow;
	public bool startCalcNow;
	
	public bool sentDoubleJumpInput;
	
	public bool perfectAi;
	
	void OnLevelWasLoaded () {
		zDifferenceForAi = -1;
	}
	void Awake () {
		transform.position = new Vector3(transform.position.x,
		                                 transform.position.y,
		                                 zDifferenceForAi);
		zDifferenceForAi--;
	}
	void Update () {
		if (!playerMovement.died) {
			currentPfa = floorManager.PlatformsPositionsArray[playerMovement.currentPlatform].pfXa;
			currentPfb = floorManager.PlatformsPositionsArray[playerMovement.currentPlatform].pfXb;
			currentPfy = floorManager.PlatformsPositionsArray[playerMovement.currentPlatform].pfY;
			
			nextPfa = floorManager.PlatformsPositionsArray[playerMovement.nextPlatform].pfXa;
			nextPfb = floorManager.PlatformsPositionsArray[playerMovement.nextPlatform].pfXb;
			nextPfy = floorManager.PlatformsPositionsArray[playerMovement.nextPlatform].pfY;

			feetPosX = playerMovement.feetPos.position.x;
			feetPosY = playerMovement.feetPos.position.y;
			currSpeed = playerMovement.movementSpeed * playerMovement.timeDeterminedSpeedIncrease;
			

			//if new pf, set new random jump positions
			if (!randomValuesSetForThisPf) {
				if (perfectAi) {
					randomDistanceBeforeEdgeOfPlatform = 0.3f;
				}
				else {
					// Float range -0.1 to 3: with currentPfb 20 and a draw of 1.5, the jump fires
					// once feetPosX passes 18.5. A negative draw waits until the feet are past the
					// edge.
					randomDistanceBeforeEdgeOfPlatform = Random.Range(-0.1f, 3);
				}
				randomDistanceBeforePeakOfJumpToAllowDoubleJump = Random.Range(0.1f, 0.9f);
				randomValuesSetForThisPf = true;
				sentDoubleJumpInput = false;
			}

			//edge of current pf
			if (feetPosX > currentPfb - randomDistanceBeforeEdgeOfPlatform) {
				if (playerMovement.canJump) {
					playerMovement.jumpInputReceived = true;
				}
			}


			gapSize = currentPfb + nextPfa;

			//do the math if it's in the air
			if (!playerMovement.canJump) {
				
				if (playerMovement.gravityActive) {
					currentPushInY = playerMovement.currentFallSpeed.y;
				}
				else {
					currentPushInY = playerMovement.upwardsPushFromJump.y;
				}
				workingPositionY = feetPosY + currentPushInY;
				
				// Remaining jump time is scaled by 24 into a step count, and each pass rises by
				// yMovementSpeed times the steps left. For example, 3 steps at speed 0.1 add 0.3,
				// 0.2 and 0.1, a 0.6 rise over 3 iterations.
				tempTimeLeftJumping = playerMovement.timeLeftJumping * 24;
				
				iterationsThroughWhileLoops = 0;
				
				if (tempTimeLeftJumping > 0) {
					while (tempTimeLeftJumping > 0) {
						//finish while loop, don't use jump force
						if (!playerMovement.stillJumping) {
							tempTimeLeftJumping--;
							print ("shouldn't print this line at the moment");
						}
						workingUpwardsPushFromJump = Vector3.up
							* playerMovement.yMovementSpeed
							* tempTimeLeftJumping;
						workingPositionY += workingUpwardsPushFromJump.y;
						tempTimeLeftJumping--;
						iterationsThroughWhileLoops++;
					}
					//since this was before the while dropped below 0, it's the current peak
					currentPeakOfJump = workingPositionY;

				}
				tempTimeBeenInAir = playerMovement.timeBeenInAir * 24;
				
				// The fall speed grows with the scaled air time on each step until the simulated
				// height is at or below nextPfy. These steps add to the same iteration count as
				// the rise.
				if (workingPositionY > nextPfy) {
					while (workingPositionY > nextPfy) {					
						workingFallSpeed = Vector3.down 
							* playerMovement.yMovementSpeed
								* tempTimeBeenInAir;
						workingPositionY += workingFallSpeed.y;
						tempTimeBeenInAir++;
						iterationsThroughWhileLoops++;
					}
				}
				// The landing x is feetPosX plus movementSpeed/24 per simulated step: speed 12
				// over 10 steps gives feetPosX + 5.
				pushForceEachIteration = Vector3.right
					* playerMovement.movementSpeed / 24;
				predictedXPos = (feetPosX + (pushForceEachIteration.x
				                            * iterationsThroughWhileLoops));
			}
								
			//check if it's passed the start of the next platform yet to stop jumping
			if (feetPosX < nextPfa) {
				playerMovement.stillJumping = true;
			}
			else {
				playerMovement.stillJumping = false;
			}
			
			// One request is sent per flag reset, only while airborne, outside withinPfAB and able
			// to double jump. The perfect AI waits until under 2% of lengthOfTimeToJump is left;
			// the other waits until under 50%.
			if (perfectAi) {
				if (playerMovement.timeLeftJumping < playerMovement.lengthOfTimeToJump * .02f 
				    && !playerMovement.withinPfAB 
				    && !playerMovement.canJump 
				    && playerMovement.canDoubleJump 
				    && !sentDoubleJumpInput) {
					sentDoubleJumpInput = true;
					StartCoroutine(TimeDelayBeforeDoubleJump());
				}
			
			}
			else {
				if (playerMovement.timeLeftJumping < playerMovement.lengthOfTimeToJump * .50f 
				    && !playerMovement.withinPfAB 
				    && !playerMovement.canJump 
				    && playerMovement.canDoubleJump 
				    && !sentDoubleJumpInput) {
					sentDoubleJumpInput = true;
					StartCoroutine(TimeDelayBeforeDoubleJump());
				}
				
			}
		}
	}
	
	
	/// <summary>
	/// The perfect AI waits the full lengthOfTimeToDoubleJump, and the other waits a random part of
	/// it. Input is sent only if withinPfAB is still false after the wait.
	/// </summary>
	IEnumerator TimeDelayBeforeDoubleJump () {
		if (perfectAi) {
			yield return new WaitForSeconds(playerMovement.lengthOfTimeToDoubleJump);
			if (!playerMovement.withinPfAB) {
				playerMovement.jumpInputReceived = true;
			}
		}
		else {
			yield return new WaitForSeconds(Random.Range(0, playerMovement.lengthOfTimeToDoubleJump));
			if (!playerMovement.withinPfAB) {
				playerMovement.jumpInputReceived = true;
			}
		}

	}

	/// <summary>
	/// Scratch state for the airborne simulation in Update, rewritten on each frame the player is
	/// in the air.
	/// </summary>
	public float currentPushInY;
	
	public float workingPositionY;
	
	public float tempTimeLeftJumping;
	
	public int iterationsThroughWhileLoops;
	
	public Vector3 workingUpwardsPushFromJump;
	
	public float currentPeakOfJump;
	
	public Vector3 workingFallSpeed;
	
	public float tempTimeBeenInAir;
	
	public Vector3 pushForceEachIteration;
	
	public float predictedXPos;
}
