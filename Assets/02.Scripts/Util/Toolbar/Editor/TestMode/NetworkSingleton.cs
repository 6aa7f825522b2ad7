/*
 * Gives each subclass a static Instance, set to the object of that type that ran Awake most
 * recently.
 */
using Mirror;

public abstract class NetworkSingleton<T> : NetworkBehaviour where T : NetworkSingleton<T>
{
    public static T Instance { get; private set; }

    private void Awake() => Instance = (T)this;
}
