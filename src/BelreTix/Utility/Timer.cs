using UnityEngine;

namespace BelreTix.Utility
{
    /// <summary>
    /// Timer class; used for delaying functions or just acting timers
    /// </summary>
    public class Timer
    {
        /// <summary>
        /// Elapsed seconds, summed from the values passed to Update.
        /// </summary>
        protected float _timer;
        protected bool _running;

        public Timer() { }

        /// <summary>
        /// Keep update going in a MonoBehavior's Update()
        /// </summary>
        /// <param name="deltaTime">Time.deltatime</param>
        public void Update(float deltaTime)
        {
            // Only accumulates while running, and only if the owner calls this every frame.
            if (_running)
            {
                _timer += deltaTime;
            }
        }

        /// <summary>
        /// Runs the timer
        /// </summary>
        /// <returns>Time elapsed</returns>
        public float Start()
        {
            // Resumes from the current total without clearing it.
            _running = true;

            return _timer;
        }

        /// <summary>
        /// Stops the timer but doesn't reset it
        /// </summary>
        public float Stop()
        {
            _running = false;

            return _timer;
        }

        /// <summary>
        /// Resets timer
        /// </summary>
        public float Reset()
        {
            // Also stops the timer, so Start is needed to count again.
            _running = false;
            _timer = 0;

            return _timer;
        }

        public float Elapsed { get { return _timer; } }
    }
}
