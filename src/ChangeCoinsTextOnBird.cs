/*
 * Puts the bird's coin reward times the bonus multiplier plus one, e.g. "+30" for 10 coins at
 * multiplier 2, into its text mesh.
 */
using UnityEngine;

public class ChangeCoinsTextOnBird : MonoBehaviour {

	public tk2dTextMesh textMesh;
	public PlayerMovement playerMovement;
	
	void Start(){
		playerMovement = GameObject.Find("PlayerMovement-FeetPos").GetComponent<PlayerMovement>();
	
		textMesh.text = "+" + playerMovement.birdCoins*(playerMovement.bonusScoreMultiplier+1);
		textMesh.Commit();
	}
}
