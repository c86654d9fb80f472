/// <summary>
/// Keeps the whole settings JSON in data, which the Default setting types and the alert lookup
/// query by key, and copies out three enable flags plus the more-games type and URL.
/// </summary>
public class GameSettingsDefinition : IJSONEntity
{
	public JSONWrapper data = new JSONWrapper(string.Empty);

	public bool ixveroEnabled = false;
	public bool tapJoyEnabled = false;
	public bool chartboostEnabled = false;
	public string moreGamesType = string.Empty;
	public string moreGamesURL = string.Empty;

	public void PopulateFromJSON(JSONWrapper json)
	{
		data = json;
		json.Get("ixveroEnabled", ref ixveroEnabled);
		json.Get("tapJoyEnabled", ref tapJoyEnabled);
		json.Get("chartboostEnabled", ref chartboostEnabled);
		json.Get("moreGamesType", ref moreGamesType);
		json.Get("moreGamesURL", ref moreGamesURL);
	}
}
