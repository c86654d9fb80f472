/*
 * Pre-creates pools of pickups, obstacles and weapons, and later passes character-based spawn
 * settings to them. Awake sizes nine arrays from the configured counts and instantiates each
 * prefab offscreen in its own row. Each object is parented under a group transform, and its
 * InGameObject component is disabled. Start copies the DefaultFloat chance settings into plain
 * float fields. SetSpawnChances looks up the selected character's power values and gives them to
 * the heart, pig, voodoo and bird pools. Obstacles and weapons get the no-argument version. The
 * pools must exist from Awake before SetSpawnChances runs.
 */
using UnityEngine;

public class InGameObjectManager : MonoBehaviour 
{
	/// <summary>
	/// Spear and bird counts are plain ints, while the other counts are DefaultInt values that
	/// Awake converts to int for array sizes and loop bounds.
	/// </summary>
	public int numberOfSpears;
	public int numberOfBirds;

	public DefaultInt numberOfRocks;
	public DefaultInt numberOfSpikedBalloons;
	public DefaultInt numberOfStandingWalls;
	public DefaultInt numberOfHearts;
	public DefaultInt numberOfPigs;
	public DefaultInt numberOfVoodoo;
	public DefaultInt numberOfMagicSpears;

	public Transform obstaclesParent;
	public Transform spearablesParent;
	public Transform weaponsParent;

	public GameObject rockPrefab;
	public GameObject spikedBalloonsPrefab;
	public GameObject standingWallsPrefab;

	public GameObject spearsPrefab;
	public GameObject birdsPrefab;
	public GameObject heartsPrefab;
	public GameObject pigsPrefab;
	public GameObject voodooPrefab;
	public GameObject magicSpearPrefab;

	/// <summary>
	/// Configured spawn chance settings; Start copies each one into the matching underscore float
	/// field below.
	/// </summary>
	public DefaultFloat baseSpawnChanceBirds;
	public DefaultFloat spawnChance1Birds;
	public DefaultFloat spawnChance2Birds;
	public DefaultFloat spawnChance3Birds;
	public DefaultFloat baseSpawnChanceHearts;
	public DefaultFloat spawnChance1Hearts;
	public DefaultFloat spawnChance2Hearts;
	public DefaultFloat spawnChance3Hearts;
	public DefaultFloat baseSpawnChancePigs;
	public DefaultFloat spawnChance1Pigs;
	public DefaultFloat spawnChance2Pigs;
	public DefaultFloat spawnChance3Pigs;
	public DefaultFloat baseSpawnChanceVoodoo;
	public DefaultFloat spawnChance1Voodoo;
	public DefaultFloat spawnChance2Voodoo;
	public DefaultFloat spawnChance3Voodoo;

	public DefaultFloat spawnChanceRock;
	public DefaultFloat spawnChanceSpikedBalloon;
	public DefaultFloat spawnChancePillar;

	public DefaultFloat spawnChanceWeaponSpear;
	public DefaultFloat spawnChanceMagicSpear;

	/// <summary>
	/// Float copies filled in Start, one per DefaultFloat setting above.
	/// </summary>
	public float _baseSpawnChanceBirds;
	public float _spawnChance1Birds;
	public float _spawnChance2Birds;
	public float _spawnChance3Birds;
	public float _baseSpawnChanceHearts;
	public float _spawnChance1Hearts;
	public float _spawnChance2Hearts;
	public float _spawnChance3Hearts;
	public float _baseSpawnChancePigs;
	public float _spawnChance1Pigs;
	public float _spawnChance2Pigs;
	public float _spawnChance3Pigs;
	public float _baseSpawnChanceVoodoo;
	public float _spawnChance1Voodoo;
	public float _spawnChance2Voodoo;
	public float _spawnChance3Voodoo;

	public float _spawnChanceRock;
	public float _spawnChanceSpikedBalloon;
	public float _spawnChancePillar;

	public float _spawnChanceWeaponSpear;
	public float _spawnChanceMagicSpear;

	/// <summary>
	/// Filled by SetSpawnChances from the selected character's definition.
	/// </summary>
	private UnitDefinition characterType;
	private int powerInt;
	private int powerGradeInt;


	//Every type of pooled object
	public InGameObject[] inGameObjects1;
	/// <summary>
	/// Pool slots by suffix: 1 hearts, 2 pigs, 3 voodoo, 4 birds, 5 rocks, 6 spiked balloons, 7
	/// standing walls, 8 spears, 9 magic spears. This differs from the creation order in Awake.
	/// </summary>
	public InGameObject[] inGameObjects2;
	public InGameObject[] inGameObjects3;
	public InGameObject[] inGameObjects4;
	public InGameObject[] inGameObjects5;
	public InGameObject[] inGameObjects6;
	public InGameObject[] inGameObjects7;
	public InGameObject[] inGameObjects8;
	public InGameObject[] inGameObjects9;

	public GameWindow gameWindow;


