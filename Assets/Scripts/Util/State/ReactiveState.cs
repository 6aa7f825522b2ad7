/*
 * Active while any requester holds it or while the latest value of an R3 boolean stream is true,
 * recomputing on each emission. The extension exposes any State's changes as an R3 stream.
 */
using System;
using R3;

namespace Scripts.Util.State
{
    public class ReactiveState : State
    {
        private ReadOnlyReactiveProperty<bool> ActiveCondition { get; }
        private IDisposable Subscription { get; }
    
        protected override void CalculateValue()
        {
            var currentValue = IsManuallyActivated || ActiveCondition.CurrentValue;
            if (currentValue == ValueCache) return;
        
            ValueCache = currentValue;
            NotifyStateChange();
        }
    
        public ReactiveState(R3.Observable<bool> activeCondition)
        {
            ActiveCondition = activeCondition.ToReadOnlyReactiveProperty();
            // The callback receives this instance as its state argument, so the lambda captures
            // nothing.
            Subscription = activeCondition.Subscribe(this, (_, state) => state.CalculateValue());
            // Seeds the cache directly, so the starting value raises no OnStateChanged.
            ValueCache = ActiveCondition.CurrentValue;
        }

        public override void Dispose()
        {
            base.Dispose();
            Subscription.Dispose();
            ActiveCondition.Dispose();
        }

        public override void Clear()
        {
            base.Clear();
            CalculateValue();
        }
    }
    
    public static class ReactiveStateExtensions
    {
        public static R3.Observable<bool> ToReactiveState(this Util.State.State state)
        {
            return Observable.FromEvent<bool>(a => state.OnStateChanged += a, a => state.OnStateChanged -= a)
                .Prepend((bool)state);
        }
    }
}
