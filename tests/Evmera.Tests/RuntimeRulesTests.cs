using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Evmera.Tests
{
    // rules the SDK's jobs rest on: the Unity version gate, Sequence, OrderList, Event, ExpirationTimer
    public class RuntimeRulesTests
    {
        private class CountingTimer : ExpirationTimer
        {
            public int Ticks;

            public CountingTimer(float interval, float duration) : base(interval, duration) { }

            protected override void Tick()
            {
                Ticks++;
                if (HasExpired())
                    Expired();
            }
        }

        // exactly one component raising MBEventsManager.UpdateEvent each frame
        private static void EnsureFrameEvents()
        {
            if (MBEventsManager.Behaviour == null)
                new GameObject("Frame events").AddComponent<MonoBehaviorEventsManager>();
        }

        private static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Host.Frame();
        }

        [Fact]
        public void UnityVersionIsSupportedFromTheOldestGoodBuildOfEachListedStream()
        {
            foreach (var version in new[] { "5.6.6f2", "2017.1.4f1", "2017.2.3f1", "2017.4.3f1", "2018.1.0f2",
                "2018.2.0b2", "2018.3.0a1", "2017.4.10f1", "2018.1.0p1", "2018.2.0f1", "2018.4.2f1", "2019.1.0a1" })
                Assert.True(Utils.IsUnityVersionSupported(version), version);
            foreach (var version in new[] { "5.6.6f1", "5.6.5p3", "5.5.9f1", "2017.1.4b9", "2017.1.3p2", "2017.2.2f1",
                "2017.3.1f1", "2017.4.2f1", "2018.1.0b13", "2018.2.0b1", "2018.2.0a9" })
                Assert.False(Utils.IsUnityVersionSupported(version), version);
        }

        [Fact]
        public void SequenceRunsItsStepsInOrderAfterTheirIntervalsWhileConditionsHoldAndStartsOver()
        {
            EnsureFrameEvents();
            var log = new List<string>();
            var allowed = false;
            var start = 0;
            var sequence = new Sequence();
            sequence.Add(0.125, () => log.Add("a" + (Time.frameCount - start)));  // 7.5 frames: the 8th
            sequence.Add(0.075, () => log.Add("b" + (Time.frameCount - start)), () => allowed);  // 4.5 frames
            sequence.Add(0, () => log.Add("c" + (Time.frameCount - start)));  // the next frame

            start = Time.frameCount;
            sequence.Start();
            sequence.Start();
            Frames(14);
            Assert.Equal(new[] { "a8", "c14" }, log);  // b's turn passed at frame 13 without running

            allowed = true;
            Frames(13);
            Assert.Equal(new[] { "a8", "c14", "a22", "b27" }, log);

            sequence.Stop();
            Frames(30);
            Assert.Equal(4, log.Count);

            // a new start begins with the first step, not where it stopped
            start = Time.frameCount;
            sequence.Start();
            Frames(8);
            sequence.Stop();
            Assert.Equal("a8", log.Last());
        }

        [Fact]
        public void OrderListKeepsIdsAfterRemovalAndEnumeratesWhatIsLeft()
        {
            var list = new OrderList<string>();
            Assert.Equal(new[] { 0, 1, 2 }, new[] { list.Add("a"), list.Add("b"), list.Add("c") });

            list.RemoveAt(1);
            Assert.Null(list[1]);
            Assert.False(list.Contains(1));
            Assert.Equal("c", list[2]);
            Assert.Equal(3, list.Add("d"));
            Assert.Equal(3, list.Count);

            // items may be removed while enumerating
            var seen = new List<KeyValuePair<int, string>>();
            foreach (var pair in list)
            {
                seen.Add(pair);
                list.RemoveAt(pair.Key);
            }
            Assert.Equal(new[] { "0a", "2c", "3d" }, seen.OrderBy(pair => pair.Key).Select(pair => pair.Key + pair.Value));
            Assert.Equal(0, list.Count);
            Assert.Equal(0, new OrderList<int>()[5]);
        }

        [Fact]
        public void EventRunsSingleHandlersOnceAndConstantHandlersUntilCleared()
        {
            int single = 0, constant = 0, next = 0;
            var plain = new Event();
            plain.Constant += () => constant++;
            plain.Single += () => single++;
            // a single handler added while the event runs is kept for the next run
            plain.Single += () => plain.Single += () => next++;
            plain.SafeInvoke();
            Assert.Equal((1, 1, 0), (single, constant, next));
            plain.SafeInvoke();
            Assert.Equal((1, 2, 1), (single, constant, next));
            plain.SafeInvoke();
            Assert.Equal((1, 3, 1), (single, constant, next));

            plain.Single += () => single++;
            plain.Clear();
            plain.SafeInvoke();
            Assert.Equal((1, 3, 1), (single, constant, next));

            var values = new List<int>();
            var typed = new Event<int>();
            typed.Single += value => values.Add(-value);
            typed.Constant += values.Add;
            typed.SafeInvoke(1);
            typed.SafeInvoke(2);
            typed.Clear();
            typed.SafeInvoke(3);
            Assert.Equal(new[] { -1, 1, 2 }, values.OrderBy(value => value));
        }

        [Fact]
        public void ExpirationTimerTicksEveryIntervalAndExpiresAfterTheDurationFromItsStartTime()
        {
            EnsureFrameEvents();
            var timer = new CountingTimer(0.125f, 0.29f);  // ticks every 7.5 frames, expires after 17.4 frames
            timer.Start();
            Frames(17);
            Assert.Equal(2, timer.Ticks);
            Assert.False(timer.HasExpired());
            Frames(1);
            Assert.True(timer.HasExpired());

            timer.SetStartTimeToNow();
            Assert.False(timer.HasExpired());
            Frames(14);  // ticks at frames 24 and 32 fall within the new duration
            Assert.Equal(4, timer.Ticks);
            Frames(8);  // the tick at frame 40 finds it expired and stops it
            Assert.Equal(5, timer.Ticks);
            Frames(30);
            Assert.Equal(5, timer.Ticks);
        }
    }
}
