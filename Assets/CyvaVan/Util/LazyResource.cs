/*
 * Loads a Resources asset on first access and caches it; a null result is retried on each access.
 */
using UnityEngine;

namespace CyvaVan.Util
{
    public class LazyResource<T> where T : Object
    {
        private readonly string _path;
        private T _asset;

        public LazyResource(string path) => _path = path;

        public T Asset => _asset ??= Resources.Load<T>(_path);
    }
}
