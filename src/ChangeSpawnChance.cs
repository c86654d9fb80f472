/*
 * When the game window raises its start-playing event, asks the InGameObject on this object's
 * parent to set its spawn chance; subscription follows the enabled state.
 */
using UnityEngine;

public class ChangeSpawnChance : MonoBehaviour {

	public GameWindow gameWindow;
	public InGameObject inGameObject;

	void Start()
	{
		gameWindow = GameObject.Find("GameWindow").GetComponent<GameWindow>();
		inGameObject = transform.parent.GetComponent<InGameObject>();


	}

	void OnEnable()
	{
		gameWindow.StartPlayingEvent += SetSpawnChance;


	}
	void OnDisable()
	{
		gameWindow.StartPlayingEvent -= SetSpawnChance;

	}

	void SetSpawnChance()
	{
		inGameObject.SetSpawnChance();
	}

}
