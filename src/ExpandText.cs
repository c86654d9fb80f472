/*
 * Keeps the object alive for animTime seconds of level time, counted from Start, and then destroys
 * it.
 */
using UnityEngine;
using System.Collections;

public class ExpandText : MonoBehaviour {

	public float animTime;
	// Use this for initialization
	void Start () {
		StartCoroutine("TextAnim");
	}

	IEnumerator TextAnim()
	{
		float timeStarted = Time.timeSinceLevelLoad;
		
		while( timeStarted + animTime > Time.timeSinceLevelLoad )
		{
			yield return null;
		}
		
		Destroy(gameObject);
	}
}
