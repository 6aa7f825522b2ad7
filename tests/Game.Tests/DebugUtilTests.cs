/*
 * Tests the logging extension methods. Each call reaches the engine log with its level's log type
 * and a colour-tagged prefix naming the caller (the GameObject's name or the type name), the
 * calling method and a line number. Capture listens to the engine log only while its action runs
 * and unsubscribes in finally, so a throwing action cannot leave the handler attached.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DebugUtilTests
{
    private static List<(string Message, LogType Type)> Capture(System.Action action)
    {
        var logs = new List<(string, LogType)>();
        Application.LogCallback callback = (message, _, type) => logs.Add((message, type));
        Application.logMessageReceived += callback;
        try
        {
            action();
        }
        finally
        {
            Application.logMessageReceived -= callback;
        }

        return logs;
    }

    [Fact]
    public void LogsReachTheEngineWithAColouredCallerPrefix()
    {
        var logger = new GameObject("Logger");

        var logs = Capture(() =>
        {
            logger.Log("hello");
            logger.LogWarning("careful");
            logger.LogError("broken");
        });

        Assert.Equal(new[] { LogType.Log, LogType.Warning, LogType.Error }, logs.ConvertAll(l => l.Type));
        // Allows any uppercase hex colour and any line number, so only the format, caller and
        // message are fixed.
        var first = Regex.Match(logs[0].Message, @"^<color=(#[0-9A-F]{6})>\[Logger\.LogsReachTheEngineWithAColouredCallerPrefix:\d+\]</color> hello$");
        Assert.True(first.Success, logs[0].Message);
        // The error from the same object must carry the colour captured from the first line.
        Assert.StartsWith($"<color={first.Groups[1].Value}>", logs[2].Message);
        Object.Destroy(logger);
    }

    [Fact]
    public void NothingIsLoggedBelowTheLevel()
    {
        var logs = Capture(() =>
        {
            this.LogTrace("trace");
            // Trace is below the starting level and warning below Error, so only the error is
            // logged; the level is set back to Log afterwards.
            DebugUtil.Level = DebugUtil.LogLevel.Error;
            this.LogWarning("warning");
            this.LogError("error");
            DebugUtil.Level = DebugUtil.LogLevel.Log;
        });

        var only = Assert.Single(logs);
        Assert.Contains("[DebugUtilTests.NothingIsLoggedBelowTheLevel:", only.Message);
    }
}
