/*
 * Moves a background piece forward by distanceToShift once the player has passed it by more than
 * distanceFromPlayer, while the player is alive.
 */
using UnityEngine;

public class RecycleBackgroundPosition : MonoBehaviour 
{
	public Transform player;
	public float distanceFromPlayer = 100;
	public float distanceToShift = 0;
	
	public PlayerMovement playerMovement;
	
	// Use this for initialization
	void Start () 
	{
		// The inspector value is replaced by the PlayerMovement found on the player's feet object.
		playerMovement = GameObject.Find("PlayerMovement-FeetPos").GetComponent<PlayerMovement>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Checked every frame; with distanceToShift left at 0 the condition stays true but the
		// position never changes.
		if (player.position.x > transform.position.x + distanceFromPlayer && !playerMovement.died)
		{
			changePosition();
		}
	}
	
	void changePosition()
	{
		transform.position = new Vector3(transform.position.x + distanceToShift, transform.position.y, transform.position.z);
	}
}
