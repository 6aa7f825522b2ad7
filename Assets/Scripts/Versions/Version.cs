/*
 * Builds a version label from the application version and the first eight characters of a text
 * resource, caches it, and logs it at startup.
 */
using UnityEngine;

namespace Versions {
    public static class Version {
        private static string _versionString;

        [RuntimeInitializeOnLoadMethod]
        private static void Initialize() {
            UnityEngine.Debug.Log("Version: " + VersionString);
        }

        /// <summary>
        /// Computed on first read; an empty result is cached too, since only null triggers
        /// reloading.
        /// </summary>
        public static string VersionString => _versionString ??= GetSavedVersion();

        private static string GetSavedVersion() {
            var text = Resources.Load<TextAsset>(nameof(Version));

            if (text) {
                // A twelve-character text keeps only its first eight characters.
                return Application.version + " " + (text.text.Length > 8 ? text.text.Substring(0, 8) : text.text);
            }

            Debug.LogError("Version file not found: " + nameof(Version));
            return string.Empty;
        }
    }
}
