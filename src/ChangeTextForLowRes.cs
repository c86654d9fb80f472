/*
 * On screens narrower than 700 pixels, switches this text to a smaller font, scale and material,
 * recolours it and can move it; wider screens keep it unchanged.
 */
using UnityEngine;

public class ChangeTextForLowRes : MonoBehaviour 
{
	public tk2dTextMesh textMesh;
	public tk2dFontData fontSmaller;
	public Material mat;
	public float spacing;
	public float scale = 7;
	public bool brown = true;
	
	public Transform posToMoveto;

	// Use this for initialization
	void Start () 
	{	
		if (Screen.width < 700)
		{
			// Replaces whatever textMesh was set in the inspector with the one on this object.
			textMesh = gameObject.GetComponent<tk2dTextMesh>();
		
			textMesh.scale = new Vector3(scale, scale, scale);
			textMesh.font = fontSmaller;	
			textMesh.lineSpacing = -0.03f;
			renderer.material = mat;
			
			if (brown)
			{
				textMesh.color = new Color(0.464f, 0.265f, 0.067f, 1);
			}
			else
			{
				textMesh.color = new Color(1, 1, 1, 1);
			}
			
			// A spacing of zero keeps the font's existing spacing.
			if (spacing != 0)
			{
				textMesh.spacing = spacing;
			}
		
			// Commit applies the changed font, scale, colour and spacing to the mesh.
			textMesh.Commit();
			
			if (posToMoveto)
			{
				transform.position = posToMoveto.position;
			}
			
		}
	}
	
}