	/// <summary>
	/// Arrays are sized before any loop fills them, so each loop bound must equal the count used
	/// for its array.
	/// </summary>
	void Awake()
	{
		inGameObjects1 = new InGameObject[numberOfHearts];
		inGameObjects2 = new InGameObject[numberOfPigs];
		inGameObjects3 = new InGameObject[numberOfVoodoo];
		inGameObjects4 = new InGameObject[numberOfBirds];
		inGameObjects5 = new InGameObject[numberOfRocks];
		inGameObjects6 = new InGameObject[numberOfSpikedBalloons];
		inGameObjects7 = new InGameObject[numberOfStandingWalls];
		inGameObjects8 = new InGameObject[numberOfSpears];
		inGameObjects9 = new InGameObject[numberOfMagicSpears];

		//Rock		
		int trackSpawn = 1;
		// Objects are placed at x = -30 - i*3 and y = -30 - trackSpawn*5, so each group gets its
		// own offscreen row. Rocks use row 1 at y -35, and the third rock (i = 2) sits at x -36.
		// Each later group increments trackSpawn, so birds end in row 9 at y -75.
		for (int i = 0; i < numberOfRocks; ++i)
		{			
			// A 180 degree turn about Y; only spears use a different rotation.
			Quaternion rotate = Quaternion.Euler(new Vector3(0f, 180f, 0f));

			GameObject go = Instantiate(rockPrefab, new Vector3(-30 - (i*3f), -30 - (trackSpawn*5), 0), rotate) as GameObject;
			go.transform.parent = obstaclesParent;
			// Each prefab must carry an InGameObject component, because the next line uses the
			// result of GetComponent.
			inGameObjects5[i] = go.GetComponent<InGameObject>();
			// Only the InGameObject component is disabled; the GameObject itself stays active.
			inGameObjects5[i].enabled = false;

		}

		trackSpawn++;
		//Spiked balloons		
		for (int i = 0; i < numberOfSpikedBalloons; ++i)
		{			
			Quaternion rotate = Quaternion.Euler(new Vector3(0f, 180f, 0f));
			
			GameObject go = Instantiate(spikedBalloonsPrefab, new Vector3(-30 - (i*3f), -30 - (trackSpawn*5), 0), rotate) as GameObject;
			go.transform.parent = obstaclesParent;
			inGameObjects6[i] = go.GetComponent<InGameObject>();
			inGameObjects6[i].enabled = false;
			
		}

		trackSpawn++;
		//Standing walls		
		for (int i = 0; i < numberOfStandingWalls; ++i)
		{			
			Quaternion rotate = Quaternion.Euler(new Vector3(0f, 180f, 0f));
			
			GameObject go = Instantiate(standingWallsPrefab, new Vector3(-30 - (i*3f), -30 - (trackSpawn*5), 0), rotate) as GameObject;
			go.transform.parent = obstaclesParent;
			inGameObjects7[i] = go.GetComponent<InGameObject>();
			inGameObjects7[i].enabled = false;
			
		}
		trackSpawn++;
		//Spears
		for (int i = 0; i <  numberOfSpears; ++i)
		{			
			// Spears are tilted 20 degrees about Z instead of turned about Y, and they are
			// parented under weaponsParent.
			Quaternion rotate = Quaternion.Euler(new Vector3(0f, 0f, 20f));
			
			GameObject go = Instantiate(spearsPrefab, new Vector3(-30 - (i*3f), -30 - (trackSpawn*5), 0), rotate) as GameObject;
			go.transform.parent = weaponsParent;
			inGameObjects8[i] = go.GetComponent<InGameObject>();
			inGameObjects8[i].enabled = false;
		}

		trackSpawn++;
		//Heart		
		for (int i = 0; i < numberOfHearts; i++)
		{
			Quaternion rotate = Quaternion.Euler(new Vector3(0f, 180f, 0f));
			
			GameObject go = Instantiate(heartsPrefab, new Vector3(-30 - (i*3f), -30 - (trackSpawn*5), 0), rotate) as GameObject;
			go.transform.parent = spearablesParent;
			inGameObjects1[i] = go.GetComponent<InGameObject>();
			inGameObjects1[i].enabled = false;
		}

		trackSpawn++;
		//Pig		
		for (int i = 0; i < numberOfPigs; ++i)
		{			
			Quaternion rotate = Quaternion.Euler(new Vector3(0f, 180f, 0f));
			
			GameObject go = Instantiate(pigsPrefab, new Vector3(-30 - (i*3f), -30 - (trackSpawn*5), 0), rotate) as GameObject;
			go.transform.parent = spearablesParent;
			inGameObjects2[i] = go.GetComponent<InGameObject>();
			inGameObjects2[i].enabled = false;
		}
		
		trackSpawn++;
		//Voodoo		
		for (int i = 0; i < numberOfVoodoo; ++i)
		{			
			Quaternion rotate = Quaternion.Euler(new Vector3(0f, 180f, 0f));
			
			GameObject go = Instantiate(voodooPrefab, new Vector3(-30 - (i*3f), -30 - (trackSpawn*5), 0), rotate) as GameObject;
			go.transform.parent = spearablesParent;
			inGameObjects3[i] = go.GetComponent<InGameObject>();
			inGameObjects3[i].enabled = false;
		}

		trackSpawn++;
		//magicSpearPrefab		
		for (int i = 0; i < numberOfMagicSpears; ++i)
		{			
			Quaternion rotate = Quaternion.Euler(new Vector3(0f, 180f, 0f));
			
			GameObject go = Instantiate(magicSpearPrefab, new Vector3(-30 - (i*3f), -30 - (trackSpawn*5), 0), rotate) as GameObject;
			// Magic spears go under spearablesParent, not weaponsParent like plain spears.
			go.transform.parent = spearablesParent;
			inGameObjects9[i] = go.GetComponent<InGameObject>();
			inGameObjects9[i].enabled = false;
		}
		trackSpawn++;

		//Bird		
		for (int i = 0; i < numberOfBirds; ++i)
		{			
			Quaternion rotate = Quaternion.Euler(new Vector3(0f, 180f, 0f));

			GameObject go = Instantiate(birdsPrefab, new Vector3(-30 - (i*3f), -30 - (trackSpawn*5), 0), rotate) as GameObject;
			go.transform.parent = spearablesParent;
			inGameObjects4[i] = go.GetComponent<InGameObject>();
			inGameObjects4[i].enabled = false;
			
		}
	}



