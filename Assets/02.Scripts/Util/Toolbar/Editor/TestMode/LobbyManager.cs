/*
 * Starts a match with a fresh random GUID string as its id and the count of live players.
 */
using System;

public class LobbyManager : NetworkSingleton<LobbyManager>
{
    public void StartGame() => MatchContext.StartMatch(Guid.NewGuid().ToString(), PlayerManager.PlayerCount);
}
