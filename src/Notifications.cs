/*
 * Init only writes a log line; nothing is scheduled.
 */
using UnityEngine;

public static class Notifications
{
	public static void Init()
	{
		Debug.Log("Notifications: nothing to schedule");
	}
}
