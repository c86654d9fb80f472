using UnityEngine;
using System.Collections;

public class MoveSideways2 : MonoBehaviour 
{
	public bool fixedY;
	public bool fixedToParent;
	public bool movesWithCamera;
	public bool bird;
	
	public float initialHeightDifference;  // Initial difference in height between the camera and this object
	public float differenceDivider;  //Height difference divider (to make object slower or faster than the camera)
	public float xMovementDivider;    // How much slower is the object moving than the character to the right
	public float speedIncreaseMultiplier;
	
	private float camStartY;    // Camera staring height
	private float camCurrentY;   // Camera current height
	private float heightToMoveTo;   // Self explanatory
	
	private float startY;
	private float startZ;
	
	private float yPos;
	/// <summary>
	/// Static, so one flag gates every instance. Each Start resets it to false, and only
	/// WaitOneFrame sets it true.
	/// </summary>
	private static bool waitedOneFrame;
	
	public GameObject go1;
	public GameObject go2;
	
	public bool moving = true;

	public Transform camTransform;
	public PlayerMovement playerMovement;  // To check if player is alive or not (pause the movement)
	public InGameObject inGameObject;   // For bird flying across

	public GameWindow gameWindow;
	public Vector3 pushForce;

	void Start () 
	{
		go1 = GameObject.Find("PlayerMovement-FeetPos");
		playerMovement = go1.GetComponent<PlayerMovement>();  //In all operations we're using the player's tranform, and this way we always get a progression in time (logical numbers for calculations)
		
		if (go2 == null)
		{
			FindCamTransform();
		}
		
		if (fixedY)
		{
			startY = this.transform.position.y;
		}
		
		if (movesWithCamera)
		{
			camStartY = camTransform.position.y;
		}
		
		startZ = transform.position.z;
		
		if (!gameWindow)
		{
			gameWindow = GameObject.Find("GameWindow").GetComponent("GameWindow") as GameWindow;
		}
		
		// Puts the object at its computed height and startZ right away, before the waitedOneFrame
		// gate lets it move.
		CalculateYPos();
		
		waitedOneFrame = false;
		speedIncreaseMultiplier = playerMovement.speedIncreaseMultiplier;
	}
	
	IEnumerator WaitOneFrame()
	{
		yield return null;
		
		waitedOneFrame = true;
		
		yield break;
	}
	
	void Update() 
	{
		
		if (bird && !inGameObject.enabled)
		{
			return;
		}
		
		if (waitedOneFrame)
		{
			// && binds tighter than ||, so this moves while alive, for birds, or with more than
			// one extra life and no instructions showing.
			if (!playerMovement.died || bird || playerMovement.extraLives > 1 && !playerMovement.instructionsOn)
			{
				if (moving && playerMovement.hasSetupCharacter && !playerMovement.testStationaryChar && !playerMovement.gamePaused)
				{   // Changed from run game to has setup character, removed died when character falls - so that it is paused on instructions screen
						
					CalculateYPos();
					
					// Leftward speed grows linearly with myTime. With divider 2, myTime 10 and
					// multiplier 0.05: 2 * (1 + 0.5) = 3 units per second.
					pushForce = Vector3.left * xMovementDivider * (1 + playerMovement.myTime * speedIncreaseMultiplier);  // Now with speed increase on pig levels and such
					
					transform.position += pushForce * Time.deltaTime;
				}
			}
		}
	}
	
	void CalculateYPos()
	{
		if (fixedY)
		{	
			yPos = startY;
		}
		else if (fixedToParent)
		{
			yPos = transform.position.y;
			
		}
		else if (bird)
		{	
			yPos = inGameObject.objY;
		}
		else
		{
			if (go2 == null)
			{
				FindCamTransform();
			}
			
			camCurrentY = camTransform.position.y;
			// Same parallax formula as MoveSideways, but driven by the camera; differenceDivider
			// must be nonzero.
			yPos = camStartY + camCurrentY / differenceDivider + initialHeightDifference;
		}
			
		transform.position = new Vector3(transform.position.x, yPos, startZ);
	}
	
	void FindCamTransform()
	{
		go2 = GameObject.Find("Main Camera");
		camTransform = go2.transform;
	}
}
