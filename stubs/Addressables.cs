// Stand-in for Unity's Addressables: a key loads Addressables/<key>.* under the output folder, as Resources does.
using System;
using System.Threading.Tasks;

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key) where TObject : Object
        {
            var asset = Resources.LoadFrom("Addressables", key.ToString(), typeof(TObject)) as TObject;
            // The task is done on return, unlike Addressables, which loads asynchronously.
            return new AsyncOperationHandle<TObject>(asset
                ? Task.FromResult(asset)
                : Task.FromException<TObject>(new InvalidOperationException($"Invalid key: {key}")));
        }
    }

    public readonly struct AsyncOperationHandle<TObject>
    {
        internal AsyncOperationHandle(Task<TObject> task) => Task = task;

        public Task<TObject> Task { get; }
    }
}
