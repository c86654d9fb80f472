/*
 * Checks each frame whether a thrown spear's position falls inside the hit box of an enabled
 * target from FloorManager: spearable pig, voodoo and heart balloons first, then flying birds,
 * then magic-spear balloons. A hit awards coins and counters on PlayerMovement, plays the target's
 * sounds and animation, disables the target and clears active, so each spear scores at most one
 * hit. The spear's root, two levels above this object, is then destroyed, at once for balloons or
 * after the bird's animation for birds. Testing runs while the player is alive or has more than
 * one extra life.
 */
using UnityEngine;
using System.Collections;

public class SpearHitTesting : MonoBehaviour 
{
	public FloorManager floorManager;
	public PlayerMovement playerMovement;
	
	public float targetCircleLeeway = 0.2f;
	
	public Vector3 pos;
	
	public Animation anim;
	public MoveSidewaysSpear moveSidewaysSpear;
	
	/// <summary>
	/// Cleared on the first hit; every loop condition checks it, so no further targets are tested
	/// in that frame or later.
	/// </summary>
	private bool active = true;
	
	
	void Start () 
	{
		// The root two parents up carries the spear's movement and is the object destroyed on a
		// hit.
		moveSidewaysSpear = transform.parent.parent.gameObject.GetComponent<MoveSidewaysSpear>();
		
		floorManager = GameObject.Find("FloorManager").GetComponent<FloorManager>();
		playerMovement = GameObject.Find("PlayerMovement-FeetPos").GetComponent<PlayerMovement>();
	}
	
