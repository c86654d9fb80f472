using UnityEngine;
using System.Collections;

public class MoveSideways : MonoBehaviour 
{
	public float initialHeightDifference;  // Initial difference in height between the camera and this object
	public float differenceDivider;  //Height difference divider (to make object slower or faster than the camera)
	public float positionX;           // Position on X axis that this object will always follow
	public float xMovementDivider;    // How much slower is the object moving than the character to the right
	private float charStartY;    // Character staring height
	private float charCurrentY;   // Character current height
	private float heightToMoveTo;   // Self explanatory

	public Transform playerTransform;  // This is the player transform to check character height
	public PlayerMovement playerMovement;

	void Start () 
	{
		charStartY = playerTransform.position.y;
		
		StartCoroutine(CalculatePosition());
	}
	
	IEnumerator CalculatePosition()
	{
		while (true)
		{
			charCurrentY = playerTransform.position.y;
			// Follows the player's height scaled by differenceDivider, which must be nonzero. With
			// start 2, current 10, divider 5 and offset 1, the height is 2 + 2 + 1 = 5.
			heightToMoveTo = charStartY + charCurrentY / differenceDivider + initialHeightDifference;
			
			// X builds up from the player's push force once per frame, with xMovementDivider as a
			// multiplier.
			positionX += playerMovement.pushForce.x * xMovementDivider;
			
			transform.position = new Vector3(positionX, heightToMoveTo, 0);
			
			yield return null;
		}
	
	}
}
