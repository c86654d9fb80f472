/// <summary>
/// Holds an action's type, which selects its handler, and a URL.
/// </summary>
public class RemoteAction
{
	public string type;
	public string url;
}
