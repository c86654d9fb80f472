/*
 * Waits two seconds after start, then loads the StartSceneNew scene.
 */
using UnityEngine;
using System.Collections;

public class LoadStartScene : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(DelayedLoad());
	}
	
	IEnumerator DelayedLoad()
	{
		yield return new WaitForSeconds (2.0f);
		Application.LoadLevel ("StartSceneNew");
	}
}