	/// <summary>
	/// Converts each DefaultFloat setting once with an explicit float cast.
	/// </summary>
	void Start () 
	{
		_baseSpawnChanceBirds = (float)baseSpawnChanceBirds;
		_spawnChance1Birds = (float)spawnChance1Birds;
		_spawnChance2Birds = (float)spawnChance2Birds;
		_spawnChance3Birds = (float)spawnChance3Birds;
		_baseSpawnChanceHearts = (float)baseSpawnChanceHearts;
		_spawnChance1Hearts = (float)spawnChance1Hearts;
		_spawnChance2Hearts = (float)spawnChance2Hearts;
		_spawnChance3Hearts = (float)spawnChance3Hearts;
		_baseSpawnChancePigs = (float)baseSpawnChancePigs;
		_spawnChance1Pigs = (float)spawnChance1Pigs;
		_spawnChance2Pigs = (float)spawnChance2Pigs;
		_spawnChance3Pigs = (float)spawnChance3Pigs;
		_baseSpawnChanceVoodoo = (float)baseSpawnChanceVoodoo;
		_spawnChance1Voodoo = (float)spawnChance1Voodoo;
		_spawnChance2Voodoo = (float)spawnChance2Voodoo;
		_spawnChance3Voodoo = (float)spawnChance3Voodoo;
		_spawnChanceRock = (float)spawnChanceRock;
		_spawnChanceSpikedBalloon = (float)spawnChanceSpikedBalloon;
		_spawnChancePillar = (float)spawnChancePillar;
		_spawnChanceWeaponSpear = (float)spawnChanceWeaponSpear;
		_spawnChanceMagicSpear = (float)spawnChanceMagicSpear;
		
	}


	/// <summary>
	/// gameWindow.characterSelected is cast to UnitType by enum order, so 0 means CHAR1. Each loop
	/// walks its pool up to the configured count.
	/// </summary>
	public void SetSpawnChances()
	{

		UnitDefinition.UnitType unitType = (UnitDefinition.UnitType)(gameWindow.characterSelected);
		characterType = UnitManager.instance.GetDefinitionByType(unitType);
		// The DefaultInt power and powerGrade values are cast to int before being passed to the
		// pools.
		powerInt = (int)characterType.power;
		powerGradeInt = (int)characterType.powerGrade;

		for (int i = 0; i < numberOfHearts; ++i)
		{
			inGameObjects1[i].SetSpawnChance(powerInt, powerGradeInt);
		}

		for (int i = 0; i < numberOfPigs; ++i)
		{
			inGameObjects2[i].SetSpawnChance(powerInt, powerGradeInt);
		}

		for (int i = 0; i < numberOfVoodoo; ++i)
		{
			inGameObjects3[i].SetSpawnChance(powerInt, powerGradeInt);

		}

		for (int i = 0; i < numberOfBirds; ++i)
		{
			inGameObjects4[i].SetSpawnChance(powerInt, powerGradeInt);

		}

		// Obstacle and weapon pools get no character values.
		for (int i = 0; i < numberOfRocks; ++i)
		{
			inGameObjects5[i].SetSpawnChance();

		}
		for (int i = 0; i < numberOfSpikedBalloons; ++i)
		{
			inGameObjects6[i].SetSpawnChance();
		}
		for (int i = 0; i < numberOfStandingWalls; ++i)
		{
			inGameObjects7[i].SetSpawnChance();
		}
		for (int i = 0; i < numberOfSpears; ++i)
		{
			inGameObjects8[i].SetSpawnChance();

		}
		for (int i = 0; i < numberOfMagicSpears; ++i)
		{
			inGameObjects9[i].SetSpawnChance();
			
		}

		

	}



}
