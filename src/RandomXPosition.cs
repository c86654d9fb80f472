/*
 * On start, shifts this object right by a random amount from 0 to maxXAddition.
 */
using UnityEngine;

public class RandomXPosition : MonoBehaviour 
{
	public float maxXAddition = 0;
	
	private float randomXDifference = 0;
	
	// Use this for initialization
	void Start () 
	{
		// With the default maxXAddition of 0 the offset stays zero.
		randomXDifference += Random.Range(0, maxXAddition);
		
		transform.position = new Vector3(transform.position.x + randomXDifference, 	transform.position.y, transform.position.z);
	}
	
}
