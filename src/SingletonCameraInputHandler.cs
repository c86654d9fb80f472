using UnityEngine;

public class SingletonCameraInputHandler : CameraInputHandler
{
	private static SingletonCameraInputHandler _instance;

	public static SingletonCameraInputHandler instance
	{
		get
		{
			// Made on first use and kept across level loads; made again if it was destroyed.
			if (_instance == null)
			{
				_instance = new GameObject("SingletonCameraInputHandler").AddComponent<SingletonCameraInputHandler>();
				_instance.gameObject.AddComponent<StaticScript>();
			}
			return _instance;
		}
	}
}
