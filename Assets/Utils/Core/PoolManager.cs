using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Reflection;
using UnityEngine.Pool;
using UnityEngine.Scripting;
using ZLinq;
using Object = UnityEngine.Object;

public static partial class PoolManager
{
    /// <summary>
    /// Maps an instance GameObject id to the pool that created it. Keys are only ever instance ids,
    /// in use or idle, never prefab ids.
    /// </summary>
    private static readonly Dictionary<int, Pool> Pools = new(capacity: 32);
    /// <summary>
    /// One pool per generic type, added by the Pool&lt;T&gt; constructor the first time
    /// Pool&lt;T&gt;.Instance is touched.
    /// </summary>
    private static readonly Dictionary<Type, Pool> PoolByType = new(capacity: 32);

    private static bool _isQuitting;

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void Init()
    {
        Application.quitting += OnApplicationQuitting;
        SceneManager.sceneUnloaded += OnSceneUnloaded;
    }

    private static void OnApplicationQuitting()
    {
        // Set before Clear, so each pool's ClearPool returns early and shutdown only resets the
        // registries instead of destroying objects.
        _isQuitting = true;
        Clear();
    }

    private static void OnSceneUnloaded(Scene scene)
    {
        if (_isQuitting) return;
        // Snapshot, because clearing a scene removes ids from Pools while it would be walked.
        foreach (var pool in Pools.Values.ToArray())
        {
            pool.ClearPoolInScene(scene);
        }
    }

    public static T Get<T>(T prefab, Transform parent = null) where T : Object
    {
        if (prefab is null) throw new ArgumentNullException(nameof(prefab));
        var prefabGameObject = GetGameObject(prefab);
        // Objects that are neither GameObject nor Component cannot be pooled.
        if (prefabGameObject is null) throw new ArgumentException("Prefab must be a GameObject or Component");

        // Space.Self with the prefab's own local pose, so the instance sits under parent as the
        // prefab was laid out.
        var result = Pool<T>.Instance.Get(prefab, prefabGameObject.transform.localPosition, prefabGameObject.transform.localRotation, parent, Space.Self);
        var resultGameObject = GetGameObject(result);
        resultGameObject.transform.SetLocalPositionAndRotation(prefabGameObject.transform.localPosition, prefabGameObject.transform.localRotation);
        // Pool<T>.Get never touches scale, and a reused instance keeps whatever scale it had when
        // released.
        resultGameObject.transform.localScale = prefabGameObject.transform.localScale;
        return result;
    }

