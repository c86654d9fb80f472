/*
 * Quits the application when its InputElement reports a NORMAL action that the input counts as a
 * click; any other action or input is ignored.
 */
using UnityEngine;

public class QuitButton : MonoBehaviour
{
	public InputElement button;
	private void OnEnable()
	{
		button.inputAction += HandleInputAction;
	}

	private void OnDisable()
	{
		button.inputAction -= HandleInputAction;
	}

	private void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input)
	{
		if (action != InputElement.InputAction.NORMAL || !input.IsConsideredClick())
			return;

		Application.Quit();
	}
}
