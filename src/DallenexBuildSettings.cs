/// <summary>
/// Holds the dallenex project id, instance id and key that BuildSettings fills.
/// </summary>
public class DallenexBuildSettings
{
	public string projectId = string.Empty;
	public string instanceId = string.Empty;
	public string key = string.Empty;
}
