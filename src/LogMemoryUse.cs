/*
 * Starts two endless coroutines in Start; DebugTypes refills the materials array with every loaded
 * Material on each frame.
 */
using UnityEngine;
using System.Collections;

public class LogMemoryUse : StaticScript 
{
	Texture[] textures;
	Material[] materials;
	
	// Use this for initialization
	void Start () 
	{
		StartCoroutine("LogMemoryUseIE");
		StartCoroutine("DebugTypes");
	}
	
	IEnumerator LogMemoryUseIE()
	{
		while (true)
		{
			yield return new WaitForSeconds(1);
		}
	}
	
	IEnumerator DebugTypes()
	{
		while (true)
		{
			// FindObjectsOfTypeAll also returns loaded assets that are not in the scene, and this
			// scan repeats every frame.
			materials = Resources.FindObjectsOfTypeAll(typeof(Material)) as Material[];
			
			foreach (Material m in materials)
			{
			}
			
			yield return null;
		}
	}
	
}
