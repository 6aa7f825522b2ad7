/*
 * Checks that Engine.Start loads every preloaded asset. Each PreloadedAssets property must hold
 * the same object that Resources.Load or Addressables gives for its path or key.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Xunit;

public class PreloadedAssetsTests
{
    [Fact]
    public async Task EngineStartPreloadsEveryAsset()
    {
        Engine.Start();
        // The properties are read only after WaitUntilReady completes.
        await PreloadedAssets.WaitUntilReady();

        // Assert.Same requires the very object the loaders return, not an equal copy.
        Assert.Same(Resources.Load<GameObject>("Network/Items/Enviourment/OreItem"), PreloadedAssets.OreItemPrefab);
        Assert.Same(Resources.Load<GameObject>("Prefab/DropEffect"), PreloadedAssets.DropEffectPrefab);
        Assert.Same(await Addressables.LoadAssetAsync<GameObject>("HealEffect").Task, PreloadedAssets.HealEffect);
        Assert.Same(await Addressables.LoadAssetAsync<GameObject>("AngelEffect").Task, PreloadedAssets.AngelEffect);
        Assert.Same(await Addressables.LoadAssetAsync<GameObject>("ExecuteEffect").Task, PreloadedAssets.ExecuteEffect);
        Assert.Same(await Addressables.LoadAssetAsync<GameObject>("DevilEffect").Task, PreloadedAssets.DevilEffect);
        Assert.Same(await Addressables.LoadAssetAsync<GameObject>("BrainExplosionEffect").Task, PreloadedAssets.BrainExplosionEffect);
    }
}
