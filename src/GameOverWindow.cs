/*
 * Loads the "StartScene" main menu when its game-over button fires. Global camera input is
 * disabled during the load, then this window closes itself and re-enables input once the menu
 * window arrives.
 */
using UnityEngine;

public class GameOverWindow : Window
{

	public MyGameOverButton myGameOverButton;

	// Use this for initialization
	void Awake()
	{

	}

    void OnEnable()
    {
        myGameOverButton.GameOverButtonPressedEvent += LoadStartScene;

    }
    void OnDisable()
    {
        myGameOverButton.GameOverButtonPressedEvent -= LoadStartScene;

    }

    public void LoadStartScene()
    {
        GlobalCameraInputHandler.SetEnabled(false);
        LoadWindow<MainMenuWindow>("StartScene", OnMenuWindowLoaded);
    }

    void OnMenuWindowLoaded(MainMenuWindow window)
    {
        Close();
        GlobalCameraInputHandler.SetEnabled(true);
    }
}
