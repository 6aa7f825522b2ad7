/*
 * Tests Processor<int>. Actions added with a string argument all run on a value passed by ref, on
 * every Process call. The tests also cover a late Add, the capacity limit and repeated Dispose.
 */
using System;
using Testing;
using Xunit;

public class ProcessorTests
{
    /// <summary>
    /// The action gets the value by ref, so each call adds its parsed string to the caller's
    /// variable.
    /// </summary>
    private static readonly ProcessAction<string, int> AddNumber = (string number, ref int value) => value += int.Parse(number);

    [Fact]
    public void ProcessRunsEveryAddedActionOnTheValue()
    {
        using var processor = new Processor<int>(4);
        processor.Add("1", AddNumber);
        processor.Add("10", AddNumber);
        var value = 0;

        // The two actions add 1 and 10, so each Process adds 11.
        processor.Process(ref value);
        Assert.Equal(11, value);
        processor.Process(ref value);
        Assert.Equal(22, value);
    }

    [Fact]
    public void ProcessGoesOnAfterALateAddIsMovedToTheFront()
    {
        using var processor = new Processor<int>(66);
        for (var i = 0; i < 65; i++) processor.Add("1", AddNumber);
        var value = 0;
        processor.Process(ref value);
        processor.Add("100", AddNumber);
        processor.Process(ref value);

        processor.Process(ref value);
        // The first Process adds 65 ones, giving 65. After Add("100") each Process adds 65 + 100 =
        // 165, and two of them give 65 + 330 = 395.
        Assert.Equal(65 + 2 * 165, value);
    }

    [Fact]
    public void AddPastCapacityThrowsAndSecondDisposeIsHarmless()
    {
        var processor = new Processor<int>(1);
        processor.Add("1", AddNumber);

        // Capacity 1 is full after one Add, so the second Add throws.
        Assert.Throws<InvalidOperationException>(() => processor.Add("2", AddNumber));
        processor.Dispose();
        // A second Dispose throws nothing.
        processor.Dispose();
    }
}
