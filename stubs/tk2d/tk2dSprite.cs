// Stand-in for the 2D Toolkit renderer's sprite component (renderer not rebuilt): keeps state only.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public Vector3 scale = new Vector3(1, 1, 1);
	public int spriteId;

	// One id per sprite name, the same for every sprite, in the order the names are first asked for.
	private static Dictionary<string, int> spriteIds = new Dictionary<string, int>();

	public int GetSpriteIdByName(string name)
	{
		int id;
		if (!spriteIds.TryGetValue(name, out id))
		{
			id = spriteIds.Count;
			spriteIds[name] = id;
		}
		return id;
	}
}
