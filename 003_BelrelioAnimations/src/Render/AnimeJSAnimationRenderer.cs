/*
 * Turns scene timelines into anime.js script. RenderTimeline declares a paused anime.timeline
 * under the timeline's scene path and runs a TimelineToTweensVisitor to collect tweens.
 * RenderTweens then writes one add call per target selector, whose properties carry arrays of
 * keyframes. RenderAction writes timeline control calls through AnimeJSActionVisitor, which
 * addresses timelines as animation.<sceneId>.<timelineId>. All output is appended to the
 * ScriptContext's ScriptBuilder, so text appears in call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Animations.Render
{
    /// <summary>
    /// Writes one anime.js control call per timeline action into the context's script, without a
    /// trailing semicolon.
    /// </summary>
    class AnimeJSActionVisitor : IElementActionVisitor
    {
        ScriptContext context;
        ScriptBuilder script;

        public AnimeJSActionVisitor(ScriptContext context)
        {
            this.context = context;
            this.script = context.Script;
        }

        /// <summary>
        /// Script, URL and scene actions produce no output here.
        /// </summary>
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
            script += GetTimelinePath(action) + ".pause()";
        }

        public void Visit(ResumeTimelineAction action)
        {
            script += GetTimelinePath(action) + ".resume()";
        }

        public void Visit(PlayTimelineAction action)
        {
            script += GetTimelinePath(action) + ".play()";
        }

        public void Visit(ReverseTimelineAction action)
        {
            script += GetTimelinePath(action) + ".reverse()";
        }

        public void Visit(StartTimelineAction action)
        {
            script += GetTimelinePath(action) + ".restart()";
        }

        public void Visit(GoToTimeAction action)
        {
            // Action times are in milliseconds, and the value is passed to seek as milliseconds.
            script += GetTimelinePath(action) + ".seek(" + RenderUtilities.ToJS((double)action.Time) + ")";
        }

        /// <summary>
        /// The scene id comes from the global ID generator with an empty name, and the timeline id
        /// comes from this context's generator; action.Timeline must be non-null because its Owner
        /// is read.
        /// </summary>
        private string GetTimelinePath(TimelineAction action)
        {
            var scene = action.Timeline.Owner as Scene;
            var sceneId = context.GlobalContext.IDGenerator.GetId(scene, "");
            var timelineId = context.GetId(action.Timeline);
            return "animation." + sceneId + "." + timelineId;
        }
    }

    public class AnimeJSAnimationRenderer : IAnimationRenderer
    {
        public void RenderAction(ScriptContext context, ElementAction action)
        {
            action.Visit(new AnimeJSActionVisitor(context));
        }

        /// <summary>
        /// Emits the timeline declaration, then collects tweens from the timeline and writes them
        /// as add calls. When updateScript is not blank, it becomes the body of the timeline's
        /// update callback.
        /// </summary>
        public void RenderTimeline(ScriptContext context, SceneTimeline timeline, ISceneRenderer sceneRenderer, string updateScript)
        {
            string timelineName = context.GetPath(timeline);
            ScriptBuilder scriptBuilder = context.Script;

            List<string> parameters = new List<string>();
            // Timelines start paused, so playback depends on emitted control calls such as play or
            // restart.
            parameters.Add("autoplay : false");
            if (timeline.AutoRepeat)
            {
                parameters.Add("loop : true ");
            }

            if (timeline.AutoReverse)
            {
                // Alternate direction makes the timeline run backwards after each forward pass.
                parameters.Add("direction: 'alternate' ");
            }

            if (!string.IsNullOrWhiteSpace(updateScript))
            {
                parameters.Add("update : function () { " + updateScript + " } ");
            }

            string parameterString = string.Empty;
            if (parameters.Count > 0)
            {
                // Parameters are comma-joined inside braces, for example {autoplay : false,loop :
                // true }.
                parameterString = "{" + string.Join(",", parameters) + "}";
            }

            scriptBuilder += timelineName + " = anime.timeline(" + parameterString + ");";

            // Use a fresh visitor per timeline, since it keeps the collected tweens and sequence
            // results as state.
            TimelineToTweensVisitor timelineVisitor = new TimelineToTweensVisitor(context, sceneRenderer);


            timeline.Accept(timelineVisitor);

            RenderTweens(timelineName, scriptBuilder, timelineVisitor);
        }

        /// <summary>
        /// Quotes names containing a hyphen so they are valid object-literal keys:
        /// stroke-dashoffset becomes "stroke-dashoffset", while opacity stays bare.
        /// </summary>
        string GetJsPropertyNameString(string propertyName)
        {
            if(propertyName.Contains("-"))
            {
                return "\"" + propertyName + "\"";
            }
            return propertyName;
        }

        void RenderTweens(string timelineName, ScriptBuilder script, TimelineToTweensVisitor timelineVisitor)
        {
            List<string> propertyDefs = new List<string>();
            // Orders tweens by start time, then duration, before grouping by selector. GroupBy
            // keeps that order inside each group, so each property's keyframes below come out
            // chronologically.
            var groupedTweens = from e in timelineVisitor.tweens
                      orderby e.Time, e.Duration
                      group e by new { e.Selector } into g
                      select new {Selector = g.Key.Selector, Tweens = g.ToList() };

            foreach(var selectorGroup in groupedTweens)
            {
                var groupedByProperties = from e in selectorGroup.Tweens
                                          group e by new { e.JsProperty } into g
                                          select new {Property = g.Key.JsProperty, Tweens = g.ToList()};

                script += timelineName + ".add({";
                script++;

                script += "targets: " + selectorGroup.Selector + ",";

                foreach (var p in groupedByProperties)
                {

                    script += GetJsPropertyNameString(p.Property) + " : [";
                    script++;
                    // Starts at 1 because each entry is written from a pair of consecutive tweens,
                    // so a property with a single tween yields an empty array.
                    for (int i = 1; i < p.Tweens.Count; i++)
                    {
                        var previousTween = p.Tweens[i - 1];
                        var currTween = p.Tweens[i];
                        propertyDefs.Clear();

                        // Only the first entry carries an explicit [from, to] pair, taken from the
                        // first two tweens; later entries give just the target value.
                        if (i > 1)
                        {
                            propertyDefs.Add($" value: {currTween.Value}");
                        } else
                        {
                            propertyDefs.Add($" value: [{previousTween.Value}, {currTween.Value}]");
                        }
                        // Tweens of type Set match neither case and get only a value, with no
                        // duration.
                        switch (currTween.TweenType)
                        {
                            // WaitAndSet holds the old value for the duration and then jumps,
                            // which is written with the 'discrete' easing name.
                            case TweenType.WaitAndSet:
                                propertyDefs.Add($" duration: {currTween.Duration}");
                                propertyDefs.Add($" easing: 'discrete'");
                                break;
                            case TweenType.Transition:
                                propertyDefs.Add($" duration: {currTween.Duration}");
                                // Transitions omit the easing key when the tween has none.
                                if (currTween.Easing != null)
                                {
                                    propertyDefs.Add($" easing: '" + AnimeJSEasingRenderer.GetEasingString(currTween.Easing) + "'");
                                }
                                break;
                        }

                        // Every entry ends with a comma, including the last, which JavaScript
                        // array literals accept.
                        script += "{ " + string.Join(", ", propertyDefs) + "  },";
                    }
                    // Balances the script++ written after the opening bracket.
                    script--;
                    script += "],";
                }

                // Every selector group is added at offset 0, so all groups start together and
                // timing comes only from the durations inside each keyframe array.
                script += $"offset: 0";
                script--;
                script += "});";
            }
        }

        /// <summary>
        /// Alternative that autoplays and groups tweens sharing duration, start time, selector and
        /// easing into one add call per group, each with its own offset.
        /// </summary>
        public void RenderTimeline1(ScriptContext context, SceneTimeline timeline, ISceneRenderer sceneRenderer, string updateScript)
        {

            string timelineName = context.GetPath(timeline);
            ScriptBuilder scriptBuilder = context.Script;
            List<string> parameters = new List<string>();
            parameters.Add("autoplay : true");
            if (timeline.AutoRepeat)
            {
                parameters.Add("loop : true ");
            }

            if (timeline.AutoReverse)
            {
                parameters.Add("direction: 'alternate' ");
            }

            if (!string.IsNullOrWhiteSpace(updateScript))
            {
                parameters.Add("update : function () { " + updateScript + " } ");
            }

            string parameterString = string.Empty;
            if (parameters.Count > 0)
            {
                parameterString = "{" + string.Join(",", parameters) + "}";
            }

            scriptBuilder += timelineName + " = anime.timeline(" + parameterString + ");";

            TimelineToTweensVisitor timelineVisitor = new TimelineToTweensVisitor(context, sceneRenderer);

            timeline.Accept(timelineVisitor);

            var groupedTweens = from e in timelineVisitor.tweens
                                orderby e.Time, e.Duration
                                group e by new { e.Duration, e.Time, e.Selector, e.Easing } into g
                                select new { Selector = g.Key.Selector, Duration = g.Key.Duration, Time = g.Key.Time, Easing = g.Key.Easing, Tweens = g.ToList() };

            foreach (var groupedTween in groupedTweens)
            {
                scriptBuilder += timelineName + ".add({";
                scriptBuilder++;

                scriptBuilder += "targets: " + groupedTween.Selector + ",";

                foreach (var t in groupedTween.Tweens)
                {
                    // Each property is written as a single value rather than a keyframe array,
                    // since the group already shares one time span.
                    scriptBuilder += t.JsProperty + " : " + t.Value + ",";

                }

                scriptBuilder += $"duration: {groupedTween.Duration},";
                // Offset places the group at its tweens' start time in milliseconds; easing is
                // written as linear for every group.
                scriptBuilder += $"offset : {groupedTween.Time},";
                scriptBuilder += $"easing: 'linear'";
                scriptBuilder--;
                scriptBuilder += "});";
            }

        }
    }
}
