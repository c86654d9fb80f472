/*
 * Each toggle stops and restarts one coroutine that, while the passed flag is true, waits in
 * five-second steps.
 */
using UnityEngine;
using System.Collections;

public class TapjoyCheckTapPoints : MonoBehaviour {
	bool myBoo;
	public void TapPointsCheckToggle(bool boo){
		StopCoroutine("CheckForTapPoints");
		StartCoroutine("CheckForTapPoints", boo);
	}
	
	public IEnumerator CheckForTapPoints(bool boo){
		myBoo = boo;
		while(myBoo == true){
			yield return new WaitForSeconds(5);		
		}
	}
}
