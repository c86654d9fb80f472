/*
 * Places, animates and recycles one reusable obstacle or collectable on a platform. Start looks up
 * the shared managers and sets size and offset values by object type. RepositionObject, given a
 * platform index, rolls against spawnChance, picks a position on that platform, stores the hit
 * bounds objXa, objXb and objY, and enables the component. Update disables it once it falls
 * recycleOffset behind the player's distance, and only a disabled instance can be placed again.
 * Animate, the sound methods and SetSpawnChance react to hits, collections and rate changes, while
 * static counters decide which voodoo or magic spear object's invincibility sound may be heard.
 */
using UnityEngine;
using System.Collections;

public class InGameObject : MonoBehaviour {

	//////// objects
	public enum ObjectType {
		STANDINGPILLAR,
		SPIKEDBALLOON,
		ROCK,
		MOVINGBIRD,
		WEAPONSPEAR,
		SPEARABLEPIG,
		SPEARABLEVOODOO,
		SPEARABLEHEART,
		MAGICSPEAR
	}
	
	/// <summary>
	/// Shared by every instance; Start hands the next value to each voodoo and magic spear object,
	/// and every Awake call sets it back to zero.
	/// </summary>
	public static int incrementingInvincibleNumber = 0;
	/// <summary>
	/// Written into invincibleSoundPlaying when this object is collected; TurnOffInvincibilitySound
	/// compares the two to decide whether its sound stays muted.
	/// </summary>
	public int myInvincibleNumber;
	
	public ObjectType objectType;
	/// <summary>
	/// Used as the z of every position RepositionObject sets.
	/// </summary>
	public float depthOfObject = -3f;
	private Vector3 positionToMoveTo;
	/// <summary>
	/// How far the object may fall behind playerMovement.distanceTraveled before Update disables
	/// it; at x 100 with offset 20 it is disabled once distance passes 120.
	/// </summary>
	public float recycleOffset;
	/// <summary>
	/// Percent chance of placement: RepositionObject skips when this is below a roll from 0 to 100,
	/// so 100 always places and 0 almost never does.
	/// </summary>
	public float spawnChance;
	/// <summary>
	/// Margin kept from the platform edges when choosing x.
	/// </summary>
	private float distanceFromSideOfPlatform;
	/// <summary>
	/// Base height above the platform top; RepositionObject resets y to this before adding platform
	/// height and random offsets.
	/// </summary>
	private float yAdditionAbovePlatform;
	private float heightOfCharacter;
	private Vector2 sizeOfObject;
	
	/// <summary>
	/// Left and right edges, set in RepositionObject from sizeOfObject and, for birds, refreshed
	/// each Update as the bird moves.
	/// </summary>
	public float objXa; //for hit detection
	public float objXb; // for hit detection
	/// <summary>
	/// Top edge for pillars and rocks, bottom edge lowered by heightOfCharacter for floating items,
	/// and the centre for the magic spear.
	/// </summary>
	public float objY; // for hit detection
	
	///// pig facing
	public bool playedPigFaceAnim = false;
	
	///// spear
	public bool moving = false;
	
	///// spear weapon
	public bool justCollectedSpear = false;
	public bool collectedThisSpear = false;
	/// <summary>
	/// Recomputed each Update for the pig; while false, the panic face is held at its first frame.
	/// </summary>
	private bool spearCloseBehind = false;
	
	///// set the spawn chance based on levels collected in shop
	private bool spawnChanceNeedsToBeSet;
	public static bool setSpawnChanceNow = false;
	
	////////// components
	public Animation spriteAnim;
	public tk2dSprite spriteToChange;
	public Renderer[] hangingItemRenderers;
	public GameObject[] spears;
	
