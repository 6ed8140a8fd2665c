/*
 * Writes one scene as an svg element and turns keyframes into Tween records. Render first lets
 * SvgShapeVisitor write element markup and definitions into two separate builders. It then emits
 * the svg tag, a defs block, the elements and an optional watermark. The defs block holds the
 * shape definitions plus one gradient per element whose fill or stroke animates through gradients.
 * RenderTweens turns one property keyframe into one or more tweens. Fill and stroke transitions
 * that involve a gradient tween the attributes of that element's multi-stop linear gradient, whose
 * stop count comes from the scene's AnimatedFillManager, which must already be filled.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Animations.Render
{
	public class SvgSceneRenderer : ISceneRenderer
	{
		public bool InsertWatermark { get; set; }

		public void Render(Scene element, ScriptContext context, Vector2D viewBoxSize, bool renderForAnimation = true, bool autoScale = false)
		{
			var fillAnimatedManager = context.GlobalContext.GetFillManager(element, "Fill");
			var strokeAnimatedManager = context.GlobalContext.GetFillManager(element, "Stroke");
			var script = context.Script;
			// Elements and definitions are collected first because defs must come before the
			// elements, and whether defs is needed is only known after the visit.
			var elementScript = new ScriptBuilder();
			var defScript = new ScriptBuilder();
			var visitor = new SvgShapeVisitor(context.GlobalContext, elementScript, defScript)
			{
				RenderEvents = renderForAnimation,
				RenderTransformData = renderForAnimation
			};
			element.Accept(visitor, null);
			script.StartTag("svg");
			script.WriteStringAttribute("xmlns", "http://www.w3.org/2000/svg");
			script.WriteStringAttribute("xmlns:xlink", "http://www.w3.org/1999/xlink");
			
			script.WriteStringAttribute("viewBox", $"0 0 {viewBoxSize.X.ToJS()} {viewBoxSize.Y.ToJS()}");

			if (!autoScale)
			{
				script.WriteDoubleAttribute("width", viewBoxSize.X);
				script.WriteDoubleAttribute("height", viewBoxSize.Y);
			}
			else
			{
				script.WriteStringAttribute("width", "100%");
				script.WriteStringAttribute("height", "100%");
			}
			script.EndTag(false);
			script.IncreaseIndent();
			// A defs block is written when the visitor produced definitions or, when rendering for
			// animation, either manager found gradients.
			if (defScript.Builder.Length > 0
				|| ((strokeAnimatedManager.HasGradients
					|| fillAnimatedManager.HasGradients)
				&& renderForAnimation))
			{
				script.OpenTag("defs");
				script.IncreaseIndent();
				if (fillAnimatedManager.HasGradients && renderForAnimation)
				{
					// Animated gradients are appended to defScript after the visitor's own
					// definitions, and the whole builder is copied into defs below.
					WriteAnimatedGradients(context, defScript, fillAnimatedManager);
				}

				if (strokeAnimatedManager.HasGradients && renderForAnimation)
				{
					WriteAnimatedGradients(context, defScript, strokeAnimatedManager);
				}

				script.Append(defScript);
				script.DecreaseIndent();
				script.CloseTag("defs");
			}

			script.Append(elementScript);

			if (InsertWatermark)
			{
				script.IncreaseIndent();
				script.StartTag("a");
				script.WriteStringAttribute("xlink:href", Watermark.Link);
				script.EndTag(false);
				script.IncreaseIndent();
				script.StartTag("rect");
				script.WriteStringAttribute("x", "5");
				script.WriteStringAttribute("y", "5");
				script.WriteStringAttribute("rx", "5");
				script.WriteStringAttribute("ry", "5");
				script.WriteStringAttribute("width", "200");
				script.WriteStringAttribute("height", "20");
				script.WriteStringAttribute("fill", "black");
				script.WriteStringAttribute("fill-opacity", "0.5");
				script.EndTag(true);
				script.StartTag("text");
				script.WriteStringAttribute("x", "20");
				script.WriteStringAttribute("y", "20");
				script.WriteStringAttribute("fill", "yellow");
				script.WriteStringAttribute("font-family", "Arial");
				script.WriteStringAttribute("font-size", "12");
				script.EndTag(false);
				script.IncreaseIndent();
				script.AppendLine(Watermark.Text);
				script.DecreaseIndent();
				script.CloseTag("text");
				script.DecreaseIndent();
				script.CloseTag("a");
				script.DecreaseIndent();
			}

			script.DecreaseIndent();
			script.CloseTag("svg");
		}
		/// <summary>
		/// Elements whose maximum stop count is zero get no gradient. The others get a gradient
		/// with that many stops, given "Animated" plus the property name, the same postfix
		/// RenderTweens uses for the gradient's ID.
		/// </summary>
		void WriteAnimatedGradients(ScriptContext context, ScriptBuilder defScript, AnimatedFillManager fillAnimatedManager)
		{
			foreach (var anim in fillAnimatedManager.Data.Values)
			{
				if (anim.MaxLinearGradientStopsCount > 0)
				{
					MultiStepLinearFill maxFill = AnimationFillUtilities.CreateMultiGradient(anim.MaxLinearGradientStopsCount);
					var fillVisitor = new SvgFillVisitor(context.GlobalContext, defScript, anim.Element, "Animated" + fillAnimatedManager.FillPropertyName, true);
					maxFill.Visit(fillVisitor);
				}
			}
		}

		bool HasAnimations(Scene scene, Element element)
		{
			foreach (var timeline in scene.Timelines)
			{
				if (timeline.HasAnimation(element))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the tweens for one keyframe of one property; a null previousKeyFrame means this
		/// is the first keyframe. Only Element instances produce tweens, and anything else gets an
		/// empty list.
		/// </summary>
		public IList<Tween> RenderTweens(ScriptContext context, object element, string propertyName, KeyFrame keyFrame, KeyFrame previousKeyFrame)
		{
			var tweens = new List<Tween>();

			// Gradient tweens target the gradient or stop as '#id'. In set mode they become
			// zero-duration sets at the previous keyframe's time, so the gradient jumps to its
			// start state when the transition begins.
			Tween AddGradientPropertyTween(string gradientId, string value, string property, bool setMode)
			{
				var gf = Tween.CreateTween(keyFrame, previousKeyFrame);
				gf.Selector = "'#" + gradientId + "'";
				gf.SourceElement = element;
				gf.SourceProperty = propertyName;
				gf.JsProperty = property;
				gf.Value = value;
				if (setMode)
				{
					gf.Duration = 0;
					gf.TweenType = TweenType.Set;
					if (previousKeyFrame != null)
					{
						gf.Time = previousKeyFrame.Time;
					}
				}
				tweens.Add(gf);
				return gf;
			}

			// Tweens the four endpoint attributes, then offset, opacity and colour for each stop,
			// using stop IDs with the postfix "Animated<property>_stop<n>". Opacity is alpha/255,
			// so A = 128 gives "0.502".
			void AddGradientProperties(string fillId, MultiStepLinearFill fillValue, bool setMode)
			{
				AddGradientPropertyTween(fillId, fillValue.StartPoint.X.ToJS(), "x1", setMode);
				AddGradientPropertyTween(fillId, fillValue.EndPoint.X.ToJS(), "x2", setMode);
				AddGradientPropertyTween(fillId, fillValue.StartPoint.Y.ToJS(), "y1", setMode);
				AddGradientPropertyTween(fillId, fillValue.EndPoint.Y.ToJS(), "y2", setMode);

				int stopIndex = 0;
				foreach (var stop in fillValue.Stops)
				{
					var stopId = context.GlobalContext.IDGenerator.GetId(element, postfix: $"Animated{propertyName}_stop{stopIndex}");
					AddGradientPropertyTween(stopId, stop.Offset.ToJS(), "offset", setMode);
					AddGradientPropertyTween(stopId, (stop.Color.A / 255.0).ToJS(), "stop-opacity", setMode);
					AddGradientPropertyTween(stopId, "\"" + stop.Color.ToHexColor() + "\"", "stop-color", setMode);
					stopIndex++;
				}
			}

			if (element is Element drawingElement)
			{
				var id = context.GlobalContext.IDGenerator.GetId(element);
				// By default the tween goes through the runtime's scene.svg wrapper; direct
				// properties switch to a plain '#id' selector below.
				string selector = $"scene.svg('{id}')";

				Tween AddTween(string value, string property, string tweenSelector = null)
				{
					var result = Tween.CreateTween(keyFrame, previousKeyFrame);
					result.Selector = tweenSelector ?? selector;
					result.SourceElement = element;
					result.SourceProperty = propertyName;
					result.JsProperty = property ?? MapPropertyName(element, propertyName);
					result.Value = value;
					// A first keyframe at a time other than zero becomes a zero-duration set
					// instead of an interpolation.
					if (previousKeyFrame == null && keyFrame.Time != 0)
					{
						result.Duration = 0;
						result.TweenType = TweenType.Set;
					}
					tweens.Add(result);
					return result;
				}

				if (IsDirectProperty(element, propertyName))
				{
					selector = "'#" + id + "'";
				}

				// Open paths get no fill tweens at all.
				if (propertyName == "Fill" && drawingElement is PathShape path && !path.IsClosed)
				{
					return tweens;
				}
				else
				if (propertyName == "Fill" || propertyName == "Stroke")
				{
					// A solid-to-solid change tweens the attribute's colour directly, and a
					// transparent solid fill is written as "none".
					if (keyFrame.FrameValue is SolidFill && (previousKeyFrame == null || (previousKeyFrame.FrameValue is SolidFill)))
					{
						var fillKeyFrameValue = keyFrame.FrameValue as SolidFill;
						var t = AddTween($"\"{(FillPattern.IsFillTransparent(fillKeyFrameValue) ? "none" : fillKeyFrameValue.Color.ToHexColor())}\"", null);
					}
					else
					{
						// Any transition involving a gradient converts both ends to the element's
						// multi-stop gradient with the same stop count, so matching attributes can
						// be interpolated. The fill manager must hold data for this element, or
						// the indexer throws.
						var fillGradient = AnimationFillUtilities.CreateMultiGradient(context.GlobalContext.GetFillManager(drawingElement.GetAncestor<Scene>(), propertyName).Data[drawingElement].MaxLinearGradientStopsCount);

						var animatedFillId = context.GlobalContext.IDGenerator.GetId(element, postfix: $"Animated{propertyName}");
						var endFill = AnimationFillUtilities.TransitionalFill(fillGradient, keyFrame.FrameValue as FillPattern, 1.0) as MultiStepLinearFill;
						var startFill = previousKeyFrame == null ? endFill : AnimationFillUtilities.TransitionalFill(fillGradient, previousKeyFrame.FrameValue as FillPattern, 1.0) as MultiStepLinearFill;

						// When entering gradient mode (first keyframe, or coming from a solid
						// fill), the attribute is pointed at the gradient and the gradient is set
						// to the start state. Coming from a solid fill, both happen instantly at
						// the previous keyframe's time.
						if (previousKeyFrame == null || previousKeyFrame.FrameValue is SolidFill)
						{
							var fillRef = AddTween($"\"url(#" + animatedFillId + ")\"", null);
							var id2 = context.GlobalContext.IDGenerator.GetId(drawingElement.GetAncestor<Scene>());
							fillRef.JsAction = $"document.getElementById('{id}').setAttribute(\"{MapPropertyName(element, propertyName)}\", \"url(#" + animatedFillId + ")\");";
							if (previousKeyFrame != null)
							{
								fillRef.Duration = 0;
								fillRef.Time = previousKeyFrame.Time;
								fillRef.TweenType = TweenType.Set;
							}

							AddGradientProperties(animatedFillId, startFill, true);
						}

						// The interpolating tweens toward the target gradient are always added.
						AddGradientProperties(animatedFillId, endFill, false);
					}
				}
				else
				if (propertyName == "DrawByStroke")
				{
					// Draw-on effect: the dash array equals the path length and the offset is the
					// frame value times that length. With length 200 and value 0.25 the offset is
					// 50. A value of 0 shows the whole stroke and 1 hides it.
					if (drawingElement is ISupportStroke_Ex && drawingElement is IPathGeometry pathShape)
					{
						var geom = pathShape.GetOriginalPathGeometry();
						if (geom != null)
						{
							var lenght = context.GlobalContext.DrawingProcessor.GetPathLenght(geom);
							if (previousKeyFrame == null)
							{
								// The dash array is set only on the first keyframe, since the
								// length does not change.
								AddTween(lenght.ToJS(), "stroke-dasharray");
							}

							AddTween(((double)keyFrame.FrameValue * lenght).ToJS(), "stroke-dashoffset");
						}
					}
				}
				else
				if (propertyName == "PathMotion")
				{
					var pathKeyFrame = keyFrame as MotionPathKeyFrame;
					// The path and rotate flag are reassigned only on the first keyframe or when
					// either changes from the previous keyframe. pathProgress is then tweened
					// every time.
					if (previousKeyFrame == null ||
						(previousKeyFrame as MotionPathKeyFrame).Path != pathKeyFrame.Path ||
						(previousKeyFrame as MotionPathKeyFrame).RotateAlongPath != pathKeyFrame.RotateAlongPath
						)
					{
						var t = AddTween("", null);
						var pathId = context.GlobalContext.IDGenerator.GetId(pathKeyFrame.Path);
						t.JsAction = $"scene.svg('{id}').path = document.getElementById('{pathId}'); scene.svg('{id}').rotateAlongPath = {pathKeyFrame.RotateAlongPath.ToString().ToLower()};";
						t.Value = $"document.getElementById('{pathId}')";
					}
					AddTween(((double)keyFrame.FrameValue).ToJS(), "pathProgress");
				}
				else
				{
					AddTween(((double)keyFrame.FrameValue).ToJS(), null);
					// The first child of a ClipGroup is its clip shape. Transform tweens on it are
					// copied to the group's "clipGeometry" element so the clipping moves with the
					// shape.
					if (drawingElement.Parent is ClipGroup && drawingElement.Parent.Elements.IndexOf(drawingElement) == 0 && drawingElement is IPathGeometry && RenderUtilities.IsTransformProperty(propertyName))
					{
						var clipShapeId = context.GlobalContext.IDGenerator.GetId(drawingElement.Parent, postfix: "clipGeometry");
						var clipSelector = $"scene.svg('{clipShapeId}')";
						AddTween(((double)keyFrame.FrameValue).ToJS(), null, tweenSelector: clipSelector);
					}
				}
			}
			return tweens;
		}

		/// <summary>
		/// Direct properties are every property except transforms, FrameNumber and PathMotion.
		/// </summary>
		bool IsDirectProperty(object element, string propertyName) => (!RenderUtilities.IsTransformProperty(propertyName) && propertyName != "FrameNumber" && propertyName != "PathMotion");

		/// <summary>
		/// Anything not listed is lowercased, so "Opacity" becomes "opacity" and "Rotation" becomes
		/// "rotation".
		/// </summary>
		string MapPropertyName(object element, string propertyName)
		{
			switch (propertyName)
			{
				case "OffsetX": return "x";
				case "OffsetY": return "y";
				case "ScaleX": return "scaleX";
				case "ScaleY": return "scaleY";
				case "SkewX": return "skewX";
				case "SkewY": return "skewY";
				case "StrokeWidth": return "strokeWidth";
				case "StrokePatternOffset": return "stroke-dashoffset";
				case "FrameNumber": return "currentFrame";
				default:
					return propertyName.ToLower();
			}
		}
	}
}
