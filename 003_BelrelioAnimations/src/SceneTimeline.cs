/*
 * A named top-level composite timeline with auto start, repeat and reverse flags and its own event
 * collection; its supported event names come from a shared list. GetLocalTime maps a global time
 * onto the scene's own span according to the repeat and reverse flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Serialization;
using System.ComponentModel;

namespace Belrelio.Animations
{
    [StoredClass("Animations.SceneTimeline")]
    public class SceneTimeline : CompositeTimeline, INamed, ISupportEvents
    {
        private string name = string.Empty;
        private bool autoStart;
        private bool autoRepeat; // repeat the animation.
        private bool autoReverse;

        public SceneTimeline()
        {
            this.Events = new ElementEventCollection(this);
        }

        [DefaultValue("")]
        [StoredProperty]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                SetProperty(ref name, value);
            }
        }

        [DefaultValue(false)]
        [StoredProperty]
        public bool AutoStart
        {
            get
            {
                return autoStart;
            }
            set
            {
                SetProperty(ref autoStart, value);
            }
        }

        [DefaultValue(false)]
        [StoredProperty]
        public bool AutoRepeat
        {
            get
            {
                return autoRepeat;
            }
            set
            {
                SetProperty(ref autoRepeat, value);
            }
        }

        [DefaultValue(false)]
        [StoredProperty]
        public bool AutoReverse
        {
            get
            {
                return autoReverse;
            }
            set
            {
                SetProperty(ref autoReverse, value);
            }
        }

        public IReadOnlyList<string> SupportedEvents => Belrelio.Animations.Events.SceneTimelineEvents;

        [StoredProperty]
        public ElementEventCollection Events { get; }

        public override void Accept(ITimelineVisitor visitor)
        {
            visitor.Visit(this);
        }

        public int GetLocalTime(int globalTime)
        {
            int endTime = GetEndTime();
            // One cycle lasts endTime, or twice endTime with reverse, since the scene then plays
            // forward and then back.
            int pattern = AutoReverse ? 2 * endTime : endTime;
            int local = globalTime;
            if (AutoRepeat && pattern > 0)
            {
                // Integer division strips whole cycles, leaving the time inside the current cycle.
                // For example, endTime 100 with reverse gives a cycle of 200, and a global time of
                // 450 becomes 50.
                int repeat = globalTime / pattern;
                local -= repeat * pattern;
            }

            if (AutoReverse)
            {
                // In the backward half the time counts down. For example, local 150 with endTime
                // 100 gives 200 - 150 = 50; without repeat, any time past 200 is clamped to 200
                // and returns 0.
                local = Math.Max(Math.Min(local, endTime * 2), 0);
                if (local <= endTime)
                {
                    return local;
                }

                return 2 * endTime - local;
            }

            // Without reverse, the time is clamped between 0 and endTime, so negative times give 0
            // and late times hold at the end.
            return Math.Max(Math.Min(local, endTime), 0);
        }

        public override string DisplayName => string.Empty;
    }
}
