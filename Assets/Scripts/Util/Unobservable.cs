#nullable enable
using System;

namespace Scripts.Util
{
    /// <summary>
    /// 구독을 해제하는 핸들
    /// </summary>
    public readonly struct Unobservable : IDisposable
    {
        /// <summary>
        /// 구독 해제 대상
        /// </summary>
        private readonly IUnsubscribable _target;

        /// <summary>
        /// 구독 해제할 옵저버 번호
        /// </summary>
        private readonly uint _observerId;

        /// <summary>
        /// 구독 해제 대상과 옵저버 번호로 생성합니다.
        /// </summary>
        public Unobservable(IUnsubscribable target, uint observerId)
        {
            _target = target;
            _observerId = observerId;
        }

        /// <summary>
        /// 구독을 해제합니다.
        /// </summary>
        public void Dispose()
        {
            // A default handle has a null target, so Dispose does nothing; each copy of this
            // struct sends the same id to Unsubscribe.
            _target?.Unsubscribe(_observerId);
        }
    }
}
