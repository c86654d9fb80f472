/*
 * Init only logs a line; TryTriggerAlert passes an alert's title, message and buttons unchanged to
 * EtceteraBinding.
 */
using UnityEngine;

public static class Alerts
{
	public static void Init()
	{
		Debug.Log("Alerts ready");
	}

	public static void TryTriggerAlert(AlertGroupDefinition alert)
	{
		EtceteraBinding.showAlertWithTitleMessageAndButtons(alert.title, alert.message, alert.buttons);
	}
}
