/*
 * Loads a fixed set of prefabs once, before the first scene loads, and keeps them in static
 * fields. Two come from Resources and five from Addressables, awaited in sequence. Callers should
 * await WaitUntilReady before reading the fields, which stay null until their load finishes.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;

public static class PreloadedAssets
{
    #region Cached assets
    public static GameObject OreItemPrefab;
    public static GameObject DropEffectPrefab;
    public static GameObject HealEffect;
    public static GameObject AngelEffect;
    public static GameObject ExecuteEffect;
    public static GameObject DevilEffect;
    public static GameObject BrainExplosionEffect;
    #endregion

    #region Preload System
    /// <summary>
    /// Starts completed, so WaitUntilReady returns at once if called before the preload method
    /// runs.
    /// </summary>
    private static UniTask _loadTask = UniTask.CompletedTask;

    /// 调用这个方法可以等待预加载结束
    public static UniTask WaitUntilReady()
    {
        return _loadTask;
    }

    [UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
    private static void PreloadAssets()
    {
        // The task is stored, not awaited, so loading continues while the scene loads.
        _loadTask = PreloadAssetsAsync();
    }

    private static async UniTask PreloadAssetsAsync()
    {
        try
        {
            OreItemPrefab = await Resources.LoadAsync<GameObject>("Network/Items/Enviourment/OreItem").ToUniTask() as GameObject;
            DropEffectPrefab = await Resources.LoadAsync<GameObject>("Prefab/DropEffect").ToUniTask() as GameObject;
            HealEffect = await Addressables.LoadAssetAsync<GameObject>("HealEffect").Task;
            AngelEffect = await Addressables.LoadAssetAsync<GameObject>("AngelEffect").Task;
            ExecuteEffect = await Addressables.LoadAssetAsync<GameObject>("ExecuteEffect").Task;
            DevilEffect = await Addressables.LoadAssetAsync<GameObject>("DevilEffect").Task;
            BrainExplosionEffect = await Addressables.LoadAssetAsync<GameObject>("BrainExplosionEffect").Task;
        }
        catch (System.Exception ex)
        {
            // A failure is logged and swallowed: the task still completes, but any fields after
            // the failing load stay null.
            Debug.LogException(ex);
        }
    }
    #endregion
}