	public GameObject coinsTextPrefab;
	public GameObject oinkTextPrefab;
	public GameObject collectableCollectedTextPrefab;
	public Transform textTransform;
	public AudioClip collectableCollectedMain;
	public AudioClip collectableCollectedItem;
	public AudioClip spearedSound;
	public AudioClip childrenCheer;
	public AudioClip childrenBoo;
	public AudioSource additionalAudioSource;
	public AudioClip extendedInvincibileSoundEffect;
	/// <summary>
	/// -1 means no object currently owns the invincibility sound, so every
	/// TurnOffInvincibilitySound instance mutes.
	/// </summary>
	public static int invincibleSoundPlaying = -1;
	
	///// other scripts
	public GameWindow gameWindow;
	public FloorManager floorManager;
	public PlayerMovement playerMovement;
	public MoveSideways2 moveSideways;
	public InGameObjectManager inGameObjectManager;
	public CycleSpriteAnimation cycleSpriteAnimation;

	/// <summary>
	/// Resets the shared counters so numbering starts again at zero.
	/// </summary>
	public void Awake(){
		incrementingInvincibleNumber = 0;
		invincibleSoundPlaying = -1;
	}
	
	void OnEnable () {
		// RepositionObject enables the component, which runs this, so each new placement of a pig
		// can play its panic face once more.
		if (objectType == ObjectType.SPEARABLEPIG){
			playedPigFaceAnim = false;
		}
	}
	
	void OnDisable(){
	
	}
	
	public void Start(){
	
		// game scripts
	
		floorManager = GameObject.Find("FloorManager").GetComponent<FloorManager>();
		playerMovement = GameObject.Find("PlayerMovement-FeetPos").GetComponent<PlayerMovement>();
		gameWindow = GameObject.Find("GameWindow").GetComponent<GameWindow>();
		inGameObjectManager = GameObject.Find("InGameObjectManager").GetComponent<InGameObjectManager>();
		
		// Subtracted from objY of floating items, so their bottom edge is compared against the top
		// of the character.
		heightOfCharacter = 1.8f;
	
		// object values
	
		if (objectType == ObjectType.STANDINGPILLAR){
			// Ground obstacles keep a wide margin from the platform edges; with
			// disableAllObstacles their spawnChance is set to zero here, so RepositionObject
			// almost never places them.
			distanceFromSideOfPlatform = 6.5f;
			yAdditionAbovePlatform = 1.5f;
			sizeOfObject = new Vector2(2.4f,3f);
			if (floorManager.disableAllObstacles == true){
				spawnChance = 0;
			}
		} else if (objectType == ObjectType.ROCK){
			distanceFromSideOfPlatform = 5f;
			yAdditionAbovePlatform = 0.7f;
			sizeOfObject = new Vector2(1.92f,1.4f);
			if (floorManager.disableAllObstacles == true){
				spawnChance = 0;
			}
			// The rock needs a child named "Sprite" carrying CycleSpriteAnimation, which
			// RepositionObject starts and Update stops.
			cycleSpriteAnimation = transform.FindChild("Sprite").GetComponent<CycleSpriteAnimation>();
		} else if (objectType == ObjectType.SPIKEDBALLOON){
			distanceFromSideOfPlatform = 1f;
			yAdditionAbovePlatform = 4.5f;
			sizeOfObject = new Vector2(1.72f,1.72f);
			if (floorManager.disableAllObstacles == true){
				spawnChance = 0;
			}
		} else if (objectType == ObjectType.MOVINGBIRD){
			distanceFromSideOfPlatform = 1f;
			yAdditionAbovePlatform = 10f;
			sizeOfObject = new Vector2(2.6f,1.4f);
		} else if (objectType == ObjectType.WEAPONSPEAR){
			distanceFromSideOfPlatform = 1f;
			yAdditionAbovePlatform = 4.5f;
			sizeOfObject = new Vector2(2.2f,1);
			// Tilts the spear 340 degrees about the z axis, once at start.
			transform.Rotate(Vector3.forward*340);
		} else if (objectType == ObjectType.SPEARABLEPIG){
			distanceFromSideOfPlatform = 1f;
			yAdditionAbovePlatform = 9f;
			sizeOfObject = new Vector2(2,2.9f);
		} else if (objectType == ObjectType.SPEARABLEVOODOO){
			distanceFromSideOfPlatform = 1f;
			yAdditionAbovePlatform = 9f;
			sizeOfObject = new Vector2(2,2.9f);
			// Takes the next number from the shared counter, so each voodoo and magic spear object
			// gets its own value.
			myInvincibleNumber = incrementingInvincibleNumber;
			incrementingInvincibleNumber++;
		} else if (objectType == ObjectType.SPEARABLEHEART){
			distanceFromSideOfPlatform = 1f;
			yAdditionAbovePlatform = 9f;
			sizeOfObject = new Vector2(2,2.9f);
		} else if (objectType == ObjectType.MAGICSPEAR){
			distanceFromSideOfPlatform = 1f;
			yAdditionAbovePlatform = 9f;
			sizeOfObject = new Vector2(2,2.9f);
			myInvincibleNumber = incrementingInvincibleNumber;
			incrementingInvincibleNumber++;
		} else {
			// Types without a branch keep zero size and offsets.
			print("No values set for this obstacle type");
		}
		
		// x is set per placement; z stays at depthOfObject.
		positionToMoveTo = new Vector3(0,yAdditionAbovePlatform,depthOfObject);
		spawnChanceNeedsToBeSet = true;
		setSpawnChanceNow = false;
	}
	
