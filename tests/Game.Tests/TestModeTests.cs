/*
 * Tests the local test-mode components on a network setup built per test. The setup is a
 * CustomNetworkManager with a KCP transport and a player prefab, a LocalTest sharing that
 * transport, and a LobbyManager. TestComponent hosts and starts a one-player match.
 * MultiTestComponent waits for a second client, and StartHost points the manager at the local
 * transport.
 */
using System;
using System.Collections.Generic;
using kcp2k;
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class TestModeTests : IDisposable
{
    /// <summary>
    /// Every GameObject made through Add is destroyed in Dispose.
    /// </summary>
    private readonly List<GameObject> _roots = new();
    private readonly CustomNetworkManager _manager;
    private readonly LocalTest _localTest;

    public TestModeTests()
    {
        Engine.Start();
        _manager = Add<CustomNetworkManager>();
        _manager.transport = _manager.gameObject.AddComponent<KcpTransport>();
        _manager.playerPrefab = Add<NetworkPlayer>().gameObject;
        _localTest = Add<LocalTest>();
        // LocalTest's private transport field is set to the same transport the manager uses.
        SceneFields.Set(_localTest, "transport", _manager.transport);
        Add<LobbyManager>();
    }

    public void Dispose()
    {
        // The roots are destroyed, the active scene unloaded and the match ended, so no static
        // match state carries into the next test.
        _roots.ForEach(Object.Destroy);
        Engine.UnloadScene(SceneManager.GetActiveScene());
        MatchContext.EndMatch();
    }

    private T Add<T>() where T : Component
    {
        var component = new GameObject(typeof(T).Name).AddComponent<T>();
        _roots.Add(component.gameObject);
        return component;
    }

    [Fact]
    public void TestComponentHostsAndStartsAMatchWithTheLocalPlayer()
    {
        Add<TestComponent>();
        Engine.Frames(5);

        Assert.True(MatchContext.IsInMatch);
        Assert.Equal(1, MatchContext.PlayerCount);
        // The local player has an id other than -1.
        Assert.NotEqual(-1, PlayerManager.Local.Player.Id);
    }

    [Fact]
    public void MultiTestComponentStartsOnlyWithASecondPlayer()
    {
        Add<MultiTestComponent>();
        Engine.Frames(5);
        // With one player, MultiTestComponent shows no loading screen and starts no match.
        Assert.False(SceneLoader.LoadingScreenEnabled);
        Assert.Equal(1, PlayerManager.PlayerCount);
        Assert.False(MatchContext.IsInMatch);

        // A second client joins, and within three frames the match starts with two players.
        _localTest.StartClient();
        Engine.Frames(3);
        Assert.True(MatchContext.IsInMatch);
        Assert.Equal(2, MatchContext.PlayerCount);
    }

    [Fact]
    public void StartHostSetsUpTheLocalTransportAndRaisesOnLocalTestHost()
    {
        var hosted = false;
        _localTest.OnLocalTestHost += () => hosted = true;
        // A different address is set first so the assert shows StartHost replaced it with
        // "localhost".
        _manager.networkAddress = "remote-host";

        _localTest.StartHost();

        Assert.Same(_manager.transport, Transport.active);
        Assert.Equal("localhost", _manager.networkAddress);
        Assert.True(hosted);
    }
}
