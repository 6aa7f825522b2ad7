/// <summary>
/// Single-method contract invoked on an object when it is despawned.
/// </summary>
public interface IPoolDespawn
{
    void OnDespawned();
}