	/// <summary>
	/// Places the object on the platform at the given index of
	/// floorManager.PlatformsPositionsArray, if it is free and the spawn roll passes.
	/// </summary>
	public void RepositionObject(int platformToCreateObstacleOn){
		// Reset first because later steps add to y; without it each placement would climb higher
		// than the last.
		positionToMoveTo.y = yAdditionAbovePlatform;
		// An enabled object is still in use and is left where it is; a failed roll also skips
		// placement.
		if (base.enabled == true || spawnChance < Random.Range(0f,100f)){
			return;
		}
		
		//used for setting first object only if not the spiked balloon
		if (objectType == ObjectType.SPIKEDBALLOON || objectType == ObjectType.STANDINGPILLAR || objectType == ObjectType.ROCK){
			// When the instructions preference is 1, pillars, rocks and balloons are never placed
			// on platform index 3.
			if (PlayerPrefs.GetInt("instructions", 0) == 1 && platformToCreateObstacleOn == 3){
				return;
			}
		}
		
		/////////// x position
		if (objectType == ObjectType.SPIKEDBALLOON){ // just for this object, 50% chance of it being on either left or right platform
			// Integer Random.Range excludes the max, giving 1 to 10.
			var randomNumber = Random.Range(1,11);
			// Values 1 to 5 pick the left end and 6 to 10 the right end, a 50% split.
			if (randomNumber <= 5){
				// Near the left end: with pfXa 10, width 1.72 and margin 1, x falls between 11.72
				// and 12.72.
				positionToMoveTo.x = Random.Range (floorManager.PlatformsPositionsArray[platformToCreateObstacleOn].pfXa+sizeOfObject.x,floorManager.PlatformsPositionsArray[platformToCreateObstacleOn].pfXa+sizeOfObject.x+distanceFromSideOfPlatform);
			} else {
				// Mirror of the left case, measured inward from pfXb.
				positionToMoveTo.x = Random.Range (floorManager.PlatformsPositionsArray[platformToCreateObstacleOn].pfXb-sizeOfObject.x,floorManager.PlatformsPositionsArray[platformToCreateObstacleOn].pfXb-sizeOfObject.x-distanceFromSideOfPlatform);
			}			
		} else {
			// If the object and both margins don't fit, it is centred; a pillar needs 2 × (1.2 +
			// 6.5) = 15.4 units, so on a platform from 0 to 12 it lands at x 6.
			if ((floorManager.PlatformsPositionsArray[platformToCreateObstacleOn].pfXa + sizeOfObject.x/2 + distanceFromSideOfPlatform) > (floorManager.PlatformsPositionsArray[platformToCreateObstacleOn].pfXb - sizeOfObject.x/2 - distanceFromSideOfPlatform)){
				positionToMoveTo.x = (floorManager.PlatformsPositionsArray[platformToCreateObstacleOn].pfXa + floorManager.PlatformsPositionsArray[platformToCreateObstacleOn].pfXb)/2; // middle of platform
			} else {
				// Otherwise x is random, with the whole object kept inside both margins.
				positionToMoveTo.x =  Random.Range (floorManager.PlatformsPositionsArray[platformToCreateObstacleOn].pfXa + sizeOfObject.x/2 + distanceFromSideOfPlatform,floorManager.PlatformsPositionsArray[platformToCreateObstacleOn].pfXb - sizeOfObject.x/2 - distanceFromSideOfPlatform);
			}		
		}
		/////////// y position
		positionToMoveTo.y += floorManager.PlatformsPositionsArray[platformToCreateObstacleOn].pfY;
		
		/////////// set this objects extremeties for hit detection
		objXa = positionToMoveTo.x - sizeOfObject.x/2;
		// Edges lie half the width either side of x; x 20 with width 2.4 gives 18.8 to 21.2.
		objXb = positionToMoveTo.x + sizeOfObject.x/2;
		
		/////////////// object type values - change position based on object type
		if (objectType == ObjectType.STANDINGPILLAR){ // when it is 0
			objY = positionToMoveTo.y + sizeOfObject.y/2;
		} else if (objectType == ObjectType.ROCK){
			// Also starts the crab animation and its sprite cycling, which Update switches off
			// once the rock is recycled.
			objY = positionToMoveTo.y + sizeOfObject.y/2;
			spriteAnim.Play("CrabAnim");
			cycleSpriteAnimation.shouldBeAnimating = true;
			cycleSpriteAnimation.StartCoroutine("CycleAnimations");
		} else if (objectType == ObjectType.SPIKEDBALLOON || objectType == ObjectType.WEAPONSPEAR){
			// For a base of 4.5 this adds between -1.125 and 2.25.
			positionToMoveTo.y += Random.Range(-yAdditionAbovePlatform*0.25f, yAdditionAbovePlatform/2); // adds addition y pos to initial set pos
			// At y 10 with height 1 this gives 10 − 0.5 − 1.8 = 7.7.
			objY = positionToMoveTo.y - sizeOfObject.y/2 - heightOfCharacter;
			collectedThisSpear = false; // needs to be set to false. could have jumped above the balloon when it was first created o this
		} else if (objectType == ObjectType.SPEARABLEPIG || objectType == ObjectType.SPEARABLEVOODOO || objectType == ObjectType.SPEARABLEHEART){
			positionToMoveTo.y += Random.Range(-3f,2f); // adds addition y pos to initial set pos
			objY = positionToMoveTo.y - sizeOfObject.y/2 - heightOfCharacter;
		} else if (objectType == ObjectType.MAGICSPEAR){
			positionToMoveTo.y += Random.Range(-3f,2f); // adds addition y pos to initial set pos
			// The magic spear uses its centre height, with no size or character height subtracted.
			objY = positionToMoveTo.y;
		} else if (objectType == ObjectType.MOVINGBIRD){
			positionToMoveTo.y += Random.Range(-3f,2f); // adds addition y pos to initial set pos
			objY = positionToMoveTo.y - sizeOfObject.y/2 - heightOfCharacter;
			
			// Bird death hides the hanging items and stops sideways motion; placement turns both
			// back on and restores the body sprite.
			for (int i = 0; i < hangingItemRenderers.Length; i++){
				hangingItemRenderers[i].enabled = true;
			}
			spriteAnim.Play("BirdFly");
			spriteToChange.spriteId = spriteToChange.GetSpriteIdByName("ToucanBody"); // consistency for moving bird anim
			moveSideways.moving = true;
				
		} else {
			print("obstacle type is not set up yet");
		}
		
		/////////////// animations - runs always
		if (objectType == ObjectType.SPEARABLEPIG || objectType == ObjectType.SPEARABLEVOODOO || objectType == ObjectType.SPEARABLEHEART){
			// BalloonPopAnim hides the hanging items and swaps the sprite to pop frames, so each
			// placement restores them.
			for (int i = 0; i < hangingItemRenderers.Length; i++){
				hangingItemRenderers[i].enabled = true;
			}
			spriteToChange.spriteId = spriteToChange.GetSpriteIdByName("balloonTargetSmall");
			
			// Each placement floats at its own random speed between 0.04 and 0.1.
			spriteAnim["SpearableFloatingObj"].speed = Random.Range(0.04f,0.1f);
			if (!spriteAnim.isPlaying){
				spriteAnim.Play();
			}
			if (objectType == ObjectType.SPEARABLEPIG){
				// The panic face is rewound and stopped at time 0 so Update can blend it in only
				// when a spear comes close.
				spriteAnim["PigSpearPanicLegs"].speed = 0.3f;
				spriteAnim.Blend("PigSpearPanicLegs");
				spriteAnim.Rewind("PigSpearPanic");
				spriteAnim.Stop("PigSpearPanic");
				spriteAnim["PigSpearPanic"].time = 0;
			}
			
		} else if (objectType == ObjectType.WEAPONSPEAR){
				for (int i = 0; i < hangingItemRenderers.Length; i++){
					hangingItemRenderers[i].enabled = true;
				}
				spriteToChange.spriteId = spriteToChange.GetSpriteIdByName("spearStamped");
		} else if (objectType == ObjectType.MAGICSPEAR){
				spriteToChange.spriteId = spriteToChange.GetSpriteIdByName("balloonTargetSmall");
				for (int i = 0; i < hangingItemRenderers.Length; i++){
					hangingItemRenderers[i].enabled = true;
				}
		}
		
		// The pop and death coroutines switch this renderer off, so it is turned back on for every
		// placement.
		if (spriteToChange){
			spriteToChange.renderer.enabled = true;
		}
		
		transform.position = positionToMoveTo;
		// Enabling last marks the object as in use, so later RepositionObject calls return early
		// until Update disables it again.
		base.enabled = true;
	}
	
