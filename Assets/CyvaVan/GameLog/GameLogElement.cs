/*
 * A pooled on-screen log line: SetData shows a message's text, EnableAnimation starts a countdown
 * of displayTime seconds, and Update hands the element back to the pool when that countdown
 * reaches zero.
 */
using System;
using CyvaVan.Util;
using TMPro;
using UnityEngine;

namespace CyvaVan.GameLog
{
    public class GameLogElement : MonoBehaviour
    {
        [SerializeField] private TMP_Text text;
        [SerializeField] private float displayTime = 5f;

        /// <summary>
        /// Stays at 0 or below unless EnableAnimation resets it, so an element updated without that
        /// call releases itself on its first Update.
        /// </summary>
        private float _remainingTime;

        public event Action OnReleased;

        public void SetData(NetworkStringData data) => text.text = data.Text;

        public void EnableAnimation() => _remainingTime = displayTime;

        private void Update()
        {
            _remainingTime -= Time.deltaTime;
            if (_remainingTime <= 0) Disable();
        }

        public void ClearEvent() => OnReleased = null;

        public void Disable()
        {
            OnReleased?.Invoke();
            // Clearing after the invoke keeps handlers from an earlier use of this pooled element
            // from firing when it is reused.
            ClearEvent();
            PoolManager.Release(this);
        }
    }
}
