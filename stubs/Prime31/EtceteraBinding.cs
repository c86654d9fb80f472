// Stand-in for the Prime31 Etcetera plugin's native dialogs (no device): prints the alert it would show.
using UnityEngine;

public static class EtceteraBinding
{
	public static void showAlertWithTitleMessageAndButtons(string title, string message, string[] buttons)
	{
		EngineHost.Print("Etcetera: alert " + title + " | " + message + " [" + string.Join(", ", buttons) + "]");
	}
}
