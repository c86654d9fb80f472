/*
 * Sends its tracking definition on the first release of the attached InputElement, then removes
 * itself so later presses send nothing. The input handler is hooked in OnEnable and unhooked in
 * OnDisable.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[RequireComponent(typeof(InputElement))]
public class IxveroButton : IxveRoBehaviour {
    private InputElement input;

    void Awake() {
        input = GetComponent<InputElement>();
    }


    protected override void OnEnable() {
            base.OnEnable();
            input.inputAction += HandleInputAction;
    }
    
    void HandleInputAction(InputElement element, InputElement.InputAction action, IInput input) {
        if (action == InputElement.InputAction.UP) {
            Ixvero.Track(definition);
            Destroy(this);
        }
    }
    
    protected override void OnDisable() {
            base.OnDisable();
            input.inputAction -= HandleInputAction;
        }

}
