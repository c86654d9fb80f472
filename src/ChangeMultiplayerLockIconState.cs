/*
 * Hides this lock icon once the multiplayer coin requirement is met.
 */
using UnityEngine;

public class ChangeMultiplayerLockIconState : MonoBehaviour {

	void Update () 
	{
		// The check runs only while the icon is visible, so once hidden it is never shown again
		// here.
		if (renderer.enabled)
		{
			renderer.enabled = PlayerPrefs.GetInt("earntOverMultiplayerCoinRequirement", 0) == 0 && PlayerPrefs.GetInt("totalCoins", 0) <= 1000;
		}
	}
	
}
