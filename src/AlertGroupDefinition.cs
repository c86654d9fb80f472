/// <summary>
/// Fills one alert's name, title, message and button labels from a JSON object; keys that are
/// absent keep their empty defaults.
/// </summary>
public class AlertGroupDefinition : IJSONEntity
{
	public string name = string.Empty;
	public string title = string.Empty;
	public string message = string.Empty;
	public string[] buttons = new string[0];

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("name", ref name);
		json.Get("title", ref title);
		json.Get("message", ref message);
		json.Get("buttons", ref buttons);
	}
}
