/*
 * Shows target only while the player has not rated the game and once bestScore reaches 1000. A
 * click opens a store page and stores HasRatedUs as 1.
 */
using UnityEngine;

public class RateUsButton : MonoBehaviour
{
	public GameObject target;
	public InputElement input;


		private void OnEnable()
		{

			input.inputAction += HandleInputAction;
		}
		
		private void OnDisable()
		{

			input.inputAction -= HandleInputAction;
		}
		
		private void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input)
		{		
			// The input here is the handler's parameter, which hides the field with the same name.
			if (action != InputElement.InputAction.NORMAL || !input.IsConsideredClick())
				return;
			
			RateNow();
		}

	void RateNow()
	{
		Application.OpenURL("market://details?id=com.renrorel.voodoorun");
		PlayerPrefs.SetInt("HasRatedUs", 1);

	}

	void Update()
	{
		// Checked every frame, so target appears as soon as the prefs change; a bestScore of 999.5
		// keeps it hidden.
		target.SetActive(PlayerPrefs.GetInt("HasRatedUs", 0) == 0 && PlayerPrefs.GetFloat("bestScore", 0f) >= 1000f);
	}
}