	/// <summary>
	/// Draws the object's size as a red box in the editor for checking hit bounds.
	/// </summary>
	void OnDrawGizmos(){
		Gizmos.color = new Color(1,0,0,0.5f);
		Gizmos.DrawCube(new Vector3(transform.position.x,transform.position.y, -5), new Vector3(sizeOfObject.x,sizeOfObject.y,1));
	}
	
	void Update(){
		
		// Once far enough behind the player, the object is disabled, which frees it for the next
		// RepositionObject call.
		if (transform.position.x + recycleOffset < playerMovement.distanceTraveled){
			base.enabled = false;
			
			if (spriteAnim && spriteAnim.isPlaying == true){
				spriteAnim.Stop();
			}
			if (objectType == ObjectType.ROCK){
				cycleSpriteAnimation.shouldBeAnimating = false;
			}
		}
		
		/////////// pig running away
		if (objectType == ObjectType.SPEARABLEPIG){ // panic animation when spear is being thrown
			// Searches all spear tips every frame while any spear is in the air and this pig is
			// active.
			if (base.enabled == true && PlayerMovement.spearInAir == true){
				spears = GameObject.FindGameObjectsWithTag("SpearTip");
				spearCloseBehind = false;
				for (int i = 0; i < spears.Length; i++){
					if (spears[i].transform.position.x < objXb){
						
						// A spear counts when its x lies between objXb − 8 and objXb; with objXb
						// 50, a spear at 45 counts and one at 41 doesn't.
						if (spears[i].transform.position.x > objXb - 8){ //after pig - 8 chosen by eye, 5 not far enough away visually
							spearCloseBehind = true;
							// The face clip is blended in only once per placement; OnEnable clears
							// the flag.
							if (playedPigFaceAnim == false){
								playedPigFaceAnim = true;
								spriteAnim["PigSpearPanic"].speed = 0.3f;
								spriteAnim.Blend("PigSpearPanic");
							}
							spriteAnim["PigSpearPanicLegs"].speed = 0.7f; //seems faster when time rewinded
						}
						
					}
				}
			}
			
			// Face time is pinned at 0 until a spear comes close, then the panic clip plays.
			if (spearCloseBehind == false){
				spriteAnim["PigSpearPanic"].time = 0;
			}
		}
		
		// The bird moves sideways, so its edges follow its current position rather than the
		// placement values.
		if (objectType == ObjectType.MOVINGBIRD && base.enabled == true){
			objXa = transform.position.x - sizeOfObject.x*0.5f;
			objXb = transform.position.x + sizeOfObject.x*0.5f;
		}
		if (objectType == ObjectType.WEAPONSPEAR){
			if (justCollectedSpear == true){
				// The flag is cleared before the effects so they run once each time it is set.
				justCollectedSpear = false;
				StartCoroutine("BalloonPopAnim");
				PlayMainCollectedSound();
				PlayCollectableCollectedSound();
			}
		}
	}
	
