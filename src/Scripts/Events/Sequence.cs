using System;
using System.Collections.Generic;
using UnityEngine;

namespace Evmera
{
    /// <summary>
    /// Runs its steps in turn, each after its interval (0: the next frame), and starts over after the last.
    /// A step's action runs only when its condition holds.
    /// </summary>
    internal class Sequence
    {
        private class Step
        {
            public double Interval;
            public Action Action;
            public Func<bool> Condition;
        }

        private readonly List<Step> steps = new List<Step>();
        private int current;
        private float stepStartTime;
        private bool isRunning;

        public void Add(double interval, Action action, Func<bool> condition = null)
        {
            steps.Add(new Step { Interval = interval, Action = action, Condition = condition });
        }

        public void Start()
        {
            if (isRunning)
                return;

            isRunning = true;
            current = 0;
            stepStartTime = Time.unscaledTime;
            MBEventsManager.UpdateEvent.Constant += Tick;
        }

        public void Stop()
        {
            isRunning = false;
            MBEventsManager.UpdateEvent.Constant -= Tick;
        }

        private void Tick()
        {
            var step = steps[current];
            if (Time.unscaledTime - stepStartTime < step.Interval)
                return;

            stepStartTime = Time.unscaledTime;
            current = (current + 1) % steps.Count;

            if (step.Condition == null || step.Condition())
                step.Action();
        }
    }
}