    /// <summary>
    /// Get an instance of a prefab from the pool. 
    /// prefab의 localPosition, localRotation를 무시하고 지정된 위치와 회전값을 사용합니다.
    /// </summary>
    /// <param name="prefab">The Instance binded to an actual or potential prefab.</param>
    /// <param name="position">The position of the instance.</param>
    /// <param name="rotation">The rotation of the instance.</param>
    /// <param name="parent">The parent of the instance.</param>
    /// <typeparam name="T">The component of instance to get.</typeparam>
    /// <returns>An instance of the prefab.</returns>
    public static T Get<T>(T prefab, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
    {
        if (prefab is null) throw new ArgumentNullException(nameof(prefab));
        return Pool<T>.Instance.Get(prefab, position, rotation, parent, Space.World);
    }

    /// <summary>
    /// Tha instance get from pool is set unactive and then return to the pool.
    /// If the given instance is not from the pool, it will be destroyed.
    /// If the pool manager is quitting, the given instance will be destroyed.
    /// </summary>
    /// <param name="obj">The instance to release.</param>
    /// <typeparam name="T">The component of instance to release.</typeparam>
    public static void Release<T>(T obj) where T : Object
    {
        // During shutdown the registries are bypassed and the object is destroyed directly.
        if (_isQuitting)
        {
            GameObject.Destroy(obj);
            return;
        }
        if (obj is null) return;

        var gameObject = GetGameObject(obj);
        if (gameObject is null) return;

        var poolable = new PoolHandle(gameObject);

        // An id missing from Pools is not registered with any pool, so Pool<GameObject> treats it
        // as foreign: despawn callbacks run and the object is destroyed.
        if (Pools.TryGetValue(poolable.InstanceId, out var pool)) pool.Release(poolable);
        else Pool<GameObject>.Instance.Release(gameObject);
    }

    /// <summary>
    /// Determines whether an object is managed by the pool system.
    /// </summary>
    /// <param name="gameObject">The GameObject to check.</param>
    public static bool IsManagedByPool(GameObject gameObject)
    {
        // Destroyed objects test false here; prefab assets are never keys, so a prefab also gives
        // false.
        return gameObject && Pools.ContainsKey(gameObject.GetInstanceID());
    }

    /// <summary>
    /// Determines whether a component or GameObject is managed by the pool system.
    /// </summary>
    /// <param name="componentOrGameObject">The component or GameObject to check.</param>  
    public static bool IsManagedByPool<T>(T componentOrGameObject) where T : Object
    {
        var gameObject = GetGameObject(componentOrGameObject);
        return gameObject is not null && IsManagedByPool(gameObject);
    }

    /// <summary>
    /// Release the instance with delay.
    /// </summary>
    /// <param name="obj">The instance to release.</param>
    /// <param name="delay">The delay in seconds before the instance is released.</param>
    /// <typeparam name="T">The type of instance to release.</typeparam>
    public static void Release<T>(T obj, float delay) where T : Object
    {
        if (obj is null)
            return;

        // Zero or a negative delay releases at once.
        if (delay <= 0)
        {
            Release(obj);
            return;
        }

        var gameObject = GetGameObject(obj);
        if (gameObject is null)
            return;

        DelayedReleaseAsync(new PoolHandle(gameObject), delay).Forget();
    }

    private static async UniTaskVoid DelayedReleaseAsync(PoolHandle handle, float delay)
    {
        // Scaled time in Update, so a time scale of zero holds the release back.
        await UniTask.Delay(TimeSpan.FromSeconds(delay), false, PlayerLoopTiming.Update);
        // Skipped if the object was destroyed or already returned during the wait, so its despawn
        // callbacks do not run a second time.
        if (handle.GameObject != null && !IsPooled(handle.GameObject)) Release(handle.GameObject);
    }


    /// <summary>
    /// Preload instances in the pool.
    /// </summary>
    /// <param name="prefab">The Instance binded to an actual or potential prefab."</param>
    /// <param name="count">The number of instances to preload.</param>
    /// <param name="isPinned">If true, the preloaded instance will not be destroyed during Clear() operation and will be kept in the pool.</param>
    /// <typeparam name="T">The component of instance to preload.</typeparam>
    public static void Preload<T>(T prefab, int count, bool isPinned) where T : Object
    {
        if (prefab is null) throw new ArgumentNullException(nameof(prefab));
        // A non-positive count does nothing.
        if (count <= 0) return;
        var pool = Pool<T>.Instance;
        for (var i = 0; i < count; i++)
        {
            // Each call instantiates one inactive instance and lists it as idle.
            pool.PreloadInstance(prefab, isPinned);
        }
    }

    /// <summary>
    /// Preload instances in the pool.
    /// </summary>
    /// <param name="prefab">The Instance binded to an actual or potential prefab.</param>
    /// <param name="count">The number of instances to preload.</param>
    /// <param name="isPinned">If true, the preloaded instance will not be destroyed during Clear() operation and will be kept in the pool.</param>
    /// <param name="type">Type of the pool to preload. This should be same as the generic type of Pool where the instance is stored.</param>
    /// <typeparam name="T">The component of instance to preload.</typeparam>
    public static void Preload<T>(T prefab, int count, bool isPinned, Type type) where T : Object
    {
        if (prefab is null) throw new ArgumentNullException(nameof(prefab));
        if (count <= 0) return;

        // The pool is resolved by runtime type, so the instance lands in Pool<type> rather than
        // Pool<T>; Clear<T> only reaches it through that same type.
        if (!PoolByType.TryGetValue(type, out var pool))
        {
            try
            {
                // Reading the static Instance field runs Pool<type>'s initializer, whose
                // constructor registers it in PoolByType. A type outside the Object constraint
                // makes MakeGenericType throw, which the catch below logs.
                var instanceField = typeof(Pool<>).MakeGenericType(type).GetField(nameof(Pool<Component>.Instance),
                                        BindingFlags.Static | BindingFlags.Public);
                if (instanceField != null)
                    pool = instanceField.GetValue(null) as Pool;
                if (pool == null)
                {
                    Debug.LogError($"[PoolManager] Failed to get or create pool for type {type.Name}.");
                    return;
                }


            }
            catch (Exception ex)
            {
                Debug.LogError($"[PoolManager] Error while getting pool for type {type.Name}: {ex}");
                return;
            }
        }
        for (var i = 0; i < count; i++)
        {
            pool.PreloadInstance(prefab, isPinned);
        }
    }

    /// <summary>
    /// Clear all pool objects.
    /// </summary>
    public static void Clear()
    {
        var start = DateTime.Now;

        //이렇게 하는 이유는 foreach 순회 중에는 컬렉션의 항목을 수정할 수 없기 때문입니다.
        // 그래서 ReRegister할 풀들을 임시로 리스트에 담아두고, foreach 순회가 끝난 후에 ReRegister 합니다.
        var shouldReRegisterPools = CollectionPool<List<Pool>, Pool>.Get();
        try
        {
            // ClearPool destroys idle unpinned instances, then ClearInternal forgets every
            // unpinned id. Instances still in use are not destroyed but lose their registration,
            // so a later Release destroys them instead of pooling them.
            foreach (var pool in PoolByType.Values)
            {
                pool.ClearPool();
                pool.ClearInternal(); // 딕셔너리 클리어
                shouldReRegisterPools.Add(pool); // ReRegister 대기
            }
            // After these clears only each pool's own dictionaries still hold the pinned preloads;
            // ReRegister rebuilds both maps from them.
            Pools.Clear();
            PoolByType.Clear();

            foreach (var pool in shouldReRegisterPools)
                pool.ReRegister();
        }
        finally
        {
            CollectionPool<List<Pool>, Pool>.Release(shouldReRegisterPools);
        }

        GarbageCollector.CollectIncremental(0);

        Debug.Log($"[PoolManager] Clear all pool objects took {DateTime.Now - start}");
    }

    /// <summary>
    /// Clear all inactive objects in the pool.
    /// </summary>
    public static void ClearInactiveObjects()
    {
        var start = DateTime.Now;

        foreach (var pool in PoolByType.Values)
        {
            pool.ClearPoolInactiveObjects();
        }

        // Starts asset unloading without waiting for it to finish.
        Resources.UnloadUnusedAssets();
        GarbageCollector.CollectIncremental(0);

        Debug.Log($"[PoolManager] Clear inactive pool objects took {DateTime.Now - start}");

        Vacuum();
    }

    /// <summary>
    /// Remove entries from the internal pool lists where the underlying
    /// Unity objects have been destroyed.
    /// Logs the number of removed entries.
    /// </summary>
    public static void Vacuum()
    {
        var start = DateTime.Now;
        var removed = 0;

        foreach (var pool in PoolByType.Values)
        {
            removed += pool.VacuumDestroyedObjects();
        }

        Debug.Log($"[PoolManager] Vacuum removed {removed} destroyed objects, took {DateTime.Now - start}");
    }

    /// <summary>
    /// Clears pool objects for a given object.
    /// </summary>
    /// <param name="obj"></param>
    /// <typeparam name="T">Type of pooled object.</typeparam>
    public static void Clear<T>(T obj) where T : Object
    {
        if (obj is null) return;
        var gameObject = GetGameObject(obj);
        if (gameObject is null) return;
        var id = gameObject.GetInstanceID();
        // Only registered instances are keys, so passing a prefab asset returns here without
        // clearing anything.
        if (!Pools.TryGetValue(id, out var baseGenericPool))
        {
            return;
        }
        // The instance must live in Pool<T> exactly; one registered under another type's pool is
        // left alone.
        if (baseGenericPool is Pool<T> genericPool)
        {
            genericPool.ClearPoolForObject(obj);
        }
    }

    public static bool IsPooled<T>(T obj) where T : Object
    {
        if (obj is null) return false;
        var gameObject = GetGameObject(obj);
        if (gameObject is null) return false;

        var id = gameObject.GetInstanceID();

        // True only while the instance sits idle in its pool; an instance in use gives false.
        return Pools.ContainsKey(id) && Pools[id].IsPooled(gameObject);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static GameObject GetGameObject<T>(T obj) where T : Object
        => obj switch
        {
            // A type test only: a destroyed GameObject still matches, and any other Object type
            // yields null.
            GameObject go => go,
            Component component => component.gameObject,
            _ => null
        };

    /// <summary>
    /// Non-generic base so pools of every T can sit in the shared static maps.
    /// </summary>
    private abstract class Pool
    {
        public abstract Type Type { get; }

        public abstract void Release(PoolHandle handle);

        public abstract void ClearPoolInScene(Scene scene);

        public abstract void ClearPoolInactiveObjects();

        public abstract void ClearPool();
        public abstract void ClearPool(GameObject gameObject);

        public abstract Object FindById(int instanceId);

        public abstract bool IsPooled(GameObject gameObject);

        public abstract void PreloadInstance<TPreload>(TPreload prefab, bool isPinned) where TPreload : Object;
        /// <summary>
        /// Registry is lost after calling Clear, so we need to register it again.
        /// </summary>
        public abstract void ReRegister();

        internal abstract void ClearInternal(); // For full reset on Clear(), pinned preloads aside

        /// <summary>
        /// Remove destroyed pool object entries from this pool's internal lists.
        /// Returns the number of removed entries.
        /// </summary>
        public abstract int VacuumDestroyedObjects();
    }

    private sealed partial class Pool<T> : Pool where T : Object
    {
        public override Type Type => typeof(T);

        /// <summary>
        /// Created on first access to Pool&lt;T&gt;; the constructor then registers it in
        /// PoolByType.
        /// </summary>
        public static readonly Pool<T> Instance = new();

        /// <summary>
        /// Every map here is keyed by instance id, except _lists, which is keyed by prefab id and
        /// holds the idle instances.
        /// </summary>
        private readonly Dictionary<int, T> _components = new(capacity: DefaultCapacity);
        private readonly Dictionary<int, List<PoolItem>> _lists = new(capacity: DefaultCapacity / 2);
        private readonly Dictionary<int, IPoolSpawn[]> _spawnHandles = new(capacity: DefaultCapacity);
        private readonly Dictionary<int, IPoolDespawn[]> _despawnHandles = new(capacity: DefaultCapacity);
        /// <summary>
        /// Ids of instances currently idle; an id is absent while its instance is in use.
        /// </summary>
        private readonly HashSet<int> _pooledObjects = new(capacity: DefaultCapacity);
        private readonly Dictionary<int, T> _prefabs = new(capacity: DefaultCapacity / 2);
        private readonly HashSet<int> _pinnedPreloadedObjects = new(capacity: DefaultCapacity);

        private const int DefaultCapacity = 64;

        private Pool()
        {
            if (PoolByType.ContainsKey(typeof(T)))
            {
                Debug.LogError($"[PoolManager] Pool for type {typeof(T).Name} already exists.");
                return;
            }
            PoolByType[typeof(T)] = this;
        }

        public override void ReRegister()
        {
            if (!PoolByType.ContainsKey(typeof(T)))
            {
                PoolByType[typeof(T)] = this;
            }
            // After ClearInternal only pinned preload ids remain in _prefabs, so only they are
            // routed back through Pools.
            foreach (var id in _prefabs.Keys)
                Pools[id] = this;
        }

        internal override void ClearInternal()
        {
            // Pinned preloaded instances stay registered and in the pool.
            foreach (var id in _prefabs.Keys.Where(id => !_pinnedPreloadedObjects.Contains(id)).ToArray())
            {
                _components.Remove(id);
                _spawnHandles.Remove(id);
                _despawnHandles.Remove(id);
                _pooledObjects.Remove(id);
                _prefabs.Remove(id);
            }

            // Lists keep only pinned items; the emptied lists stay in _lists.
            foreach (var list in _lists.Values)
                list.RemoveAll(item => !_pinnedPreloadedObjects.Contains(item.GameObject.GetInstanceID()));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public T Get(T prefab, Vector3 position, Quaternion rotation, Transform parent = null, Space positionMode = Space.World)
        {
            var prefabId = prefab.GetInstanceID();

            // The per-prefab list is rented from CollectionPool and goes back when a scene or
            // inactive clear empties it.
            if (!_lists.TryGetValue(prefabId, out var pool))
            {
                // To reduce allocation
                pool = CollectionPool<List<PoolItem>, PoolItem>.Get();
                _lists.Add(prefabId, pool);
            }

            var instance = default(T);
            GameObject instanceGameObject = null;

            // Takes from the end, so the most recently released instance is reused first.
            while (pool.Count > 0)
            {
                var lastIndex = pool.Count - 1;
                var item = pool[lastIndex];

                pool.RemoveAt(lastIndex);
                instance = item.Object;
                instanceGameObject = item.GameObject;

                // `is not null` checks the reference, `!= null` also rejects a destroyed Unity
                // object.
                if (instanceGameObject is not null && instanceGameObject != null)
                {
                    try
                    {
                        var instanceTransform = instanceGameObject.transform;
                        instanceTransform.SetParent(parent, false);

                        // Moved to the end of its siblings so a reused UI element is drawn over
                        // them, as a new child would be.
                        if (instanceTransform is RectTransform)
                            instanceTransform.SetAsLastSibling();

                        if (positionMode == Space.Self)
                        {
                            instanceTransform.SetLocalPositionAndRotation(position, rotation);
                        }
                        else
                        {
                            instanceTransform.SetPositionAndRotation(position, rotation);
                        }
                    }
                    catch (MissingReferenceException)
                    {
                        // In case the object was destroyed - clean up
                        CleanupDestroyedObject(item.GameObject);
                        instanceGameObject = null; // Try next item
                        continue;
                    }
                    break;
                }
                else
                {
                    // remove all references to the destroyed object
                    if (item.GameObject is not null)
                        CleanupDestroyedObject(item.GameObject);
                    instanceGameObject = null; // Try next item
                }
            }

            // Covers both an empty list and a list that held only destroyed instances.
            if (instanceGameObject == null)
            {
                // Get new instance
                instance = parent is not null ? Object.Instantiate<T>(prefab, parent) : Object.Instantiate(prefab, position, rotation);
                instanceGameObject = GetGameObject(instance);

                if (instanceGameObject is not null)
                {
                    // With Space.Self and a parent, position and rotation are ignored for a new
                    // instance and the prefab's local pose stays.
                    if (parent is not null && positionMode == Space.World)
                    {
                        instanceGameObject.transform.SetPositionAndRotation(position, rotation);
                    }
                    // Registration marks the new instance idle; the removal below flips it to in
                    // use.
                    AddToManagedObject(prefab, instanceGameObject, instance);
                }
            }

            // Activate the instance and notify spawn handlers
            if (instanceGameObject is not null)
            {
                var id = instanceGameObject.GetInstanceID();
                var prefabGameObject = GetGameObject(prefab);
                // An inactive prefab yields an inactive instance, reused ones included, since
                // Release leaves them inactive.
                if (prefabGameObject is not null && prefabGameObject.activeSelf)
                {
                    instanceGameObject.SetActive(true);
                }

                // Runs for new and reused instances alike, after activation.
                if (_spawnHandles.TryGetValue(id, out var handles))
                {
                    foreach (var handle in handles)
                        handle.OnSpawned();
                }

                // Cleared last, so during OnSpawned the instance still counts as pooled and a
                // Release called from a handler is ignored.
                _pooledObjects.Remove(id);
            }

            return instance;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal void PreloadInstance(T prefab, bool isPinned)
        {
            var prefabId = prefab.GetInstanceID();

            if (!_lists.TryGetValue(prefabId, out var pool))
            {
                // To reduce allocation
                pool = CollectionPool<List<PoolItem>, PoolItem>.Get();
                _lists.Add(prefabId, pool);
            }

            // No parent: the instance appears at the prefab's pose in the active scene.
            var instance = Object.Instantiate(prefab);
            var instanceGameObject = GetGameObject(instance);

            if (instanceGameObject is null)
            {
                // If the instance is invalid, destroy it and skip
                Object.Destroy(instance);
                return;
            }

            // Prepare newly created instances
            AddToManagedObject(prefab, instanceGameObject, instance);
            // Deactivated after Instantiate, so Awake and OnEnable of an active prefab have
            // already run; OnSpawned is not called for preloads.
            instanceGameObject.SetActive(false);

            // Add the instance to the pool
            pool.Add(new PoolItem(instance));

            // Pinned instances survive Clear and ClearInactiveObjects, but scene cleanup unpins
            // and destroys them.
            if (isPinned)
                _pinnedPreloadedObjects.Add(instanceGameObject.GetInstanceID());
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void AddToManagedObject(T prefab, GameObject gameObject, T obj)
        {
            // Register the instance
            var gameObjectId = gameObject.GetInstanceID();
            _prefabs[gameObjectId] = prefab;
            _components[gameObjectId] = obj;

            // 캐시 밖에서 변경할 일은 없을테니 그냥 넣어놓는게 낫겠지?
            var spawnHandlesList = CollectionPool<List<IPoolSpawn>, IPoolSpawn>.Get();
            var despawnHandlesList = CollectionPool<List<IPoolDespawn>, IPoolDespawn>.Get();
            try
            {
                // Collect handles using collection pools
                gameObject.GetComponentsInChildren<IPoolSpawn>(includeInactive: true, spawnHandlesList);
                gameObject.GetComponentsInChildren<IPoolDespawn>(includeInactive: true, despawnHandlesList);

                // copy to arrays for dictionary storage
                _spawnHandles[gameObjectId] = spawnHandlesList.ToArray();
                _despawnHandles[gameObjectId] = despawnHandlesList.ToArray();
            }
            finally
            {
                // Always release back to pools
                CollectionPool<List<IPoolSpawn>, IPoolSpawn>.Release(spawnHandlesList);
                CollectionPool<List<IPoolDespawn>, IPoolDespawn>.Release(despawnHandlesList);
            }

            _pooledObjects.Add(gameObjectId);

            // Routes PoolManager.Release for this id back to this pool.
            PoolManager.Pools[gameObjectId] = this;
        }

        /// <summary>
        /// Drops the id from every map, including the pin; callers remove the list item themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void CleanupDestroyedObject(GameObject gameObject)
        {
            if (gameObject is null) return;

            var id = gameObject.GetInstanceID();
            _prefabs.Remove(id);
            _components.Remove(id);
            _spawnHandles.Remove(id);
            _despawnHandles.Remove(id);
            _pooledObjects.Remove(id);
            _pinnedPreloadedObjects.Remove(id);
            Pools.Remove(id);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Release(T obj)
        {
            var gameObject = GetGameObject(obj);
            if (gameObject is not null)
                Release(new PoolHandle(gameObject));
        }

        public override void Release(PoolHandle handle)
        {
            if (handle.GameObject is null) return;

            // An object this pool never registered is not pooled: its despawn handlers are looked
            // up now and run, then it is destroyed unless quitting.
            if (!_prefabs.TryGetValue(handle.InstanceId, out var prefab))
            {
                foreach (var despawnHandle in handle.GameObject.GetComponentsInChildren<IPoolDespawn>(true))
                    despawnHandle.OnDespawned();
                if (!_isQuitting)
                {
                    Object.Destroy(handle.GameObject);
                }
                return;
            }


            // A second release of an idle instance is ignored, so OnDespawned does not run twice.
            if (_pooledObjects.Contains(handle.InstanceId)) return;
            var prefabId = prefab.GetInstanceID();

            // Despawn callbacks run while the object is still active.
            if (_despawnHandles.TryGetValue(handle.InstanceId, out var handles))
            {
                foreach (var despawnHandle in handles)
                    despawnHandle.OnDespawned();
            }

            // A prefab id of 0 unregisters and destroys the instance instead of pooling it, after
            // its callbacks have run.
            if (prefabId == 0)
            {
                CleanupDestroyedObject(handle.GameObject);
                if (!_isQuitting)
                {
                    Object.Destroy(handle.GameObject);
                }
                return;
            }

            // OnDisable fires here, after the OnDespawned callbacks.
            handle.GameObject.SetActive(false);

            // Without a registered component the id is still marked idle but not listed, so Get
            // cannot hand it out.
            if (_components.TryGetValue(handle.InstanceId, out var obj))
            {
                // The list may have been dropped by a scene or inactive clear.
                if (!_lists.TryGetValue(prefabId, out var pool))
                {
                    pool = CollectionPool<List<PoolItem>, PoolItem>.Get();
                    _lists.Add(prefabId, pool);
                }
                pool.Add(new PoolItem(obj));
            }


            _pooledObjects.Add(handle.InstanceId);
        }

        public override void ClearPoolInScene(Scene scene)
        {
            if (_isQuitting) return;
            //[pooledGameObject, poolIndex]
            var removeTargets = CollectionPool<List<(GameObject, int)>, (GameObject, int)>.Get();
            var removeTargetPoolIndices = CollectionPool<List<int>, int>.Get();
            try
            {
                // Keys of _lists are prefab ids; only idle listed instances are examined, pinned
                // ones included.
                foreach (var (poolIndex, pool) in _lists)
                {
                    //이렇게 하는 이유는 foreach 순회 중에는 컬렉션의 항목을 수정할 수 없기 때문입니다.
                    // 그래서 제거할 객체는 removeTargets에 담아두고, foreach 순회가 끝난 후에 제거합니다.
                    for (var i = pool.Count - 1; i >= 0; i--)
                    {

                        var item = pool[i];
                        // `!= null` skips destroyed entries, which stay in the list.
                        if (item.GameObject != null && item.GameObject.scene == scene)
                        {
                            removeTargets.Add((item.GameObject, poolIndex));
                            pool.RemoveAt(i);
                        }
                    }

                    // Emptied lists go back to CollectionPool and leave _lists; Get and Release
                    // rent a new one on demand.
                    if (pool.Count == 0)
                        removeTargetPoolIndices.Add(poolIndex);
                }

                // 여기서 실제 제거.
                foreach (var (pooledGameObject, poolIndex) in removeTargets)
                {
                    var id = pooledGameObject.GetInstanceID();
                    _prefabs.Remove(id);
                    _components.Remove(id);
                    _spawnHandles.Remove(id);
                    _despawnHandles.Remove(id);
                    _pooledObjects.Remove(id);
                    _pinnedPreloadedObjects.Remove(id);
                    Pools.Remove(id);
                    // Registry entries go before Destroy, which Unity defers to the end of the
                    // frame.
                    Object.Destroy(pooledGameObject);
                }

                // remove empty pools
                foreach (var poolIndex in removeTargetPoolIndices)
                {
                    if (_lists.TryGetValue(poolIndex, out var p))
                    {
                        CollectionPool<List<PoolItem>, PoolItem>.Release(p);
                        _lists.Remove(poolIndex);
                    }
                }
            }
            finally
            {
                CollectionPool<List<(GameObject, int)>, (GameObject, int)>.Release(removeTargets);
                CollectionPool<List<int>, int>.Release(removeTargetPoolIndices);
            }
        }

        public override void ClearPoolInactiveObjects()
        {
            if (_isQuitting) return;

            var removeTargetPoolIndices = CollectionPool<List<int>, int>.Get();
            try
            {
                foreach (var (poolIndex, pool) in _lists)
                {
                    // If the object is destroyed, remove it. If it is inactive and not pinned, destroy it.
                    for (var i = pool.Count - 1; i >= 0; i--)
                    {
                        var item = pool[i];
                        // A destroyed entry leaves only the list; its id stays in the maps.
                        if (item.Object == null || item.GameObject == null)
                        {
                            pool.RemoveAt(i);
                            continue;
                        }

                        var go = item.GameObject;
                        // Listed items are inactive after Release; one reactivated while idle is
                        // kept.
                        if (!go.activeSelf)
                        {
                            var id = go.GetInstanceID();
                            if (!_pinnedPreloadedObjects.Contains(id))
                            {
                                Object.Destroy(go);
                                pool.RemoveAt(i);
                                _prefabs.Remove(id);
                                _components.Remove(id);
                                _spawnHandles.Remove(id);
                                _despawnHandles.Remove(id);
                                _pooledObjects.Remove(id);
                                _pinnedPreloadedObjects.Remove(id);
                                Pools.Remove(id);
                            }
                        }
                    }
                    if (pool.Count == 0)
                        removeTargetPoolIndices.Add(poolIndex);
                }

                foreach (var poolIndex in removeTargetPoolIndices)
                {
                    if (_lists.TryGetValue(poolIndex, out var p))
                    {
                        CollectionPool<List<PoolItem>, PoolItem>.Release(p);
                        _lists.Remove(poolIndex);
                    }
                }
            }
            finally
            {
                CollectionPool<List<int>, int>.Release(removeTargetPoolIndices);
            }
        }


        public override void ClearPool()
        {
            if (_isQuitting) return;

            // _prefabs holds one entry per instance, so Distinct visits each prefab once;
            // ClearPoolForObject then resolves each prefab to itself.
            foreach (var prefab in _prefabs.Values.Distinct())
            {
                // A destroyed prefab is skipped, leaving its idle instances alive.
                if (prefab == null) continue;
                ClearPoolForObject(prefab);
            }
        }

        public override void ClearPool(GameObject gameObject)
        {
            ClearPoolForObject(gameObject.GetComponent<T>());
        }

        public override bool IsPooled(GameObject obj)
        {
            var gameObject = GetGameObject(obj);
            return gameObject is not null && _pooledObjects.Contains(gameObject.GetInstanceID());
        }

        public override Object FindById(int instanceId)
        {
            return _components.GetValueOrDefault(instanceId);
        }

        public override int VacuumDestroyedObjects()
        {
            var removed = 0;
            foreach (var list in _lists.Values)
            {
                // Only list entries are removed; ids of destroyed objects stay in the other maps.
                for (var i = list.Count - 1; i >= 0; i--)
                {
                    var item = list[i];
                    if (item.Object == null || item.GameObject == null)
                    {
                        list.RemoveAt(i);
                        removed++;
                    }
                }
            }

            return removed;
        }

        private readonly struct PoolItem
        {
            public readonly T Object;
            public readonly GameObject GameObject;

            public PoolItem(T obj)
            {
                Object = obj;
                var go = GetGameObject(obj);
                // Unity's `!= null` also rejects a destroyed component or GameObject.
                this.GameObject = go != null ? go : throw new ArgumentException("Prefab must be a GameObject or Component");
            }
        }
    }
}

public static class PoolManagerExtensions
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static T GetFromPool<T>(this T prefab, Transform parent = null) where T : Object
        => PoolManager.Get(prefab, parent);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static T GetFromPool<T>(this T prefab, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        => PoolManager.Get(prefab, position, rotation, parent);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void ReturnToPool<T>(this T obj) where T : Object
        => PoolManager.Release(obj);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void ReturnToPool<T>(this T obj, float delay) where T : Object
        => PoolManager.Release(obj, delay);
}
