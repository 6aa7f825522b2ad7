/// <summary>
/// Holds a loading-screen flag that starts true and can only be switched off, never back on.
/// </summary>
public static class SceneLoader
{
    public static bool LoadingScreenEnabled { get; private set; } = true;

    public static void DisableLoadingScreen() => LoadingScreenEnabled = false;
}
