/*
 * Tests SheetDataConverter.GetValue, which turns sheet cell text into a value of a requested type.
 * The covered types are numbers, bools, strings, enums and flags, lazy assets, vectors and arrays
 * of them, hex colours, StatCalculate and NCalc expressions. An empty cell gives the type's
 * default, while bad text is logged and thrown. The last test checks that StatCalculate.Apply and
 * its modifier agree for each CalculateType.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CyvaVan.Data;
using CyvaVan.Util;
using NCalc;
using UnityEngine;
using Xunit;

public class SheetDataConverterTests
{
    /// <summary>
    /// A [Flags] enum lets "Fire, Wind" parse to 1 | 4 = 5.
    /// </summary>
    [Flags]
    public enum Element { Fire = 1, Water = 2, Wind = 4 }

    private static object Get<T>(string text) => SheetDataConverter.GetValue(typeof(T), text);

    [Fact]
    public async Task SheetTextBecomesEachSupportedType()
    {
        Assert.Equal(12, Get<int>("12"));
        Assert.Equal(float.PositiveInfinity, Get<float>("Infinity"));
        Assert.Equal(2.5f, Get<float>("2.5"));
        Assert.Equal(0.25, Get<double>("0.25"));
        Assert.Equal(true, Get<bool>("true"));
        Assert.Equal("text", Get<string>("text"));
        Assert.Equal(StatOrderType.Stat, Get<StatOrderType>("Stat"));
        Assert.Equal(Element.Fire | Element.Wind, Get<Element>("Fire, Wind"));
        // LazyAddressable loads through an async LoadAsync, while LazyResource exposes its Asset
        // directly.
        var effect = await ((LazyAddressable<GameObject>)Get<LazyAddressable<GameObject>>("HealEffect")).LoadAsync();
        Assert.Equal("HealEffect", effect.name);
        Assert.Equal("DropEffect", ((LazyResource<GameObject>)Get<LazyResource<GameObject>>("Prefab/DropEffect")).Asset.name);
        Assert.Equal(new Vector2(1, 2), Get<Vector2>("1,2"));
        // A semicolon separates array elements and a comma separates vector components.
        Assert.Equal(new[] { new Vector2(1, 2), new Vector2(3, 4) }, Get<Vector2[]>("1,2;3,4"));
        Assert.Equal(new Vector3(1, 2, 3), Get<Vector3>("1,2,3"));
        Assert.Equal(new Vector2Int(1, 2), Get<Vector2Int>("1,2"));
        // Six hex digits give an alpha of 255. With eight digits the last pair is the alpha, here
        // 0x40 = 64, and a leading '#' is accepted.
        Assert.Equal((Color)new Color32(255, 128, 0, 255), Get<Color>("FF8000"));
        Assert.Equal((Color)new Color32(255, 128, 0, 64), Get<Color>("#FF800040"));
        // "1.5/M" splits into the value 1.5 and the Multiply type.
        var stat = (StatCalculate)Get<StatCalculate>("1.5/M");
        Assert.Equal((1.5f, CalculateType.Multiply), (stat.Value, stat.Type));
        // The expression is evaluated by NCalc with usual precedence: 1 + 2 * 3 = 7.
        Assert.Equal(7, ((Expression)Get<Expression>("1 + 2 * 3")).Evaluate());
    }

    [Fact]
    public void EmptyValueCellGivesDefaultAndBadTextIsLoggedAndThrown()
    {
        // Empty or null text gives the type's default rather than failing.
        Assert.Equal(0, Get<int>(""));
        Assert.Equal(Vector3.zero, Get<Vector3>(null));
        var logs = new List<string>();
        Application.LogCallback onLog = (message, _, _) => logs.Add(message);
        Application.logMessageReceived += onLog;
        // An unsupported type, long, throws a plain Exception, and unparsable int text throws
        // FormatException. Both failures are logged with the [Serializer] tag.
        Assert.Throws<Exception>(() => Get<long>("1"));
        Assert.Throws<FormatException>(() => Get<int>("one"));
        Application.logMessageReceived -= onLog;
        Assert.Equal(2, logs.FindAll(m => m.Contains("[Serializer]")).Count);
    }

    [Fact]
    public void ApplyAndItsModifierGiveTheSameStat()
    {
        // With value 2 and input 10: Add gives 12, Multiply gives 20, Fix gives 2.
        foreach (var (type, expected) in new[] { (CalculateType.Add, 12f), (CalculateType.Multiply, 20f), (CalculateType.Fix, 2f) })
        {
            var stat = new StatCalculate { Value = 2f, Type = type };
            Assert.Equal(expected, stat.Apply(10f));
            Assert.Equal(expected, stat.GetModifier(this).Apply(10f));
        }

        // 9 is not a defined CalculateType, so both Apply and GetModifier throw
        // InvalidOperationException.
        var unknown = new StatCalculate { Type = (CalculateType)9 };
        Assert.Throws<InvalidOperationException>(() => unknown.Apply(1f));
        Assert.Throws<InvalidOperationException>(() => unknown.GetModifier(this));
    }
}
