/*
 * Pool internals: a handle pairing a pooled GameObject with its instance id, and a typed pool that
 * preloads instances and empties the pool of an object's prefab.
 */
using UnityEngine;

public static partial class PoolManager
{
    private readonly struct PoolHandle
    {
        public readonly GameObject GameObject;
        public readonly int InstanceId;

        public PoolHandle(GameObject gameObject)
        {
            GameObject = gameObject;
            InstanceId = gameObject.GetInstanceID();
        }
    }

    private sealed partial class Pool<T>
    {
        /// <summary>
        /// Casts through Object so a preload made with another type parameter reaches this pool's
        /// typed overload.
        /// </summary>
        public override void PreloadInstance<TPreload>(TPreload prefab, bool isPinned) => PreloadInstance((T)(Object)prefab, isPinned);

        public void ClearPoolForObject(T obj)
        {
            // Maps an instance to its prefab by its GameObject's instance id; an object that is
            // not a known instance is treated as the prefab itself.
            var prefab = _prefabs.TryGetValue(GetGameObject(obj).GetInstanceID(), out var found) ? found : obj;
            if (!_lists.TryGetValue(prefab.GetInstanceID(), out var pool)) return;

            // Walks backwards so RemoveAt does not shift entries still to be visited; pinned
            // preloaded objects are kept, and every other entry is cleaned up and destroyed.
            for (var i = pool.Count - 1; i >= 0; i--)
            {
                var gameObject = pool[i].GameObject;
                if (_pinnedPreloadedObjects.Contains(gameObject.GetInstanceID())) continue;
                pool.RemoveAt(i);
                CleanupDestroyedObject(gameObject);
                Object.Destroy(gameObject);
            }
        }
    }
}
