/*
 * On start, moves this object to posToMoveto when the screen is narrower than 700 pixels and a
 * target is set.
 */
using UnityEngine;

public class ChangeGuiPositionLowRes : MonoBehaviour 
{
	public Transform posToMoveto;
	
	// Use this for initialization
	void Start () 
	{	
		if (Screen.width < 700 && posToMoveto)
		{
			transform.position = posToMoveto.position;
		}
	}
	
}
