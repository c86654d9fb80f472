using UnityEngine;

public class InputElement : MonoBehaviour
{
	public enum InputAction
	{
		DOWN,
		UP,
		OUT,
		NORMAL,
		Click
	}

	public delegate void InputActionHandler(InputElement element, InputAction action, IInput input);

	public event InputActionHandler inputAction;

	private PointerInput touch;

	/// <summary>
	/// The engine's hit test hands a touch found over this element here: DOWN when pressed, UP when
	/// released, OUT when it leaves. A release raises UP, NORMAL and then Click if it stayed near
	/// the press. A release or leave without a press here is ignored.
	/// </summary>
	public void Touch(InputAction phase, Vector3 position)
	{
		if (!enabled || !gameObject.active)
		{
			return;
		}

		if (phase == InputAction.DOWN)
		{
			touch = new PointerInput(position);
			Send(InputAction.DOWN, touch);
		}
		else if (touch != null && (phase == InputAction.UP || phase == InputAction.OUT))
		{
			PointerInput released = touch;
			touch = null;
			released.MoveTo(position);

			if (phase == InputAction.OUT)
			{
				Send(InputAction.OUT, released);
				return;
			}
			Send(InputAction.UP, released);
			Send(InputAction.NORMAL, released);
			if (released.IsConsideredClick())
			{
				Send(InputAction.Click, released);
			}
		}
	}

	private void Send(InputAction action, IInput input)
	{
		if (inputAction != null)
		{
			inputAction(this, action, input);
		}
	}
}
