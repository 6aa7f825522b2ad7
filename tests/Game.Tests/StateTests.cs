/*
 * Tests the State types. A State stays active while any requester holds it and raises
 * OnStateChanged only on transitions; a destroyed MonoBehaviour requester drops out.
 * ConditionalState re-reads its condition on Clear and ForceUpdate. ReactiveState follows a bool
 * observable, and ToReactiveState emits the current value and then each change.
 */
using System;
using System.Collections.Generic;
using R3;
using Scripts.Util.State;
using UnityEngine;
using Xunit;

public class StateTests
{
    /// <summary>
    /// An empty behaviour used as a requester that can be destroyed.
    /// </summary>
    private class Requesting : MonoBehaviour { }

    [Fact]
    public void StaysActiveUntilEveryRequesterLeaves()
    {
        var state = new State();
        var changes = new List<bool>();
        state.OnStateChanged += changes.Add;
        var first = new object();
        var second = new object();

        var requester = state.Active(first);
        state.Active(second);
        // Disposing the handle twice removes the first requester only once, and the second keeps
        // the state true.
        requester.Dispose();
        requester.Dispose();
        Assert.True(state);
        state.DeActive(second);

        Assert.False(state);
        // OnStateChanged fires only on transitions: true once, then false once.
        Assert.Equal(new[] { true, false }, changes);
        Assert.False(state.IsActivatedFrom(first));
    }

    [Fact]
    public void DestroyedMonoBehaviourLeavesAndCannotRequest()
    {
        var state = new State();
        var behaviour = new GameObject("requester").AddComponent<Requesting>();
        state.Active(behaviour);
        Assert.True(state.IsActivatedFrom(behaviour));

        // Once its GameObject is destroyed, the behaviour no longer counts. Unity reports it as
        // null, so Active on it throws ArgumentNullException.
        UnityEngine.Object.Destroy(behaviour.gameObject);

        Assert.False(state);
        Assert.False(state.IsActivatedFrom(behaviour));
        Assert.Throws<ArgumentNullException>(() => state.Active(behaviour));
        Assert.Throws<ArgumentNullException>(() => state.IsActivatedFrom(null));
    }

    [Fact]
    public void ConditionalStateFollowsItsConditionOnForceUpdateAndClear()
    {
        var condition = false;
        var state = new ConditionalState(() => condition);
        state.Active();
        condition = true;
        // The state is true after Clear because the condition now returns true. When the condition
        // turns false, ForceUpdate re-reads it and the state goes false.
        state.Clear();
        Assert.True(state);

        condition = false;
        state.ForceUpdate();
        Assert.False(state);
    }

    [Fact]
    public void ReactiveStateFollowsPropertyAndToReactiveStateEmitsCurrentThenChanges()
    {
        var property = new ReactiveProperty<bool>(false);
        var state = new ReactiveState(property);
        var emitted = new List<bool>();
        using var subscription = state.ToReactiveState().Subscribe(emitted.Add);

        property.Value = true;
        // The state is already true here, so Active emits nothing new. The request then keeps it
        // true after the property turns false, until Clear.
        state.Active();
        property.Value = false;
        Assert.True(state);
        state.Clear();

        Assert.False(state);
        Assert.Equal(new[] { false, true, false }, emitted);
        var subscribed = 0;
        // The counter tracks live subscriptions to the source; it is back to 0 after Dispose, so
        // ReactiveState ends its subscription.
        var counted = new ReactiveState(Observable.Create<bool>(_ => { subscribed++; return Disposable.Create(() => subscribed--); }));
        counted.Dispose();
        Assert.Equal(0, subscribed);
    }
}
