/*
 * Network manager that spawns a new copy of the player prefab for each connection the server adds.
 */
using Mirror;

public class CustomNetworkManager : NetworkManager
{
    public static CustomNetworkManager Instance => (CustomNetworkManager)singleton;

    public override void OnServerAddPlayer(NetworkConnectionToClient conn) =>
        NetworkServer.AddPlayerForConnection(conn, Instantiate(playerPrefab));
}