	/// <summary>
	/// Hit reaction chosen by type: pillar and balloon hit animations don't restart while already
	/// playing, balloons and the magic spear pop, and the bird runs its death sequence.
	/// </summary>
	public void Animate(){
		if (objectType == ObjectType.STANDINGPILLAR){
			if (spriteAnim.IsPlaying("PillarHit") == false){
				spriteAnim["PillarHit"].speed = 0.3f;
				spriteAnim.Play("PillarHit");
			}
		} else if (objectType == ObjectType.SPIKEDBALLOON){
			if (spriteAnim.IsPlaying("SpikedBalloonHit") == false){
				spriteAnim["SpikedBalloonHit"].speed = 0.3f;
				spriteAnim.Play("SpikedBalloonHit");
			}
		} else if (objectType == ObjectType.SPEARABLEPIG || objectType == ObjectType.SPEARABLEVOODOO || objectType == ObjectType.SPEARABLEHEART || objectType == ObjectType.MAGICSPEAR){
			spriteAnim.Stop();
			StartCoroutine("BalloonPopAnim");
			
		} else if (objectType == ObjectType.MOVINGBIRD){
			spriteAnim.Stop();
			StartCoroutine("BirdDeathAnim");
		}
	}
	
	/// <summary>
	/// Shows a coin text, hides the hanging items and plays three pop frames for two frames each,
	/// then hides the sprite.
	/// </summary>
	public IEnumerator BalloonPopAnim(){
		//deal with the score
		if (coinsTextPrefab != null){
			var coinsText = (GameObject)Instantiate(coinsTextPrefab,transform.position,Quaternion.identity);
			coinsText.transform.position = transform.position;
			// The coin amount comes from playerMovement.balloonCoins, without the bonus
			// multiplier.
			coinsText.transform.Find("CoinsAdded").GetComponent<tk2dTextMesh>().text = "+" + playerMovement.balloonCoins + " coins!";
		}
		
		for (int i = 0; i < hangingItemRenderers.Length; i++){
			hangingItemRenderers[i].enabled = false;
		}
		
		spriteToChange.renderer.enabled = true;
		spriteToChange.spriteId = spriteToChange.GetSpriteIdByName("balloonPop-1");
		yield return null;
		yield return null;
		spriteToChange.spriteId = spriteToChange.GetSpriteIdByName("balloonPop-2");
		yield return null;
		yield return null;
		spriteToChange.spriteId = spriteToChange.GetSpriteIdByName("balloonPop-3");
		yield return null;
		yield return null;
		spriteToChange.renderer.enabled = false;
	}
	
