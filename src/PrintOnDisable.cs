/*
 * Logs this object's name each time it is enabled or disabled.
 */
using UnityEngine;

public class PrintOnDisable : MonoBehaviour 
{
	void OnEnable () {
		print(gameObject.name + " @@@@@@@ Enabled");
	}
	
	void OnDisable ()
	{
		print(gameObject.name + " @@@@@@@ Disabled");
	}

}
