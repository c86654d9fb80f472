/*
 * Passes presses from the InputElement on the same GameObject on to a parameterless
 * GameOverButtonPressedEvent. It subscribes while enabled and unsubscribes while disabled, reacts
 * only to DOWN, and logs instead when nobody listens.
 */
using UnityEngine;

public class MyGameOverButton : MonoBehaviour
{
    public event GameDelegate GameOverButtonPressedEvent;

    private void OnEnable()
    {
        // GetComponent needs an InputElement on this GameObject; without one this line throws.
        base.GetComponent<InputElement>().inputAction += this.HandleinputAction;
    }

    private void OnDisable()
    {
        base.GetComponent<InputElement>().inputAction -= this.HandleinputAction;
    }

    private void HandleinputAction(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.DOWN)
        {
            // The null check avoids a NullReferenceException when no listener is attached.
            if (this.GameOverButtonPressedEvent != null)
            {
                this.GameOverButtonPressedEvent();
            }
            else
            {
                print("GameOverButtonPressedEvent is null");
            }
        }
    }

    public delegate void GameDelegate();
}
