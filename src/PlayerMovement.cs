using UnityEngine;
using System.Collections;
using DallenexAPI;

/// <summary>
/// Manages the character movement. Jumping, throwing, leaving platforms.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
	public delegate void GameStarted();
	
	public event GameStarted gameStarted;

    [HideInInspector]
    public bool shouldCountScore = true;
	
    public bool testBoo = false;

    public float tempX = 0f;
    public float tempY = 0f;

    public float tempX2 = 0f;
    public float tempY2 = 0f;

    [HideInInspector]
    public bool boughtPigUpgrade = false;
    [HideInInspector]
    public bool boughtVoodooUpgrade = false;
    [HideInInspector]
    public bool boughtHeartUpgrade = false;
    [HideInInspector]
    public bool usedHeartUpgrade = false;
    [HideInInspector]
    public bool boughtBirdUpgrade = false;
    [HideInInspector]
    public bool boughtExtraSpearUpgrade = false;
    [HideInInspector]
    public bool boughtLavaBootsUpgrade = false;
    [HideInInspector]
    public bool boughtMagicSpearUpgrade = false;
    [HideInInspector]
    public bool boughtResurrectionUpgrade = false;

    /// <summary>
    /// Speed of the character's animations while running.
    /// </summary>
    public float runAnimSpeedModifier;
		
    public float flashInterval = 1f;

    /// <summary>
    /// The amount of pitch randomness for the sound effects.
    /// </summary>
    public float soundEffectPitchRandomness = 0.1f;

    /// <summary>
    /// How long before the end of an invincibility or magic spear the flashing starts.
    /// </summary>
    public float lengthOfTimetoFlashNearEnd;

    [HideInInspector]
    public float leftSpikeLeeway = 1.05f;
    [HideInInspector]
    public float rightSpikeLeeway = 0.75f;
	
    public bool testingIndividualLevel = false;

    public bool testFixedHeight = false;

    public bool testStationaryChar = false;
    /// <summary>
    /// Should the speed get faster every second.
    /// </summary>
    public bool increaseSpeedWithTime = false;
    /// <summary>
    /// Checkbox to test with. Checked to trigger invincibility.
    /// </summary>
    public bool makeInvincibleBoo = false;
    /// <summary>
    /// Whether is invincible.
    /// </summary>
    public bool invincible = false;
    /// <summary>
    /// Checkbox to trigger death. Used in testing.
    /// </summary>
    public bool forceHurt = false;
	
    [HideInInspector]	
    public bool createObstacleHitText = false;

    /// <summary>
    /// Bool for whether the game is paused or not.
    /// </summary>
    [HideInInspector]	
    public bool gamePaused = false;
	
    [HideInInspector]	
    public bool instructionsOn = false;

    /// <summary>
    /// Keeps track of whether recently pressed button to jump, seperate 
    /// from the jumping functions. Used to determine of a jump input 
    /// input was registered recently after a return to normal run. End result
    /// is character automatically jumps when built up a little.
    /// </summary>
    [HideInInspector]	
    public bool hasRecentlyJumped = false;

    /// <summary>
    /// Variable to protect against the player repeatedly pressing the jump button
    /// and ever growing high in the air. Can only jump if this is false.
    /// </summary>
    [HideInInspector]	
    public bool stillJumping = false;

    /// <summary>
    /// Variable to tell the character update loop that a jump may want be triggered
    /// in AI Manager. Stops problems with mobile multitouch.
    /// </summary>
    [HideInInspector]	
    public bool jumpInputReceived = false;

    /// <summary>
    /// Keeps a record of if the character died or not.
    /// </summary>
    [HideInInspector]	
    public bool died = false;

    /// <summary>
    /// Keeps a record of if the character died from the lava.
    /// </summary>
    [HideInInspector]	
    public bool diedFromLava = false;

    /// <summary>
    /// Whether Jungle Joe is moving (running etc) or not.
    /// </summary>
    [HideInInspector]	
    public bool movingChar = false;

    [HideInInspector]
    public bool throwSpear = false;

    [HideInInspector]
    public bool playedGameOverSound = false;

    [HideInInspector]
    public bool canJump = false;

    [HideInInspector]
    public bool canDoubleJump = false;

    [HideInInspector]
    public bool doubleJumpedYet = false;

    [HideInInspector]
    public bool withinPfAB = false;
	
	[HideInInspector]
	public bool inAir = false;

    [HideInInspector]
    public bool gravityActive = false;

    [HideInInspector]
    public bool carryingSpear = false;
    public static bool spearInAir = false;

    [HideInInspector]
    public bool checkJumpManually = false;

    [HideInInspector]
    public bool coinsGuiActivated = false;
    [HideInInspector]
    public bool multiplierGuiActivated = false;
    [HideInInspector]
    public bool invincibleGuiActivated = false;
    [HideInInspector]
    public bool extraLifeGuiActivated = false;

    /// <summary>
    /// By default false. True when should do a jump as soon as possible. Stops character
    /// from automatically leaving right edge of platform, for example when the user presses 
    /// the jump button while the character is inAir.
    /// </summary>
    [HideInInspector]
    public bool anticipatingJump = false;

    /// <summary>
    /// Used to make the anticipating jump happen only for some short time.
    /// </summary>
    public float anticipatingJumpTime;
	
    [HideInInspector]
    public bool gameOverScreenCountdownStarted = false;

    /// <summary>
    /// Whether the jump instruction 1 has been done or not.
    /// </summary>
    [HideInInspector]
    public bool doneJumpInstruction1 = false;

    /// <summary>
    /// Whether the double jump instruction 1 has been done or not.
    /// </summary>
    [HideInInspector]
    public bool doneDoubleJumpInstruction1 = false;

    /// <summary>
    /// Whether the jump instruction 2 has been done or not.
    /// </summary>
    [HideInInspector]
    public bool doneJumpInstruction2 = false;

    /// <summary>
    /// Whether the double jump instruction 2 has been done or not.
    /// </summary>
    [HideInInspector]
    public bool doneDoubleJumpInstruction2 = false;
	
    [HideInInspector]
    public bool pigUpgrade = false;
    [HideInInspector]
    public bool voodooUpgrade = false;
    [HideInInspector]
    public bool heartUpgrade = false;
    [HideInInspector]
    public bool birdUpgrade = false;
    [HideInInspector]
    public bool extraSpearUpgrade = false;
    [HideInInspector]
    public bool lavaBootsUpgrade = false;
    [HideInInspector]
    public bool lavaBootsBeenUsed = false;
    [HideInInspector]
    public bool startedLavaBootsCoroutine = false;
    [HideInInspector]
    public bool magicSpearUpgrade = false;
    [HideInInspector]
    public bool resurrectionUpgrade = false;
    [HideInInspector]
    public bool birdUpgradeFromBeforeRes = false;
    [HideInInspector]
    public bool pigUpgradeFromBeforeRes = false;
    [HideInInspector]
    public bool voodooUpgradeFromBeforeRes = false;
    [HideInInspector]
    public bool extraSpearFromBeforeRes = false;
    [HideInInspector]
    public bool lavaBootsFromBeforeRes = false;
    [HideInInspector]
    public bool magicSpearFromBeforeRes = false;
    
    /// <summary>
    /// Uses a multiplier to calc how far down the platforms
    /// the lava will splash and stop cos, as well as how far to mark the 20 tiles from the end of a 
    /// platform as a safe 'run this way' area.
    /// </summary>
    public float heightOfLavaSplash;
	
	public DefaultBool startWithMaxSpears;
	public DefaultFloat movementSpeedDF;
	public DefaultFloat yMovementSpeedDF;
	public DefaultFloat lengthOfInvincibilityDF;
	public DefaultFloat lengthOfInvincibilityWhenHurtDF;
	public DefaultFloat speedIncreaseMultiplierDF;
	public DefaultFloat lengthOfTimeToJumpDF;
	public DefaultFloat lengthOfTimeToDoubleJumpDF;
	public DefaultFloat distanceTraveledMultiplierDF;

	[HideInInspector]
	public float movementSpeed;
	[HideInInspector]
	public float yMovementSpeed; 
	[HideInInspector]
	public float lengthOfInvincibility;
	[HideInInspector]
	public float lengthOfInvincibilityWhenHurt;
	[HideInInspector]
	public float speedIncreaseMultiplier;
	[HideInInspector]
	public float lengthOfTimeToJump;
	[HideInInspector]
	public float lengthOfTimeToDoubleJump;
	[HideInInspector]
	public float distanceTraveledMultiplier;
	
	[HideInInspector]
	public float distanceTraveled;
	[HideInInspector]
	public float distanceTraveledFinal; // Stores the distance traveled, to stop the player being able to stop before game over and inflate their score.
	[HideInInspector]
	public float bonusScoreMultiplier;
	[HideInInspector]
	public float savedBonusScoreMultiplier;
	[HideInInspector]
	public float currentBonusScore = 0f;
	[HideInInspector]
	public float bonusToAdd;
	[HideInInspector]
	public float savedBonusScore;
	[HideInInspector]
	public float savedDistanceAtTimeOfMultiplierChange;
	
	[HideInInspector]
	public float startInvincibleTime;
	[HideInInspector]
	public float timeGameWasPaused;
	/// <summary>
    /// Timer to add on to the Invincibility from when the Game was Paused.
    /// </summary>
	[HideInInspector]
	public float timeToAddToInvinFromPause = 0f;
	
	[HideInInspector]
	public float coins;
	[HideInInspector]
	public float nextScoreToRepositionAt;
	/// <summary>
    /// Holds the current Multiplier coming from balloons, so it can be used for the distance demaon balloon.
    /// Will be used to push the character back.
    /// </summary>
	[HideInInspector]
	public float currentPushMultiplier;
	[HideInInspector]
	public float invinStartMinEnergy;
	[HideInInspector]
	public float invinStartMaxEnergy;
	[HideInInspector]
	public float invinStartMinEmission;
	[HideInInspector]
	public float invinStartMaxEmission;
	[HideInInspector]
	public float coinsBeforeRes;

    /// <summary>
    /// The main character gameobject.
    /// </summary>
	public GameObject character;

    /// <summary>
    /// Male spear prefab.
    /// </summary>
    public GameObject spearMalePrefab;
    /// <summary>
    /// Male spear magic prefab.
    /// </summary>
    public GameObject spearMaleMagicPrefab;
	/// <summary>
    /// Female spear prefab.
    /// </summary>
    public GameObject spearFemalePrefab;
    /// <summary>
    /// Female spear magic prefab.
    /// </summary>
    public GameObject spearFemaleMagicPrefab;
	/// <summary>
    /// The spear position prefab that the spear spawns in the first frame at.
    /// </summary>
    public GameObject spearPosPrefab;
	
    /// <summary>
    /// Lava splash prefab. Gets placed when a player falls in a pit.
    /// </summary>
    public GameObject lavaSplashPrefab;

    public GameObject ouchTextPrefab;
    public GameObject heartLostPrefab;
    public GameObject heartLostPosGoPrefab;
    public GameObject pigMultiplierLost;
	
    public GameObject spareSpear1;
    public GameObject spareSpear2;

    /// <summary>
    /// The jump guideline prefab. When the thumb instruction is on screen showing jumps,
    /// this prefab trail follows Jungle Joe.
    /// </summary>
    public GameObject jumpGuideLinesPrefab;

    /// <summary>
    /// Parent for the guide lines, created by the last line. 
    /// </summary>
    public GameObject jumpGuideLinesParent;

    /// <summary>
    /// Spear throwing sound.
    /// </summary>
    public AudioClip spearThrowSound;
	/// <summary>
    /// General jump sound.
    /// </summary>
    public AudioClip jumpSound;
    /// <summary>
    /// Double jump sound.
    /// </summary>
    public AudioClip doubleJumpSound;
	/// <summary>
    /// Female jump sound.
    /// </summary>
    public AudioClip femaleJumpSound;
    /// <summary>
    /// Female DoubleJump sound.
    /// </summary>
    public AudioClip femaleDoubleJumpSound;
	/// <summary>
    /// The run sound.
    /// </summary>
    public AudioClip runSound;
    /// <summary>
    /// The character stabbed sound.
    /// </summary>
    public AudioClip characterStabbedSound;
	/// <summary>
    /// Splash sound after hitting a lava pit.
    /// </summary>
    public AudioClip fallInPitSound;
    /// <summary>
    /// Platform block thud sound.
    /// </summary>
    public AudioClip thud;
    /// <summary>
    /// Game over sound.
    /// </summary>
    public AudioClip gameOver;
	
    /// <summary>
    /// The pig animation box anim for when the box pops in and out of the screen when the pig gets popped.
    /// Normally at the start or end of a scene.
    /// </summary>
    public Animation pigAnimBox;
	/// <summary>
    /// The pig animation face anim when the face pops in and out of view.
    /// Normally at the start or end of a scene.
    /// </summary>
    public Animation pigAnimFace;

    /// <summary>
    /// The total coins text animation. Runs when the text instantiates.
    /// </summary>
    public Animation totalCoinsAnim;

    /// <summary>
    /// The lives text animation. Runs when the text instantiates.
    /// </summary>
    public Animation livesTextAnim;

    /// <summary>
    /// The spears text animation, is played when the spear count goes up.
    /// </summary>
    public Animation spearsTextAnim;
    public Animation spareSpearAnim1;
    public Animation spareSpearAnim2;

    /// <summary>
    /// List of renderers for the character, so when they are invisible during invincibilities etc, they can all be changed
    /// at once.
    /// </summary>
    public Renderer[] characterRenderers;
	
    public GameObject[] characterRenderersGO;
	
    public Transform feetPos;
    public Transform lArm;
    public Transform gameWindowT;
    public Transform lavaSplashZPos;
	
    public tk2dSprite eyesSprite;
    public tk2dSprite mouthSprite;
    public tk2dSprite leftArmSprite;
    public tk2dSprite rightArmSprite;
    public tk2dSprite leftLegSprite;
    public tk2dSprite rightLegSprite;
    public tk2dSprite spearSprite;

    /// <summary>
    /// The pig multiplier text, normally plays when the pig balloon is popped.
    /// </summary>
    public tk2dTextMesh pigMultiplierText;

    /// <summary>
    /// The total score text.
    /// </summary>
    public tk2dTextMesh totalScoreText;

    /// <summary>
    /// The extra lives text.
    /// </summary>
    public tk2dTextMesh extraLivesText;

    /// <summary>
    /// The spears current text update as used.
    /// </summary>
    public tk2dTextMesh spearsCurrentText;

    /// <summary>
    /// The spears max text to update at start of scene.
    /// </summary>
    public tk2dTextMesh spearsMaxText;

    /// <summary>
    /// The global rank text output.
    /// </summary>
    private tk2dTextMesh globalRankTextOutput;

    /// <summary>
    /// The coins gui. Turns on when coins balloons gives some money and there are already max extra lives.
    /// </summary>
    public Renderer coinsGui;
    /// <summary>
    /// The multiplier gui. Turns on when a pig balloon is popped and there already is a pig multiplier on.
    /// </summary>
    public Renderer multiplierGui;
    /// <summary>
    /// The invincible gui. Turns on when a invincibility balloon is popped and there already is invincibility.
    /// </summary>
    public Renderer invincibleGui;
    /// <summary>
    /// The extra life gui. Turns on when a extra life balloon is popped and there already max lives.
    /// </summary>
    public Renderer extraLifeGui;
    public Renderer spareSpear1R;
    public Renderer spareSpear2R;
	
    public ParticleEmitter invincibleParticleEmitter;

    [HideInInspector]	
    public Vector3 pushForce;

    public Vector3 startPosition;
    public Vector3 tempFeetPos;
	
    public bool savedStartTime = false;

    /// <summary>
    /// The time at sone the player starts playing the scene.
    /// </summary>
    public float timeAtstartOfGamePlay;

    /// <summary>
    /// Timer to track how long the character has been in the air. Used to calculate fall speed.
    /// </summary>
    [HideInInspector]
    public float timeBeenInAir = 0f;

    /// <summary>
    /// Timer to track how long the character has been left to jump.
    /// </summary>
    [HideInInspector]
    public float timeLeftJumping = 0f;

    /// <summary>
    /// Timer to track how long the character has been left to doublejump.
    /// </summary>
    [HideInInspector]
    public float timeLeftDoubleJumping = 0f;
	
	[HideInInspector]
	public float timeDeterminedSpeedIncrease;

    [HideInInspector]
    public int currentPlatform;
    [HideInInspector]
    public int jumpNumber = 0;
    [HideInInspector]
    public int doubleJumpNumber = 0;
    [HideInInspector]
    public int invincibleNumber;
	
	[HideInInspector]
    public int extraLivesLastFrame;
    [HideInInspector]
    public int totalCoinsOverall = 0;
    [HideInInspector]
    public int balloonsPopped;
    [HideInInspector]
    public int birdsHit;
    [HideInInspector]
    public int totalCoinsFromBalloons;
    [HideInInspector]
    public int totalCoinsFromBirds;
    [HideInInspector]
    public int dollsSpeared;
    [HideInInspector]
    public int heartsSpeared;
    [HideInInspector]
    public int totalPigsSpeared;
	
	[HideInInspector]
	public int currentTotalScore;
	[HideInInspector]
	public int totalScoreLastFrame;
	
    /// <summary>
    /// The coins given by a balloon. Ends up in eitherthe balloon or extralife counter, 
    /// but is used towards the final total.
    /// </summary>
	[HideInInspector]
	public int balloonCoins;
	[HideInInspector]
	public int birdCoins;
	public DefaultInt balloonCoinsDF;
	public DefaultInt birdCoinsDF;

    /// <summary>
    /// The number of spears currently carried under spearSprite. (carried)
    /// </summary>
    public int numberOfSpears;

    /// <summary>
    /// Utility integer to save the numberOfSpears so it can print if it changes in the Update().
    /// </summary>
    public int numberOfSpearsLastFrame;

    /// <summary>
    /// The max spears count.
    /// </summary>
    public int maxSpears;

    /// <summary>
    /// Utility integer to save the maxSpears so it can print if it changes in the Update().
    /// </summary>
    public int maxSpearsLastFrame;

    [HideInInspector]
    public bool startMovingCam = false;
	
    [HideInInspector]
    public bool hasSetupCharacter = false;
	
    [HideInInspector]
    public bool instructionsLeftRightThumbs = false;
    [HideInInspector]
    public bool instructionsSingleJump1 = false;
    [HideInInspector]
    public bool instructionsDoubleJump1 = false;
    [HideInInspector]
    public bool instructionsSpearThrow = false;
    [HideInInspector]
    public bool instructionsSingleJump2 = false;
    [HideInInspector]
    public bool instructionsDoubleJump2 = false;
    [HideInInspector]
    public bool instructionsCanvas = false;
	
    /// <summary>
    /// To make sure the game just runs once.
    /// </summary>
    [HideInInspector]
    public bool runGameOverFunction = false;

    [HideInInspector]
    public int nextPlatform = 1;
    [HideInInspector]
    public int extraLives = 1;
	
	[HideInInspector]
    public Vector3 upwardsPushFromJump;

    /// <summary>
    /// Vector3 given to the character to force it upwards after a double jump.
    /// </summary>
    [HideInInspector]
    public Vector3 upwardsPushFromDoubleJump;

    /// <summary>
    /// Vector3 given to the character to force it downwards during fall.
    /// </summary>
    [HideInInspector]
    public Vector3 currentFallSpeed;

    public float myTime = 0f;
    public GameObject spear;
    
    public float editorOnlySpeedMultiplier = 1f;
	
    /// <summary>
    /// FloorManager used for holding platform and spike positions as well as graphics.
    /// </summary>
    public FloorManager floorManager;

    /// <summary>
    /// Reference to AiManager. Helps to decide if this is an 'AiPlayer' or just a player.
    /// </summary>
    public AiManager aiManager;

    /// <summary>
    /// Reference to InGameObjectManager.
    /// </summary>
    public InGameObjectManager inGameObjectManager;
    public GameWindow gameWindow;
    public BalloonPop pigPopBalloon;
    public BalloonPop lifeLostBalloonPop;
    public BalloonPop lavaBootsBalloonPop;
    public BalloonPop extraLifeBalloonPop;
    public IdleAnimation idleAnimation;
    public ScoreRepositioner scoreRepositioner;
    public DallenexOpponentScoreCalculator dallenexOpponentScoreCalculator;
    public ActivePowerupsInGame extraLifePowerupImage;
    public ActivePowerupsInGame lavaBootsPowerupImage;

    public bool jumpThumbShowing1 = false;
    public bool jumpThumbShowing2 = false;
    public bool jumpThumbShowing3 = false;
    public bool jumpThumbShowing4 = false;

	public TimedGhostRecorder<JungleJoeGhostData, JungleJoeGhostHeader> timedGhostRecorder;

    UnitDefinition characterType;
    float opponentFinalScore;

    int magicSpearNumber;

    /// <summary>
    /// Timer to add on to the Magic Spear time from when the Game was Paused.
    /// </summary>
    float timeToAddToMagicSpearFromPause = 0;

    float startMagicSpearTime;
    bool magicSpearActive = false;

    /// <summary>
    /// The delay for throwing spears when the magic spear is active.
    /// </summary>
    public float magicSpearThrowingDelay;

    public float timeLastSpearWasThrown = 0f;

    Color normalLegsColor = new Color(1f, 1f, 1f, 1f);
    Color redLegsColor = new Color(0.824f, 0.153f, 0.118f, 1f);

    public bool wonPvp = false;

    void Awake()
    {
        movementSpeed = movementSpeedDF;
        yMovementSpeed = yMovementSpeedDF;
        lengthOfInvincibilityWhenHurt = lengthOfInvincibilityWhenHurtDF;
        speedIncreaseMultiplier = speedIncreaseMultiplierDF;
        lengthOfTimeToJump = lengthOfTimeToJumpDF;
        lengthOfTimeToDoubleJump = lengthOfTimeToDoubleJumpDF;
        distanceTraveledMultiplier = distanceTraveledMultiplierDF;
    }

    // Use this for initialization
    void Start()
    {       
        carryingSpear = true;
        gravityActive = true;

        died = false;
        diedFromLava = false;
        movingChar = true;

        canJump = false;

        startPosition = transform.position;
        distanceTraveled = 0;

        withinPfAB = true;
        stillJumping = true;

        // Only in the bitmap level generator, should it force all the characters to be at the same z height for all levels.
        if(aiManager == null)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, AiManager.zDifferenceForAi);
        }

        playedGameOverSound = false;
        savedStartTime = false;
        hasSetupCharacter = false;

        nextScoreToRepositionAt = 3;

        gameOverScreenCountdownStarted = false;

        runGameOverFunction = false;

        globalRankTextOutput = GameObject.Find("GlobalRankTextOutput").GetComponent<tk2dTextMesh>();
    }

    void OnEnable()
    {
        MainMenuWindowNew.NewGlobalRank += HandleNewGlobalRank;
    }

    void OnDisable()
    {
        MainMenuWindowNew.NewGlobalRank -= HandleNewGlobalRank;
    }

    void HandleNewGlobalRank()
    {
        int globalRank = PlayerPrefs.GetInt("globalRank", 0);
        globalRankTextOutput.text = globalRank == 0 ? "..." : globalRank.ToString();
        globalRankTextOutput.Commit();
        globalRankTextOutput.gameObject.SetActive(globalRank != 0);
    }

    public void SetupCharacter(int characterSelected)
    {
		UnitDefinition.UnitType actualCharacter = (UnitDefinition.UnitType) characterSelected;

		characterType = UnitManager.instance.GetDefinitionByType(actualCharacter);
		
        GameObject[] characters = GameObject.FindGameObjectsWithTag("Character");
		
        // With two tagged characters the second one is used. With one, index 0 is used, and with
        // none the indexing throws.
        if(characters.Length == 2)
        {
            character = characters[1];
        }
        else
        {
            character = characters[0];
        }
		
        character.animation.wrapMode = WrapMode.Loop;
		foreach (AnimationState animState in character.animation)
		{
			animState.speed = runAnimSpeedModifier;
		}
        character.animation["JumpAnim"].speed = 0.3f;
        character.animation.Stop();

        eyesSprite = character.transform.Find("Face/Eyes").GetComponent<tk2dSprite>();
        mouthSprite = character.transform.Find("Face/Mouth").GetComponent<tk2dSprite>();
        leftArmSprite = character.transform.Find("LArm").GetComponent<tk2dSprite>();
        rightArmSprite = character.transform.Find("RArm").GetComponent<tk2dSprite>();
        leftLegSprite = character.transform.Find("LLeg").GetComponent<tk2dSprite>();
        rightLegSprite = character.transform.Find("RLeg").GetComponent<tk2dSprite>();
        spearSprite = character.transform.Find("LArm/SpearImage-NotThrown").GetComponent<tk2dSprite>();

        lArm = character.transform.Find("LArm");
        idleAnimation = character.GetComponent<IdleAnimation>();

        normalLegsColor = rightArmSprite.color;
		
        character.animation["RunningWithSpear"].layer = 1;
        character.animation["ThrowAnim"].layer = 2;

        savedStartTime = false;
        if(audio.isPlaying == false)
        {
            if(gamePaused == false)
            {
                audio.volume = 0.4f;
                audio.clip = runSound;
                audio.Play();
            }
        }
		
        spareSpear1 = character.transform.FindChild("SpareSpear1").gameObject;
        spareSpear2 = character.transform.FindChild("SpareSpear2").gameObject;
        spareSpearAnim1 = spareSpear1.GetComponent<Animation>();
        spareSpearAnim2 = spareSpear2.GetComponent<Animation>();
		
        if(character.transform.FindChild("InvincibilityEffect") != null)
        {
            invincibleParticleEmitter = character.transform.FindChild("InvincibilityEffect").GetComponent<ParticleEmitter>();
        }

        // This assumes InvincibilityEffect exists or the emitter was assigned in the inspector.
        // Otherwise these lines throw.
        invinStartMinEnergy = invincibleParticleEmitter.minEnergy;
        invinStartMaxEnergy = invincibleParticleEmitter.maxEnergy;
        invinStartMinEmission = invincibleParticleEmitter.minEmission;
        invinStartMaxEmission = invincibleParticleEmitter.maxEmission;
		
        // The tutorial is on when the key is missing, as on a first run, and otherwise only when
        // the stored value is 1.
        if(PlayerPrefs.HasKey("instructions") == true)
        {
            if(PlayerPrefs.GetInt("instructions") == 1)
            {
                instructionsOn = true;
            }
            else
            {
                instructionsOn = false;
            }
        }
        else
        {
            instructionsOn = true;
        }

        gamePaused = false;

        TryTriggerAlert("GameplayStartAlert");
		
        pigMultiplierText.text = "x" + (bonusScoreMultiplier + 1);
        pigMultiplierText.Commit();

        #region Upgrade Setups
        pigUpgrade = boughtPigUpgrade || pigUpgradeFromBeforeRes;
        voodooUpgrade = boughtVoodooUpgrade || voodooUpgradeFromBeforeRes;
        heartUpgrade = boughtHeartUpgrade;
        birdUpgrade = boughtBirdUpgrade || birdUpgradeFromBeforeRes;
        extraSpearUpgrade = boughtExtraSpearUpgrade || extraSpearFromBeforeRes;
        lavaBootsUpgrade = boughtLavaBootsUpgrade || lavaBootsFromBeforeRes;
        magicSpearUpgrade = boughtMagicSpearUpgrade || magicSpearFromBeforeRes;
        resurrectionUpgrade = boughtResurrectionUpgrade;
        #endregion

        maxSpears = (int)characterType.maxSpears;
        if(extraSpearUpgrade == true)
        {
            maxSpears++;
        }
        if(startWithMaxSpears == true)
        {
            numberOfSpears = maxSpears;
        }
        // Spare spears appear on the back only for the second and third spear slots. Retagging
        // them adds them to the renderer list gathered below.
        if(maxSpears >= 2)
        {
            spareSpear1.active = true;
            spareSpear1R = spareSpear1.GetComponent<Renderer>();
            spareSpear1R.enabled = true;
            spareSpear1.tag = "CharacterRenderer";
        }
        if(maxSpears >= 3)
        {
            spareSpear2.active = true;
            spareSpear2R = spareSpear2.GetComponent<Renderer>();
            spareSpear2R.enabled = true;
            spareSpear2.tag = "CharacterRenderer";
        }

        characterRenderersGO = GameObject.FindGameObjectsWithTag("CharacterRenderer");
        // There is one extra slot at the end for the character's own renderer, so flashing hides
        // the body as well.
        characterRenderers = new Renderer[characterRenderersGO.Length + 1];
        for(int i = 0; i < characterRenderersGO.Length; i++)
        {
            characterRenderers[i] = characterRenderersGO[i].GetComponent<Renderer>();
        }
        characterRenderers[characterRenderersGO.Length] = character.GetComponent<Renderer>();

        extraLives = (int)characterType.lives;
        if(heartUpgrade == true)
        {
            extraLives++;
        }
        // A leftover score from before a resurrection means this is a continued run, which gets a
        // single life.
        if(coinsBeforeRes != 0)
        {
            extraLives = 1;
        }
        if(voodooUpgrade == true)
        {
            lengthOfInvincibility = lengthOfInvincibilityDF * 1.5f;
        }
        else
        {
            lengthOfInvincibility = lengthOfInvincibilityDF;
        }
		
		balloonCoins = balloonCoinsDF;
		birdCoins = birdCoinsDF;
		
        if(birdUpgrade == true)
        {
            birdCoins *= 2;
        }

        if(lavaBootsUpgrade == true)
        {
            leftLegSprite.color = redLegsColor;
            rightLegSprite.color = redLegsColor;
        }

        if(characterSelected == 14)
        {
            for(int i = 0; i < characterRenderers.Length; i++)
            {
                characterRenderers[i].enabled = true;
            }
        }
		
        if (gameWindow.ghostData != null)
        {
	        if (gameWindow.currentPvP != null)
	        {
		        Tracking.TrackThisWithTwoStrings("StartedPvpChallenge", DallenexClientAPI.instance.userManager.localUser.GetPresentableName(), gameWindow.currentPvP.theirGhost.user.GetPresentableName());
	        }
	        else
	        {
		        Tracking.TrackThisWithTwoStrings("StartedWorldChallenge", DallenexClientAPI.instance.userManager.localUser.GetPresentableName(), gameWindow.ghostData.ghost.user.GetPresentableName());
	        }
        }
		
        hasSetupCharacter = true;
	  
	    timedGhostRecorder = new TimedGhostRecorder<JungleJoeGhostData, JungleJoeGhostHeader>();
	    timedGhostRecorder.Start();
	    // The recorder and opponent calculator start before gameStarted fires. gameStarted throws
	    // if nobody has subscribed.
	    dallenexOpponentScoreCalculator.StartPlaying(); // start them first so we don't record time twice
	    gameStarted();
    }

    // Update is called once per frame
    void Update() 
    {
        if(testBoo == true)
        {
            testBoo = false;
            Vector3 tempPos;
            tempPos = new Vector3(character.transform.position.x + tempX, character.transform.position.y + tempY, character.transform.position.z);
            Instantiate(pigMultiplierLost, tempPos, Quaternion.identity);
        }

        if(gameWindow.showingStartScreen == false) 
        {	
            if(hasSetupCharacter == true)
            {
                if(gamePaused == false) 
                {  
                    if(savedStartTime == false)
                    {
                        timeAtstartOfGamePlay = Time.timeSinceLevelLoad;
                        savedStartTime = true;
                    }

                    //LEFT AND RIGHT MOVEMENT STUFF
                    if(movingChar == true)
                    {
						if(increaseSpeedWithTime == true && Time.timeScale != 0)
						{
							if(gamePaused == false)
							{
								myTime += Time.deltaTime;
							}
							
							// Speed grows linearly with unpaused play time. For example, with a
							// multiplier of 0.01, after 50 s the speed is 1.5 times the base.
							timeDeterminedSpeedIncrease = 1 + (myTime * speedIncreaseMultiplier);
						}
						else
						{
							timeDeterminedSpeedIncrease = 1; 
						}
						
						pushForce = Vector3.right * movementSpeed * timeDeterminedSpeedIncrease * editorOnlySpeedMultiplier;
						
						if(testStationaryChar == false)
						{
							if(Time.timeScale != 0)
							{
                    			transform.position += pushForce * Time.deltaTime; // pass a vector3 into MoveSpeed to trigger the fixed movement.
							}
						}
                    }
					
					//BIG IF STATEMENT CONTROLLING WHETHER THE PLAYER JUMPS, FALLS ON PLATFORMS OR DIES.
                    if(died == false)
                    {
                        if(forceHurt == true)
                        {
                            died = true;
                        }
						// Determines what platform will come next after active one is passed.
                        if(currentPlatform == 3)
                        {
                            nextPlatform = 0;
                        }
                        else
                        {
                            nextPlatform = currentPlatform + 1;
                        }

                        //INSTRUCTIONS ON STUFF
						if(instructionsOn == true)
						{	
							if(instructionsLeftRightThumbs == false)
							{
								if(feetPos.position.x > floorManager.PlatformsPositionsArray[0].pfXa + 5)
								{
									PauseGame(true);
									instructionsLeftRightThumbs = true;
									gameWindow.ChangeInstructionsState(1, true);
								}
							}
							
							if(instructionsSingleJump1 == false)
							{
								if(feetPos.position.x > floorManager.PlatformsPositionsArray[0].pfXb - 3)
								{
									PauseGame(true);
									instructionsSingleJump1 = true;
									gameWindow.ChangeInstructionsState(2, true);
									gameWindow.ChangeThumbInstruction(true, false);
									jumpThumbShowing1 = true;
								}
							}
							
							if(jumpThumbShowing1 == true)
							{
								if(feetPos.position.x > floorManager.PlatformsPositionsArray[1].pfXa)
								{
									if(feetPos.position.y < floorManager.PlatformsPositionsArray[1].pfY + 0.5f)
									{
										jumpThumbShowing1 = false;
										gameWindow.ChangeThumbInstruction(false, false);
									}
								}
							}
							
							if(instructionsDoubleJump1 == false)
							{
								if(feetPos.position.x > floorManager.PlatformsPositionsArray[0].pfXb + 2)
								{
									if(feetPos.position.y < floorManager.PlatformsPositionsArray[0].pfY + 2.5f)
									{
										PauseGame(true);
										instructionsDoubleJump1 = true;
										gameWindow.ChangeInstructionsState(3, true);
										gameWindow.ChangeThumbInstruction(true, false);
										
										GameObject jumpGuideGo = (GameObject)Instantiate(jumpGuideLinesPrefab, transform.position, Quaternion.identity);
										jumpGuideGo.transform.parent = jumpGuideLinesParent.transform;

										jumpThumbShowing2 = true;
									}
								}
							}
							
							if(jumpThumbShowing2 == true)
							{
								if(feetPos.position.x > floorManager.PlatformsPositionsArray[2].pfXa)
								{
									if(feetPos.position.y < floorManager.PlatformsPositionsArray[2].pfY + 0.5f)
									{
										jumpThumbShowing2 = false;
										gameWindow.ChangeThumbInstruction(false, false);
									}
								}
							}
							
							
							if(instructionsDoubleJump1 == true)
							{
								if(instructionsSpearThrow == false)
								{
									if(feetPos.position.x > (floorManager.PlatformsPositionsArray[1].pfXa + floorManager.PlatformsPositionsArray[1].pfXb) / 2)
									{
										if(feetPos.position.y < floorManager.PlatformsPositionsArray[1].pfY + 0.5f)
										{
											PauseGame(true);
											instructionsSpearThrow = true;
											gameWindow.ChangeInstructionsState(4, true);
										}
									}
								}
							}
						
							if(instructionsSingleJump2 == false)
							{
								if(feetPos.position.x > floorManager.PlatformsPositionsArray[1].pfXb - 3)
								{
									PauseGame(true);
									instructionsSingleJump2 = true;
									gameWindow.ChangeInstructionsState(5, true);
									gameWindow.ChangeThumbInstruction(true, false);
									jumpThumbShowing3 = true;
								}
							}
							
							if(jumpThumbShowing3 == true)
							{
								if(feetPos.position.x > floorManager.PlatformsPositionsArray[2].pfXa)
								{
									if(feetPos.position.y < floorManager.PlatformsPositionsArray[2].pfY + 0.5f)
									{
										jumpThumbShowing3 = false;
										gameWindow.ChangeThumbInstruction(false, false);
									}
								}
							}
							
							if(instructionsDoubleJump2 == false)
							{
								if(feetPos.position.x > floorManager.PlatformsPositionsArray[1].pfXb + 2)
								{
									if(feetPos.position.y < floorManager.PlatformsPositionsArray[1].pfY + 2.5f)
									{
										PauseGame(true);
										instructionsDoubleJump2 = true;
										gameWindow.ChangeInstructionsState(6, true);
										gameWindow.ChangeThumbInstruction(true, false);
										
										GameObject jumpGuideGo = (GameObject)Instantiate(jumpGuideLinesPrefab, transform.position, Quaternion.identity);
										jumpGuideGo.transform.parent = jumpGuideLinesParent.transform;

										jumpThumbShowing4 = true;
									}
								}
							}
							
							if(jumpThumbShowing4 == true)
							{
								if(feetPos.position.x > floorManager.PlatformsPositionsArray[2].pfXa)
								{
									if(feetPos.position.y < floorManager.PlatformsPositionsArray[2].pfY + 0.5f)
									{
										jumpThumbShowing4 = false;
										gameWindow.ChangeThumbInstruction(false, false);
									}
								}
							}
							
							if(instructionsCanvas == false)
							{
								if(feetPos.position.x > floorManager.PlatformsPositionsArray[2].pfXa + 5)
								{
									gameWindow.ChangeInstructionsState(8, false);
								}
							}
						}
						// END INSTRUCTIONS

                        //PLATFORM JUMPING STUFF
                        if(feetPos.position.x > floorManager.PlatformsPositionsArray[nextPlatform].pfXa)
                        {									
                            if(feetPos.position.y > floorManager.PlatformsPositionsArray[nextPlatform].pfY || invincible == true)
                            {
                                if(currentPlatform < 3) // Normal level
                                {
                                    currentPlatform++;
                                }
                                else // Back to first platform again
                                {
                                    currentPlatform = 0;
                                }

                                withinPfAB = true;

                                // Only tells the AI to recalculate jump position if not dying in a pit.
                                if(aiManager != null)
								{
									aiManager.randomValuesSetForThisPf = false;
								}
                            }
                            else
                            {
                                died = true;
                            }
                        }

                        if(feetPos.position.y < floorManager.PlatformsPositionsArray[nextPlatform].pfY)
                        {
                            // This only applies after leaving the current platform's right edge.
                            // Inside the leeway zones near either edge the fall counts as landing
                            // on spikes, and in the middle of the gap it counts as falling into
                            // lava.
                            if(withinPfAB == false && invincible == false)
                            {
                                if(feetPos.position.x > floorManager.PlatformsPositionsArray[currentPlatform].pfXb + leftSpikeLeeway)
                                {
                                    if(feetPos.position.x < floorManager.PlatformsPositionsArray[nextPlatform].pfXa - rightSpikeLeeway)
                                    {
                                        audio.PlayOneShot(fallInPitSound);

                                        GameObject newSplash;
                                        newSplash = (GameObject)Instantiate(lavaSplashPrefab, transform.position, transform.rotation);
                                        newSplash.transform.position = new Vector3(transform.position.x, lavaSplashZPos.position.y, lavaSplashZPos.position.z);
                                        newSplash.transform.parent = gameWindowT.transform;

                                        if(CheckIfLavaBootsActive() == false)
                                        {
                                            died = true;
                                            // On the last life the character drops toward the lava
                                            // and is pushed back in z so the splash draws over it.
                                            if(extraLives == 1)
                                            {
                                                diedFromLava = true;
                                                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 1);
                                            }
                                            StartCoroutine("TurnCharRendererOff");
                                        }
                                    }
                                    else
                                    {
                                        audio.PlayOneShot(characterStabbedSound);
                                        if(CheckIfLavaBootsActive() == false)
                                        {
                                            died = true;
                                        }
                                    }
                                }
                                else
                                {
                                    audio.PlayOneShot(characterStabbedSound);
                                    if(CheckIfLavaBootsActive() == false)
                                    {
                                        died = true;
                                    }
                                }
                            }
                        }

                        for(int i = 0; i < floorManager.obstaclesInScene.Length; i++)
                        {
                            if(floorManager.obstaclesInScene[i].enabled == true)
                            {
                                if(feetPos.position.x > floorManager.obstaclesInScene[i].objXa)
                                {
                                    if(feetPos.position.x < floorManager.obstaclesInScene[i].objXb)
                                    {
                                        if(floorManager.obstaclesInScene[i].objectType == InGameObject.ObjectType.STANDINGPILLAR || floorManager.obstaclesInScene[i].objectType == InGameObject.ObjectType.ROCK)  
                                        {
                                            if(feetPos.position.y < floorManager.obstaclesInScene[i].objY)
                                            {          
                                                if(invincible == false)
                                                {  
                                                    floorManager.obstaclesInScene[i].Animate();
													
                                                    died = true;
                                                    audio.pitch = Random.Range(1 - soundEffectPitchRandomness, 1 + soundEffectPitchRandomness);
                                                    audio.PlayOneShot(thud, 2.5f);	

                                                    //Dallenex stuff
                                                    if(createObstacleHitText == true)
                                                    {
                                                        GameObject ouchText = (GameObject)Instantiate(ouchTextPrefab, transform.position, Quaternion.identity);
                                                        ouchText.transform.position = floorManager.obstaclesInScene[i].transform.position;
                                                    }	
                                                }
                                            }
                                        }
                                        else if(floorManager.obstaclesInScene[i].objectType == InGameObject.ObjectType.SPIKEDBALLOON)
                                        {
                                            if(feetPos.position.y > floorManager.obstaclesInScene[i].objY)
                                            {
                                                if(feetPos.position.y < floorManager.obstaclesInScene[i].objY + 3.8f)
                                                {          
                                                    if(invincible == false)
                                                    {  
                                                        floorManager.obstaclesInScene[i].Animate();
                                                        died = true;
                                                        audio.PlayOneShot(characterStabbedSound);	
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
						
						for(int i = 0; i < floorManager.weaponsInScene.Length; i++)
						{
							if(floorManager.weaponsInScene[i].enabled == true)
							{							
								if(feetPos.position.x > floorManager.weaponsInScene[i].objXa)
								{
									if(feetPos.position.x < floorManager.weaponsInScene[i].objXb)
									{
										if(floorManager.weaponsInScene[i].objectType == InGameObject.ObjectType.WEAPONSPEAR)
										{
											if(feetPos.position.y > floorManager.weaponsInScene[i].objY)
											{
												if(feetPos.position.y < floorManager.weaponsInScene[i].objY + 3)
												{
                                                    if(floorManager.weaponsInScene[i].collectedThisSpear == false)
                                                    {
													    floorManager.weaponsInScene[i].collectedThisSpear = true;
													    if(numberOfSpears < maxSpears)
													    {
														    leftArmSprite.spriteId = leftArmSprite.GetSpriteIdByName("Larm_Fist");
														    floorManager.weaponsInScene[i].justCollectedSpear = true; 
														    spearsTextAnim.Play();
														    numberOfSpears++;
														    ShowSpareSpearsOnBack(numberOfSpears);
													    }
                                                    }
													// A spear pickup sits below the danger band above
													// it, so the stab check is skipped.
													continue;
												}
											}
											
											if(feetPos.position.y > floorManager.weaponsInScene[i].objY + 3.9f)
											{
												if(feetPos.position.y < floorManager.weaponsInScene[i].objY + 6.8f)
												{          
													if(invincible == false)
													{  
														died = true;
														audio.PlayOneShot(characterStabbedSound);	
													}
												}
											}
										}
									}
								}
							}
						}
						
                        if(feetPos.position.x > floorManager.PlatformsPositionsArray[currentPlatform].pfXb)
                        {
                            withinPfAB = false;
                        }
                        if(invincible == true)
                        {
                            withinPfAB = true;
                        }

                        if(withinPfAB == true)
                        {                            
                            // Standing on the platform resets all the jump state, which makes the
                            // next jump available.
                            if(feetPos.position.y <= floorManager.PlatformsPositionsArray[currentPlatform].pfY)
                            {
                                inAir = false;
                                canJump = true;

                                doubleJumpedYet = false;
                                timeBeenInAir = 0f;

                                timeLeftJumping = 0f;
                                timeLeftDoubleJumping = 0f;
								
								if(aiManager != null)
								{
									if(checkJumpManually == true)
									{
                        			    aiManager.finalXPosNow = true;
									}
								}
								
                                if(audio.isPlaying == false)
                                {
                                    if(gamePaused == false)
                                    {
                                        audio.volume = 0.4f;
                                        audio.clip = runSound;
                                        audio.Play();
                                    }
                                }
                            }
                            else
                            {
                                inAir = true;
                            }
                        }
                        else
                        {
                            inAir = true;
                        }
						
						
						if(inAir == true)
						{
							if(audio.isPlaying == true)
							{
								if(gamePaused == false)
								{
									audio.volume = 0.8f;
									audio.clip = runSound;
                                    audio.Pause();
								}
							}
							
							if(aiManager != null)
							{
								if(checkJumpManually == true)
								{
									aiManager.startCalcNow = true;
								}
							}
							
                            canJump = false; // Character in air and can't jump

                            // Falling floats the character back to the normal position, timelapsed falling is fluid.
                            if(testFixedHeight == false)
                            {
                                FallNow();
                            }

                            // Increases the time added to the falling speed for over smooth and realistic falls.
                            if(gravityActive == true)
                            {
                                timeBeenInAir += Time.deltaTime;
                            }

                            //if the character hasn't jumped yet
                            if(doubleJumpedYet == false)
                            {
                                // Double jump input is available. It also doesn't matter how long the button 
                                // is pressed for because the protection for that input is in jump.
                                canDoubleJump = true; 
                            }
						}
						else if(feetPos.position.y + 0.01f < floorManager.PlatformsPositionsArray[currentPlatform].pfY) // fix to stop ziggy z fighting, as he's slightly lower than the platform
						{
							rightArmSprite.spriteId = rightArmSprite.GetSpriteIdByName("Rarm_Open");

                            if(gameWindow.characterSelected < 16)
                            {
							    // Makes the character's mouth open
							    mouthSprite.spriteId = mouthSprite.GetSpriteIdByName("mouth_Smile");
                            }
							
							
							if(character.animation.IsPlaying("RunAnim") == false)
							{
    		                    character.animation.CrossFade("RunAnim", 0.1f);
							}
						    	
							canDoubleJump = false; // After landing for the first time again, the double jump input is off.
							
							tempFeetPos = feetPos.position;
							tempFeetPos.y = floorManager.PlatformsPositionsArray[currentPlatform].pfY;
							feetPos.position = tempFeetPos;
						}
						else
						{
							rightArmSprite.spriteId = rightArmSprite.GetSpriteIdByName("Rarm_Open");

                            if(gameWindow.characterSelected < 16)
                            {
							    // Makes the character's mouth open
							    mouthSprite.spriteId = mouthSprite.GetSpriteIdByName("mouth_Smile");
                            }

							if(character.animation.IsPlaying("RunAnim") == false)
							{
    		                    character.animation.CrossFade("RunAnim", 0.1f);
							}
						    	
							canDoubleJump = false; // After landing for the first time again, the double jump input is off.
							
							timeBeenInAir = 0;
						}
						
                        if(withinPfAB == false) // only works when character has run off the edges of platform before landing on current one.
                        {
                            if(feetPos.position.y <= floorManager.PlatformsPositionsArray[currentPlatform].pfY)
                            {
                                if(feetPos.position.x <= floorManager.PlatformsPositionsArray[currentPlatform].pfXb + leftSpikeLeeway)
                                {
                                    canJump = true; //Needed, otherwise the character won't jump again after dying deep down the pit
                                }
                            }
                        }



						if(jumpInputReceived == true)
                        {
						    if(canJump == true)
                            {
								// During the tutorial, jumps are only allowed once the matching
								// prompt has been done for the area the player is in.
								if((feetPos.position.x < floorManager.PlatformsPositionsArray[1].pfXa && doneJumpInstruction1 == true) || doneJumpInstruction2 == true || instructionsOn == false)
								{
					                canJump = false;
					                StartCoroutine(Jump());
								}
                            }
                            else if(canDoubleJump == true && doubleJumpedYet == false)
                            {
								if((feetPos.position.x < floorManager.PlatformsPositionsArray[1].pfXa && doneDoubleJumpInstruction1 == true) || doneDoubleJumpInstruction2 == true || instructionsOn == false)
								{
                                   	canDoubleJump = false; // to stop double jump as soon as its active
                                   	doubleJumpedYet = true;
                                   	StartCoroutine(DoubleJump());
		                        }
                            }
                            else
                            {
                                // Input that cannot be used yet is remembered for 0.25 s, so a
                                // press just before landing still jumps.
                                anticipatingJump = true;
                                anticipatingJumpTime = Time.timeSinceLevelLoad + 0.25f;
                            }
                        }

                        // Only works when the AnticipatingJump is set to on, and then works for that short time.
                        if(anticipatingJumpTime > Time.timeSinceLevelLoad)
                        {
                            if(canJump == true)
                            {
                                if(anticipatingJump == true)
                                {
                                    anticipatingJump = false;
                                    canJump = false;
                                    StartCoroutine(Jump());
                                }
                            }
                        }
						
						if(aiManager == null)
						{
                        	distanceTraveled = (feetPos.position.x - startPosition.x) * distanceTraveledMultiplier;
						}


                        if((carryingSpear == true && numberOfSpears > 0) || magicSpearActive)
                        {
                            leftArmSprite.spriteId = leftArmSprite.GetSpriteIdByName("Larm_Fist");

                            if(character.animation.IsPlaying("RunningWithSpear") == false)
                            {
                                character.animation.Play("RunningWithSpear");
                            }

                            if(throwSpear == true)
                            {
                                if(instructionsSpearThrow == true || instructionsOn == false)
                                {
                                    throwSpear = false;
                                    ThrowAnim();
                                }
                            }
                        }
                        else
                        {
                            spearSprite.scale = Vector3.zero;
                            if(character.animation.IsPlaying("RunningWithSpear") == true)
                            {
                                character.animation.Stop("RunningWithSpear");
                            }
                            leftArmSprite.spriteId = leftArmSprite.GetSpriteIdByName("Larm_Open");
                        }

                        // Resets the bool to false once the frame is over.
                        throwSpear = false;
						
                    } // End of if(died == false)
					
                    if(diedFromLava == true)
                    {
                        FallNow();
                    }
					
                    if(died == true)
                    {
                        if(testFixedHeight == false)
                        {
							// Tutorial runs and the last life go straight to game over. A spare
							// life is used up here, and the pig multiplier is lost unless the pig
							// upgrade is owned.
							if(extraLives > 1 && instructionsOn == false)
							{
                                if(bonusScoreMultiplier != 0 && pigUpgrade == false)
                                {
                                    bonusScoreMultiplier = 0;
                                    Vector3 tempPos;
                                    tempPos = new Vector3(character.transform.position.x + tempX, character.transform.position.y + tempY, character.transform.position.z);
                                    Instantiate(pigMultiplierLost, tempPos, Quaternion.identity);
                                }
                                extraLives -= 1;
                                died = false;

                                lifeLostBalloonPop.StartCoroutine("PopNow");

                                if(heartUpgrade == true)
                                {
                                    if(usedHeartUpgrade == false)
                                    {
                                        usedHeartUpgrade = true;
                                    }
                                }

                                // Heart Lost text is created here when a life is lost
                                Vector3 tempPos2;
                                tempPos2 = new Vector3(character.transform.position.x + tempX2, character.transform.position.y + tempY2, character.transform.position.z);
                                Instantiate(heartLostPrefab, tempPos2, Quaternion.identity);

                                StopCoroutine("MakeInvincible");
                                StartCoroutine("MakeInvincible", lengthOfInvincibilityWhenHurt);
                            }
                            else
                            {
                                // Desactivates instructions, as they layer under the gameover screen.
                                gameWindow.ChangeThumbInstruction(false, false);
                                for(int i = 1; i <= 7; i++)
                                {
                                    gameWindow.ChangeInstructionsState(i, false);
                                }

								if(playedGameOverSound == false)
								{
                                    if(diedFromLava == false)
                                    {
									    character.animation.Play("DeathAnim2");
                                    }
                                    else
                                    {
                                        movingChar = false;
                                    }
									audio.PlayOneShot(gameOver);
									playedGameOverSound = true; // so the game over sound can't keep being triggered before next frame comes.
								}
								
								timeBeenInAir = 0;
								
                                if(gameWindow.characterSelected < 16)
                                {
									eyesSprite.spriteId = eyesSprite.GetSpriteIdByName("eyes_Closed"); // to make it look like he's dead for real.
									mouthSprite.spriteId = mouthSprite.GetSpriteIdByName("mouth_Sad");
									mouthSprite.scale = new Vector3(0.8f,0.8f,1.1f);
                                }

                                if(aiManager == null)
                                {
                                    if(runGameOverFunction == false)
                                    {
                                        runGameOverFunction = true;

                                        // With resurrection the level reloads and carries the
                                        // score over instead of ending the game.
                                        if(resurrectionUpgrade == true)
                                        {
                                            if(gameWindow.usingDallenex)
                                            {
                                                gameWindow.ReloadLevelAfterRes(currentTotalScore, gameWindow.ghostData);
                                            }
                                            else
                                            {
                                                gameWindow.ReloadLevelAfterRes(currentTotalScore);
                                            }
                                        }
                                        else
                                        {
                                            OnGameOver();
                                        }     
                                    }
                                }  
                            }
                        }
                    }

                    //STATS STUFF

                    if(aiManager == null)
                    {
                        if(instructionsOn == true)
                        {
                            extraLivesText.text = "1";
                        }
                        else
                        {
                            extraLivesText.text = "" + extraLives;
                        }
                        if(extraLives != extraLivesLastFrame) // Only rerenders if number has changed.
                        {    
                            extraLivesText.Commit();
                        }
                        extraLivesLastFrame = extraLives;

                        if(numberOfSpears != numberOfSpearsLastFrame) // Only rerenders if number has changed.
                        {
                            spearsCurrentText.text = numberOfSpears.ToString();
                            spearsCurrentText.Commit();
                        }
                        numberOfSpearsLastFrame = numberOfSpears;

                        if(maxSpears != maxSpearsLastFrame) // Only rerenders if number has changed.
                        {
                            spearsMaxText.text = maxSpears.ToString();
                            spearsMaxText.Commit();
                        }
                        maxSpearsLastFrame = maxSpears;

                        if(savedBonusScoreMultiplier != bonusScoreMultiplier)
                        {
                            if(bonusScoreMultiplier != 0)
                            {
								pigAnimBox.Play();
    							pigAnimFace.Play();
                            }
                            else
                            {
                                pigPopBalloon.StartCoroutine("PopNow");
                            }

                            savedBonusScoreMultiplier = bonusScoreMultiplier;
                            savedBonusScore = currentBonusScore;
                            savedDistanceAtTimeOfMultiplierChange = distanceTraveled;

                            if(bonusScoreMultiplier + 1 >= 10) // So it doesn't get too big and overcross the pig animation trigger.
                            {
                                pigMultiplierText.scale = new Vector3(2.5f, 2.5f, 3);
                            }
                            else
                            {
                                pigMultiplierText.scale = new Vector3(3, 3, 3);
                            }

                            pigMultiplierText.text = "x" + (bonusScoreMultiplier + 1);
                            pigMultiplierText.Commit();
                            
                            RecordTimedGhostEvent(bonusScoreMultiplier != 0 ? "p" : "u", bonusScoreMultiplier.ToString());
                        }

                        if(bonusScoreMultiplier > 0)
                        {
                            // NEW DISTANCE METHOD: Gets the saved distance when multiplser was last changed
                            // stops it getting lower when not losing bonuses. Then used that value to work out the 
                            // extra bonus distance.
                            bonusToAdd = (distanceTraveled - savedDistanceAtTimeOfMultiplierChange) * bonusScoreMultiplier;

                            // +saved is still what it was. Just working out the extra bonus.
                            currentBonusScore = savedBonusScore + bonusToAdd;
                        }

                        if(shouldCountScore == true)
                        {
                            // The score is distance plus pig bonus plus coins plus the score
                            // carried over from before a resurrection.
                            currentTotalScore = (int)Mathf.Round(distanceTraveled + currentBonusScore + coins + coinsBeforeRes);

                            distanceTraveledFinal = distanceTraveled;
                        }

                        totalScoreText.text = currentTotalScore.ToString();

                        // Each time the score gains a digit, the display is resized once. It
                        // starts after 3 digits.
                        if(totalScoreText.text.Length > nextScoreToRepositionAt)
                        {
                            nextScoreToRepositionAt++;
                            scoreRepositioner.ChangeTextSizeAndPos();
                        }

                        if(totalScoreLastFrame != currentTotalScore) // Only rerenders if number has changed.
                        {    
                            totalScoreText.Commit();
                        }
                        totalScoreLastFrame = currentTotalScore;

                        if(coinsGuiActivated == true)
                        {
                            coinsGuiActivated = false;
                            StartCoroutine(DeactivateGui(coinsGui));
                        }
                        if(multiplierGuiActivated == true)
                        {
                            multiplierGuiActivated = false;
                            StartCoroutine(DeactivateGui(multiplierGui));
                        }
                        if(invincibleGuiActivated == true)
                        {
                            invincibleGuiActivated = false;
                            StartCoroutine(DeactivateGui(invincibleGui));
                        }
                        if(extraLifeGuiActivated == true)
                        {
                            extraLifeGuiActivated = false;
                            StartCoroutine(DeactivateGui(extraLifeGui));
                        }
                    }

                    jumpInputReceived = false; // Reset to false ready for next update.

                    if(makeInvincibleBoo == true)
                    {
                        makeInvincibleBoo = false;
                        StopCoroutine("MakeInvincible");
                        StartCoroutine("MakeInvincible", lengthOfInvincibility);
                    }
                    startMovingCam = true;
                }
            }
        }

        // Each paused frame's time is added, so every pause moves the invincibility and magic spear
        // ends back by its length.
        if(invincible && gamePaused)
        {
            timeToAddToInvinFromPause += Time.deltaTime;
        }
        if(magicSpearActive && gamePaused)
        {
            timeToAddToMagicSpearFromPause += Time.deltaTime;
        }
    }

    // Gravity function to bring back down. Character falls in the air.
    void FallNow()
    {
        // The fall speed grows linearly with time in the air, like constant gravity.
        currentFallSpeed = Vector3.down * yMovementSpeed * timeBeenInAir; //GIVING ME SPEED OVER TIME
        transform.position += currentFallSpeed * Time.deltaTime;
    }


    void OnDrawGizmos()
    {
        Gizmos.color = new Color(0, 1, 1, 1);
        Gizmos.DrawSphere(new Vector3(feetPos.transform.position.x, feetPos.transform.position.y, -6), 0.25f);
    }


    IEnumerator Jump()
    {
        character.animation.CrossFade("JumpAnim", 0.2f);

		if(characterType.male == true)
		{
        	audio.pitch = Random.Range(1 - soundEffectPitchRandomness, 1 + soundEffectPitchRandomness);
		}
		else
		{
			audio.pitch = Random.Range(1.15f - soundEffectPitchRandomness, 1.15f + soundEffectPitchRandomness);
		}
		
		if(characterType.male == true)
		{
        	audio.PlayOneShot(jumpSound);
		}
        else
		{
        	audio.PlayOneShot(femaleJumpSound, 0.5f);
		}
		
        rightArmSprite.spriteId = rightArmSprite.GetSpriteIdByName("Larm_Fist");

        // Makes the character's mouth open
        mouthSprite.spriteId = mouthSprite.GetSpriteIdByName("mouth_Open");

        timeLeftJumping = lengthOfTimeToJump;

        jumpNumber++;

        int currentJump = jumpNumber;

        gravityActive = false;

        // The loop ends when the countdown runs out, when a newer Jump() bumps jumpNumber, or on
        // death. The snapshot in currentJump is what lets a second jump stop the first one without
        // calling StopCoroutine.
        while((timeLeftJumping > 0) && (currentJump == jumpNumber) && !died)
        {           
            // While stillJumping is true the timer drops once per frame, and once it is false it
            // drops twice per frame. The jump therefore lasts about half as long after
            // stillJumping clears.
            if(stillJumping == false)
            {
                timeLeftJumping -= Time.deltaTime;
            }
            // The upward speed is proportional to the time left, so the rise slows as the timer
            // runs out. For example, with yMovementSpeed 10 and 0.5 s left the push is 5 units/s.
            upwardsPushFromJump = Vector3.up * yMovementSpeed * timeLeftJumping;

            transform.position += upwardsPushFromJump * Time.deltaTime;

            timeLeftJumping -= Time.deltaTime;

            yield return null;
        }

        // Gravity is only handed back if no double jump has started. Otherwise DoubleJump() owns
        // gravityActive and restores it when it finishes.
        if(doubleJumpedYet == false)
        {
            gravityActive = true;
        }

        hasRecentlyJumped = false; // For auto jump II
    }

    IEnumerator DoubleJump()
    {
        character.animation.CrossFade("JumpAnim", 0.2f);

		audio.pitch = Random.Range(1 - soundEffectPitchRandomness, 1 + soundEffectPitchRandomness);
		
		if(characterType.male == true)
		{
        	audio.PlayOneShot(doubleJumpSound);
		}
        else
		{
        	audio.PlayOneShot(femaleDoubleJumpSound, 0.5f);
		}
		
        rightArmSprite.spriteId = rightArmSprite.GetSpriteIdByName("Larm_Fist");

        // Makes the character's mouth open
        mouthSprite.spriteId = mouthSprite.GetSpriteIdByName("mouth_Open");

        // Resetting air time and the single-jump timer makes FallNow() start from zero speed and
        // ends any running Jump() loop on its next frame.
        timeBeenInAir = 0; // So it becomes an "upwards feel" jump.
        timeLeftJumping = 0;

        timeLeftDoubleJumping = lengthOfTimeToDoubleJump;

        doubleJumpNumber++;

        int currentJump = doubleJumpNumber;

        gravityActive = false;

        // A newer DoubleJump() bumps doubleJumpNumber, which ends this loop. Death also ends it.
        while((timeLeftDoubleJumping > 0) && (currentJump == doubleJumpNumber) && !died)
        {
            if(stillJumping == false)
            {
                timeLeftDoubleJumping -= Time.deltaTime;
            }
            upwardsPushFromDoubleJump = Vector3.up * yMovementSpeed * timeLeftDoubleJumping;

            // Assign to character somewhere here.
            transform.position += upwardsPushFromDoubleJump * Time.deltaTime;

            timeLeftDoubleJumping -= Time.deltaTime;

            yield return null;
        }
        gravityActive = true;

    }

    public IEnumerator ActivateMagicSpear(float time)
    {
			magicSpearNumber++;
			int currentMagicSpearNumber = magicSpearNumber;

            timeToAddToMagicSpearFromPause = 0;

            magicSpearActive = true;
            spearSprite.spriteId = spearSprite.GetSpriteIdByName("spearMagic");
            carryingSpear = true;
            numberOfSpears = maxSpears;

            startMagicSpearTime = Time.timeSinceLevelLoad;
            ShowSpareSpearsOnBack();

            // The first loop waits quietly until lengthOfTimetoFlashNearEnd seconds before the
            // end. Pause time, added through timeToAddToMagicSpearFromPause, pushes both deadlines
            // back.
            while((startMagicSpearTime + time + timeToAddToMagicSpearFromPause - lengthOfTimetoFlashNearEnd) > Time.timeSinceLevelLoad && currentMagicSpearNumber == magicSpearNumber)
            {
                yield return null;
            }
            while((startMagicSpearTime + time + timeToAddToMagicSpearFromPause) > Time.timeSinceLevelLoad && currentMagicSpearNumber == magicSpearNumber)
            {
                spearSprite.renderer.enabled = false;

                yield return new WaitForSeconds(flashInterval);

                // The spear is only shown again while the character is alive and has a life left,
                // so it stays hidden once the player dies.
                if(died == false) 
                {
                    if(extraLives >= 1)
                    {
                        spearSprite.renderer.enabled = true;
                    }
                }
                yield return new WaitForSeconds(flashInterval);
            }

            // Only the newest activation turns the effect off. An older coroutine that ends late
            // must not cancel a magic spear started after it.
            if(currentMagicSpearNumber == magicSpearNumber)
            {
                magicSpearActive = false;
                spearSprite.spriteId = spearSprite.GetSpriteIdByName("spearStamped");
                ShowSpareSpearsOnBack();
            }
    }

    public void ThrowAnim()
    {
		// Magic spears are unlimited, so a minimum delay between throws is enforced instead of a
		// spear count.
		if(magicSpearActive && Time.time < timeLastSpearWasThrown + magicSpearThrowingDelay)
			return;

	    timeLastSpearWasThrown = Time.time;
	    
	    // Only ordinary throws use up a spear. The count is recorded in the replay so it can show
	    // the same state.
	    if(!magicSpearActive)
        {
			numberOfSpears -= 1;
	        RecordTimedGhostEvent("s", numberOfSpears.ToString());
			ShowSpareSpearsOnBack();
        }

        Vector3 tempV3 = lArm.transform.position;
        if(timeLeftDoubleJumping > 0 || timeLeftJumping > 0) // When the char is air jumping or double jumping, make the spear come out slightly higher.
        {
            tempV3.y += 1f;
        }
        GameObject spearGo = (GameObject)Instantiate(spearPosPrefab, tempV3, Quaternion.identity);

		if(characterType.male == true)
		{
	        if(magicSpearActive) 
	        {
	            spear = (GameObject)Instantiate(spearMaleMagicPrefab, new Vector3(0, 0, 0), Quaternion.identity);
	        }
	        else
	        {
	            spear = (GameObject)Instantiate(spearMalePrefab, new Vector3(0, 0, 0), Quaternion.identity);
	        }
	        
	    }
	    else
	    {
			if(magicSpearActive) 
	        {
	            spear = (GameObject)Instantiate(spearFemaleMagicPrefab, new Vector3(0, 0, 0), Quaternion.identity);
	        }
	        else
	        {
	            spear = (GameObject)Instantiate(spearFemalePrefab, new Vector3(0, 0, 0), Quaternion.identity);
	        }
	    }

        spearGo.transform.parent = gameWindowT.transform;
        spear.transform.parent = spearGo.transform;

        // The volume is raised only for this one-shot call and then set back to the run-sound
        // level of 0.4.
        audio.volume = 1f;
        audio.PlayOneShot(spearThrowSound);
        audio.volume = 0.4f;

        spear.transform.animation.Play("SpearMovement");

        spearInAir = true;

        lArm.animation.Blend("ThrowAnimArm");
    }

    public IEnumerator MakeInvincible(float time)
    { 
		// Short invincibility is the grace period after losing a life. Long invincibility comes
		// from the power-up, which alone gets the particle effect and a replay event.
		if(time > 5) // if longer than the death animation
		{
	        RecordTimedGhostEvent("v", string.Empty);
        	invincibleParticleEmitter.emit = true;	
        	invincibleParticleEmitter.worldVelocity = new Vector3(0,0,0);
		}

        // Each call takes a new number. Older coroutines then see a mismatch and leave invincible
        // alone, which lets a restart extend the effect instead of being cut short.
        invincibleNumber++;
        int currentInvincibilityNumber = invincibleNumber;

        timeToAddToInvinFromPause = 0;

        invincible = true;
        startInvincibleTime = Time.timeSinceLevelLoad; // Useful for counting up to how far the time has come allowing me to count the total time.

		if(time > 5) // if longer than the death animation
		{
        	invincibleParticleEmitter.renderer.enabled = true;
			
            for(int i = 0; i < characterRenderers.Length; i++)
            {
                characterRenderers[i].enabled = true;
            }

            // The end is brought forward by 0.444 s, and pause time is added back. Flashing starts
            // lengthOfTimetoFlashNearEnd before that end.
            while((startInvincibleTime + (time - 0.444f) + timeToAddToInvinFromPause - lengthOfTimetoFlashNearEnd) > Time.timeSinceLevelLoad && currentInvincibilityNumber == invincibleNumber)
            {
                yield return null;
            }
            while((startInvincibleTime + (time - 0.444f) + timeToAddToInvinFromPause) > Time.timeSinceLevelLoad && currentInvincibilityNumber == invincibleNumber)
            {
				invincibleParticleEmitter.renderer.enabled = true;
                yield return new WaitForSeconds(flashInterval);

                invincibleParticleEmitter.renderer.enabled = false;
                yield return new WaitForSeconds(flashInterval);
            }
			
            invincibleParticleEmitter.emit = false;	
		}
		else
		{
			// Pause time is not added on this path, so the hurt grace period keeps running during
			// a pause.
			while((startInvincibleTime + time) > Time.timeSinceLevelLoad && currentInvincibilityNumber == invincibleNumber) // flashes the character and gives them the shield effect
            {
                for(int i = 0; i < characterRenderers.Length; i++)
                {
                    characterRenderers[i].enabled = false;
                }

                yield return new WaitForSeconds(flashInterval);

                for(int i = 0; i < characterRenderers.Length; i++)
                {
                    characterRenderers[i].enabled = true;
                }

                yield return new WaitForSeconds(flashInterval);
            }
		}

        // Only the newest invincibility run may clear the flag.
        if(currentInvincibilityNumber == invincibleNumber)
        {
            invincible = false;
        }

 
    }

    /// <summary>
    /// Waiting four frames lets the lava splash appear before the character vanishes. An
    /// invincibility started in the meantime keeps the character visible.
    /// </summary>
    IEnumerator TurnCharRendererOff()
    {
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        if(invincible == false)
        {
            for(int i = 0; i < characterRenderers.Length; i++)
            {
                characterRenderers[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// This returns true for as long as the single lava-boots save is unused, and starts the
    /// protecting coroutine only once. After the boots are used it always returns false, so the
    /// caller applies the death.
    /// </summary>
    bool CheckIfLavaBootsActive()
    {
        if(lavaBootsUpgrade == true)
        {
            if(lavaBootsBeenUsed == false)
            {    
                if(startedLavaBootsCoroutine == false)
                {
                    startedLavaBootsCoroutine = true;
                    invincible = true;
                    StartCoroutine("KeepInvicibleUntilPassingNextPlatformEdge");
                }
                return true;
            }
        }  
        return false;
    }

    IEnumerator KeepInvicibleUntilPassingNextPlatformEdge()
    {
        // The character stays protected while its feet are over the gap between the current
        // platform's right edge and the next platform's left edge.
        while(feetPos.position.x < floorManager.PlatformsPositionsArray[nextPlatform].pfXa && feetPos.position.x > floorManager.PlatformsPositionsArray[currentPlatform].pfXb)
        {
            leftLegSprite.color = redLegsColor;
            rightLegSprite.color = redLegsColor;

            yield return new WaitForSeconds(flashInterval);

            leftLegSprite.color = normalLegsColor;
            rightLegSprite.color = normalLegsColor;

            yield return new WaitForSeconds(flashInterval);
        }

        // The boots are spent as soon as one gap has been crossed.
        lavaBootsBeenUsed = true;
        startedLavaBootsCoroutine = false;
        invincible = false;

        // Make legs turn red for a second to tell the player that the lava boots
        // have now been used.

        float timeToFlashLavaBoots = Time.timeSinceLevelLoad + 1;

        while(timeToFlashLavaBoots > Time.timeSinceLevelLoad)
        {
            leftLegSprite.color = redLegsColor;
            rightLegSprite.color = redLegsColor;

            yield return new WaitForSeconds(flashInterval);

            leftLegSprite.color = normalLegsColor;
            rightLegSprite.color = normalLegsColor;

            yield return new WaitForSeconds(flashInterval);
        }

        leftLegSprite.color = normalLegsColor;
        rightLegSprite.color = normalLegsColor;
    }

    void ShowSpareSpearsOnBack()
    {
        ShowSpareSpearsOnBack(0);
    }

    /// <summary>
    /// The parameter is the new spear count after a pickup. Values 2 and 3 play the pop animation
    /// of the matching spare spear, and 0 animates none.
    /// </summary>
    void ShowSpareSpearsOnBack(int spareSpearToAnimate)
    {
        // No spears means the hand spear is hidden and carryingSpear is cleared. Update() uses
        // this to switch the arm pose.
        if(numberOfSpears == 0)
        {
            spearSprite.scale = Vector3.zero;
            carryingSpear = false;
        }
        else
        {
            spearSprite.scale = new Vector3(3, 3, 1.15f);
            carryingSpear = true;
        }

        if(numberOfSpears >= 2)
        {
            spareSpear1.active = true;
        }
        else
        {
            spareSpear1.active = false;
        }

        if(numberOfSpears >= 3)
        {
            spareSpear2.active = true;
        }
        else
        {
            spareSpear2.active = false;
        }

        if(spareSpearToAnimate == 2)
        {
            spareSpearAnim1.Play();
        }
        if(spareSpearToAnimate == 3)
        {
            spareSpearAnim2.Play();
        }
    }

    IEnumerator DeactivateGui(Renderer renderer)
    {
        yield return new WaitForSeconds(3);
        renderer.enabled = false;
    }

    /// <summary>
    /// While paused, Update adds each frame's time to the invincibility and magic spear ends. The
    /// animation speeds are set to zero rather than stopped, so they resume where they were.
    /// </summary>
    public void PauseGame(bool boo)
    {
        gamePaused = boo;
        if(boo == true)
        {
            timeGameWasPaused = Time.timeSinceLevelLoad;
            foreach (AnimationState anim in character.animation)
            {
                anim.speed = 0;
            }
            audio.clip = runSound;
            audio.Pause();
        }
        else
        {
            foreach (AnimationState anim in character.animation)
            {
                anim.speed = runAnimSpeedModifier;
            }
        }
    }

    /// <summary>
    /// The delays let the death animation play before the character freezes and the game-over
    /// screen appears.
    /// </summary>
    IEnumerator GameOverScreenCountdown()
    {
        yield return new WaitForSeconds(1.5f);
        
        movingChar = false;
        character.animation.Stop();

        yield return new WaitForSeconds(0.5f);

        gameWindow.ActivateGameOverScreen();

        // wait till next frame so current total score is updated!
        yield return null;

        DelayedGameOver();
    }

	void OnResurectionGameOver()
	{
		
	}

    /// <summary>
    /// Score counting stops first, so a character that keeps moving after death cannot raise the
    /// score that gets saved and submitted.
    /// </summary>
    void OnGameOver()
	{
		shouldCountScore = false;
		// Write the last record event and leave the scene.
		RecordTimedGhostEvent("d", currentTotalScore + string.Empty);
		
		// The coins kept across games grow by the whole final score.
		totalCoinsOverall = currentTotalScore + PlayerPrefs.GetInt("totalCoins", 0);
        PlayerPrefs.SetInt("totalCoins", totalCoinsOverall);
				
        timedGhostRecorder.header.finalScore = currentTotalScore;
        timedGhostRecorder.header.pigsHit = totalPigsSpeared;
        timedGhostRecorder.header.dollsSpeared = dollsSpeared;
        timedGhostRecorder.header.extraLivesGained = heartsSpeared;
        timedGhostRecorder.header.birdBonus = totalCoinsFromBirds;
        timedGhostRecorder.header.charName = characterType.nameOfChar;
        timedGhostRecorder.header.charNumber = characterType.type.ToString();
        timedGhostRecorder.header.distanceTravelled = (int)Mathf.Round(distanceTraveledFinal);
        timedGhostRecorder.header.pigBonus = (int)Mathf.Round(currentBonusScore);
		
        dallenexOpponentScoreCalculator.OnGameOver(currentTotalScore);

		HandleNewGlobalRank();
		// The best score is kept as a float, while the submitted best below is kept as an int per
		// user.
		if(PlayerPrefs.GetFloat("bestScore", 0f) < currentTotalScore)
        {
            PlayerPrefs.SetFloat("bestScore", currentTotalScore);

            MainMenuWindowNew.UpdateGlobalRank(currentTotalScore);
        }
		// The flag makes sure only one countdown ever starts.
		if(gameOverScreenCountdownStarted == false)
        {
	        gameOverScreenCountdownStarted = true;
	        StartCoroutine("GameOverScreenCountdown");
        }
	}
	
	void DelayedGameOver()
	{
        if (PlayerPrefs.GetInt("PlayedFirstGame", 0) == 0)
        {
            Tracking.TrackThisWithInt("CoinsWonFirstGame", currentTotalScore);
            PlayerPrefs.SetInt("PlayedFirstGame", 1);
        }
        else
        {
            Tracking.TrackThisWithInt("CoinsWonThisGame", currentTotalScore);
        }

        Tracking.TrackThisWithInt("GameOver", currentTotalScore);
        Tracking.TrackThisWithInt("TotalCoins", PlayerPrefs.GetInt("totalCoins"));

        if (gameWindow.shopWindowUpgradesSingle.workingPurchaseTotal > 0)
        {
            Tracking.TrackThisWithInt("CoinsIncreaseThisGame", currentTotalScore - gameWindow.shopWindowUpgradesSingle.workingPurchaseTotal);
        }
        
		if(gameWindow.currentPvP != null)
		{
			// In the first game of a PvP there is no opponent score yet, so it always counts as a
			// win and the ghost is saved for the other player.
			if(gameWindow.currentPvP.isFirstGame)
			{
				wonPvp = true;
				DallenexOverlay.instance.extension.PvPComplete(gameWindow.currentPvP, true);
				SavePvp();
				
				if(DallenexClientAPI.instance.isLoggedIn && FacebookWrapper.IsFriend(gameWindow.currentPvP.theirGhost.user.facebookID))
				{
					DallenexClientAPI.instance.HandleRequest(new SendNotificationRequest(6, gameWindow.currentPvP.theirGhost.user.id, DallenexClientAPI.instance.userManager.localUser.GetPresentableName()),
						delegate(SendNotificationRequest request, SendNotificationRequestResult result, RequestState state)
						{
							return;
						}
					);
				}
			}
			else
			{
				opponentFinalScore = dallenexOpponentScoreCalculator.timedGhostPlayer.header.finalScore;
                // A draw counts as a loss, because a win needs a strictly greater score.
                wonPvp = currentTotalScore > opponentFinalScore;
				DallenexOverlay.instance.extension.PvPComplete(gameWindow.currentPvP, wonPvp);
				if(wonPvp)
				{
					SavePvp();
				    if(DallenexClientAPI.instance.isLoggedIn && FacebookWrapper.IsFriend(gameWindow.currentPvP.theirGhost.user.facebookID))
				    {
					    DallenexClientAPI.instance.HandleRequest(new SendNotificationRequest(7, gameWindow.currentPvP.theirGhost.user.id, DallenexClientAPI.instance.userManager.localUser.GetPresentableName() + "," + opponentFinalScore + "," + currentTotalScore),
							delegate(SendNotificationRequest request, SendNotificationRequestResult result, RequestState state)
							{
								return;
							}
						);
				    }
				}
			}
		}
		
		if(DallenexClientAPI.instance != null) {
			if(DallenexClientAPI.instance.isLoggedIn) {
				// Outside PvP the ghost is saved as a world challenge. PvP ghosts are saved only
				// through SavePvp().
				if(gameWindow.currentPvP == null) {
					Debug.LogWarning("timedGhostRecorder.ConvertToJSON = " + timedGhostRecorder.ConvertToJSON());
					DallenexClientAPI.instance.HandleRequest(new SaveGhostRequest(timedGhostRecorder.ConvertToJSON(), currentTotalScore),
						delegate(SaveGhostRequest request, SaveGhostRequestResult result, RequestState state)
						{
							return;
						}
					);
				}
				
				// Scores are only submitted when they beat the best submitted for this user. The
				// stored value changes only after a reported success, so a failed request is sent
				// again the next time.
				if(currentTotalScore > PlayerPrefs.GetInt("BestSubmittedScore_" + DallenexClientAPI.instance.userManager.localUser.id, 0))
				{
					DallenexClientAPI.instance.HandleRequest(new ScoreSubmitRequest(currentTotalScore), 
						delegate(ScoreSubmitRequest request, ScoreSubmitRequestResult result, RequestState state)
						{
							if(state.result == RequestState.Result.SUCCESS)
							{
								PlayerPrefs.SetInt("BestSubmittedScore_" + DallenexClientAPI.instance.userManager.localUser.id, currentTotalScore);
							}
							return;
						}
					);
				}
			}
		}
	}
	
	void SavePvp() {
		DallenexClientAPI.instance.HandleRequest(new SavePvPRequest(timedGhostRecorder.ConvertToJSON(), currentTotalScore, gameWindow.currentPvP.theirGhost.user.id), 
			delegate(SavePvPRequest request, SavePvPRequestResult result, RequestState state)
			{
				return;
			}
		);
	}
	
    public void CheckAndSetAchievements(string type, int count)
    {
    }
    
    void TryTriggerAlert(string stringToPass)
    {
        AlertGroupDefinition foundAlert = new AlertGroupDefinition();

        if (GameSettings.instance.definition.GetAlert(ref foundAlert, stringToPass))
        {
            Alerts.TryTriggerAlert(foundAlert);
        }
    }
	
	public void RecordTimedGhostEvent(string ghostData, string secondaryData) {
		timedGhostRecorder.Record(new JungleJoeGhostData(ghostData, secondaryData));
	}
}
