/*
 * Tracks its definition once it becomes valid, then removes itself.
 */
using UnityEngine;

public class IxveroImpression : IxveRoBehaviour {
    protected override void OnGotValidDefintion()
    {
        base.OnGotValidDefintion();
        Ixvero.Track(definition);
        Destroy(this);
    }
}
