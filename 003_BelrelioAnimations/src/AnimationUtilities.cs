/*
 * Reads, edits and plays back a tree of animation timelines. A SceneTimeline holds
 * ElementTimelines tied to element objects, and each of those holds keyframe timelines for a
 * property, a property sequence across an ensemble's children, stroke drawing or motion along a
 * path. The lookup helpers find a child timeline by type and name and can create and insert it,
 * and AddKeyFrames uses them to record a value change as a keyframe. MoveTo and HasAnimation walk
 * the tree with visitors: TimelineExecutor writes interpolated values into the elements, and
 * HasAnimationVisitor reports whether an element or one of its properties is animated. The frame
 * searches rely on every keyframe list being ordered by ascending time.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Belrelio.Animations
{
    public static class AnimationUtilities
    {
        public static void MoveTo(Timeline timeline, int time, IDrawingProcessor processor)
        {
            // The executor sets values as it visits, so after the call every animated element
            // holds its state at the given time; nothing is returned.
            timeline.Accept(new TimelineExecutor(time, processor));
        }

        /// <summary>
        /// Returns the index of the keyframe that ends the segment containing time, which is the
        /// first frame at or after it, clamped to the last frame. Callers then interpolate from the
        /// frame before it. The result is -1 only for an empty list. With frame times 0, 100 and
        /// 200, a time of 150 gives 2, 100 gives 1, 250 gives 2 and -20 gives 0.
        /// </summary>
        public static int FindKeyFrameIndex(KeyFrameTimeline timeline, int time)
        {
            var keyFrames = timeline.KeyFrames;
            if (keyFrames.Count == 0)
            {
                return -1;
            }

            if (time == 0)
            {
                return 0;
            }

            if (time <= keyFrames[0].Time)
            {
                return 0;
            }

            if (time > keyFrames[keyFrames.Count - 1].Time)
            {
                return keyFrames.Count - 1;
            }

            for (int i = 1; i < keyFrames.Count; i++)
            {
                if (keyFrames[i].Time >= time && keyFrames[i - 1].Time < time)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The element is matched by reference. A newly created timeline is appended after the
        /// existing ones.
        /// </summary>
        public static ElementTimeline GetElementTimeline(this SceneTimeline rootTimeline, object element, bool createIfNotExists = false)
        {
            foreach (var timeline in rootTimeline.Timelines)
            {
                if (timeline is ElementTimeline localTimeline && localTimeline.Element == element)
                {
                    return localTimeline;
                }
            }

            if (createIfNotExists)
            {
                var result = new ElementTimeline { Element = element };
                rootTimeline.Timelines.Add(result);
                return result;
            }

            return null;
        }

        /// <summary>
        /// The name match is exact and case-sensitive, but the insert position below uses a
        /// case-insensitive comparison.
        /// </summary>
        public static PropertyTimeline GetPropertyTimeline(this ElementTimeline rootTimeline, string propertyName, bool createIfNotExists = false)
        {
            foreach (var timeline in rootTimeline.Timelines)
            {
                if (timeline is PropertyTimeline localTimeline && localTimeline.PropertyName == propertyName)
                {
                    return localTimeline;
                }
            }

            if (createIfNotExists)
            {
                var newprop = new PropertyTimeline { PropertyName = propertyName };

                // The scan starts at the front and stops at the first child that either isn't a
                // PropertyTimeline or whose name sorts at or before the new one. As a result, a
                // leading run of property timelines stays in descending name order. Adding
                // "Opacity" to [Rotation, Fill] gives [Rotation, Opacity, Fill].
                int index = 0;
                for (; index < rootTimeline.Timelines.Count; index++)
                {
                    var localTimeline = rootTimeline.Timelines[index] as PropertyTimeline;
                    if (localTimeline == null || String.Compare(localTimeline.PropertyName, propertyName, StringComparison.OrdinalIgnoreCase) <= 0)
                    {
                        break;
                    }
                }
                rootTimeline.Timelines.Insert(index, newprop);
                return newprop;
            }

            return null;
        }

        public static SequenceTimeline GetSequenceTimeline(this ElementTimeline rootTimeline, string propertyName, bool createIfNotExists = false)
        {
            foreach (var timeline in rootTimeline.Timelines)
            {
                if (timeline is SequenceTimeline localTimeline && localTimeline.PropertyName == propertyName)
                {
                    return localTimeline;
                }
            }

            if (createIfNotExists)
            {
                var newprop = new SequenceTimeline { PropertyName = propertyName };

                // This uses the same insertion rule as for property timelines, applied to the
                // leading run of SequenceTimelines.
                int index = 0;
                for (; index < rootTimeline.Timelines.Count; index++)
                {
                    var localTimeline = rootTimeline.Timelines[index] as SequenceTimeline;
                    if (localTimeline == null || String.Compare(localTimeline.PropertyName, propertyName, StringComparison.OrdinalIgnoreCase) <= 0)
                    {
                        break;
                    }
                }
                rootTimeline.Timelines.Insert(index, newprop);
                return newprop;
            }

            return null;
        }

        public static StrokeDrawTimeline GetStrokeDrawTimeline(this ElementTimeline rootTimeline, bool createIfNotExists = false)
        {
            // Only the first timeline of this type is returned. A new one goes to the front of the
            // list, ahead of the name-ordered property and sequence timelines.
            var result = rootTimeline.Timelines.OfType<StrokeDrawTimeline>().FirstOrDefault();
            if(result == null && createIfNotExists)
            {
                result = new StrokeDrawTimeline();
                rootTimeline.Timelines.Insert(0, result);
            }

            return result;
        }

        public static MotionPathTimeline GetMotionPathTimeline(this ElementTimeline rootTimeline, bool createIfNotExists = false)
        {
            var result = rootTimeline.Timelines.OfType<MotionPathTimeline>().FirstOrDefault();
            if (result == null && createIfNotExists)
            {
                result = new MotionPathTimeline();
                rootTimeline.Timelines.Insert(0, result);
            }

            return result;
        }

        public static PropertyTimeline GetPropertyTimeline(this SceneTimeline rootTimeline, object element, string propertyName, bool createIfNotExists = false)
        {
            // With createIfNotExists set, the element timeline is created as well, so one call can
            // build the whole path from the scene down to the property.
            var elemTimeline = GetElementTimeline(rootTimeline, element, createIfNotExists);
            if(elemTimeline != null)
            {
                return GetPropertyTimeline(elemTimeline, propertyName, createIfNotExists);
            }

            return null;
        }

        /// <summary>
        /// Collects at most one frame per keyframe timeline: the frame at exactly the given time.
        /// The forward scan stops at the first later frame, which relies on ascending order.
        /// </summary>
        public static IList<KeyFrame> GetElementKeyFrames(ElementTimeline rootTimeline, int time)
        {
            var result = new List<KeyFrame>();
            foreach (var t in rootTimeline.Timelines)
            {
                if (t is KeyFrameTimeline kft)
                {
                    foreach (var kf in kft.KeyFrames)
                    {
                        if (time == kf.Time)
                        {
                            result.Add(kf);
                            break;
                        }
                        if (time < kf.Time)
                        {
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the earliest frame time strictly after currentTime across all keyframe
        /// timelines, or null if there is none. Each timeline offers only its first later frame,
        /// which replaces the best so far only when it is earlier. For example, frames at 0, 50 and
        /// 120 in one timeline and at 0 and 80 in another give 80 for a currentTime of 60.
        /// </summary>
        public static int? GetElementNextKeyFrameTime(ElementTimeline rootTimeline, int currentTime)
        {
            int? keyFrameTime = null;
            foreach (var t in rootTimeline.Timelines)
            {
                if (t is KeyFrameTimeline kft)
                {
                    foreach (var kf in kft.KeyFrames)
                    {
                        if (currentTime < kf.Time)
                        {
                            if (keyFrameTime != null && keyFrameTime <= kf.Time)
                            {
                                break;
                            }
                            keyFrameTime = kf.Time;
                            break;
                        }
                    }
                }
            }

            return keyFrameTime;
        }

        /// <summary>
        /// Scans each timeline from its end and yields its frame at exactly the given time; the
        /// scan gives up as soon as it meets an earlier frame.
        /// </summary>
        public static IEnumerable<KeyFrame> FindAllKeyFrames(ElementTimeline rootTimeline, int currentTime)
        {
            // Being an iterator, the scan runs only as the caller enumerates the result.
            foreach (var t in rootTimeline.Timelines)
            {
                if (t is KeyFrameTimeline kft)
                {
                    for (int i = kft.KeyFrames.Count - 1; i >= 0; i--)
                    {
                        if (kft.KeyFrames[i].Time == currentTime)
                        {
                            yield return kft.KeyFrames[i];
                            break;
                        }
                        if (kft.KeyFrames[i].Time < currentTime)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records a value change at the given time as a keyframe on the target's property
        /// timeline. The timeline is created only when forceInsert is true; otherwise a property
        /// with no timeline gets no frame. With currentValue set, both the old and new values are
        /// read from the target, and the passed ones are discarded.
        /// </summary>
        public static void AddKeyFrames(SceneTimeline rootTimeline, int time, object target, string propertyName, object oldValue, object newValue, bool currentValue, bool forceInsert)
        {
            PropertyTimeline timeline = null;

            // Пока добавлять новые кешфреймы можно только для свойств элемента и его эффектов.
            var property = AnimatablePropertyInfo.GetProperty(target.GetType(), propertyName);
            if (property.IsAnimatable)
            {
                timeline = GetPropertyTimeline(rootTimeline, target, propertyName, forceInsert);
            }

            if (timeline != null)
            {
                if (currentValue)
                {
                    oldValue = newValue = property.GetValue(target);
                }

                // The first change at a nonzero time also stores the old value at time 0, so the
                // animation runs from the old value to the new one. A change at time 0 adds just
                // one frame.
                if (timeline.KeyFrames.Count == 0)
                {
                    if (time != 0)
                    {
                        timeline.KeyFrames.Add(property.CreateKeyframe(0, oldValue));
                    }
                    timeline.KeyFrames.Add(property.CreateKeyframe(time, newValue));
                }
                else
                {
                    // With frames at 0, 100 and 200, a time of 100 overwrites the middle frame's
                    // value, 150 inserts before the frame at 200, and 300 appends after it. Either
                    // way, the list stays ordered.
                    int index= FindKeyFrameIndex(timeline, time);
                    if(timeline.KeyFrames[index].Time == time)
                    {
                        property.SetValue(timeline.KeyFrames[index], newValue);
                    }
                    else if(timeline.KeyFrames[index].Time < time)
                    {
                        timeline.KeyFrames.Add(property.CreateKeyframe(time, newValue));
                    }
                    else
                    {
                        timeline.KeyFrames.Insert(index, property.CreateKeyframe(time, newValue));
                    }
                  
                }
            }
        }

        public static bool HasAnimation(this SceneTimeline timeline, object element, string propertyName = null)
        {
            var visitor = new HasAnimationVisitor(element, propertyName);
            timeline.Accept(visitor);

            return visitor.HasAnimation;
        }

        /// <summary>
        /// Only Fill, Stroke and StrokeWidth report false. Any other name, including unknown or
        /// differently cased ones, reports true.
        /// </summary>
        public static bool IsDirectAnimatableProperty(string propertyName)
        {
            switch (propertyName)
            {
                case "Fill":
                case "Stroke":
                case "StrokeWidth":
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Gives rest values: offsets, rotation and skew rest at 0, while scales and opacity rest
        /// at 1. Any other name gives null.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            switch (propertyName)
            {
                case "OffsetX":
                case "OffsetY":
                case "Rotation":
                case "SkewX":
                case "SkewY":
                    return 0d;
                case "ScaleX":
                case "ScaleY":
                case "Opacity":
                case "Scale":
                    return 1d;
            }

            return null;
        }

        /// <summary>
        /// Returns a preset value for each name listed in GetDefaultValue, different from its rest
        /// value, and null for any other name.
        /// </summary>
        public static object GetDefaultChangedValue(string propertyName)
        {
            switch (propertyName)
            {
                case "OffsetX":
                case "OffsetY":
                    return 100d;
                case "Rotation":
                    return 90d;
                case "SkewX":
                case "SkewY":
                    return 30d;
                case "ScaleX":
                case "ScaleY":
                case "Scale":
                    return 2d;
                case "Opacity":
                    return 0.5;
            }

            return null;
        }

        public static bool HasProperty(this object element, string propertyName)
        {
            // Checks for a public property with exactly that name on the element's runtime type,
            // inherited properties included.
            return element.GetType().GetRuntimeProperty(propertyName) != null;
        }

        public static void RemoveKeyFrames(KeyFrameTimeline timeline)
        {
            // Removing from the end keeps the indexes still to be visited valid while the list
            // shrinks.
            for (int i = timeline.KeyFrames.Count - 1; i >= 0; i--)
            {
                timeline.KeyFrames.RemoveAt(i);
            }
        }

        /// <summary>
        /// Applies a single moment of the animation. Each keyframe visit finds the segment around
        /// Time, interpolates from the segment's start frame to its end frame, and writes the
        /// result onto the current element.
        /// </summary>
        private class TimelineExecutor : ITimelineVisitor
        {
            /// <summary>
            /// Holds the current element, set when an ElementTimeline is visited and read by every
            /// child visit, so child timelines must be reached through their ElementTimeline.
            /// </summary>
            private object element;

            public TimelineExecutor(int time, IDrawingProcessor processor)
            {
                Time = time;
                Processor = processor;
            }

            public int Time { get; }
            public IDrawingProcessor Processor { get; }

            public void Visit(SceneTimeline timeline)
            {
                foreach (var timelineChild in timeline.Timelines)
                {
                    timelineChild.Accept(this);
                }
            }

            public void Visit(ElementTimeline timeline)
            {
                element = timeline.Element;
                foreach (var timelineChild in timeline.Timelines)
                {
                    timelineChild.Accept(this);
                }
            }

            public void Visit(PropertyTimeline timeline)
            {
                if (timeline.KeyFrames.Count > 0)
                {
                    // keyFrameIndex is the frame that ends the segment, and the frame before it,
                    // if any, is the segment's start passed to CalculateValue. Names with no
                    // public property on the element are skipped.
                    var keyFrameIndex = AnimationUtilities.FindKeyFrameIndex(timeline, this.Time);
                    var prop = element.GetType().GetRuntimeProperty(timeline.PropertyName);
                    if (prop != null)
                    {
                        var kf = timeline.KeyFrames[keyFrameIndex];
                        var prev = keyFrameIndex > 0 ? timeline.KeyFrames[keyFrameIndex - 1] : null;
                        var value = kf.CalculateValue(prev, this.Time);
                        prop.SetValue(element, value);
                    }
                }
            }

            public void Visit(StrokeDrawTimeline timeline)
            {
                if (timeline.KeyFrames.Count > 0)
                {
                    var keyFrameIndex = AnimationUtilities.FindKeyFrameIndex(timeline, this.Time);
                    if (element is ISupportStroke_Ex ssEx)
                    {
                        if (element is IPathGeometry ssPath)
                        {
                            var kf = timeline.KeyFrames[keyFrameIndex];
                            var prev = keyFrameIndex > 0 ? timeline.KeyFrames[keyFrameIndex - 1] : null;

                            double v = (double)kf.CalculateValue(prev, this.Time);

                            var path = ssPath.GetOriginalPathGeometry();
                            if (path != null)
                            {
                                // The pattern's dash and gap are both len / StrokeWidth, and the
                                // offset shifts the pattern by v times the path length. For a path
                                // of length 300 with StrokeWidth 2 and v of 0.25, that gives
                                // entries of 150 and an offset of 75.
                                var len = Processor.GetPathLenght(path);
                                ssEx.StrokePattern = LinePattern.Create(new double[] { len / ssEx.StrokeWidth, len / ssEx.StrokeWidth });
                                ssEx.StrokePatternOffset = len * v;
                            }
                        }
                    }
                }
            }

            public void Visit(MotionPathTimeline timeline)
            {
                if (timeline.KeyFrames.Count > 0)
                {
                    var keyFrameIndex = AnimationUtilities.FindKeyFrameIndex(timeline, this.Time);
                    if (element is Element elem)
                    {
                        var kf = timeline.KeyFrames[keyFrameIndex] as MotionPathKeyFrame;
                        var prev = (keyFrameIndex > 0 ? timeline.KeyFrames[keyFrameIndex - 1] : null) as MotionPathKeyFrame;

                        double v= (double)kf.CalculateValue(prev, this.Time);

                        var path = kf.Path?.GetOriginalPathGeometry();
                        if (path!= null)
                        {
                            var len = this.Processor.GetPathLenght(path);
                            // v is a fraction of the path length, and the element is moved so that
                            // its pivot lands on the point at that distance. A point at (200, 50)
                            // with pivot (10, 10) gives offsets of (190, 40).
                            double offset = v * len;
                            var pt= this.Processor.GetPathPointAtLenght(path, offset);
                            elem.OffsetX = pt.Position.X- elem.PivotX;
                            elem.OffsetY = pt.Position.Y- elem.PivotY;
                            if (kf.RotateAlongPath)
                            {
                                elem.Rotation = GeometryUtilities.ConvertToDegrees(pt.Tangent.Angle);
                            }
                        }
                    }
                }
            }

            public void Visit(SequenceTimeline timeline)
            {
                if (timeline.KeyFrames.Count > 0)
                {
                    var keyFrameIndex = AnimationUtilities.FindKeyFrameIndex(timeline, this.Time);

                    var kf = timeline.KeyFrames[keyFrameIndex] as DoubleSequenceKeyFrame;
                    var prev = (keyFrameIndex > 0 ? timeline.KeyFrames[keyFrameIndex - 1] : null) as DoubleSequenceKeyFrame;

                    if (kf != null && element is IEnsemble ens)
                    {
                        // Each child gets its own position in the sequence from the frame's Order.
                        // Its value starts from what the previous frame asked of that position, or
                        // from 0 when there is no previous frame.
                        for (int i = 0, c = ens.ElementCount; i < c; i++)
                        {
                            var elem = ens.GetElement(i);
                            int sequenceIndex = SequenceUtilities.GetSequenceIndex(kf.Order, i, c);
                            double desired = prev?.GetDesiredValue(sequenceIndex, c) ?? 0d;
                            var v = kf.CalculateValue(prev, desired, this.Time, sequenceIndex, c);
                            // A "Scale" sequence drives ScaleX and ScaleY together with the same
                            // value.
                            if (timeline.PropertyName == "Scale")
                            {
                                ApplyValue(elem, "ScaleX", v);
                                ApplyValue(elem, "ScaleY", v);
                            }
                            else
                            {
                                ApplyValue(elem, timeline.PropertyName, v);
                            }
                        }
                    }
                }
            }

            private void ApplyValue(object obj, string propertyName, object value)
            {
                // Children with no public property of that name are left unchanged.
                var prop = obj.GetType().GetRuntimeProperty(propertyName);
                if (prop != null)
                {
                    prop.SetValue(obj, value);
                }
            }
        }

        /// <summary>
        /// Sets HasAnimation once a match is found. Later visits never clear it, and the scene
        /// visit stops at the first hit.
        /// </summary>
        private class HasAnimationVisitor:ITimelineVisitor
        {
            public HasAnimationVisitor(object element, string propertyName)
            {
                PropertyName = propertyName;
                Element = element;
            }

            public string PropertyName { get; }
            public object Element { get; }
            public bool HasAnimation { get; private set; }

            public void Visit(SceneTimeline timeline)
            {
                foreach (var timelineChild in timeline.Timelines)
                {
                    timelineChild.Accept(this);
                    if (HasAnimation)
                    {
                        return;
                    }
                }
            }

            public void Visit(ElementTimeline timeline)
            {
                foreach (var timelineChild in timeline.Timelines)
                {
                    // For the matching element, a null PropertyName counts any child timeline as
                    // animation, so an element timeline with no children reports false. With a
                    // name set, only PropertyTimelines can match, because the stroke, motion path
                    // and sequence visits do nothing.
                    if (Element == timeline.Element)
                    {
                        if(PropertyName != null)
                        {
                            timelineChild.Accept(this);
                            if (HasAnimation)
                            {
                                break;
                            }
                        }
                        else
                        {
                            HasAnimation = true;
                            break;
                        }
                    }
                }
            }

            public void Visit(PropertyTimeline timeline)
            {
                // The name comparison is exact and case-sensitive, and |= keeps an earlier match.
                this.HasAnimation |= timeline.PropertyName == this.PropertyName;
            }

            public void Visit(StrokeDrawTimeline timeline)
            {
            }

            public void Visit(MotionPathTimeline timeline)
            {
            }

            public void Visit(SequenceTimeline timeline)
            {
            }
        }
    }
}
