using UnityEngine;

/// <summary>
/// Turns the engine's pointer into DOWN and UP for the whole screen, with no element.
/// </summary>
public class CameraInputHandler : MonoBehaviour
{
	public event InputElement.InputActionHandler inputAction;

	private PointerInput touch;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			touch = new PointerInput(Input.mousePosition);
			Send(InputElement.InputAction.DOWN);
		}
		else if (touch != null)
		{
			touch.MoveTo(Input.mousePosition);
		}

		if (touch != null && Input.GetMouseButtonUp(0))
		{
			Send(InputElement.InputAction.UP);
			touch = null;
		}
	}

	private void Send(InputElement.InputAction action)
	{
		if (inputAction != null)
		{
			inputAction(null, action, touch);
		}
	}
}
