using UnityEngine;

public class ScoreRepositioner : MonoBehaviour {

	public tk2dTextMesh textMesh;
	public GameObject parentGo;
	public GameObject textGo;
	public Transform fourCharPos;
	public Transform fiveCharPos;
	public Transform sixCharPos;
	public float scaleForFiveChars;
	
	/// <summary>
	/// Moves the text to an anchor chosen by current text length. Lengths other than 4, 5 or 6
	/// leave the position unchanged.
	/// </summary>
	public void ChangeTextSizeAndPos () {
		if (textMesh.text.Length == 4){
			textGo.transform.position = fourCharPos.position;
		} else if (textMesh.text.Length == 5){
			textGo.transform.position = fiveCharPos.position;
		} else if (textMesh.text.Length == 6){
			textGo.transform.position = sixCharPos.position;
		}
	}
	
}
