/*
 * Tests GameLogger against a logger built by hand. Log shows a message as a text line under the
 * logger, or queues it until the first Update if no logger exists yet. The oldest line is dropped
 * past maxElementCount, and a line goes once displayTime has passed. LogLocal shows a message at
 * once, but only when a logger exists. The last test writes a message as a network string and
 * reads it back, including the case of an unreadable type name.
 */
using System;
using System.Linq;
using CyvaVan.GameLog;
using CyvaVan.Util;
using Mirror;
using TMPro;
using UnityEngine;
using Xunit;

public class GameLoggerTests : IDisposable
{
    /// <summary>
    /// A minimal message whose ToString is the text the logger shows, e.g. "Ann fell".
    /// </summary>
    private class Kill : INetworkString
    {
        public string Who;

        public override string ToString() => Who + " fell";
    }

    private GameObject _root;

    /// <summary>
    /// Each test starts the engine afresh, so frames and time begin from a known state.
    /// </summary>
    public GameLoggerTests() => Engine.Start();

    public void Dispose() => UnityEngine.Object.Destroy(_root);

    /// <summary>
    /// The root is inactive while the private fields are set. Unity defers Awake and OnEnable on an
    /// inactive object, so the components only start once SetActive(true) runs with originElement,
    /// text and counts in place.
    /// </summary>
    private void BuildLogger(int maxElementCount = 10)
    {
        _root = new GameObject("log");
        _root.SetActive(false);
        var logger = _root.AddComponent<GameLogger>();
        var line = new GameObject("line");
        line.transform.SetParent(_root.transform);
        var element = line.AddComponent<GameLogElement>();
        SceneFields.Set(element, "text", line.AddComponent<TextMeshProUGUI>());
        // One second on screen: the expiry test's two 0.6 s frames, 1.2 s in all, pass it.
        SceneFields.Set(element, "displayTime", 1f);
        SceneFields.Set(logger, "originElement", element);
        SceneFields.Set(logger, "maxElementCount", maxElementCount);
        _root.SetActive(true);
    }

    private static void Log(string who) => GameLogger.Log(new Kill { Who = who });

    /// <summary>
    /// GetComponentsInChildren skips inactive objects by default, so only lines currently shown are
    /// listed and the hidden origin line is not.
    /// </summary>
    private string[] Shown() => _root.GetComponentsInChildren<TMP_Text>().Select(t => t.text).ToArray();

    [Fact]
    public void LogShowsTheMessageTextInALineUnderTheLogger()
    {
        BuildLogger();

        Log("Ann");

        Assert.Equal(new[] { "Ann fell" }, Shown());
    }

    [Fact]
    public void LogBeforeAnyLoggerIsShownByTheFirstUpdate()
    {
        Log("Ann");
        BuildLogger();
        // The queued message is not shown just by building the logger; it takes a frame.
        Assert.Empty(Shown());

        Engine.Frame(0.1f);

        Assert.Equal(new[] { "Ann fell" }, Shown());
    }

    [Fact]
    public void OldestLineGoesPastMaxElementCount()
    {
        BuildLogger(2);

        Log("Ann");
        Log("Bob");
        Log("Cid");

        // With a limit of 2, the third line pushes out the first, Ann.
        Assert.Equal(new[] { "Bob fell", "Cid fell" }, Shown());
    }

    [Fact]
    public void ExpiredLineGoesAndLeavesTheQueue()
    {
        BuildLogger(2);
        Log("Ann");
        // 2 × 0.6 s = 1.2 s, past the 1 s displayTime, so Ann's line is gone.
        Engine.Frames(2, 0.6f);
        Assert.Empty(Shown());

        Log("Bob");
        Log("Cid");
        Assert.Equal(new[] { "Bob fell", "Cid fell" }, Shown());
        Engine.Frames(2, 0.6f);

        Assert.Empty(Shown());
    }

    [Fact]
    public void LogLocalShowsAtOnceAndOnlyWithALogger()
    {
        // No logger exists yet, and unlike Log this message is not kept for a later Update.
        GameLogger.LogLocal(new Kill { Who = "Ann" });
        BuildLogger();
        Engine.Frame(0.1f);
        Assert.Empty(Shown());

        GameLogger.LogLocal(new Kill { Who = "Bob" });

        Assert.Equal(new[] { "Bob fell" }, Shown());
    }

    [Fact]
    public void NetworkStringRoundTripsAndUnknownTypeThrows()
    {
        INetworkString message = new Kill { Who = "Ann" };
        var data = NetworkStringData.From(message);
        var writer = new NetworkWriter();
        writer.WriteNetworkString(data);

        var read = new NetworkReader(writer.ToArray()).ReadNetworkString();

        Assert.Equal(typeof(Kill), read.Type);
        Assert.Equal(data.Data, read.Data);
        var unknown = new NetworkWriter();
        // The payload is built by hand in the same order the network string is written: a type
        // name, then the data.
        unknown.Write("No.Such.Type");
        unknown.Write(data.Data);
        // A type name that resolves to no type makes ReadNetworkString throw
        // NullReferenceException.
        Assert.Throws<NullReferenceException>(() => new NetworkReader(unknown.ToArray()).ReadNetworkString());
    }
}
