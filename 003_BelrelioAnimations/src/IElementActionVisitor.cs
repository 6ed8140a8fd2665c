/*
 * Visitor over nine element action kinds, covering script execution, navigation to a URL, scene or
 * time, and pausing, resuming, playing, reversing or starting timelines.
 */
namespace Belrelio.Animations
{
    public interface IElementActionVisitor
    {
        void Visit(ExecuteJScriptAction action);

        void Visit(GoToUrlAction action);

        void Visit(GoToSceneAction action);

        void Visit(PauseTimelineAction action);

        void Visit(ResumeTimelineAction action);

        void Visit(PlayTimelineAction action);

        void Visit(ReverseTimelineAction action);

        void Visit(StartTimelineAction action);

        void Visit(GoToTimeAction action);
    }
}