	void Update () 
	{
		if (active)
		{
			// Testing also continues after death as long as more than one extra life remains.
			if (!playerMovement.died || playerMovement.extraLives > 1)
			{
				pos = transform.position;
				
				for (int i = 0; active && i < floorManager.spearableBalloon.Length; i++)
				{
					// Based on type, check hit spearable type 
					if (floorManager.spearableBalloon[i].enabled)
					{
						if (floorManager.spearableBalloon[i].objectType ==  InGameObject.ObjectType.SPEARABLEPIG)
						{
							// Hit box: x strictly between the balloon's objXa and objXb, y from
							// 1.5 up to but not including 4.3 above objY; with objY 2 a spear at y
							// 3.5 hits and one at 6.3 does not.
							if ((pos.x > floorManager.spearableBalloon[i].objXa) && (pos.x < floorManager.spearableBalloon[i].objXb) && (pos.y >= floorManager.spearableBalloon[i].objY + 1.5f) && pos.y < (floorManager.spearableBalloon[i].objY + 4.3f))
							{	
								// Each pig raises the bonus multiplier that later scales bird
								// coins; the pigs achievement gets the rounded multiplier plus
								// one, so a multiplier of 2 after this increment reports 3.
								playerMovement.bonusScoreMultiplier ++;
								playerMovement.CheckAndSetAchievements("pigs", Mathf.RoundToInt (playerMovement.bonusScoreMultiplier) + 1);
								
								floorManager.spearableBalloon[i].PlayCollectableCollectedSound();
								floorManager.spearableBalloon[i].Animate();
								floorManager.spearableBalloon[i].PlayMainCollectedSound();
								
								playerMovement.coins += playerMovement.balloonCoins;
								playerMovement.balloonsPopped ++;
								playerMovement.totalPigsSpeared ++;
								
								// Recomputed from the count rather than added to, so it always
								// equals balloonsPopped times balloonCoins.
								playerMovement.totalCoinsFromBalloons = playerMovement.balloonsPopped * playerMovement.balloonCoins;
								
								playerMovement.totalCoinsAnim.Play();
								
								floorManager.spearableBalloon[i].enabled = false;
								// Destroy takes effect at the end of the frame, so the remaining
								// lines still run and clearing active stops the later loops.
								Destroy(transform.parent.parent.gameObject);
									
								anim.Stop();
									
								active = false;
								}
							else
							{			
							}
						}
						else if (floorManager.spearableBalloon[i].objectType == 	InGameObject.ObjectType.SPEARABLEVOODOO)
						{
							if ((pos.x > floorManager.spearableBalloon[i].objXa) && (pos.x < floorManager.spearableBalloon[i].objXb) && (pos.y >= floorManager.spearableBalloon[i].objY + 1.5f) && pos.y < (floorManager.spearableBalloon[i].objY + 4.3f))
							{	
								// A voodoo hit sets makeInvincibleBoo on the player and leaves the
								// bonus multiplier unchanged.
								playerMovement.makeInvincibleBoo = true;
								
								floorManager.spearableBalloon[i].PlayCollectableCollectedSound();
								floorManager.spearableBalloon[i].Animate();
								floorManager.spearableBalloon[i].PlayMainCollectedSound();
								
								playerMovement.coins += playerMovement.balloonCoins;
								playerMovement.balloonsPopped ++;
								
								playerMovement.dollsSpeared ++;
								
								playerMovement.CheckAndSetAchievements("voodoo", playerMovement.dollsSpeared);
									
								
								playerMovement.totalCoinsFromBalloons = playerMovement.balloonsPopped * playerMovement.balloonCoins;
								
								playerMovement.totalCoinsAnim.Play();
								
								floorManager.spearableBalloon[i].enabled = false;
								Destroy(transform.parent.parent.gameObject);
									
								anim.Stop();
									
								active = false;
								}
							else
							{			
							}
						}
						else if (floorManager.spearableBalloon[i].objectType ==  InGameObject.ObjectType.SPEARABLEHEART)
						{
							if ((pos.x > floorManager.spearableBalloon[i].objXa) && (pos.x < floorManager.spearableBalloon[i].objXb) && (pos.y >= floorManager.spearableBalloon[i].objY + 1.5f) && pos.y < (floorManager.spearableBalloon[i].objY + 4.3f))
							{
								// A heart adds an extra life, which can also keep this testing
								// running after death, and records the new count as an h ghost
								// event.
								playerMovement.extraLives ++;
								playerMovement.heartsSpeared ++;
								
								playerMovement.CheckAndSetAchievements("hearts", playerMovement.heartsSpeared );
								
								playerMovement.livesTextAnim.Play();
								
								floorManager.spearableBalloon[i].PlayCollectableCollectedSound();
								floorManager.spearableBalloon[i].Animate();
								floorManager.spearableBalloon[i].PlayMainCollectedSound();
								
								playerMovement.coins += playerMovement.balloonCoins;
								
								playerMovement.RecordTimedGhostEvent("h", playerMovement.extraLives.ToString());
								
								playerMovement.balloonsPopped ++;
								
								playerMovement.totalCoinsFromBalloons = playerMovement.balloonsPopped * playerMovement.balloonCoins;
								
								playerMovement.totalCoinsAnim.Play();
								
								floorManager.spearableBalloon[i].enabled = false;
								Destroy(transform.parent.parent.gameObject);
									
								anim.Stop();
									
								active = false;
							}
							else
							{			
							}
						}
					}
				}
				
				// Flying bird - only one type, always supposed to be spearable
				for (int i = 0; active && i < floorManager.spearableFlying.Length; i++)  // Normal birds only
				{
					
					
					if (floorManager.spearableFlying[i].enabled)
					{
						if (floorManager.spearableFlying[i].objectType == InGameObject.ObjectType.MOVINGBIRD)
						{
							// The bird hit box is offset from the balloons': x between objXa minus
							// 0.3 and objXb minus 0.4, y from 0.5 below to 0.9 above objY.
							if ((pos.x > floorManager.spearableFlying[i].objXa - 0.3f) && (pos.x < floorManager.spearableFlying[i].objXb - 0.4f) && (pos.y >= floorManager.spearableFlying[i].objY - 0.5f) && pos.y < (floorManager.spearableFlying[i].objY + 0.9f))
							{	
								// ANIMATION
								anim.Stop();
								// The spear stops and stays in the bird until SpearInBird destroys
								// it.
								moveSidewaysSpear.moving = false;
								active = false;
								
								// Bird coins scale with pigs speared: birdCoins 10 with
								// bonusScoreMultiplier 2 gives 30, and the cast drops any
								// fraction.
								int coins = (int) (playerMovement.birdCoins * (playerMovement.bonusScoreMultiplier + 1));
								
								playerMovement.coins += coins;
								playerMovement.birdsHit += 1;
								playerMovement.CheckAndSetAchievements("birds", playerMovement.birdsHit);
								
								playerMovement.totalCoinsFromBirds += coins;
								
								playerMovement.totalCoinsAnim.Play();
								
								playerMovement.RecordTimedGhostEvent("b", coins.ToString());
								
								floorManager.spearableFlying[i].Animate();
								floorManager.spearableFlying[i].PlayCollectableCollectedSound();
								floorManager.spearableFlying[i].enabled = false;
								
								// Passes the bird's index so the delay can read that bird's
								// animation length.
								StartCoroutine("SpearInBird", i);
							}
							else
							{			
							}
						}
					}
				}
				
				for (int i = 0; active && i < floorManager.magicSpearBalloon.Length; i++)
				{
					if (floorManager.magicSpearBalloon[i].enabled)
					{
						if (floorManager.magicSpearBalloon[i].objectType == InGameObject.ObjectType.MAGICSPEAR)
						{
							// Magic-spear hit box: x from 0.1 past objXa up to objXb, y from 1.6
							// below to 0.9 above objY.
							if ((pos.x > floorManager.magicSpearBalloon[i].objXa + 0.1f) && (pos.x < floorManager.magicSpearBalloon[i].objXb) && (pos.y >= floorManager.magicSpearBalloon[i].objY - 1.6f) && pos.y < (floorManager.magicSpearBalloon[i].objY + 0.9f))
							{	
								// ANIMATION
								anim.Stop();
								moveSidewaysSpear.moving = false;
								active = false;
								
								// Starts the player's magic spear coroutine with the argument 10.
								playerMovement.StartCoroutine("ActivateMagicSpear", 10);
								
								floorManager.magicSpearBalloon[i].PlayCollectableCollectedSound();
								floorManager.magicSpearBalloon[i].PlayMainCollectedSound();
								
								floorManager.magicSpearBalloon[i].enabled = false;
								floorManager.magicSpearBalloon[i].Animate();
								
								Destroy(transform.parent.parent.gameObject);
							}
						}
					}
				}
			}
		}
	}
	
	public IEnumerator SpearInBird(int i)
	{
		// The spear stays in place for two lengths of the bird's animation clip before its root is
		// removed.
		yield return new WaitForSeconds(floorManager.spearableFlying[i].spriteAnim.clip.length * 2.0f); 

		Destroy(transform.parent.parent.gameObject);
	}
	
	public IEnumerator SpearedItem()
	{
		print ("SpearedItem");
		// Stops the spear, then removes its root three seconds later.
		moveSidewaysSpear.moving = false;
		yield return new WaitForSeconds(3);
		Destroy(transform.parent.parent.gameObject);
	}
	
}
