/*
 * Raises ScreenTouchedEvent for each touch-down reported by the shared camera input handler, and
 * listens only while enabled.
 */
using UnityEngine;

public class JumpButton : MonoBehaviour {
	
	public event ScreenTouchedDelegate ScreenTouchedEvent;	
	public delegate void ScreenTouchedDelegate();
	
	void OnEnable() {
		SingletonCameraInputHandler.instance.inputAction += HandleScreenTouchInput;
	}

	void OnDisable() {
		SingletonCameraInputHandler.instance.inputAction -= HandleScreenTouchInput;
	}
	
	void HandleScreenTouchInput(InputElement element, InputElement.InputAction action, IInput input) {
		if (action == InputElement.InputAction.DOWN) {
			// Null means no listener is attached; nothing is raised then and a message is logged
			// instead.
			if(ScreenTouchedEvent != null) {
				ScreenTouchedEvent();
			}
			else {
				print("ButtonPressedEvent is null");
			}
		}
	}
}
