// Stand-in for the Schedule timer library that GIMS-client was built against.
// Only what GIMS-client calls: a timer that raises Elapsed at each added daily time (local time) until stopped.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Schedule
{
    public delegate void ScheduledEventHandler(object sender, ScheduledEventArgs e);

    public class ScheduledEventArgs : EventArgs
    {
        public ScheduledEventArgs(DateTime eventTime)
        {
            EventTime = eventTime;
        }

        public DateTime EventTime { get; }
    }

    /// <summary>A time of day that recurs; "Daily" with an offset "H:M" (or "H:M:S").</summary>
    public class ScheduledTime
    {
        private readonly TimeSpan offset;

        public ScheduledTime(string timeBase, string offset)
        {
            if (timeBase != "Daily")
            {
                throw new NotSupportedException("time base " + timeBase);
            }
            int[] parts = offset.Split(':').Select(int.Parse).ToArray();
            this.offset = new TimeSpan(parts[0], parts[1], parts.Length > 2 ? parts[2] : 0);
        }

        /// <summary>The first run time strictly after the given time.</summary>
        public DateTime NextRunTime(DateTime after)
        {
            DateTime next = after.Date + offset;
            return next > after ? next : next.AddDays(1);
        }
    }

    /// <summary>The events of a timer, in the order they were added.</summary>
    public class EventQueue : List<ScheduledTime>
    {
        public DateTime NextRunTime(DateTime after)
        {
            return this.Min(item => item.NextRunTime(after));
        }
    }

    public class ScheduleTimer
    {
        private readonly EventQueue events = new EventQueue();
        private readonly object sync = new object();
        private Timer timer;

        public event ScheduledEventHandler Elapsed;

        public void AddEvent(ScheduledTime time)
        {
            lock (sync)
            {
                events.Add(time);
            }
        }

        /// <summary>Drops the added events and the handlers of Elapsed.</summary>
        public void ClearJobs()
        {
            lock (sync)
            {
                events.Clear();
                Elapsed = null;
            }
        }

        public void Start()
        {
            lock (sync)
            {
                Arm(DateTime.Now);
            }
        }

        public void Stop()
        {
            lock (sync)
            {
                timer?.Dispose();
                timer = null;
            }
        }

        private void Arm(DateTime after)
        {
            timer?.Dispose();
            timer = null;
            if (events.Count > 0)
            {
                DateTime next = events.NextRunTime(after);
                timer = new Timer(Fire, next, Math.Max(0, (long)(next - DateTime.Now).TotalMilliseconds), Timeout.Infinite);
            }
        }

        private void Fire(object state)
        {
            DateTime eventTime = (DateTime)state;
            lock (sync)
            {
                if (timer == null)
                {
                    return;
                }
                Arm(eventTime);
            }
            Elapsed?.Invoke(this, new ScheduledEventArgs(eventTime));
        }
    }
}
