using System;
using System.Linq;
using System.Reflection;
using kcp2k;
using UnityEngine;

// The engine's part: start, the scene in code, then frames until a match has started.
// With --multi, a second client joins as the --junction instance would.
const int frameLimit = 600;
var multi = args.Contains("--multi");

Engine.Start();

var manager = new GameObject("NetworkManager").AddComponent<CustomNetworkManager>();
manager.transport = manager.gameObject.AddComponent<KcpTransport>();
manager.onlineScene = "Dummy";
manager.playerPrefab = new GameObject("Player");
manager.playerPrefab.AddComponent<NetworkPlayer>();
var localTest = new GameObject("LocalTest").AddComponent<LocalTest>();
typeof(LocalTest).GetField("transport", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(localTest, manager.transport);
new GameObject("LobbyManager").AddComponent<LobbyManager>();
var test = new GameObject("Test");
if (multi) test.AddComponent<MultiTestComponent>();
else test.AddComponent<TestComponent>();

Engine.Frame(1f / 60f);
if (multi) localTest.StartClient();
for (var frame = 1; frame < frameLimit && !MatchContext.IsInMatch; frame++) Engine.Frame(1f / 60f);

if (!MatchContext.IsInMatch)
{
    Console.WriteLine($"No match started in {frameLimit} frames.");
    return 1;
}

Console.WriteLine($"Match {MatchContext.MatchId} started, players: {MatchContext.PlayerCount}");
return 0;
