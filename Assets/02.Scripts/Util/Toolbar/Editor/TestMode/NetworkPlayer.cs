/*
 * A networked player that, once started on the server, takes its connection's id as its player id
 * and registers with PlayerManager; as the local player it becomes PlayerManager's Local.
 */
using Mirror;

public class NetworkPlayer : NetworkBehaviour
{
    public Player Player { get; } = new();

    public int PlayerId => Player.Id;

    public override void OnStartServer()
    {
        Player.Id = connectionToClient.connectionId;
        PlayerManager.AddPlayer(this);
    }

    public override void OnStartLocalPlayer() => PlayerManager.InitializeLocal(this);
}
