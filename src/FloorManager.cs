/*
 * Generates an endless run of platforms from a fixed pool. Start builds the pool and
 * PlatformsPositionsArray, a circular record of each platform's left x, right x and top y, then
 * places every pooled platform once. Update moves the front platform to the end of the run once
 * distanceTraveled is far enough past it. Each Recycle also repositions one tagged obstacle,
 * spear, spearable balloon and spearable flyer onto that platform's index, plus a magic balloon
 * when the player has magicSpearUpgrade. CreateObjectsOnEarlyPfs places items two and three slots
 * past pfIndex, or the jump guide lines once.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloorManager : MonoBehaviour {
	
	public Transform prefab;

	public Transform platformsParent;
	
	public Transform heightFloorTransform;
	
	public int numberOfPlatforms;
	
	int sizeIncrease;
	
	/// <summary>
	/// How far a platform must fall behind before it is recycled. Start sets it to twice maxSize.x
	/// plus maxGap.x, for example 2 × 30 + 10 = 70.
	/// </summary>
	float recycleOffset;

	public bool placeObstaclesOnFirstPlatform;
	
	public bool disableAllObstacles;

	public Vector3 minSize, maxSize;
	public Vector3 minGap, maxGap;
	
	/// <summary>
	/// Used only when setSizesToGameSettingsSizes is set, in which case Start copies them over the
	/// x parts of minSize, maxSize, minGap and maxGap.
	/// </summary>
	public DefaultFloat minimumPlatformStartingSize;
	public DefaultFloat maximumPlatformStartingSize;
	public DefaultFloat minimumGapStartingSize;
	public DefaultFloat maximumGapStartingSize;
	
	public bool setSizesToGameSettingsSizes;
	
	public float minY, maxY;
	
	float pfY, pfXa, pfXb;
	
	private Vector3 nextPosition;
	private Queue<Transform> objectQueue;
	
	
	[HideInInspector]
	public InGameObject[] obstaclesInScene;
	[HideInInspector]
	public InGameObject[] weaponsInScene;
	[HideInInspector]
	public InGameObject[] spearableBalloon;
	[HideInInspector]
	public InGameObject[] spearableFlying;
	[HideInInspector]
	public InGameObject[] magicSpearBalloon;
	[HideInInspector]
	public Transform[] bushes;
	
	/// <summary>
	/// The PlatformsPositionsArray slot the next Recycle writes. It wraps to 0 after
	/// numberOfPlatforms - 1, which keeps it in step with the queue order.
	/// </summary>
	[HideInInspector]
	public int pfIndex;
	[HideInInspector]
	public int randomObsIndex;
	[HideInInspector]
	public int randomWepIndex;
	[HideInInspector]
	public int randomSpearableBalloonsIndex;
	[HideInInspector]
	public int randomSpearableFlyingIndex;
	[HideInInspector]
	public int randomMagicSpearBalloonsIndex;

	/// <summary>
	/// Indexed by pfIndex; a slot gets a new record whenever its platform is recycled. AiManager
	/// reads the current and next slots each frame.
	/// </summary>
	public PlatformPositionsObject[] PlatformsPositionsArray;
	
	public PlayerMovement playerMovement;
	
	GameObject[] obstacleGOs;
	GameObject[] spearGOs;
	GameObject[] spearableBalloonGOs;
	GameObject[] spearableFlyingGOs;
	GameObject[] magicSpearBalloonGOs;
	
	/// <summary>
	/// True only during Start's placement loop. While it is set, Recycle takes the first random
	/// pick of each kind even if that item is enabled. Update clears it for good on the first
	/// recycle.
	/// </summary>
	bool creatingFirstPlatforms = true;
	
	bool madeJumpGuidelines;
	
	Vector3 posForGuideLines;
	
	public GameObject jumpGuideLinesParent, jumpGuideLines, jumpGuideLinesPrefab;

	// Use this for initialization
	void Start () {
		if (setSizesToGameSettingsSizes) {
			minSize.x = (float)minimumPlatformStartingSize;
			maxSize.x = (float)maximumPlatformStartingSize;
			minGap.x = (float)minimumGapStartingSize;
			maxGap.x = (float)maximumGapStartingSize;
		}
		
		pfIndex = 0;
		
		PlatformsPositionsArray = new PlatformPositionsObject[numberOfPlatforms];
		
		objectQueue = new Queue<Transform>(numberOfPlatforms);
		for (int i = 0; i < numberOfPlatforms; i++) {
			Transform temp = (Transform)Instantiate(prefab, new Vector3 (0, 0,-100)
				, Quaternion.identity);
			temp.parent = platformsParent;
			objectQueue.Enqueue(temp);
		}
		
		nextPosition = new Vector3(0, -5, -1f);
			
		recycleOffset = maxSize.x * 2 + maxGap.x; 
		
		obstacleGOs = GameObject.FindGameObjectsWithTag("Obstacle");
		obstaclesInScene = new InGameObject[obstacleGOs.Length];
		
		spearGOs = GameObject.FindGameObjectsWithTag("WeaponSpear");
		weaponsInScene = new InGameObject[spearGOs.Length];
		
		spearableBalloonGOs = GameObject.FindGameObjectsWithTag("SpearableBalloon");
		spearableBalloon = new InGameObject[spearableBalloonGOs.Length];

		
		spearableFlyingGOs = GameObject.FindGameObjectsWithTag("SpearableFlying");
		spearableFlying = new InGameObject[spearableFlyingGOs.Length];
		
		magicSpearBalloonGOs = GameObject.FindGameObjectsWithTag("MagicSpearBalloon");
		magicSpearBalloon = new InGameObject[magicSpearBalloonGOs.Length];
		
		// Caches the InGameObject of every object with each tag. Random.Range(0, Length) on ints
		// returns 0 to Length - 1, and the later Length != 0 checks keep an empty kind from being
		// indexed.
		for (int i = 0; i < obstacleGOs.Length; i++) {
			obstaclesInScene[i] = obstacleGOs[i].GetComponent<InGameObject>();
		}

		for (int i = 0; i < spearGOs.Length; i++) {
			weaponsInScene[i] = spearGOs[i].GetComponent<InGameObject>();
		}

		for (int i = 0; i < spearableBalloonGOs.Length; i++) {
			spearableBalloon[i] = spearableBalloonGOs[i].GetComponent<InGameObject>();
		}
			
		for (int i = 0; i < spearableFlyingGOs.Length; i++) {
			spearableFlying[i] = spearableFlyingGOs[i].GetComponent<InGameObject>();
		}
			
		for (int i = 0; i < magicSpearBalloonGOs.Length; i++) {
			magicSpearBalloon[i] = magicSpearBalloonGOs[i].GetComponent<InGameObject>();
		}
		
		randomObsIndex = Random.Range(0, obstaclesInScene.Length);
		randomWepIndex = Random.Range(0, weaponsInScene.Length);
		randomSpearableBalloonsIndex = Random.Range(0, spearableBalloon.Length);
		randomSpearableFlyingIndex = Random.Range(0, spearableFlying.Length);
		randomMagicSpearBalloonsIndex = Random.Range(0, magicSpearBalloon.Length);
		
		
		for (int i = 0; i < obstaclesInScene.Length; i++) {
			obstaclesInScene[i].enabled = !placeObstaclesOnFirstPlatform;
		}
		
		for (int i = 0; i < weaponsInScene.Length; i++) {
			weaponsInScene[i].enabled = !placeObstaclesOnFirstPlatform;
		}

		for (int i = 0; i < spearableBalloon.Length; i++) {
			spearableBalloon[i].enabled = !placeObstaclesOnFirstPlatform;
		}
		
		for (int i = 0; i < spearableFlying.Length; i++) {
			spearableFlying[i].enabled = !placeObstaclesOnFirstPlatform;
		}
		
		for (int i = 0; i < magicSpearBalloon.Length; i++) {
			magicSpearBalloon[i].enabled = !placeObstaclesOnFirstPlatform;
		}
		
		
		//call recycle once for every platform
		for (int i = 0; i < numberOfPlatforms; i++) {
			// These calls cannot return early, because the retry loops do not run while
			// creatingFirstPlatforms is set. So after numberOfPlatforms calls, pfIndex is back at
			// 0 and every slot has a record.
			Recycle();
		}
	}
	
	//only called in gm to not screw up the very first platform
	public void CreateObjectsOnEarlyPfs () {
		// With the instructions key at 0, one obstacle, spear, spearable balloon and spearable
		// flyer go two slots past pfIndex. With any other value, or no key, the guide lines are
		// made once instead. Both paths then place a set three slots past pfIndex.
		if (PlayerPrefs.HasKey("instructions")) {
			if (PlayerPrefs.GetInt("instructions") == 0) {
		//create obstacles, not empty, during tutorial
				randomObsIndex = Random.Range(0, obstaclesInScene.Length);
				randomWepIndex = Random.Range(0, weaponsInScene.Length);
				randomSpearableBalloonsIndex = Random.Range(0, spearableBalloon.Length);
				randomSpearableFlyingIndex = Random.Range(0, spearableFlying.Length);
				randomMagicSpearBalloonsIndex = Random.Range(0, magicSpearBalloon.Length);
				int randomGenerationTries = 1;
				// The obstacle is placed without checking enabled. Each other kind redraws until
				// it picks an item that is not enabled. More than 50 redraws return from the whole
				// method, skipping the remaining kinds and the pfIndex + 3 placements.
				if (obstaclesInScene.Length != 0) {
					obstaclesInScene[randomObsIndex].RepositionObject(pfIndex + 2);
				}
				
				randomGenerationTries = 0;
				if (weaponsInScene.Length != 0) {
					while (weaponsInScene[randomWepIndex].enabled) {
						randomWepIndex = Random.Range(0, weaponsInScene.Length);
						randomGenerationTries++;
						if (randomGenerationTries > 50) {
							return;
						}
					}
					weaponsInScene[randomWepIndex].RepositionObject(pfIndex + 2);
				}
				
				randomGenerationTries = 0;
				if (spearableBalloon.Length != 0) {
					while (spearableBalloon[randomSpearableBalloonsIndex].enabled) {
						randomSpearableBalloonsIndex = Random.Range(0, spearableBalloon.Length);
						randomGenerationTries++;
						if (randomGenerationTries > 50) {
							return;
						}
					}
					spearableBalloon[randomSpearableBalloonsIndex].RepositionObject(pfIndex + 2);
				}
				
				randomGenerationTries = 0;
				if (spearableFlying.Length != 0) {
					while (spearableFlying[randomSpearableFlyingIndex].enabled) {
						randomSpearableFlyingIndex = Random.Range(0, spearableFlying.Length);
						randomGenerationTries++;
						if (randomGenerationTries > 50) {
							return;
						}
					}
					spearableFlying[randomSpearableFlyingIndex].RepositionObject(pfIndex + 2);
				}
			}
			//won't have the instructions key until the player gets the spear to throw, at very beginning of tut
			//and that will be the only time you need jump guidelines, so do it right here
			else {
				if (!madeJumpGuidelines) {
					madeJumpGuidelines = true;
					// The lines go at height 12, midway between platform 2's right edge and
					// platform 3's left edge: with pfXb 40 and pfXa 50, x is 45. This needs at
					// least four platforms.
					posForGuideLines =  new Vector3((PlatformsPositionsArray[3].pfXa
					                               + PlatformsPositionsArray[2].pfXb) / 2, 12, 0);
					jumpGuideLines = (GameObject)Instantiate(jumpGuideLinesPrefab, posForGuideLines
					                                         , Quaternion.identity);
					jumpGuideLines.transform.parent = jumpGuideLinesParent.transform;
				}
			}
		}
		//won't have the instructions key until the player gets the spear to throw, at very beginning of tut
		//and that will be the only time you need jump guidelines, so do it right here
		else {
			if (!madeJumpGuidelines) {
				madeJumpGuidelines = true;
				posForGuideLines =  new Vector3((PlatformsPositionsArray[3].pfXa
				                               + PlatformsPositionsArray[2].pfXb) / 2, 12, 0);
				jumpGuideLines = (GameObject)Instantiate(jumpGuideLinesPrefab, posForGuideLines
				                                         , Quaternion.identity);
				jumpGuideLines.transform.parent = jumpGuideLinesParent.transform;
			}
		}
		
		
		// Indexes are redrawn for the set at pfIndex + 3, which follows the same retry and
		// early-return rules.
		randomObsIndex = Random.Range(0, obstaclesInScene.Length);
		randomWepIndex = Random.Range(0, weaponsInScene.Length);
		randomSpearableBalloonsIndex = Random.Range(0, spearableBalloon.Length);
		randomSpearableFlyingIndex = Random.Range(0, spearableFlying.Length);
		randomMagicSpearBalloonsIndex = Random.Range(0, magicSpearBalloon.Length);
		
		int rgt = 1;
		if (obstaclesInScene.Length != 0) {
			obstaclesInScene[randomObsIndex].RepositionObject(pfIndex + 3);
		}
		
		rgt = 0;
		if (weaponsInScene.Length != 0) {
			while (weaponsInScene[randomWepIndex].enabled) {
				randomWepIndex = Random.Range(0, weaponsInScene.Length);
				rgt++;
				if (rgt > 50) {
					return;
				}
			}
			weaponsInScene[randomWepIndex].RepositionObject(pfIndex + 3);
		}
		
		rgt = 0;
		if (spearableBalloon.Length != 0) {
			while (spearableBalloon[randomSpearableBalloonsIndex].enabled) {
				randomSpearableBalloonsIndex = Random.Range(0, spearableBalloon.Length);
				rgt++;
				if (rgt > 50) {
					return;
				}
			}
			spearableBalloon[randomSpearableBalloonsIndex].RepositionObject(pfIndex + 3);
		}
		
		rgt = 0;
		if (spearableFlying.Length != 0) {
			while (spearableFlying[randomSpearableFlyingIndex].enabled) {
				randomSpearableFlyingIndex = Random.Range(0, spearableFlying.Length);
				rgt++;
				if (rgt > 50) {
					return;
				}
			}
			spearableFlying[randomSpearableFlyingIndex].RepositionObject(pfIndex + 3);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// At most one platform is recycled per frame. The offset grows with
		// speedIncreaseMultiplier: an offset of 70 with a multiplier of 0.5 gives 105, so a
		// platform at x 10 is recycled once distanceTraveled passes 115. Peek throws on an empty
		// queue, so numberOfPlatforms must be at least 1.
		if (objectQueue.Peek().transform.localPosition.x + recycleOffset
		    * (1 + 1 * playerMovement.speedIncreaseMultiplier) < playerMovement.distanceTraveled) {

			creatingFirstPlatforms = false;
			Recycle();
		}
	}
	
	private void Recycle() {
		// The width range grows by 25% per unit of timeDeterminedSpeedIncrease: min 20 and max 30
		// at an increase of 2 become 30 to 45.
		Vector3 scale = new Vector3(Random.Range(minSize.x * (1 + playerMovement.timeDeterminedSpeedIncrease * 0.25f),
		                                         maxSize.x * (1 + playerMovement.timeDeterminedSpeedIncrease * 0.25f)), 
		                            Random.Range(minSize.y, maxSize.y), 
		                            Random.Range(minSize.z, maxSize.z));
		
		Vector3 newPosition = nextPosition;
		newPosition.x += scale.x * 0.5f;
		newPosition.y += scale.y * 0.5f;
		// Because newPosition.x was moved by half the width, pfXa equals nextPosition.x and pfXb
		// is nextPosition.x plus the width. pfY is nextPosition.y plus the full height. For
		// nextPosition (100, -5) and scale (30, 4), that gives pfXa 100, pfXb 130 and pfY -1.
		pfXa = newPosition.x - scale.x / 2;
		pfXb = newPosition.x + scale.x / 2;
		pfY = newPosition.y + scale.y / 2;
				
		// The record is written before any item is repositioned with this pfIndex and before
		// pfIndex advances.
		PlatformsPositionsArray[pfIndex] = new PlatformPositionsObject(pfXa, pfXb, pfY);
		
		randomObsIndex = Random.Range(0, obstaclesInScene.Length);
		randomWepIndex = Random.Range(0, weaponsInScene.Length);
		randomSpearableBalloonsIndex = Random.Range(0, spearableBalloon.Length);
		randomSpearableFlyingIndex = Random.Range(0, spearableFlying.Length);
		randomMagicSpearBalloonsIndex = Random.Range(0, magicSpearBalloon.Length);

		int randomGenerationTries = 1;
		// If a kind passes 50 redraws, Recycle returns before the platform is dequeued. The queue,
		// pfIndex and nextPosition then stay unchanged, so Update tries the same front platform
		// again.
		if (obstaclesInScene.Length != 0) {
			while (obstaclesInScene[randomObsIndex].enabled && !creatingFirstPlatforms) {
				randomObsIndex = Random.Range(0, obstaclesInScene.Length);
				randomGenerationTries++;
				if (randomGenerationTries > 50) {
					return;						
				}
			}
			obstaclesInScene[randomObsIndex].RepositionObject(pfIndex);
		}

		randomGenerationTries = 0;
		if (weaponsInScene.Length != 0) {
			while (weaponsInScene[randomWepIndex].enabled && !creatingFirstPlatforms) {
				randomWepIndex = Random.Range(0, weaponsInScene.Length);
				randomGenerationTries++;
				if (randomGenerationTries > 50) {
					return;
				}
			}
			weaponsInScene[randomWepIndex].RepositionObject(pfIndex);
		}

		randomGenerationTries = 0;
		if (spearableBalloon.Length != 0) {
			while (spearableBalloon[randomSpearableBalloonsIndex].enabled 
			       && !creatingFirstPlatforms) {
				randomSpearableBalloonsIndex = Random.Range(0, spearableBalloon.Length);
				randomGenerationTries++;
				if (randomGenerationTries > 50) {
					return;
				}
			}
			spearableBalloon[randomSpearableBalloonsIndex].RepositionObject(pfIndex);
		}

		randomGenerationTries = 0;
		if (spearableFlying.Length != 0) {
			while (spearableFlying[randomSpearableFlyingIndex].enabled 
			       && !creatingFirstPlatforms) {
				randomSpearableFlyingIndex = Random.Range(0, spearableFlying.Length);
				randomGenerationTries++;
				if (randomGenerationTries > 50) {
					return;
				}
			}
			spearableFlying[randomSpearableFlyingIndex].RepositionObject(pfIndex);
		}

		randomGenerationTries = 0;
		if (magicSpearBalloon.Length != 0 && playerMovement.magicSpearUpgrade) {
			while (magicSpearBalloon[randomMagicSpearBalloonsIndex].enabled && !creatingFirstPlatforms) {
				randomMagicSpearBalloonsIndex = Random.Range(0, magicSpearBalloon.Length);
				randomGenerationTries++;
				if (randomGenerationTries > 50) {
					return;
				}
			}
			magicSpearBalloon[randomMagicSpearBalloonsIndex].RepositionObject(pfIndex);
		}

		Transform platform = objectQueue.Dequeue();
	
	
		
		//platform cap is tiled sprite, make width equal the width of the platform
		GeekSpriteWorldSizing platformCapSize = platform.GetComponent<GeekSpriteWorldSizing>();
		// The cap width is scale.x - 11.29038 + 1.503, so a 30-wide platform gets a cap 20.21258
		// wide, which Rescale then applies.
		float sizeWithOriginalPlatformScale = scale.x - 11.29038f;
		
		platformCapSize.worldSizeX = sizeWithOriginalPlatformScale + 1.503f;
		
		Vector3 scaleAdjust = new Vector3(-4.06f, 5, 0);
		
		platformCapSize.Rescale();
		
		// The platform is drawn 4.9 past its pfXa at heightFloorTransform's height, so its drawn
		// height does not follow the recorded pfY.
		platform.localPosition = new Vector3(PlatformsPositionsArray[pfIndex].pfXa + 4.9f, heightFloorTransform.position.y, newPosition.z + -1.5f);
		objectQueue.Enqueue(platform);
				
		// The front is dequeued and the back enqueued, so the queue and pfIndex each advance one
		// step per completed Recycle.
		if (pfIndex < numberOfPlatforms - 1) pfIndex++;
		else pfIndex = 0;
		
		// The next start is this platform's left edge plus its width plus a random gap scaled like
		// the width. Platforms therefore do not overlap in x while minGap.x is not negative.
		nextPosition += new Vector3(Random.Range(minGap.x * (1 + playerMovement.timeDeterminedSpeedIncrease * 0.25f)
		                                         , maxGap.x * (1 + playerMovement.timeDeterminedSpeedIncrease * 0.25f)) + scale.x,
		                            Random.Range(minGap.y, maxGap.y), 
		                            Random.Range(minGap.z, maxGap.z));
		// Out-of-range y is pulled back inside by maxGap.y: with minY -10 and maxGap.y 3, a y of
		// -12 becomes -7.
		if (nextPosition.y < minY) {
			nextPosition.y = minY + maxGap.y;
		}
		else if (nextPosition.y > maxY) {
			nextPosition.y = maxY - maxGap.y;
		}
	}
}
