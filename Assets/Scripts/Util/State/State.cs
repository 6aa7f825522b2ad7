/*
 * Models a flag that is true while at least one requester holds it. Active registers a requester
 * object, or one shared placeholder when none is given, and returns a pooled Requester handle
 * whose Dispose calls DeActive for that owner. CalculateValue raises OnStateChanged only when the
 * computed value flips. A MonoBehaviour requester is also tied to its destroy token, so destroying
 * the component drops its request. Subclasses override CalculateValue to add other conditions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;

namespace Scripts.Util.State
{
    public class State : IDisposable
    {
        /// <summary>
        /// One entry per requester object, so repeated Active calls from the same object return the
        /// existing handle and count only once.
        /// </summary>
        private Dictionary<object, Requester> Requesters { get; } = new();
        private Dictionary<object, CancellationTokenRegistration> MonoBehaviourRegistrations { get; } = new();
        
        protected bool ValueCache = false;
        protected bool IsManuallyActivated => Requesters.Count > 0;

        public Dictionary<object, Requester> GetRequesters()
        {
            return new Dictionary<object, Requester>(Requesters);
        }
        
        public event Action<bool>? OnStateChanged;

        protected virtual void CalculateValue()
        {
            var currentValue = Requesters.Count > 0;
            // Example: a first requester flips false to true and notifies; a second changes
            // nothing; removing both flips the value back.
            if (currentValue == ValueCache) return;
        
            ValueCache = currentValue;
            NotifyStateChange();
        }

        protected bool GetValue()
        {
            return ValueCache;
        }

        public bool IsActivatedFrom(object requester)
        {
            return requester == null 
                ? throw new ArgumentNullException(nameof(requester), "Requester cannot be null.") 
                : Requesters.ContainsKey(requester);
        }
        
        public Requester Active(object? requester = null)
        {
            // All callers passing null share this key, so they act as a single requester.
            requester ??= _emptyRequester;
        
            if (Requesters.TryGetValue(requester, out var existing))
            {
                return existing;
            }
        
            var value = Requester.Get(requester, this);

            if (requester is MonoBehaviour monoBehaviour)
            {
                // Unity's overloaded equality treats a destroyed component as null even though the
                // reference is set.
                if (monoBehaviour == null)
                {
                    // The handle goes back to the pool before the throw so it is not lost.
                    Requester.Release(value);
                    throw new ArgumentNullException(nameof(requester), "Requester cannot be null.");
                }
                
                if (!MonoBehaviourRegistrations.ContainsKey(requester))
                {
                    // The handle is the callback state; on destroy, its Dispose calls DeActive for
                    // this owner.
                    MonoBehaviourRegistrations.Add(requester, monoBehaviour.destroyCancellationToken.Register(state =>
                    {
                        if(state is Requester e) e.Dispose();
                    }, value));
                }
            }
            
            Requesters.Add(requester, value);
            CalculateValue();
            return value;
        }

        public void DeActive(object? requester = null)
        {
            requester ??= _emptyRequester;
        
            if (!Requesters.Remove(requester, out var value))
            {
                return;
            }
            
            Requester.Release(value);
            
            // Disposing the registration keeps the destroy callback from firing for a request that
            // is already removed.
            if (MonoBehaviourRegistrations.Remove(requester, out var registration))
            {
                registration.Dispose();
            }
            
            CalculateValue();
        }

        protected void NotifyStateChange()
        {
            OnStateChanged?.Invoke(GetValue());
        }

        public static implicit operator bool(State state) { return state.GetValue(); }
        
        public override string ToString()
        {
            var requesterDetails = string.Join(", ", Requesters);
            return $"{GetType().Name} (Active: {GetValue()}, Requesters: [{requesterDetails}])";
        }

        public virtual void Dispose()
        {
            // Handles are released directly, with no per-requester notification; a single
            // CalculateValue afterwards reports the final value before listeners are detached.
            foreach (var requester in Requesters.Values)
            {
                Requester.Release(requester);
            }
            Requesters.Clear();

            foreach (var cancellationTokenRegistration in MonoBehaviourRegistrations.Values)
            {
                cancellationTokenRegistration.Dispose();
            }
            MonoBehaviourRegistrations.Clear();
            
            CalculateValue();
            OnStateChanged = null;
        }

        public virtual void Clear()
        {
            // Keys are copied first because DeActive removes entries, and each removal may notify
            // listeners.
            foreach (var key in new List<object>(Requesters.Keys))
            {
                DeActive(key);
            }
        }
        
        public sealed class Requester : IDisposable
        {
            /// <summary>
            /// One pool serves every State, so a released handle can be reused by any State.
            /// </summary>
            private static readonly Stack<Requester> Pool = new();
            private object _owner;
            private State _state;
        
            public static Requester Get(object owner, State state)
            {
                if (Pool.Count <= 0) return new Requester(owner, state);
                var requester = Pool.Pop();
                requester._owner = owner;
                requester._state = state;
                return requester;
            }

            public static void Release(Requester requester)
            {
                // With state cleared, Dispose on a released handle calls nothing.
                requester._state = null!;
                requester._owner = null!;
                Pool.Push(requester);
            }
            
            private Requester(object owner, State state)
            {
                _owner = owner;
                _state = state;
            }
            
            public override string ToString() => $"{_owner} ({_owner.GetType().Name})";

            public void  Dispose()
            {
                _state?.DeActive(_owner);
            }
        }
        
        private readonly object _emptyRequester = new();
    }
}
