/*
 * Sets both text meshes to smallScale when the first one's text is longer than
 * maxCharsForNormalScale, otherwise to normalScale.
 */
using UnityEngine;

public class ResizeText : MonoBehaviour {
	
	public int maxCharsForNormalScale;
	public Vector3 smallScale;
	public Vector3 normalScale;
	
	public tk2dTextMesh text;
	public tk2dTextMesh text2;
	
	public void ResizeCheck() 
	{
		// A length equal to the limit keeps the normal scale.
		if (text.text.Length > maxCharsForNormalScale)
		{
			text.scale = smallScale;
			text2.scale = smallScale;
		}
		else
		{
			text.scale = normalScale;
			text2.scale = normalScale;
		}
	}
}
