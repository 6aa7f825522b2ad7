/*
 * Tests the console's command interpreter with one registered test command, covering runs by name
 * and alias, warnings for bad input, hints on the auto-complete panel, hint navigation and
 * completion, and the help listing. Each test builds a new console object holding a hint text,
 * panel and interpreter, sets their private fields, and listens to the engine log, so warnings can
 * be told apart from other messages. The static Calls list records each run of the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class CommandInterpreterTests : IDisposable
{
    /// <summary>
    /// Static because the registered command is a static method; the constructor clears it, so each
    /// test starts empty.
    /// </summary>
    private static readonly List<string> Calls = new();
    private readonly List<string> _warnings = new();
    private readonly List<string> _logs = new();
    private readonly GameObject _console = new("Console");
    private readonly CommandInterpreter _interpreter;
    private readonly AutoCompletePanel _panel;

    /// <summary>
    /// Registered as give with alias g; the AutoComplete values feed the hint tests, and announce
    /// defaults to false, so lines with two or three arguments both match.
    /// </summary>
    [RegisterCommand("give", "Gives items", "g")]
    private static void Give(int count, [AutoComplete("ore", "gem", "oak")] string item, bool announce = false) =>
        Calls.Add($"{count} {item} {announce}");

    public CommandInterpreterTests()
    {
        Calls.Clear();
        // The console stays inactive until both private fields are set, so Awake and OnEnable on
        // the panel and interpreter run only after the wiring.
        _console.SetActive(false);
        var hint = new GameObject("Hint").AddComponent<TextMeshProUGUI>();
        hint.transform.SetParent(_console.transform);
        _panel = _console.AddComponent<AutoCompletePanel>();
        _interpreter = _console.AddComponent<CommandInterpreter>();
        SceneFields.Set(_panel, "originalText", hint);
        SceneFields.Set(_interpreter, "autoCompletePanel", _panel);
        _console.SetActive(true);
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        UnityEngine.Object.Destroy(_console);
    }

    private void OnLog(string message, string stackTrace, LogType type) =>
        (type == LogType.Warning ? _warnings : _logs).Add(message);

    /// <summary>
    /// Collects the text of each TMP_Text found under the console after the update.
    /// </summary>
    private string[] Hints(string line)
    {
        _interpreter.UpdateHints(line);
        return _panel.GetComponentsInChildren<TMP_Text>().Select(text => text.text).ToArray();
    }

    [Fact]
    public void TypedLineRunsTheCommandUnderItsNameAndAlias()
    {
        _interpreter.Submit("give 3 ore");
        _interpreter.Submit("g 2 gem true");

        Assert.Equal(new[] { "3 ore False", "2 gem True" }, Calls);
    }

    [Fact]
    public void UnknownCommandOrWrongArgumentCountWarnsAndRunsNothing()
    {
        _interpreter.Submit("take 3 ore");
        _interpreter.Submit("give 3");
        _interpreter.Submit("give 3 ore true now");

        Assert.Empty(Calls);
        // One warning per rejected line: an unknown name, too few arguments and too many.
        Assert.Equal(3, _warnings.Count);
    }

    [Fact]
    public void HintsForCommandNamesAndAutoCompleteArgumentsReachThePanel()
    {
        // "he" matches only help, "o" matches ore and oak in their declared order, and an empty
        // argument gives no hints.
        Assert.Equal(new[] { "help" }, Hints("he"));
        Assert.Equal(new[] { "ore", "oak" }, Hints("give 3 o"));
        Assert.Empty(Hints("give "));
    }

    [Fact]
    public void NavigationWrapsAndCompleteTakesTheSelectedHint()
    {
        Hints("g 1 o");
        // Previous selects oak, the last of the two hints, and next then wraps round to ore, the
        // first, which is shown in yellow.
        _panel.NavigatePrevious();
        Assert.Equal("g 1 oak", _interpreter.Complete("g 1 o"));
        _panel.NavigateNext();
        Assert.Equal("g 1 ore", _interpreter.Complete("g 1 o"));
        Assert.Equal(Color.yellow, _panel.GetComponentsInChildren<TMP_Text>()[0].color);
    }

    [Fact]
    public void HelpListsEachCommandWithItsDescription()
    {
        // Help writes an ordinary log line per command, not a warning, so the line lands in _logs.
        _interpreter.Submit("help");

        Assert.Contains("give: Gives items (aliases: g)", _logs);
    }
}
