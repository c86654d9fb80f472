/*
 * Moves a spear each frame at a fixed velocity worked out once in Start from the player's push
 * force, unless it is stopped or the game is paused from the pause button.
 */
using UnityEngine;

public class MoveSidewaysSpear : MonoBehaviour 
{
	public Vector3 startingPushForce;
	public Vector3 currentPushForce;
	public Vector3 pushForce;
	
	public PlayerMovement playerMovement;
	
	public bool moving = true;

	// Use this for initialization
	void Start () 
	{
		playerMovement = GameObject.Find("PlayerMovement-FeetPos").GetComponent<PlayerMovement>();
		
		currentPushForce = playerMovement.pushForce;
		
		startingPushForce = Vector3.right * playerMovement.movementSpeed;
		
		// Velocity is the push force at spawn minus 1.5 times the rightward movement speed; with
		// push (5,0,0) and speed 4 the spear moves at (-1,0,0) per second.
		pushForce = currentPushForce - startingPushForce * 1.5f;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (moving && !GameWindow.gamePausedFromPauseBtn)
		{	
			transform.position += pushForce * Time.deltaTime;
		}
	}
}
