using UnityEngine;

/// <summary>
/// Opens the address of "url" remote actions while enabled.
/// </summary>
public class DefaultURLRemoteActionHandler : MonoBehaviour
{
	void OnEnable()
	{
		RemoteActionManager.RegisterHandler("url", HandleURLAction);
	}

	void OnDisable()
	{
		RemoteActionManager.UnregisterHandler("url", HandleURLAction);
	}

	void HandleURLAction(RemoteAction action)
	{
		Application.OpenURL(action.url);
	}
}
