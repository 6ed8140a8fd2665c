/*
 * Walks a scene timeline's child timelines for pure-CSS output, keeping the context for the
 * visits. Element and property timelines throw NotSupportedException, so any scene timeline that
 * holds one fails. Stroke-draw, motion-path and sequence timelines produce nothing.
 */
using Belrelio.Drawing;
using System;

namespace Belrelio.Animations.Render
{
    public class PureCssAnimationRenderer
    {
        public void RenderTimeline(ScriptContext context, SceneTimeline timeline)
        {
            timeline.Accept(new KeyFramesRendrererTimelineVisitor(context));
        }

        class KeyFramesRendrererTimelineVisitor : ITimelineVisitor
        {
            public KeyFramesRendrererTimelineVisitor(ScriptContext context)
            {
                Context = context;
            }

            public ScriptContext Context { get; }

            /// <summary>
            /// Dispatches each child back to this visitor so that the type-specific Visit runs.
            /// </summary>
            public void Visit(SceneTimeline timeline)
            {
                foreach(var tl in timeline.Timelines)
                {
                    tl.Accept(this);
                }
            }

            public void Visit(ElementTimeline timeline)
            {
                throw new NotSupportedException();
            }

            public void Visit(PropertyTimeline timeline)
            {
                throw new NotSupportedException();
            }

            public void Visit(StrokeDrawTimeline strokeDrawTimeline)
            {
            }

            public void Visit(MotionPathTimeline motionPathTimeline)
            {
            }

            public void Visit(SequenceTimeline sequenceTimeline)
            {
            }
        }
    }
}
