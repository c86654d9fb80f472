/*
 * Destroys the assigned object, or else this object's parent.
 */
using UnityEngine;

public class DestroyGameObject : MonoBehaviour {

	public GameObject goToDestroy;
	
	void DestroyGoNow () {
		if (!goToDestroy){
			Destroy(this.gameObject.transform.parent.gameObject);
		} else {
			Destroy(goToDestroy);
		}
	
	}
}
