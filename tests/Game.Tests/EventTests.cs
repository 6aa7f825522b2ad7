/*
 * Tests for Event<int>. Every subscriber runs in subscription order on each Invoke. A subscriber
 * can be removed by disposing the handle Subscribe returns, by passing the same delegate to
 * Unsubscribe, or by disposing its own handle from inside its handler. Clear removes all of them.
 */
using System;
using System.Collections.Generic;
using Scripts.Util;
using Xunit;

public class EventTests
{
    [Fact]
    public void SubscribersGetEachInvokeInOrder()
    {
        var received = new List<string>();
        var gameEvent = new Event<int>();
        gameEvent.Subscribe(v => received.Add("a" + v));
        gameEvent.Subscribe(v => received.Add("b" + v));

        gameEvent.Invoke(1);
        gameEvent.Invoke(2);

        Assert.Equal(new[] { "a1", "b1", "a2", "b2" }, received);
    }

    [Fact]
    public void UnsubscribeByHandleDelegateOrFromHandlerAndClear()
    {
        var received = new List<string>();
        var gameEvent = new Event<int>();
        var byHandle = gameEvent.Subscribe(v => received.Add("handle"));
        Action<int> byDelegate = v => received.Add("delegate");
        gameEvent.Subscribe(byDelegate);
        // The lambda captures the variable, not its value, so by the first Invoke self already
        // holds the handle Subscribe returned.
        Unobservable self = default;
        self = gameEvent.Subscribe(v =>
        {
            received.Add("self");
            self.Dispose();
        });
        gameEvent.Subscribe(v => received.Add("kept"));

        byHandle.Dispose();
        gameEvent.Unsubscribe(byDelegate);
        gameEvent.Invoke(1);
        gameEvent.Invoke(2);
        gameEvent.Clear();
        gameEvent.Invoke(3);

        // Invoke(1) gives self then kept, and self removes itself there. Invoke(2) gives only
        // kept, and Invoke(3) after Clear adds nothing.
        Assert.Equal(new[] { "self", "kept", "kept" }, received);
        Assert.Throws<ArgumentNullException>(() => gameEvent.Subscribe(null));
    }
}
