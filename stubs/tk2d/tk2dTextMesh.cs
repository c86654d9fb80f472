// Stand-in for the 2D Toolkit renderer's text mesh component (renderer not rebuilt): keeps state only.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = new Color(1, 1, 1, 1);
	public Vector3 scale = new Vector3(1, 1, 1);
	public tk2dFontData font;
	public float spacing;
	public float lineSpacing;

	// How many times the mesh would have been rebuilt.
	public int commitCount;

	public void Commit()
	{
		commitCount++;
	}
}
