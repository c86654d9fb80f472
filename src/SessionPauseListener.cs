/// <summary>
/// Kept across level loads; coming back from a pause starts a new session.
/// </summary>
public class SessionPauseListener : StaticScript
{
	void OnApplicationPause(bool paused)
	{
		if (!paused)
		{
			SessionHandler.StartNewSession();
		}
	}
}
