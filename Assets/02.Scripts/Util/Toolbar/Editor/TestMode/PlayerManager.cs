/*
 * Static registry of networked players: the server adds each one as it starts and raises
 * OnPlayerAdded, while the local player is stored on its own and announced by
 * OnLocalPlayerInitialized.
 */
using System;
using System.Collections.Generic;

public static class PlayerManager
{
    /// <summary>
    /// Entries are never removed here; destroyed players stay and are filtered out on each read of
    /// Players.
    /// </summary>
    private static readonly List<NetworkPlayer> JoinedPlayers = new();

    public static event Action<NetworkPlayer> OnPlayerAdded;
    public static event Action OnLocalPlayerInitialized;

    public static NetworkPlayer Local { get; private set; }

    // A player whose object is destroyed has left.
    public static List<NetworkPlayer> Players => JoinedPlayers.FindAll(player => player);

    /// <summary>
    /// Builds a new filtered list on every call, so each read costs a pass over all joined players.
    /// </summary>
    public static int PlayerCount => Players.Count;

    public static void AddPlayer(NetworkPlayer player)
    {
        JoinedPlayers.Add(player);
        OnPlayerAdded?.Invoke(player);
    }

    public static void InitializeLocal(NetworkPlayer player)
    {
        Local = player;
        OnLocalPlayerInitialized?.Invoke();
    }
}
