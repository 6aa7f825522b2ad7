/*
 * Active while any requester holds it or while a supplied condition returns true. The condition is
 * read only when CalculateValue runs, as on requester changes, ForceUpdate or Clear, so callers
 * poll ForceUpdate to catch changes.
 */
using System;

namespace Scripts.Util.State
{
    public class ConditionalState : State
    {
        private Func<bool> ConditionFunc { get; }
    
        protected override void CalculateValue()
        {
            var currentValue = IsManuallyActivated || ConditionFunc();
            if (currentValue == ValueCache) return;
        
            ValueCache = currentValue;
            NotifyStateChange();
        }
    
        public ConditionalState(Func<bool> conditionFunc)
        {
            ConditionFunc = conditionFunc;
        }

        public void ForceUpdate()
        {
            CalculateValue();
        }

        public override void Clear()
        {
            base.Clear();
            CalculateValue();
        }
    }
}
