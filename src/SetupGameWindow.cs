/*
 * When this component starts, it asks the assigned GameWindow to set itself up, once.
 */
using UnityEngine;

public class SetupGameWindow : MonoBehaviour
{
    public GameWindow gameWindow;

    private void Start()
    {
        this.gameWindow.SetupGameWindow();
    }
}
