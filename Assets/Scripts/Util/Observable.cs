/*
 * Holds a serializable value and pushes every assignment made through Value to subscribers, even
 * when the new value equals the old one. Each subscription stores an id plus either an old-and-new
 * callback or a new-value-only callback, and returns an Unobservable bound to this instance and
 * that id. Once Dispose or Clear has run, assignments are ignored.
 */
using System;
using System.Collections.Generic;
using Cysharp.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Pool;

namespace Scripts.Util
{
    [Serializable]
    public class Observable<T> : IUnsubscribable, IDisposable
    {
        [SerializeField]
        private T value;

        public Observable(T value) { this.value = value; }

        public Observable() { }

        public T Value
        {
            get => value;
            set => UpdateValue(value);
        }

        private uint _nextObserverId;

        private readonly struct Observer
        {
            public uint Id { get; }
            public Action<T, T>? OnNext { get; }
            public Action<T>? OnChanged { get; }
            
            public Observer(uint id, Action<T, T>? onNext = null, Action<T>? onChanged = null)
            {
                Id = id;
                OnNext = onNext;
                OnChanged = onChanged;
            }
        }

        /// <summary>
        /// Removal by delegate drops every subscription that used that delegate, not just the first
        /// one.
        /// </summary>
        public void Unsubscribe(uint observerId) { _observers.RemoveAll(o => o.Id == observerId); }
        public void Unsubscribe(Action<T, T> action) { _observers.RemoveAll(o => o.OnNext == action); }
        public void Unsubscribe(Action<T> action) { _observers.RemoveAll(o => o.OnChanged == action); }

        private readonly object _lock = new();
        private bool _isDisposed = false;

        private void UpdateValue(T newValue)
        {
            if (_isDisposed) return;
            
            // The lock covers both the write and the dispatch, so assignments from different
            // threads notify one at a time.
            lock (_lock)
            {
                var oldValue = this.value;
                this.value = newValue; 

                // Copying into a pooled list keeps the loop valid if a callback changes
                // subscriptions.
                using var _ = CollectionPool<List<Observer>, Observer>.Get(out var observers);
                observers.AddRange(_observers);
                
                foreach (var observer in observers)
                {
                    observer.OnNext?.Invoke(oldValue, newValue);
                    observer.OnChanged?.Invoke(newValue);
                }
            }
        }

        public Unobservable Subscribe(Action<T, T> observer)
        {
            var id = _nextObserverId++;
            _observers.Add(new Observer(id, onNext: observer));
            return new Unobservable(this, id);
        }

        public Unobservable Subscribe(Action<T> onChanged)
        {
            var id = _nextObserverId++;
            _observers.Add(new Observer(id, onChanged: onChanged));
            return new Unobservable(this, id);
        }

        public void ForceNotify()
        {
            using var _ = CollectionPool<List<Observer>, Observer>.Get(out var observers);
            observers.AddRange(_observers);
                
            foreach (var observer in observers)
            {
                // Both arguments are the current value here; this path takes no lock and ignores
                // the disposed flag.
                observer.OnNext?.Invoke(value, value);
                observer.OnChanged?.Invoke(value);
            }
        }

        public override string ToString() { return ZString.Format("{0}", value); }
        
        /// <summary>
        /// Stops future assignments only; subscribers stay registered, so ForceNotify still reaches
        /// them.
        /// </summary>
        public void Clear() => _isDisposed = true;

        public static implicit operator T(Observable<T> observable) { return observable.Value; }

        public void Dispose()
        {
            _isDisposed = true;
            _observers.Clear();
        }
        private List<Observer> _observers = new();
    }
}
