/*
 * Cleans up a scene timeline in two visitor passes. The first pass sorts each key frame timeline
 * by time, trims negative leading times and collapses frames that share a time. The second pass
 * removes child timelines that report themselves empty from their composites. Both passes walk the
 * tree through TimelineVisitor, each overriding only the hook it needs.
 */
using System.Collections.Generic;

namespace Belrelio.Animations
{
    public static class TimelineValidator
    {
        public static void EnsureTimelineIsCorrect(this SceneTimeline timeline)
        {
            EnsureKeyFramesAreCorrect(timeline);
            RemoveEmptyTimelines(timeline);
        }

        private static void EnsureKeyFramesAreCorrect(SceneTimeline timeline)
        {
            timeline.Accept(new EnsureKeyFramesAreCorrectVisitor());
        }

        private static void RemoveEmptyTimelines(SceneTimeline timeline)
        {
            timeline.Accept(new RemoveEmptyTimelinesVisitor());
        }

        private class RemoveEmptyTimelinesVisitor : TimelineVisitor
        {
            protected override void VisitComposite(CompositeTimeline timeline)
            {
                // Walks backwards so that removing a child does not shift the children still to be
                // checked. Non-empty children are visited so that their own descendants are pruned
                // too.
                for (int i = timeline.Timelines.Count - 1; i >= 0; i--)
                {
                    var child = timeline.Timelines[i];
                    if (child.IsEmpty())
                    {
                        timeline.Timelines.Remove(child);
                    }
                    else
                    {
                        child.Accept(this);
                    }
                }
            }
        }

        private class EnsureKeyFramesAreCorrectVisitor : TimelineVisitor
        {
            protected override void VisitKeyFrames(KeyFrameTimeline timeline)
            {
                // Sorting comes first because the later steps look at the leading frames and
                // compare only neighbours.
                EnsureSorted(timeline);
                EnsurePositiveTime(timeline);
                RemoveDuplicatedTime(timeline);
            }

            private void RemoveDuplicatedTime(KeyFrameTimeline timeline)
            {
                KeyFrameCollection keyFrames = timeline.KeyFrames;
                for (int i = 0; i < keyFrames.Count - 1; i++)
                {
                    // Removes the earlier frame of each equal pair, so the last frame with a given
                    // time survives. For example, times 0, 10, 10, 10, 20 keep a single 10.
                    while (i < keyFrames.Count - 1 && keyFrames[i].Time == keyFrames[i + 1].Time)
                    {
                        keyFrames.RemoveAt(i);
                    }
                }
            }

            private static void EnsureSorted(KeyFrameTimeline timeline)
            {
                KeyFrameCollection keyFrames = timeline.KeyFrames;
                for (int i = 0; i < keyFrames.Count; i++)
                {
                    for (int j = 0; j < keyFrames.Count - i - 1; j++)
                    {
                        // Too lazy to implement quicker sorting algorithm
                        if (keyFrames[j].Time > keyFrames[j + 1].Time)
                        {
                            KeyFrame keyFrame = keyFrames[j];
                            // Removing the frame and inserting it at j + 1 swaps it with its later
                            // neighbour. Only strictly greater times move, so frames with equal
                            // times keep their order.
                            keyFrames.Remove(keyFrame);
                            keyFrames.Insert(j + 1, keyFrame);
                        }
                    }
                }
            }

            private static void EnsurePositiveTime(KeyFrameTimeline timeline)
            {
                KeyFrameCollection keyFrames = timeline.KeyFrames;
                // Drops the leading frame while the next one is also at or below zero, then moves
                // the first frame to 0. For example, -5, -2, 3 becomes 0, 3. A lone frame is left
                // as it is.
                while (keyFrames.Count > 1 && keyFrames[0].Time < 0)
                {
                    if (keyFrames[1].Time <= 0)
                    {
                        keyFrames.RemoveAt(0);
                    }
                    else
                    {
                        keyFrames[0].Time = 0;
                    }
                }
            }
        }
    }
}
