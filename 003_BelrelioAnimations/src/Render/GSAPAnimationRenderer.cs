/*
 * Turns a scene timeline into GSAP script text: it emits a paused TimelineMax carrying repeat,
 * yoyo, update and completion options, then lets a TimelineToTweensVisitor collect tweens and
 * writes one set or to call per tween group. Tweens sharing time, duration, selector, easing and
 * type are merged into a single call, with attribute properties nested under attr and script
 * actions gathered into an onStart callback. Actions are rendered separately by handing them a
 * GSAPActionVisitor bound to the same context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Animations.Render
{
    public class GSAPAnimationRenderer : IAnimationRenderer
    {

        public void RenderAction(ScriptContext context, ElementAction action)
        {
            action.Visit(new GSAPActionVisitor(context));
        }

        //Indicates if this tween represents a an XML attribute change or a plain CSS change
        bool IsAttrProperty(Tween tween)
        {
            //For batch GSAP will use plugins, all of which work only with DOM elements, so if tween is an attribute property, we assume that it's destination is an XML element, 
            //not CSS

            return tween.SourceProperty == "Fill" ||
                tween.SourceProperty == "Stroke" ||
                           tween.SourceProperty == "DrawByStroke" ||
                                      tween.SourceProperty == "StrokePatternOffset"
                 ;
        }

        /// <summary>
        /// Hyphenated names are wrapped in double quotes so they stay valid keys in the emitted
        /// object literal; for example a JsProperty of stroke-width is written quoted, while
        /// opacity is written bare.
        /// </summary>
        string GetJsPropertyNameString(Tween tween)
        {
            //Make it a string if needed
            if (tween.JsProperty.Contains("-"))
            {
                return "\"" + tween.JsProperty + "\"";
            }

            return tween.JsProperty;
        }

        public void RenderTimeline(ScriptContext context, SceneTimeline timeline, ISceneRenderer sceneRenderer, string updateScript)
        {
            ScriptBuilder script = context.Script;

            // The variable that the TimelineMax is assigned to; every set and to call below is
            // written against this same name.
            string varName = context.GetPath(timeline);

            List<string> instanceProperties = new List<string>();
            // GSAP's paused option keeps the timeline from playing as soon as it is created.
            instanceProperties.Add("paused : true");

            //Get auto repeat and reverse paam value
            if (timeline.AutoRepeat)
            {
                // In GSAP a repeat of -1 loops forever; AutoRepeat wins over AutoReverse for the
                // repeat count, but yoyo is still added below when AutoReverse is also set.
                instanceProperties.Add("repeat : -1");
            }
            else if (timeline.AutoReverse)
            {
                // One extra repeat combined with yoyo gives a single forward pass followed by a
                // single backward pass.
                instanceProperties.Add("repeat : 1");
            }


            // Added independently of AutoRepeat, so setting both flags gives endless
            // back-and-forth playback.
            if (timeline.AutoReverse) instanceProperties.Add("yoyo : true");

            //Add on update call
            if (!string.IsNullOrWhiteSpace(updateScript))
            {
                // The update script is pasted verbatim as the body of the onUpdate function.
                instanceProperties.Add("onUpdate : function () { " + updateScript + " }");
            }

            //Get complete event and render it
            var completeEvent = timeline.Events.ByName("complete");
            if (completeEvent != null)
            {
                // The handler is called by the name that IDGenerator produces for the timeline, an
                // empty name and the complete event's Event value.
                string completeEventScriptName = context.GlobalContext.IDGenerator.GetId(timeline, "", completeEvent.Event);
                instanceProperties.Add("onComplete : function () { " + completeEventScriptName + "(); }");
            }

            string instanceFormattedProperties = string.Empty;
            if (instanceProperties.Count > 0)
            {
                // For example, with AutoRepeat and AutoReverse both set and no update script or
                // complete event, this gives {paused : true, repeat : -1, yoyo : true}.
                instanceFormattedProperties = "{" + string.Join(", ", instanceProperties) + "}";
            }



            //Create timeline
            script += varName + " = new TimelineMax(" + instanceFormattedProperties + ");";


            // The visitor walks the timeline, is given the scene renderer, and leaves the
            // collected Tween records in its tweens list.
            TimelineToTweensVisitor visitor = new TimelineToTweensVisitor(context, sceneRenderer);
            timeline.Accept(visitor);

            // Sorting by time and then duration fixes the output order, and grouping by duration,
            // time, selector, easing and type merges tweens that can share one GSAP call. For
            // example, two Transition tweens on the same selector starting at 0 ms and lasting 500
            // ms with the same easing, one for a Fill SourceProperty and one for a CSS property,
            // become a single to call with the CSS value at top level and the fill value under
            // attr.
            foreach (var tweenGroup in visitor.tweens.OrderBy(e => e.Time).ThenBy(e => e.Duration).GroupBy(e => new { e.Duration, e.Time, e.Selector, e.Easing, e.TweenType }).Select(g => new { g.Key.Selector, g.Key.Duration, g.Key.Time, g.Key.Easing, g.Key.TweenType, Tweens = g.ToList() }))
            {
                List<string> tweenValues = new List<string>();
                List<string> tweenAttribs = new List<string>();
                List<string> tweenJsActions = new List<string>();



                foreach (var value in tweenGroup.Tweens)
                {
                    //If JsAction
                    if (value.JsAction != null)
                    {
                        // Script actions are not tween values; they are collected as statements
                        // for the onStart callback.
                        tweenJsActions.Add(value.JsAction + ";");
                    }
                    //elments identified throw attribs
                    else if (IsAttrProperty(value))
                    {
                        // Fill, Stroke, DrawByStroke and StrokePatternOffset are collected for the
                        // nested attr object instead of the top level.
                        tweenAttribs.Add(GetJsPropertyNameString(value) + " : " + value.Value);
                    }
                    else //Regular CSS elements
                    {
                        tweenValues.Add(GetJsPropertyNameString(value) + " : " + value.Value);
                    }
                }



                if (tweenJsActions.Count > 0)
                {
                    // onStart runs the collected statements when this group's tween starts, so the
                    // actions fire at the group's position on the timeline.
                    tweenValues.Add("onStart : function (){ " + string.Join(" ", tweenJsActions) + " } ");
                }

                //Discrete easing is not supported by GSAP, it just doesn't set the EASE property, but Discrete animations work regardless
                if (tweenGroup.TweenType == TweenType.Transition && tweenGroup.Easing != null && !(tweenGroup.Easing is DiscreteEasing))
                {
                    // Only Transition groups get an ease, and DiscreteEasing has to be excluded
                    // because GSAPEasingRenderer throws NotSupportedException for it.
                    tweenValues.Add("ease : " + GSAPEasingRenderer.GetEasingString(tweenGroup.Easing));
                }

                if (tweenAttribs.Count > 0)
                {
                    // The attribute values go into GSAP's attr object, which sets them as element
                    // attributes rather than style properties.
                    tweenValues.Add(" attr : {" + string.Join(", ", tweenAttribs) + "}");
                }

                string joinedValues = string.Join(", ", tweenValues);

                if (tweenGroup.TweenType == TweenType.Set || tweenGroup.TweenType == TweenType.WaitAndSet)
                {
                    // Set and WaitAndSet groups are placed at the end of their span, with
                    // milliseconds converted to seconds; for example Time 1000 and Duration 500
                    // place the set at 1.5.
                    script.AppendLine(varName + ".set(" + tweenGroup.Selector + ", { " + joinedValues + " }, " + ((tweenGroup.Time + tweenGroup.Duration) / 1000.0).ToJS() + ");");
                }

                if (tweenGroup.TweenType == TweenType.Transition)
                {
                    // Transitions start at Time and run for Duration, both in seconds; for example
                    // Time 250 and Duration 750 give .to(selector, 0.75, { ... }, 0.25).
                    script.AppendLine(varName + ".to(" + tweenGroup.Selector + ", " + (tweenGroup.Duration / 1000.0).ToJS() + ", { " + joinedValues + " }, " + (tweenGroup.Time / 1000.0).ToJS() + ");");
                }
            }
        }
    }
}
