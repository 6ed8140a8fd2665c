/*
 * Flattens a scene timeline into a list of Tween objects by asking the scene renderer for tweens
 * at every keyframe, paired with the keyframe before it. The visitor keeps state: element holds
 * the target of the ElementTimeline being walked, so nested property, stroke and motion timelines
 * know their target. sequenceResults gathers sequence timelines converted to regular keyframes,
 * and these are visited after the scene's own timelines. Create one visitor per scene timeline and
 * read tweens after Accept returns.
 */
namespace Belrelio.Animations.Render
{
    using System.Collections.Generic;
    using Belrelio.Drawing;

    class TimelineToTweensVisitor : TimelineVisitor
    {
        ScriptContext context;
        Element element;
        ISceneRenderer sceneRenderer;
        /// <summary>
        /// Public so the animation renderer can group the tweens after the visit; they are filled
        /// in visit order.
        /// </summary>
        public List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// Created on the first sequence timeline of an ensemble; it stays null when no such
        /// sequence is seen.
        /// </summary>
        SceneTimeline sequenceResults;

        public TimelineToTweensVisitor(ScriptContext context, ISceneRenderer sceneRenderer)
        {
            this.context = context;
            this.sceneRenderer = sceneRenderer;
        }

        public override void Visit(SceneTimeline timeline)
        {
            base.Visit(timeline);

            if (this.sequenceResults != null)
            {
                // Runs the converted sequence keyframes through the same visits, appending their
                // tweens after the regular ones.
                base.Visit(this.sequenceResults);
            }
        }

        public override void Visit(ElementTimeline timeline)
        {
            this.element = timeline.Element as Element;
            // Hidden elements contribute no tweens.
            if (this.element.IsActualVisible())
            {
                base.Visit(timeline);
            }
            // Reset so that later timelines outside an ElementTimeline do not reuse this element.
            this.element = null;
        }

        public override void Visit(PropertyTimeline timeline)
        {
            for (int i = 0; i < timeline.KeyFrames.Count; i++)
            {
                var kf = timeline.KeyFrames[i];
                // kfp is null for the first keyframe, so a timeline of N keyframes makes N
                // RenderTweens calls, and only the first has no predecessor.
                var kfp = i == 0 ? null : timeline.KeyFrames[i - 1];

                var tweens = this.sceneRenderer.RenderTweens(context, element, timeline.PropertyName, kf, kfp);

                foreach (var t in tweens)
                {
                    this.tweens.Add(t);
                }
            }
        }

        public override void Visit(StrokeDrawTimeline timeline)
        {
            for (int i = 0; i < timeline.KeyFrames.Count; i++)
            {
                var kf = timeline.KeyFrames[i];
                var kfp = i == 0 ? null : timeline.KeyFrames[i - 1];

                // Stroke-draw keyframes use the fixed property name DrawByStroke, and motion paths
                // below use PathMotion, in place of a timeline property name.
                var tweens = this.sceneRenderer.RenderTweens(context, element, "DrawByStroke", kf, kfp);

                foreach (var t in tweens)
                {
                    this.tweens.Add(t);
                }
            }
        }

        public override void Visit(MotionPathTimeline timeline)
        {
            for (int i = 0; i < timeline.KeyFrames.Count; i++)
            {
                var kf = timeline.KeyFrames[i];
                var kfp = i == 0 ? null : timeline.KeyFrames[i - 1];

                var tweens = this.sceneRenderer.RenderTweens(context, element, "PathMotion", kf, kfp);

                foreach (var t in tweens)
                {
                    this.tweens.Add(t);
                }
            }

        }

        public override void Visit(SequenceTimeline timeline)
        {
            // Only ensembles are converted; a sequence on any other element adds nothing.
            var compositeElement = element as IEnsemble;
            if (compositeElement != null)
            {
                if (this.sequenceResults == null)
                {
                    this.sequenceResults = new SceneTimeline();
                }

                SequenceUtilities.ConvertToRegularKeyFrames(compositeElement, timeline, this.sequenceResults);
            }
        }
    }
}
