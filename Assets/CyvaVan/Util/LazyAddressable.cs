/*
 * Loads an Addressables asset by key on first request and reuses it afterwards.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace CyvaVan.Util
{
    public class LazyAddressable<T> where T : Object
    {
        private readonly string _key;
        private T _asset;

        public LazyAddressable(string key) => _key = key;

        /// <summary>
        /// A null result is not cached and is loaded again next time; overlapping first calls each
        /// start their own load.
        /// </summary>
        public async UniTask<T> LoadAsync() => _asset ??= await Addressables.LoadAssetAsync<T>(_key).Task;
    }
}
