/*
 * Keeps its GameObject, with all its components, through every level load once Awake has run.
 */
using UnityEngine;

public class StaticScript : MonoBehaviour
{
	protected virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
