using System;
using Cysharp.Threading.Tasks;
using TMPro;
using UnityEngine;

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
