using UnityEngine;

public class StartSpearFunctionsInPM : MonoBehaviour {
	
	void AfterThrowAnimActivator(){
	}
	
	/// <summary>
	/// Called by an animation event; it clears the spear-in-air flag and destroys the
	/// parent object.
	/// </summary>
	void AfterSpearFlownOffScreenActivator(){
		PlayerMovement.spearInAir = false;
		Destroy(transform.parent.gameObject);
	}
}
