/*
 * Tests Observable<int>. Subscribers can take either the new value alone or an (old, new) pair.
 * Disposing a subscription or calling Unsubscribe removes only that subscriber. ForceNotify
 * resends the current value, and Dispose stops every notification.
 */
using System.Collections.Generic;
using Scripts.Util;
using Xunit;

public class ObservableTests
{
    [Fact]
    public void SubscribersGetOldAndNewValuesUntilDisposed()
    {
        var observable = new Observable<int>(1);
        var changes = new List<(int, int)>();
        var values = new List<int>();
        observable.Subscribe((oldValue, newValue) => changes.Add((oldValue, newValue)));
        var subscription = observable.Subscribe(values.Add);

        observable.Value = 2;
        // Only the single-value subscriber stops; the pair subscriber still gets (2, 3).
        subscription.Dispose();
        observable.Value = 3;

        Assert.Equal(new[] { (1, 2), (2, 3) }, changes);
        Assert.Equal(new[] { 2 }, values);
    }

    [Fact]
    public void UnsubscribedDelegateGetsNothingForceNotifySendsCurrentAndDisposeStopsAll()
    {
        var observable = new Observable<int>(5);
        var values = new List<int>();
        var changes = new List<(int, int)>();
        System.Action<int> removed = _ => values.Add(-1);
        observable.Subscribe(removed);
        observable.Subscribe(values.Add);
        observable.Subscribe((oldValue, newValue) => changes.Add((oldValue, newValue)));
        // Unsubscribe takes the same delegate instance that was subscribed, so the removed handler
        // never adds -1.
        observable.Unsubscribe(removed);

        // ForceNotify passes the current value as both old and new, giving (5, 5).
        observable.ForceNotify();
        observable.Dispose();
        // After Dispose no subscriber is called, and the cast at the end shows the value is still
        // 5.
        observable.Value = 6;

        Assert.Equal(new[] { 5 }, values);
        Assert.Equal(new[] { (5, 5) }, changes);
        Assert.Equal(5, (int)observable);
    }
}
