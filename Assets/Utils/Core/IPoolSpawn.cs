/// <summary>
/// Single-method contract invoked on an object when it is spawned.
/// </summary>
public interface IPoolSpawn
{
    void OnSpawned();
}
