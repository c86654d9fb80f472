/*
 * Declares a parameterless button-press event and its delegate type, with empty enable and disable
 * hooks.
 */
using UnityEngine;

public class MyButton : MonoBehaviour
{
    public event GameDelegate ButtonPressedEvent;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public delegate void GameDelegate();
}
