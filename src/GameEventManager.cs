/*
 * Static game start and game over events. The Trigger methods invoke every subscriber and skip the
 * call when there are none.
 */
using UnityEngine;

public class GameEventManager : MonoBehaviour {

	public delegate void GameEvent();
	
	public static event GameEvent GameStartDelegate;
	public static event GameEvent GameOverDelegate;
	
	public static void TriggerGameStart() {
		if(GameStartDelegate != null)
			GameStartDelegate();
	}
	
	public static void TriggerGameOver() {
		if(GameOverDelegate != null)
			GameOverDelegate();
	}

}
