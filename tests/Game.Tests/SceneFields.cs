using System.Reflection;

/// <summary>The scene's part: sets a component's [SerializeField] private field.</summary>
internal static class SceneFields
{
    /// <summary>
    /// Only the runtime type is searched, so a private field declared on a base class is not found
    /// and the call throws on null.
    /// </summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