	public IEnumerator BirdDeathAnim(){
		if (coinsTextPrefab != null){
			var coinsText = (GameObject)Instantiate(coinsTextPrefab,transform.position,Quaternion.identity);
			// The text sits at the bird's position with z lowered by 4.2.
			coinsText.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z-4.2f);
			coinsText.transform.Find("CoinsAdded").GetComponent<tk2dTextMesh>().text = "+" + playerMovement.birdCoins + " coins!";
		}
		
		moveSideways.moving = false;
		if (spriteAnim.IsPlaying("BirdDeath") == false){
			spriteAnim["BirdDeath"].speed = 0.6f;
			spriteAnim.Play("BirdDeath");
		}
		// Waits twice the length of the Animation's default clip before stopping the death clip.
		yield return new WaitForSeconds(spriteAnim.clip.length*2);
		spriteAnim.Stop("BirdDeath");
		
		for (int i = 0; i < hangingItemRenderers.Length; i++){
			hangingItemRenderers[i].enabled = false;
		}
		
		//explode blood effect
		spriteToChange.scale = new Vector3(5,5,5);
		// The pop frames are drawn at scale 5, and scale is set to 3 once they finish.
		spriteToChange.spriteId = spriteToChange.GetSpriteIdByName("balloonPop-1");
		yield return null;
		yield return null;
		spriteToChange.spriteId = spriteToChange.GetSpriteIdByName("balloonPop-2");
		yield return null;
		yield return null;
		spriteToChange.spriteId = spriteToChange.GetSpriteIdByName("balloonPop-3");
		yield return null;
		yield return null;
		spriteToChange.renderer.enabled = false;
		spriteToChange.scale = new Vector3(3,3,3);
		PlayMainCollectedSound();
		
	}
	
	/// <summary>
	/// Needs spearedSound assigned; it plays with the boo clip, and only the pig also spawns an
	/// oink text at textTransform.
	/// </summary>
	public void SpearedCollectable(){ // pig going oink
		if (spearedSound != null){
			audio.PlayOneShot(spearedSound);
			audio.PlayOneShot(childrenBoo);
			if (objectType == ObjectType.SPEARABLEPIG){
				var oinkText = (GameObject)Instantiate(oinkTextPrefab,transform.position,Quaternion.identity);
				oinkText.transform.position = textTransform.position;
			}
		} else {
			print("spearedSound not set");
		}
	}
	
	public void PlayMainCollectedSound(){
		audio.PlayOneShot(collectableCollectedMain);
	}
	public void PlayCollectableCollectedSound(){
		// Voodoo and magic spear objects claim the shared invincibility sound by writing their own
		// number, which mutes the sound on every other object.
		if (objectType == ObjectType.SPEARABLEVOODOO || objectType == ObjectType.MAGICSPEAR){
			additionalAudioSource.volume = 1;
			invincibleSoundPlaying = myInvincibleNumber;
			if (objectType == ObjectType.SPEARABLEVOODOO){
				if (playerMovement.voodooUpgrade == true){
					// With the voodoo upgrade, the extended clip replaces the additional source's
					// clip before it plays below.
					additionalAudioSource.clip = extendedInvincibileSoundEffect;
				}
			}
		}
		if (objectType == ObjectType.SPEARABLEPIG){
			additionalAudioSource.volume = 0.5f;
		}
		if (objectType == ObjectType.MOVINGBIRD){
			audio.volume = 0.5f;
		}
		
		additionalAudioSource.Play();
		if (collectableCollectedTextPrefab != null){
			Instantiate(collectableCollectedTextPrefab,transform.position,Quaternion.identity);
			if (objectType == ObjectType.SPEARABLEPIG){
				// Reads the text mesh by path under the instance just created, whose name
				// Instantiate suffixes with "(Clone)"; a multiplier of 2 shows "x3!".
				var piggyMultiplierTextMesh = GameObject.Find("PiggyMultiplier(Clone)/PiggyMultiplier/PiggyMultiplier").GetComponent<tk2dTextMesh>();
				piggyMultiplierTextMesh.text = "x" + (playerMovement.bonusScoreMultiplier + 1) + "!";
				piggyMultiplierTextMesh.Commit();
			}
		}
		
		audio.PlayOneShot(collectableCollectedItem);
	}
	public void SetSpawnChance(){
		// Passing -1 sets the fixed rates for rocks, balloons, pillars and both spear types,
		// leaving birds, hearts, pigs and voodoo unchanged.
		SetSpawnChance(-1,-1);
	}
	/// <summary>
	/// A power index from 0 to 3 upgrades birds, hearts, pigs or voodoo respectively to the rate
	/// for powerGrade 1 to 3; the other three of those types fall back to base rates, and a grade
	/// outside 1 to 3 leaves the upgraded type unchanged.
	/// </summary>
	public void SetSpawnChance(int power, int powerGrade){
		if (power == -1){
			if (objectType == ObjectType.ROCK){
				spawnChance = inGameObjectManager._spawnChanceRock;
			}
			if (objectType == ObjectType.SPIKEDBALLOON){
				spawnChance = inGameObjectManager._spawnChanceSpikedBalloon;
			}
			if (objectType == ObjectType.STANDINGPILLAR){
				spawnChance = inGameObjectManager._spawnChancePillar;
			}
			if (objectType == ObjectType.WEAPONSPEAR){
				spawnChance = inGameObjectManager._spawnChanceWeaponSpear;
			}
			if (objectType == ObjectType.MAGICSPEAR){
				spawnChance = inGameObjectManager._spawnChanceMagicSpear;
			}
		} else {
			// With power 0 and grade 2 a bird takes _spawnChance2Birds, while a heart given the
			// same call takes _baseSpawnChanceHearts.
			if (objectType == ObjectType.MOVINGBIRD){
				if (power == 0){
					if (powerGrade == 1){
						spawnChance = inGameObjectManager._spawnChance1Birds;
					} else if (powerGrade == 2){
						spawnChance = inGameObjectManager._spawnChance2Birds;
					} else if (powerGrade == 3){
						spawnChance = inGameObjectManager._spawnChance3Birds;
					}
				} else {
					spawnChance = inGameObjectManager._baseSpawnChanceBirds;
				}
			}
			if (objectType == ObjectType.SPEARABLEHEART){
				if (power == 1){
					if (powerGrade == 1){
						spawnChance = inGameObjectManager._spawnChance1Hearts;
					} else if (powerGrade == 2){
						spawnChance = inGameObjectManager._spawnChance2Hearts;
					} else if (powerGrade == 3){
						spawnChance = inGameObjectManager._spawnChance3Hearts;
					}
				} else {
					spawnChance = inGameObjectManager._baseSpawnChanceHearts;
				}
			}
			if (objectType == ObjectType.SPEARABLEPIG){
				if (power == 2){
					if (powerGrade == 1){
						spawnChance = inGameObjectManager.spawnChance1Pigs;
					} else if (powerGrade == 2){
						spawnChance = inGameObjectManager.spawnChance2Pigs;
					} else if (powerGrade == 3){
						spawnChance = inGameObjectManager.spawnChance3Pigs;
					}
				} else {
					spawnChance = inGameObjectManager.baseSpawnChancePigs;
				}
			}
			if (objectType == ObjectType.SPEARABLEVOODOO){
				if (power == 3){
					if (powerGrade == 1){
						spawnChance = inGameObjectManager._spawnChance1Voodoo;
					} else if (powerGrade == 2){
						spawnChance = inGameObjectManager._spawnChance2Voodoo;
					} else if (powerGrade == 3){
						spawnChance = inGameObjectManager._spawnChance3Voodoo;
					}
				} else {
					spawnChance = inGameObjectManager._baseSpawnChanceVoodoo;
				}
			}
		}
	}
}
