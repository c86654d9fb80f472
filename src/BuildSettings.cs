/// <summary>
/// Reads projectKey and the dallenex project id, instance id and key from flat top-level JSON keys;
/// absent keys stay empty.
/// </summary>
public class BuildSettings : IJSONEntity
{
	public string projectKey = string.Empty;
	public DallenexBuildSettings dallenex = new DallenexBuildSettings();

	public void PopulateFromJSON(JSONWrapper json)
	{
		json.Get("projectKey", ref projectKey);
		json.Get("dallenexProjectId", ref dallenex.projectId);
		json.Get("dallenexInstanceId", ref dallenex.instanceId);
		json.Get("dallenexKey", ref dallenex.key);
	}
}
