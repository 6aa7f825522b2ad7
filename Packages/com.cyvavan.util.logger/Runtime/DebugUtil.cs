/*
 * Extension methods let any value write to the Unity console with a colored prefix naming the
 * value, the calling member and the line. Each public call is removed at compile time unless
 * UNITY_EDITOR or DEVELOPMENT_BUILD is defined; otherwise it goes to LogInternal. LogInternal
 * drops messages below the shared Level, builds the prefix and picks the Debug method by level.
 * The prefix color comes from GetStringColor, which hashes the name into hue, saturation and
 * lightness, converts that to RGB through HueToRgb, and caches the hex string per name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Debug = UnityEngine.Debug;

public static class DebugUtil
{
    public enum LogLevel
    {
        Trace,
        Log,
        Warning,
        Error
    }

    // 全局日志级别
    public static LogLevel Level = LogLevel.Log;

    /// <summary>
    /// Entries are added and never removed, so this holds one hex string per distinct object name
    /// ever logged.
    /// </summary>
    private static readonly Dictionary<string, string> _colorCache = new();

    private static string GetStringColor(string text)
    {
        if (_colorCache.TryGetValue(text, out var color))
            return color;

        var hash = text.GetHashCode();
        // Separate bytes of the hash pick each component; for example, a low byte of 0 gives hue
        // 0, and a second byte of 255 gives saturation 0.8.
        var h = (hash & 0xFF) / 255.0 * 360; // hue 0-360
        var s = ((hash >> 8) & 0xFF) / 255.0 * 0.3 + 0.5; // saturation 50%-80%
        var l = ((hash >> 16) & 0xFF) / 255.0 * 0.2 + 0.6; // lightness 60%-80%

        double r, g, b;
        if (s == 0)
        {
            r = g = b = l;
        }
        else
        {
            // With lightness at least 0.6 the second form applies; l=0.6 and s=0.5 give q=0.8 and
            // p=0.4.
            var q = l < 0.5 ? l * (1 + s) : l + s - l * s;
            var p = 2 * l - q;
            r = HueToRgb(p, q, (h / 360) + (1.0 / 3.0));
            g = HueToRgb(p, q, h / 360);
            b = HueToRgb(p, q, (h / 360) - (1.0 / 3.0));
        }

        var hex = $"#{ToByte(r):X2}{ToByte(g):X2}{ToByte(b):X2}";
        _colorCache[text] = hex;
        return hex;
    }

    private static double HueToRgb(double p, double q, double t)
    {
        // Callers pass hue ±1/3, which stays within -1/3 to 4/3, so one wrap brings t into 0..1.
        if (t < 0) t += 1;
        if (t > 1) t -= 1;
        if (t < 1.0 / 6.0) return p + (q - p) * 6 * t;
        if (t < 1.0 / 2.0) return q;
        if (t < 2.0 / 3.0) return p + (q - p) * (2.0 / 3.0 - t) * 6;
        return p;
    }

    /// <summary>
    /// Inputs lie in 0..1, so 1.0 maps to 255 and anything below 1/255 maps to 0.
    /// </summary>
    private static byte ToByte(double n) => (byte)Math.Floor(n * 255);

    [Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD"), DebuggerHidden]
    public static void LogTrace<T>(this T obj, object? message = null,
        [CallerMemberName] string callerName = "", [CallerLineNumber] int lineNumber = 0) =>
        LogInternal(obj, message, LogLevel.Trace, callerName, lineNumber);

    [Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD"), DebuggerHidden]
    public static void Log<T>(this T obj, object? message = null, [CallerMemberName] string callerName = "",
        [CallerLineNumber] int lineNumber = 0) =>
        LogInternal(obj, message, LogLevel.Log, callerName, lineNumber);

    [Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD"), DebuggerHidden]
    public static void LogWarning<T>(this T obj, object? message = null,
        [CallerMemberName] string callerName = "", [CallerLineNumber] int lineNumber = 0) =>
        LogInternal(obj, message, LogLevel.Warning, callerName, lineNumber);

    [Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD"), DebuggerHidden]
    public static void LogError<T>(this T obj, object? message = null,
        [CallerMemberName] string callerName = "", [CallerLineNumber] int lineNumber = 0) =>
        LogInternal(obj, message, LogLevel.Error, callerName, lineNumber);

    private static void LogInternal<T>(T obj, object? message, LogLevel level, string callerName, int lineNumber)
    {
        // 全局级别控制
        if (Level > level) return;

        // Unity objects show their object name, other values their type name, and null shows
        // "null".
        var objName = obj is UnityEngine.Object unityObj ? unityObj.name : obj?.GetType().Name ?? "null";
        var prefix = $"[{objName}.{callerName}:{lineNumber}]";
        var color = GetStringColor(objName);
        var msg = $"<color={color}>{prefix}</color> {message ?? ""}";
        switch (level)
        {
            case LogLevel.Trace:
            case LogLevel.Log:
                // The context argument is null unless obj is a UnityEngine.Object.
                Debug.Log(msg, obj as UnityEngine.Object);
                break;
            case LogLevel.Warning:
                Debug.LogWarning(msg, obj as UnityEngine.Object);
                break;
            case LogLevel.Error:
                Debug.LogError(msg, obj as UnityEngine.Object);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(level), level, null);
        }
    }
}
