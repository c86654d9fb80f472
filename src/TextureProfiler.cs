/*
 * Logs how many textures Unity has loaded and each one's name, including assets outside any scene,
 * through one shared instance made on first request.
 */
using UnityEngine;

public class TextureProfiler
{
	private static TextureProfiler instance;

	public static TextureProfiler GetInstance()
	{
		if (instance == null)
		{
			instance = new TextureProfiler();
		}
		return instance;
	}

	public void Profile()
	{
		Object[] textures = Resources.FindObjectsOfTypeAll(typeof(Texture));
		Debug.Log("TextureProfiler: " + textures.Length + " textures loaded");
		foreach (Object texture in textures)
		{
			Debug.Log("TextureProfiler: " + texture.name);
		}
	}
}
