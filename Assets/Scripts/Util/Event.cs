/*
 * Keeps a list of callbacks for a struct payload and calls each of them in subscription order
 * whenever Invoke runs. Subscribe gives each callback a new numeric id and returns an Unobservable
 * built from this event and that id. Invoke walks a copy of the list, so callbacks may subscribe
 * or unsubscribe while it runs.
 */
using System;
using System.Collections.Generic;
using ZLinq;

namespace Scripts.Util
{
    public class Event<T> : IUnsubscribable where T : struct
    {
        private readonly List<Observer> _observers = new();

        private uint _nextObserverId;

        private readonly struct Observer : IEquatable<Observer>
        {
            public uint Id { get; }
            public Action<T> OnNext { get; }

            public Observer(uint id, Action<T> onNext)
            {
                Id = id;
                OnNext = onNext;
            }

            public bool Equals(Observer other) => Id == other.Id;
            public override bool Equals(object? obj) => obj is Observer other && Equals(other);
            public override int GetHashCode() => Id.GetHashCode();
        }

        public void Unsubscribe(uint observerId)
        {
            foreach (var observer in _observers)
            {
                if (observer.Id != observerId) continue;
                _observers.Remove(observer);
                // Stopping right after Remove matters, because advancing a List enumerator after
                // the list has changed throws.
                break;
            }
        }

        public Unobservable Subscribe(Action<T> observer)
        {
            if (observer == null) throw new ArgumentNullException(nameof(observer));
            var id = _nextObserverId++;
            _observers.Add(new Observer(id, observer));
            return new Unobservable(this, id);
        }

        public void Unsubscribe(Action<T> action)
        {
            foreach (var observer in _observers)
            {
                // Only the first entry holding this delegate is removed, so a delegate subscribed
                // twice stays registered once.
                if (observer.OnNext != action) continue;
                _observers.Remove(observer);
                break;
            }
        }

        public void Invoke(T value)
        {
            foreach (var observer in _observers.AsValueEnumerable().ToList())
            {
                observer.OnNext.Invoke(value);
            }
        }

        public void Clear() { _observers.Clear(); }
    }
}
