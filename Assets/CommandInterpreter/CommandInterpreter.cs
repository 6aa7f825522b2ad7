/*
 * Runs typed lines as calls to static methods marked with RegisterCommandAttribute and sends
 * completion hints to an AutoCompletePanel. The command table is built once by reflection. Submit
 * looks up the first word and converts the remaining words into arguments. UpdateHints offers
 * command names or a parameter's AutoCompleteAttribute values, and Complete swaps the last word
 * for the panel's selected hint.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CyvaVan.Data;
using Cysharp.Threading.Tasks;
using TMPro;
using UnityEngine;
using ZLinq;

public class CommandInterpreter : MonoBehaviour
{
    /// <summary>
    /// Scans only this assembly and the assemblies that reference it, and maps the command name and
    /// each alias to the same static method, whether public or not.
    /// </summary>
    private static readonly Dictionary<string, MethodInfo> Commands = AppDomain.CurrentDomain.GetAssemblies()
        .Where(assembly => assembly == typeof(CommandInterpreter).Assembly || assembly.GetReferencedAssemblies()
            .Any(name => name.Name == typeof(CommandInterpreter).Assembly.GetName().Name))
        .SelectMany(assembly => assembly.GetTypes())
        .SelectMany(type => type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Select(method => (Method: method, Attribute: method.GetCustomAttribute<RegisterCommandAttribute>()))
        .Where(x => x.Attribute != null)
        .SelectMany(x => x.Attribute.Aliases.Prepend(x.Attribute.Command).Select(name => (Name: name, x.Method)))
        .ToDictionary(x => x.Name, x => x.Method);

    [SerializeField] private AutoCompletePanel autoCompletePanel;

    public void Submit(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || !Commands.TryGetValue(words[0], out var method))
        {
            Debug.LogWarning($"Unknown command: {line}");
            return;
        }

        var parameters = method.GetParameters();
        var count = words.Length - 1;
        // Extra words are rejected, and any omitted arguments must be optional: for Give(string
        // item, int n = 1), 'give sword' passes and n takes its DefaultValue, but 'give' alone
        // fails.
        if (count > parameters.Length || count < parameters.Count(parameter => !parameter.IsOptional))
        {
            Debug.LogWarning($"Wrong argument count for {words[0]}: {line}");
            return;
        }

        // The target is null because only static methods are registered; each word is converted to
        // its parameter's type by SheetDataConverter.GetValue.
        method.Invoke(null, parameters
            .Select((parameter, i) => i < count ? SheetDataConverter.GetValue(parameter.ParameterType, words[i + 1]) : parameter.DefaultValue)
            .ToArray());
    }

    public void UpdateHints(string line)
    {
        var words = line.Split(' ');
        // A trailing space leaves an empty last word, so 'give ' asks for parameter index 0
        // (Length 2 minus 2), and the empty prefix matches every value; an unknown command or a
        // parameter without the attribute gives no hints.
        var hints = words.Length == 1
            ? Commands.Keys.ToArray()
            : Commands.GetValueOrDefault(words[0])?.GetParameters().ElementAtOrDefault(words.Length - 2)
                ?.GetCustomAttribute<AutoCompleteAttribute>()?.Values ?? Array.Empty<string>();
        autoCompletePanel.SetAutoCompleteTexts(hints.Where(hint => hint.StartsWith(words[^1])).ToArray());
    }

    public string Complete(string line)
    {
        var hint = autoCompletePanel.GetSelectedHint();
        // Keeps everything up to the last space, so 'give sw' with hint 'sword' becomes 'give
        // sword'; with no space, -1 + 1 = 0 and the hint replaces the whole line.
        return hint == null ? line : line.Substring(0, line.LastIndexOf(' ') + 1) + hint;
    }

    [RegisterCommand("help", "Lists the commands")]
    private static void Help()
    {
        // Distinct merges the alias entries, so each method is listed once.
        foreach (var attribute in Commands.Values.Distinct().Select(method => method.GetCustomAttribute<RegisterCommandAttribute>()))
        {
            Debug.Log($"{attribute.Command}: {attribute.Description} (aliases: {string.Join(", ", attribute.Aliases)})");
        }
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class RegisterCommandAttribute : Attribute
{
    public string Command { get; }
    public string Description { get; }
    public string[] Aliases { get; }

    public RegisterCommandAttribute(string command, string description, params string[] aliases)
    {
        Command = command;
        Description = description;
        Aliases = aliases;
    }
}

[AttributeUsage(AttributeTargets.Parameter)]
public class AutoCompleteAttribute : Attribute
{
    public string[] Values { get; }

    public AutoCompleteAttribute(params string[] values)
    {
        Values = values;
    }
}
