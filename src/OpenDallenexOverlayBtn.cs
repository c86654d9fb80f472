/*
 * Opens the overlay when the linked input element is clicked, listening only while this component
 * is enabled.
 */
using UnityEngine;

public class OpenDallenexOverlayBtn : MonoBehaviour
{
	public InputElement btn;
	
	void OnEnable() 
	{
		btn.inputAction += OpenDallenex;
	}
	
	void OnDisable() 
	{
		btn.inputAction -= OpenDallenex;
	}
	
	public void OpenDallenex(InputElement element, InputElement.InputAction action, IInput input) 
	{
		// Any other input action is ignored.
		if (action == InputElement.InputAction.Click) {
			DallenexOverlay.Open();
		}
	}
}
