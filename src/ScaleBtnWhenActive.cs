/*
 * Shrinks a child transform while its button is pressed and restores it on release or pointer
 * exit. OnEnable subscribes to the button's input and the overlay visibility event and OnDisable
 * removes both; presses are ignored while the overlay is open, and buttons other than shop ones
 * ignore presses while the main menu shows shop or options screens.
 */
using UnityEngine;

public class ScaleBtnWhenActive : MonoBehaviour {

	public float buttonScaleWhenPressed = 0.9f;
	public InputElement button;
	private Vector3 childStartScale;
	public Transform childToScale;
	public bool dallenexWindowOpen;
	public bool shopButton;
	public bool dialogButtons;
	public MainMenuWindowNew mainMenuWindowNew;
	
	
	void Awake(){
		if (childToScale){
			// Captured once, so any later change to the child's scale is overwritten on release.
			childStartScale = childToScale.localScale;
		}
		button = GetComponent<InputElement>();
	}
	
	void Start(){
		//only needed on the buttons that are affected by the current menu screen becoming inactive
		mainMenuWindowNew = WindowManager.defaultManager.getWindowOfType<MainMenuWindowNew>();
	}
	
	void OnEnable(){
		button.inputAction += Scale;
		DallenexOverlay.onVisibilityChanged += DallenexVisChange;
	}
	
	void OnDisable(){
		button.inputAction -= Scale;
		DallenexOverlay.onVisibilityChanged -= DallenexVisChange;
	}
	
	void DallenexVisChange(bool isOpen){
		dallenexWindowOpen = isOpen;
	}
	
	void Scale(InputElement element, InputElement.InputAction action, IInput input){
		if (action == InputElement.InputAction.DOWN && dallenexWindowOpen == false){
			if (mainMenuWindowNew != null && shopButton == false && (mainMenuWindowNew.showingShopScreens == true || mainMenuWindowNew.showingOptionsScreen == true)){
				return;
			}
			if (childToScale){
				// With the default 0.9, a child at scale 1 shrinks to 0.9.
				childToScale.localScale = new Vector3(childStartScale.x*buttonScaleWhenPressed,childStartScale.y*buttonScaleWhenPressed,childStartScale.z*buttonScaleWhenPressed);
			}
		}
		
		if (action == InputElement.InputAction.OUT || action == InputElement.InputAction.UP){
			if (childToScale){
				childToScale.localScale = new Vector3(childStartScale.x,childStartScale.y,childStartScale.z);
			}
		}
	}
}
