using UnityEngine;

/// <summary>
/// Marker component that identifies prefabs intended for pooling
/// </summary>
[DisallowMultipleComponent]
internal sealed class PoolPrefabMarker : MonoBehaviour
{
}
