/*
 * Draws an on-screen button that loads StartSceneNew when pressed.
 */
using UnityEngine;

public class TestButton : MonoBehaviour {

	void OnGUI () 
	{
		if (GUI.Button (new Rect (100, 100, 130, 60), "Main Start Scene"))
		{
			Application.LoadLevel ("StartSceneNew");
		}
	}
}
