/*
 * Spawns a character face prefab into a face box and switches the face's mouth and eyes sprites by
 * name. AddCharFaceToBox picks the prefab for the ghost player's character and places it under
 * characterFaceParent. It then caches the face's Mouth and optional Eyes tk2dSprite children.
 * ChangeFacialExpression and RevertFaceAfterYield work only through those cached sprites, so
 * AddCharFaceToBox must run first. OnGameOver hides the box and destroys the face, so
 * AddCharFaceToBox must run again before expressions can change.
 */
using UnityEngine;
using System.Collections;

public class DallenexFaceManager : MonoBehaviour 
{

	public Transform characterFacePos;
	public Transform characterFaceParent;
	public GameObject[] characterFaces;
	
	public GameObject dallenexFaceBox;
	private tk2dSprite mouthSprite;
	private tk2dSprite eyesSprite;


	public DallenexOpponentScoreCalculator dallenexOpponentScoreCalculator;
	private UnitDefinition opponentUnit;

	public GameObject charFace;


	/// <summary>
	/// Index i maps to UnitType by enum order, so characterFaces must be ordered CHAR1, CHAR2 and
	/// so on; a header charNumber of "CHAR3" selects characterFaces[2]. If no index matches,
	/// charFace keeps its previous value.
	/// </summary>
	public void AddCharFaceToBox()
	{
		for (int i = 0; i < characterFaces.Length; ++i)
		{
			UnitDefinition.UnitType unitType = (UnitDefinition.UnitType)i;
			
			if (dallenexOpponentScoreCalculator.timedGhostPlayer.header.charNumber == unitType.ToString())
			{
				charFace = Instantiate(characterFaces[i], characterFacePos.position, characterFacePos.rotation) as GameObject;
			}

		}

		dallenexFaceBox.renderer.enabled = true;
		// The face is parented before scaling, so the 3x scale is relative to characterFaceParent.
		charFace.transform.parent = characterFaceParent;
		charFace.transform.localScale = new Vector3(3f, 3f, 3f);

		mouthSprite = charFace.transform.FindChild("Mouth").GetComponent<tk2dSprite>();
		// The Eyes child is optional; without it eyesSprite is not assigned here and
		// ChangeFacialExpression skips eye changes through its eyesSprite check.
		if (charFace.transform.FindChild("Eyes"))
		{
			eyesSprite = charFace.transform.FindChild("Eyes").GetComponent<tk2dSprite>();	
		}

	}

	/// <summary>
	/// The part is "mouth" or "eyes". Mouth accepts plain, open, sad, smile and worry; eyes accept
	/// open, closed and closedBlack. Comparisons are case-sensitive, and any other name falls
	/// through with no change.
	/// </summary>
	public void ChangeFacialExpression(string spriteTochange, string newSprite)
	{

		if (spriteTochange == "mouth")
		{
			if (newSprite == "plain")
			{
				mouthSprite.spriteId = mouthSprite.GetSpriteIdByName("mouth_Plain");
				return;
			}

			if (newSprite == "open")
			{
				mouthSprite.spriteId = mouthSprite.GetSpriteIdByName("mouth_Open");
				return;
			}

			if (newSprite == "sad")
			{
				mouthSprite.spriteId = mouthSprite.GetSpriteIdByName("mouth_Sad");
				return;
			}

			if (newSprite == "smile")
			{
				mouthSprite.spriteId = mouthSprite.GetSpriteIdByName("mouth_Smile");
				return;
			}
			if (newSprite == "worry")
			{
				mouthSprite.spriteId = mouthSprite.GetSpriteIdByName("mouth_Worry");
				return;
			}

		}

		if (spriteTochange == "eyes" && eyesSprite)
		{
			if (newSprite == "open")
			{
				eyesSprite.spriteId = eyesSprite.GetSpriteIdByName("eyes_Open");
				return;
			}
			
			if (newSprite == "closed")
			{
				eyesSprite.spriteId = eyesSprite.GetSpriteIdByName("eyes_Closed");
				return;
			}
			if (newSprite == "closedBlack")
			{
				eyesSprite.spriteId = eyesSprite.GetSpriteIdByName("eyes_ClosedBlack");
				return;
			}
		}
	}

	/// <summary>
	/// After a 3 second wait, sets open eyes and a plain mouth, whatever expression is showing
	/// then.
	/// </summary>
	IEnumerator RevertFaceAfterYield()
	{
		yield return new WaitForSeconds(3f);
		eyesSprite.spriteId = eyesSprite.GetSpriteIdByName("eyes_Open");
		mouthSprite.spriteId = mouthSprite.GetSpriteIdByName("mouth_Plain");


	}

	/// <summary>
	/// Destroying charFace also removes the cached mouth and eyes sprites with it.
	/// </summary>
	public void OnGameOver()
	{



		dallenexFaceBox.renderer.enabled = false;
		Destroy(charFace);
 
	}
}
