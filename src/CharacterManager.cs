/*
 * Builds the selected character prefab in two forms: a GUI preview and the in-game player.
 * CreateCharacterInGui keeps its instance in lastCharInGui so that DeleteGuiChar can destroy it.
 * CreateCharacterInGame is a coroutine: it starts the starting balloon's pop, waits six frames,
 * then spawns, places and parents the player, calls SetupCharacter, and finally starts the
 * sideways mover.
 */
using UnityEngine;
using System.Collections;

public class CharacterManager : MonoBehaviour {

	public GameWindow gameWindow;
	public PlayerMovement playerMovement;
	
	public Transform charStart, charGuiTrans;
	
	public GameObject[] characters;
	
	public GameObject inGameCharacterParent;
	
	GameObject characterInGui, lastCharInGui, characterInGame;
	
	public BalloonPop startingCharacterBalloonPop;
	
	public MoveSideways2 moveSideways2;
	
	public DallenexFaceManager dallenexFaceManager;
	
	public void CreateCharacterInGui(int characterSelected) {
		characterInGui = (GameObject)Instantiate(characters[characterSelected], charGuiTrans.position, Quaternion.identity);
		characterInGui.transform.localScale = new Vector3(6.35f, 6.35f, 2.5f);
		characterInGui.transform.parent = charGuiTrans;
		// This is set after parenting, so the world position moves the preview to (-100, -100,
		// -100) whatever charGuiTrans is.
		characterInGui.transform.position = new Vector3(-100, -100, -100);
		
		//remove equiped item
		tk2dSprite lLegSprite = characterInGui.transform.Find("LLeg").GetComponent<tk2dSprite>();
		tk2dSprite lArmSprite = characterInGui.transform.Find("LArm").GetComponent<tk2dSprite>();

		lLegSprite.spriteId = lLegSprite.GetSpriteIdByName("Lleg");
		lArmSprite.spriteId = lArmSprite.GetSpriteIdByName("Larm_Open");
		
		Renderer spearRenderer = characterInGui.transform.Find("LArm/SpearImage-NotThrown").GetComponent<Renderer>();
		spearRenderer.enabled = false;
		characterInGui.layer = LayerMask.NameToLayer("GUI");
		
		//..recursion calls a function on itself so we don't need to write 100 lines of code
		ChangeLayersRecursively(characterInGui.transform);

		lastCharInGui = characterInGui;
		
	}
	
	/// <summary>
	/// Walks all descendants depth-first, giving each the GUI layer and clearing its tag. The
	/// caller sets the root's layer, and the root's tag is left as it is.
	/// </summary>
	void ChangeLayersRecursively( Transform trans){
		foreach (Transform tr in trans) {
			tr.gameObject.layer = LayerMask.NameToLayer("GUI");
			tr.gameObject.tag = "Untagged";
			ChangeLayersRecursively(tr);
		}
	}
	
	public void DeleteGuiChar () {
		Destroy(lastCharInGui);
	}
	
	public IEnumerator CreateCharacterInGame (int characterSelected) {

		startingCharacterBalloonPop.StartCoroutine("PopNow");
		
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;

		characterInGame = (GameObject)Instantiate(characters[characterSelected], new Vector3(0,0,0), Quaternion.identity);		
		characterInGame.transform.position = charStart.position;
		characterInGame.transform.parent = inGameCharacterParent.transform;
		
		playerMovement.SetupCharacter(characterSelected);
		if(playerMovement.dallenexOpponentScoreCalculator.timedGhostPlayer != null) {
			dallenexFaceManager.AddCharFaceToBox();
		}
		
		moveSideways2.StartCoroutine("WaitOneFrame");
	}
}
