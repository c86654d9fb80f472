/*
 * Hosts tracking coroutines and, while enabled, sends a newSession event whenever SessionHandler
 * reports a new session.
 */
using UnityEngine;

public class IxveroIO : StaticScript {

    void OnEnable()
    {
        SessionHandler.Init();
        SessionHandler.onNewSession += OnFocus;
    }

    void OnDisable()
    {
        SessionHandler.onNewSession -= OnFocus;
    }

    public void OnFocus() {
        Ixvero.FindAndTrack("newSession");
    }
}
