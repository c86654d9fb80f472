using UnityEngine;

public class ChangeCoinsTextOnBird : MonoBehaviour {

	public tk2dTextMesh textMesh;
	public PlayerMovement playerMovement;
	
	void Start(){
		var GoName = GameObject.Find("PlayerMovement-FeetPos");
		playerMovement = GoName.GetComponent<PlayerMovement>();
	
		// Shows the bird reward with the bonus multiplier applied, e.g. 10 coins with multiplier 2
		// shows "+30".
		textMesh.text = "+" + playerMovement.birdCoins*(playerMovement.bonusScoreMultiplier+1);
		textMesh.Commit();
	}
}
