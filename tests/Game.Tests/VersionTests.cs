/*
 * Checks that Engine.Start logs the version string: the application version, a space, and the
 * first 8 characters of the Version text resource.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class VersionTests
{
    /// <summary>
    /// The list is static so the initializer's handler and the test share it.
    /// </summary>
    private static readonly List<string> Logs = new();

    // The version is logged once, at engine start, whichever test starts the engine.
    [ModuleInitializer]
    internal static void RecordLogs() => Application.logMessageReceived += (message, _, _) => Logs.Add(message);

    [Fact]
    public void EngineStartLogsApplicationVersionAndCommit()
    {
        Engine.Start();

        var commit = Resources.Load<TextAsset>("Version").text.Substring(0, 8);
        Assert.Equal(Application.version + " " + commit, Versions.Version.VersionString);
        // The logged line is "Version: " followed by the version string.
        Assert.Contains("Version: " + Versions.Version.VersionString, Logs);
    }
}
