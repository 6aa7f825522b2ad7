using UnityEngine;

/// <summary>
/// A component that notifies pool spawn handlers when the object appears in a scene.
/// This handles cases where pooled objects are placed in scenes directly
/// and still need to receive the spawn event.
/// </summary>
public class ScenePoolObject : MonoBehaviour
{
    /// <summary>
    /// Passing true includes inactive children, so handlers on disabled objects below this one are
    /// also notified.
    /// </summary>
    void Awake()
    {
        // Fire the spawn event when this object appears in a scene
        foreach (var spawnHandle in GetComponentsInChildren<IPoolSpawn>(true))
            spawnHandle.OnSpawned();
    }
}
