/*
 * Writes GSAP control calls for timeline actions, addressing each timeline as
 * animation.<sceneId>.<timelineId> and ending each call with a semicolon. Actions whose Timeline
 * is null write nothing, and script, URL and scene actions write nothing at all. Text goes to the
 * context's ScriptBuilder at its current position, so the caller decides where the calls land,
 * such as inside an event function.
 */
namespace Belrelio.Animations.Render
{
    public class GSAPActionVisitor : IElementActionVisitor
    {
        ScriptContext context;
        ScriptBuilder script;

        public GSAPActionVisitor(ScriptContext context)
        {
            this.context = context;
            this.script = context.Script;
        }

        public void Visit(ExecuteJScriptAction action)
        {
        }

        public void Visit(GoToUrlAction action)
        {
        }

        public void Visit(GoToSceneAction action)
        {
        }

        public void Visit(PauseTimelineAction action)
        {
            if(action.Timeline != null)
            {
                script += GetTimelinePath(action) + ".pause();";
            }
        }

        public void Visit(ResumeTimelineAction action)
        {
            if (action.Timeline != null)
            {
                script += GetTimelinePath(action) + ".resume();";
            }
        }

        public void Visit(PlayTimelineAction action)
        {
            if (action.Timeline != null)
            {
                script += GetTimelinePath(action) + ".play();";
            }
        }

        public void Visit(ReverseTimelineAction action)
        {
            if (action.Timeline != null)
            {
                script += GetTimelinePath(action) + ".reverse();";
            }
        }

        public void Visit(StartTimelineAction action)
        {
            if (action.Timeline != null)
            {
                script += GetTimelinePath(action) + ".restart();";
            }
        }

        public void Visit(GoToTimeAction action)
        {
            if (action.Timeline != null)
            {
                // Action times are in milliseconds, while GSAP's time call takes seconds, hence
                // the division by 1000: 2500 becomes 2.5.
                script += GetTimelinePath(action) + ".time(" + RenderUtilities.ToJS(action.Time / 1000d) + ");";
            }
        }

        private string GetTimelinePath(TimelineAction action)
        {
            // The scene id uses the global generator with an empty name, and the timeline id uses
            // this context's generator. If Owner is not a Scene, the scene id is requested for
            // null.
            var scene = action.Timeline.Owner as Scene;
            var sceneId = context.GlobalContext.IDGenerator.GetId(scene, "");
            var timelineId = context.GetId(action.Timeline);
            return "animation." + sceneId + "." + timelineId;
        }
    }
}
