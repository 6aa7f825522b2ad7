/*
 * Tests PoolManager on MonoBehaviour instances. Thing counts Awake calls across all tests and
 * counts spawn and despawn callbacks per instance, so a test can tell a reused instance from a new
 * one. The tests cover Get and Release, delayed release and pinned preloads. They also check
 * Clear, ClearInactiveObjects and Vacuum, scene unloads, release after quit and the
 * IsManagedByPool and IsPooled queries.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PoolManagerTests
{
    /// <summary>
    /// Made is static and grows across tests, so tests take a snapshot of it and compare against
    /// that, never against an absolute count.
    /// </summary>
    private class Thing : MonoBehaviour, IPoolSpawn, IPoolDespawn
    {
        public static int Made;
        public int Spawned;
        public int Despawned;

        private void Awake() => Made++;
        public void OnSpawned() => Spawned++;
        public void OnDespawned() => Despawned++;
    }

    public PoolManagerTests() => Engine.Start();

    /// <summary>
    /// The prefab is itself a live GameObject, which also counts toward Made.
    /// </summary>
    private static Thing NewPrefab() => new GameObject("prefab").AddComponent<Thing>();

    [Fact]
    public void ReleasedInstanceIsHandedOutAgainWithSpawnAndDespawnCalls()
    {
        var prefab = NewPrefab();

        var first = prefab.GetFromPool();
        first.ReturnToPool();
        Assert.False(first.gameObject.activeSelf);
        var second = PoolManager.Get(prefab);

        Assert.Same(first, second);
        Assert.True(second.gameObject.activeSelf);
        // Spawned is 2 because each Get calls OnSpawned; Despawned is 1, from the single return.
        Assert.Equal((2, 1), (second.Spawned, second.Despawned));
    }

    [Fact]
    public void DelayedReleaseWaitsForItsTime()
    {
        var instance = PoolManager.Get(NewPrefab());

        instance.ReturnToPool(0.5f);
        // 20 frames of 0.02 s is about 0.4 s, short of the 0.5 s delay. Ten more frames bring it
        // to about 0.6 s, past the delay.
        Engine.Frames(20, 0.02f);
        Assert.False(PoolManager.IsPooled(instance));
        Engine.Frames(10, 0.02f);

        Assert.True(PoolManager.IsPooled(instance));
        var now = PoolManager.Get(NewPrefab());
        // A zero delay pools the instance at once, without a frame.
        now.ReturnToPool(0f);
        Assert.True(PoolManager.IsPooled(now));
    }

    [Fact]
    public void ClearInactiveObjectsKeepsOnlyPinnedPreloads()
    {
        var prefab = NewPrefab();
        // The first preload passes true and the second passes false; only the first survives
        // ClearInactiveObjects.
        PoolManager.Preload(prefab, 1, true);
        PoolManager.Preload(prefab, 1, false, typeof(Thing));
        var made = Thing.Made;

        PoolManager.ClearInactiveObjects();
        PoolManager.Get(prefab);
        Assert.Equal(made, Thing.Made);
        // The first Get reused the kept preload without an Awake; this second Get finds nothing
        // idle and must instantiate, so Made grows by one.
        PoolManager.Get(prefab);

        Assert.Equal(made + 1, Thing.Made);
    }

    [Fact]
    public void ClearDestroysIdleInstancesAndForgetsThem()
    {
        var prefab = NewPrefab();
        var idle = PoolManager.Get(prefab);
        var used = PoolManager.Get(prefab);
        var other = PoolManager.Get(NewPrefab());
        PoolManager.Release(idle);
        PoolManager.Release(other);
        PoolManager.Preload(prefab, 1, true);
        var made = Thing.Made;

        // Clear(used) clears the pool of used's prefab only. It destroys idle and forgets it,
        // leaves other's pool alone, and keeps the pinned preload, as the Get below makes nothing
        // new.
        PoolManager.Clear(used);
        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(idle == null);
        Assert.False(PoolManager.IsPooled(idle));
        Assert.True(other != null);
        PoolManager.Get(prefab);
        Assert.Equal(made, Thing.Made);
        PoolManager.Clear();

        // The parameterless Clear destroys idle instances of every pool. used was handed out, so
        // it survives but is no longer managed.
        Assert.True(other == null);
        Assert.True(used != null);
        Assert.False(PoolManager.IsManagedByPool(used));
    }

    [Fact]
    public void ClearKeepsPinnedPreloadsIdleOrInUse()
    {
        var prefab = NewPrefab();
        // Both preloads are pinned, and one of them is handed out before Clear.
        PoolManager.Preload(prefab, 2, true);
        var inUse = PoolManager.Get(prefab);
        var made = Thing.Made;

        PoolManager.Clear();
        var idle = PoolManager.Get(prefab);
        Assert.Equal(made, Thing.Made);
        PoolManager.Release(inUse);

        Assert.True(idle != null);
        // The pinned instance that was in use during Clear can still be released back into the
        // pool.
        Assert.True(PoolManager.IsPooled(inUse));
    }

    [Fact]
    public void VacuumCountsInstancesDestroyedOutsideThePool()
    {
        var instance = PoolManager.Get(NewPrefab());
        PoolManager.Release(instance);
        // This first Vacuum runs before anything is destroyed; the second runs after the instance
        // is destroyed outside the pool and logs a count of 1.
        PoolManager.Vacuum();
        var logs = "";
        Application.LogCallback onLog = (message, _, _) => logs += message;
        Application.logMessageReceived += onLog;

        Object.Destroy(instance.gameObject);
        PoolManager.Vacuum();
        Application.logMessageReceived -= onLog;

        Assert.Contains("Vacuum removed 1 destroyed objects", logs);
    }

    [Fact]
    public void SceneUnloadDestroysThatScenesIdleInstances()
    {
        var prefab = NewPrefab();
        var kept = PoolManager.Get(prefab);
        var previous = SceneManager.GetActiveScene();
        // lost is made while the new scene is active, so it belongs to that scene. Unloading the
        // scene destroys lost, while kept from the original scene is still handed out.
        var scene = SceneManager.CreateScene("level");
        SceneManager.SetActiveScene(scene);
        var lost = PoolManager.Get(prefab);
        SceneManager.SetActiveScene(previous);
        PoolManager.Release(kept);
        PoolManager.Release(lost);

        Engine.UnloadScene(scene);

        Assert.True(lost == null);
        Assert.Same(kept, PoolManager.Get(prefab));
    }

    [Fact]
    public void ReleaseDestroysWhatNoPoolMadeAndEverythingAfterQuit()
    {
        var stray = NewPrefab();
        // stray never came from a pool. Release still calls OnDespawned, then destroys it.
        PoolManager.Release(stray);
        Assert.Equal(1, stray.Despawned);
        Assert.True(stray == null);

        var instance = PoolManager.Get(NewPrefab());
        // After Quit, Release destroys the instance rather than pooling it.
        Engine.Quit();
        try
        {
            PoolManager.Release(instance);
            Assert.True(instance == null);
        }
        finally
        {
            // The private static quitting flag is reset so later tests in the same process are not
            // treated as after quit.
            typeof(PoolManager).GetField("_isQuitting", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }
    }

    [Fact]
    public void OnlyPoolInstancesAreManagedAndOnlyIdleOnesPooled()
    {
        var prefab = NewPrefab();
        var instance = PoolManager.Get(prefab);
        Assert.True(PoolManager.IsManagedByPool(instance));
        Assert.False(PoolManager.IsPooled(instance));
        Assert.False(PoolManager.IsManagedByPool(prefab));
        // IsPooled with null gives false.
        Assert.False(PoolManager.IsPooled<Thing>(null));

        PoolManager.Release(instance);

        // IsPooled also accepts the instance's GameObject.
        Assert.True(PoolManager.IsPooled(instance.gameObject));
    }

    [Fact]
    public void ScenePoolObjectCallsOnSpawnedOnAwake()
    {
        var placed = NewPrefab();

        // Adding ScenePoolObject to an object placed directly, with no Get, calls OnSpawned from
        // its Awake.
        placed.gameObject.AddComponent<ScenePoolObject>();

        Assert.Equal(1, placed.Spawned);
    }
}
