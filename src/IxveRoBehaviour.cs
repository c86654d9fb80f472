using UnityEngine;

/// <summary>
/// Calls OnGotValidDefintion once, as soon as it is enabled with a valid definition.
/// </summary>
public class IxveRoBehaviour : MonoBehaviour
{
	public IxveroItem definition;

	private bool gotValidDefinition = false;

	protected virtual void OnEnable()
	{
		CheckDefinition();
	}

	protected virtual void OnDisable()
	{
	}

	protected void Update()
	{
		CheckDefinition();
	}

	protected virtual void OnGotValidDefintion()
	{
	}

	void CheckDefinition()
	{
		if (!gotValidDefinition && definition != null && definition.IsValid())
		{
			gotValidDefinition = true;
			OnGotValidDefintion();
		}
	}
}
