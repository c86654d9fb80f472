using System.Collections.Generic;

public static class GameSettingsDefinitionAlertExtension
{
	/// <summary>
	/// The first alert in the "alerts" list with this name; false, leaving definition untouched,
	/// when there is none.
	/// </summary>
	public static bool GetAlert(this GameSettingsDefinition settings, ref AlertGroupDefinition definition, string name)
	{
		List<AlertGroupDefinition> alerts = new List<AlertGroupDefinition>();

		if (!settings.data.Get<AlertGroupDefinition>("alerts", ref alerts))
		{
			return false;
		}

		foreach (AlertGroupDefinition alert in alerts)
		{
			if (alert.name == name)
			{
				definition = alert;
				return true;
			}
		}

		return false;
	}
}
