using UnityEngine;

namespace Evmera
{
    /// <summary>
    /// Ticks every interval once started; expires when its duration has passed since the start time.
    /// </summary>
    internal abstract class ExpirationTimer
    {
        private readonly Sequence sequence;
        private readonly float duration;
        private float startTime;

        protected ExpirationTimer(float interval, float duration)
        {
            this.duration = duration;
            sequence = new Sequence();
            sequence.Add(interval, Tick);
        }

        public virtual void Start()
        {
            SetStartTimeToNow();
            sequence.Start();
        }

        public virtual void Stop()
        {
            sequence.Stop();
        }

        public bool HasExpired()
        {
            return Time.unscaledTime - startTime >= duration;
        }

        public void SetStartTimeToNow()
        {
            startTime = Time.unscaledTime;
        }

        protected abstract void Tick();

        protected virtual void Expired()
        {
            Stop();
        }
    }
}
