/*
 * Gathers, per element, the property timelines that animate one named fill-like property across
 * all of a scene's timelines. It then scans their keyframes to find the largest gradient stop
 * count each element needs. CollectAnimatedFills fills Data keyed by element and sets
 * HasGradients, and both stay on the instance. Data is never cleared, so calling it again adds to
 * earlier results. The property name is fixed at construction, so one manager serves one property,
 * such as Fill or Stroke.
 */
namespace Belrelio.Animations.Render
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Belrelio.Drawing;

    public class AnimatedFillManager
    {
        public class AnimatedFillData
        {
            public Element Element { get; set; }

            public List<PropertyTimeline> Timelines { get; } = new List<PropertyTimeline>();

            /// <summary>
            /// Largest Stops.Count among this element's MultiStepLinearFill keyframe values; it
            /// stays 0 when no keyframe holds such a gradient.
            /// </summary>
            public int MaxLinearGradientStopsCount { get; set; }
        }

        public Dictionary<Element, AnimatedFillData> Data { get; } = new Dictionary<Element, AnimatedFillData>();

        public AnimatedFillManager(string fillPropertyName)
        {
            this.FillPropertyName = fillPropertyName;
        }

        public string FillPropertyName { get; }

        public bool HasGradients { get; private set; } = false;

        public void CollectAnimatedFills(Scene scene)
        {
            foreach (var timeline in scene.Timelines)
            {
                foreach (var tl in timeline.Timelines)
                {
                    var elemTimeline = tl as ElementTimeline;
                    if (elemTimeline != null)
                    {
                        var fillTimeline = AnimationUtilities.GetPropertyTimeline(elemTimeline, this.FillPropertyName, false);
                        if (fillTimeline != null)
                        {
                            // GetOrCreate groups timelines by element, so an element animated in
                            // two scene timelines gets one entry holding both timelines.
                            this.Data.GetOrCreate(elemTimeline.Element as Element, (e) =>
                                                           new AnimatedFillData
                                                           {
                                                               Element = e
                                                           }).Timelines.Add(fillTimeline);
                        }
                    }
                }
            }

            foreach (var data in this.Data.Values)
            {
                foreach (var timeline in data.Timelines)
                {
                    foreach (var keyframe in timeline.KeyFrames)
                    {
                        // Every keyframe is cast to FillKeyFrame, so a keyframe of another type
                        // throws InvalidCastException; fill values that are not
                        // MultiStepLinearFill are skipped by the as-cast.
                        var fill = ((FillKeyFrame)keyframe).Value as MultiStepLinearFill;
                        if (fill != null)
                        {
                            // Example: keyframes with 2, 4 and 3 stops leave the maximum at 4.
                            data.MaxLinearGradientStopsCount = Math.Max(data.MaxLinearGradientStopsCount, fill.Stops.Count);
                            this.HasGradients = true;
                        }
                    }
                }
            }
        }
    }
}
