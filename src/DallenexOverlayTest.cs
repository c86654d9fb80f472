/*
 * Test window with two buttons: releasing one opens the overlay, releasing the other profiles
 * textures at once and starts a loop that profiles again every five seconds. Handlers are attached
 * in OnEnable and detached in OnDisable.
 */
using UnityEngine;
using System.Collections;

public class DallenexOverlayTest : Window {

    //test buttons
    public InputElement dallenexBtn;
    public InputElement textureProfilerBtn;

    void OnEnable() {
        dallenexBtn.inputAction += OpenDallenex;
        textureProfilerBtn.inputAction += UpdateTextureProfiler;
    }

    void OnDisable() {
        dallenexBtn.inputAction -= OpenDallenex;
        textureProfilerBtn.inputAction -= UpdateTextureProfiler;
    }

    void OpenDallenex(InputElement element, InputElement.InputAction action, IInput input) {
        if (action == InputElement.InputAction.UP) {
            DallenexOverlay.Open();
        }
    }

    void UpdateTextureProfiler(InputElement element, InputElement.InputAction action, IInput input) {
        if (action == InputElement.InputAction.UP) {
            print("UpdateTextureProfiler Button pressed and coroutine started");
            TextureProfiler.GetInstance().Profile();
            // Started by string name, so renaming UpdateTextureProfilerIE means changing this
            // string; every release starts another loop.
            StartCoroutine("UpdateTextureProfilerIE");
        }
    }

    IEnumerator UpdateTextureProfilerIE() {
        while(true) {
            // The first repeat comes five seconds after the immediate profile above, and the loop
            // never exits on its own.
            yield return new WaitForSeconds(5);
            TextureProfiler.GetInstance().Profile();
        }
    }
}
