/*
 * Writes the SVG markup for a scene by visiting each element and emitting the matching tag into
 * the main script builder, while clip paths and fill definitions go to a separate defs builder.
 * Layers, groups, clip groups, repeaters, sprite groups and symbol instances become nested g tags
 * whose children are rendered recursively, and children whose IsVisible is false are skipped. Tags
 * receive an id, a transform, opacity, fill, stroke and event attributes as each kind allows,
 * controlled by three switches. Ids inside symbol instances are prefixed with the ids of the
 * enclosing instances, which are kept on a stack.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing.Svg;

namespace Belrelio.Animations.Render
{
    class SvgShapeVisitor : IElementVisitor<object, object>
    {
        /// <summary>
        /// Supplies the IDGenerator used for every id and handler name, and the DrawingProcessor
        /// used to wrap and measure text.
        /// </summary>
        private HtmlRenderContext context;
        

        /// <summary>
        /// b receives the visible markup, and defs receives clipPath definitions and is also handed
        /// to SvgFillVisitor for fill and stroke values.
        /// </summary>
        private ScriptBuilder b;
        private ScriptBuilder defs;

        /// <summary>
        /// When true, text is written as a path built from its glyph geometry; when false, it is
        /// written as a text tag with font attributes and one tspan per wrapped line.
        /// </summary>
        public bool ConvertTextToCurves { get; set; } = true;

        /// <summary>
        /// When false, WriteEvents writes neither the pointer cursor style nor any on-event
        /// attributes.
        /// </summary>
        public bool RenderEvents { get; set; } = true;

        /// <summary>
        /// Controls only the data-transform and data-pivot attributes; the transform attribute
        /// itself is written whenever the transform is not identity.
        /// </summary>
        public bool RenderTransformData { get; set; } = true;



        /// <summary>
        /// Holds the ids of the symbol instances currently being rendered, with the innermost one
        /// on top; GetId prefixes every id with them.
        /// </summary>
        Stack<string> symbolPathStack = new Stack<string>();

        public SvgShapeVisitor(HtmlRenderContext context,  ScriptBuilder script, ScriptBuilder defsScript)
        {
            this.context = context;
            b = script;
            defs = defsScript;
        }

        /// <summary>
        /// Every attribute has to be written between StartTag and EndTag, so the clip-path
        /// attribute from WriteClip lands on this g tag while its clipPath definition goes to defs.
        /// </summary>
        void RenderComposite(CompositeElement compositeElement, Element clipElement = null)
        {
            //Write opening tag
            b.StartTag("g");

            //Write attributes
            WriteIdAttribute(compositeElement);
            if (clipElement != null) WriteClip(compositeElement, clipElement);
            WriteOpacityAttribute(compositeElement);
            WriteEvents(compositeElement);
            WriteTransform(compositeElement);

            b.EndTag();

            //Scan inner elements
            b.IncreaseIndent();

            RenderList(compositeElement.Elements);

            b.DecreaseIndent();
            b.CloseTag("g");
        }

        /// <summary>
        /// Both ids come from IDGenerator for the same element with the suffixes clip and
        /// clipGeometry, so each clipped composite gets its own clipPath.
        /// </summary>
        void WriteClip(Element element, Element clipElement)
        {
            string clipId = context.IDGenerator.GetId(element, "", "clip");
            string clipGeometryId = context.IDGenerator.GetId(element, "", "clipGeometry");
            // Only Visit(ClipGroup) supplies a clip element, and it checks for IPathGeometry
            // first; any other element would make the as-cast give null and this call throw.
            DrawingGeometry geometry = (clipElement as IPathGeometry).GetOriginalPathGeometry();

            defs.StartTag("clipPath");
            defs.WriteStringAttribute("id", clipId);
            defs.EndTag();

            defs.IncreaseIndent();

            defs.StartTag("path");
            defs.WriteStringAttribute("id", clipGeometryId);

            // The clip element's own transform is written onto the path inside defs, because the
            // optional builder argument redirects WriteTransform away from b.
            WriteTransform(clipElement, defs);

            defs.WriteStringAttribute("d", SvgRenderGeometryBuilder.BuildPathString(geometry));
            // EndTag(true) is used for tags that have no children; those tags are never passed to
            // CloseTag.
            defs.EndTag(true);


            defs.DecreaseIndent();
            defs.CloseTag("clipPath");

            // Written into b while the composite's g tag is still open, which is why
            // RenderComposite calls WriteClip before EndTag.
            b.WriteStringAttribute("clip-path", "url(#" + clipId + ")");
        }



        void WriteTransform(Element element, ScriptBuilder b = null)
        {
            b = b ?? this.b;
            // The transform is composed by TransformTreeUtilities from the element's own values;
            // when it is identity, neither the transform attribute nor data-transform is written.
            AffineTransform visualTransform = TransformTreeUtilities.CreateVisualTransform(element);

            //If visual transform is not identity, render string's for it
            if (!visualTransform.IsIdentity())
            {
                //String data
                string transform = "matrix(" + visualTransform.M00.ToJS() + " " + visualTransform.M10.ToJS() + " " + visualTransform.M01.ToJS() + " " + visualTransform.M11.ToJS() + " " + visualTransform.M02.ToJS() + " " + visualTransform.M12.ToJS() + ")";
                // SVG's matrix(a b c d e f) takes the first column, then the second, then the
                // translation column, which is why the entries come in the order M00 M10 M01 M11
                // M02 M12.
                b.WriteStringAttribute("transform", transform);
            }

            //If attributes not ignored
            if (RenderTransformData)
            {
                //Write visual transform attributes
                if (!visualTransform.IsIdentity())
                { 
                    // The values are written in the order offset X and Y, scale X and Y, rotation,
                    // then skew X and Y; anything reading the attribute has to use this same
                    // order.
                    string transformData = element.OffsetX.ToJS() + " " + element.OffsetY.ToJS() + " " + element.ScaleX.ToJS() + " " + element.ScaleY.ToJS() + " " + element.Rotation.ToJS() + " " + element.SkewX.ToJS() + " " + element.SkewY.ToJS();
                    b.WriteStringAttribute("data-transform", transformData);
                }

                //If pivot not empty, write pivot attributes
                if (element.PivotX != 0 || element.PivotY != 0)
                {
                    // The pivot is checked separately from the transform, so an untransformed
                    // element with a nonzero pivot still gets data-pivot.
                    b.WriteStringAttribute("data-pivot", element.PivotX.ToJS() + " " + element.PivotY.ToJS());
                }
            }
        }

        /// <summary>
        /// A hidden element is skipped together with all of its descendants, because Accept is
        /// never called on it.
        /// </summary>
        void RenderList(IList<Element> elements)
        {
            foreach (var element in elements)
            {
                if (element.IsVisible) element.Accept(this, null);
            }
        }

        public object Visit(BlockText blockText, object arg)
        {
            // The geometry already encodes font, size and layout, so this branch writes no font
            // attributes and no tspans.
            if(ConvertTextToCurves)
            {
                b.StartTag("path");

                WriteIdAttribute(blockText);
                b.WriteStringAttribute("d", SvgRenderGeometryBuilder.BuildPathString(blockText.GetTextGeometry()));
                WriteTransform(blockText);
                WriteOpacityAttribute(blockText);
                WriteFillAttribute(blockText);
                WriteStrokeAttributes(blockText);
                WriteEvents(blockText);

                b.EndTag(true);
            }
            else
            { 
                b.StartTag("text");

                //Attributes
                WriteIdAttribute(blockText);
                WriteTransform(blockText);
                WriteOpacityAttribute(blockText);
                WriteFont(blockText);
                WriteFillAttribute(blockText);
                WriteStrokeAttributes(blockText);
                WriteEvents(blockText);

                b.EndTag();

                //Spans data

                //Get block transform and size 
                Rectangle2D blockTransform = new Rectangle2D(blockText.Location, blockText.Size);
                // Lines come from the DrawingProcessor's wrapping of the text to the box width.
                // The running Y starts at the box top plus the vertical alignment offset and grows
                // by each line's measured height before that line is written, so each tspan's y is
                // the box top, plus the offset, plus the heights of all lines up to and including
                // it.
                var textFont = blockText.GetFont();

                //Get lines using text transfers
                var lines = context.DrawingProcessor.SplitTextWithTransfers(blockTransform.Width, blockText.Text, textFont);

                //Get multiline block size
                var blockSize = context.DrawingProcessor.GetMultilineBlockSize(blockTransform.Size, blockText.Text, textFont);
                //Get start with half size
                double blockYlocation = blockTransform.Location.Y;

                //With vertical alignment 
                switch (blockText.VerticalAlignment)
                {
                    // For example, a box 100 high holding a text block 40 high starts at Y + 30.
                    case VAlign.Center:
                        //Make it half offset
                        blockYlocation += (blockTransform.Size.Y - blockSize.Y) / 2;
                        break;
                    // For example, a box 100 high holding a text block 40 high starts at Y + 60.
                    case VAlign.Bottom:
                        //Make it full offset
                        blockYlocation += blockTransform.Size.Y - blockSize.Y;
                        break;
                }

                //Add lines
                foreach (var line in lines)
                {
                    //Get single line size
                    Vector2D spanSize = context.DrawingProcessor.MeasureText(line, textFont);

                    //Add line height
                    blockYlocation += spanSize.Y;

                    //Get offset by x
                    double blockXlocation = blockTransform.Location.X;

                    //With horisontal alignment
                    switch (blockText.TextAlignment)
                    {
                        case TextAlign.Center:
                            //Half offset
                            blockXlocation += (blockTransform.Size.X - spanSize.X) / 2;
                            break;
                        case TextAlign.Right:
                            //Full offset
                            blockXlocation += blockTransform.Size.X - spanSize.X;
                            break;
                    }

                    //Render line
                    WriteTextLine(line, new Vector2D(blockXlocation, blockYlocation));
                }

                b.CloseTag("text");
            }
            return null;
        }

        void WriteFont(BlockText blockText)
        {
            b.WriteStringAttribute("font-family", blockText.FontFamily);
            b.WriteStringAttribute("font-size", blockText.FontSize.ToJS());
            b.WriteStringAttribute("font-weight", blockText.IsBold ? "bold" : "");
            b.WriteStringAttribute("font-style", blockText.IsItalic ? "italic" : "");
        }

        void WriteTextLine(string text, Vector2D position)
        {
            // An empty line writes no tspan, but its height has already been added to the running
            // Y, so it still leaves a vertical gap.
            if (text != "")
            {
                b.StartTag("tspan");

                b.WriteDoubleAttribute("x", position.X);
                b.WriteDoubleAttribute("y", position.Y);

                b.EndTag();

                // The text is escaped for markup before it is appended.
                b += System.Security.SecurityElement.Escape(text);

                b.CloseTag("tspan");
            }
        }

        public object Visit(Layer layer, object arg)
        {
            RenderComposite(layer);

            return null;
        }

        public object Visit(Line line, object arg)
        {
            b.StartTag("line");

            WriteIdAttribute(line);

            b.WriteDoubleAttribute("x1", line.StartX);
            b.WriteDoubleAttribute("y1", line.StartY);
            b.WriteDoubleAttribute("x2", line.EndX);
            b.WriteDoubleAttribute("y2", line.EndY);

            WriteTransform(line);

            WriteOpacityAttribute(line);
            WriteStrokeAttributes(line);

            WriteEvents(line);

            b.EndTag(true);

            return null;
        }

        public object Visit(PathShape pathShape, object arg)
        {
            VisitPathShapeBase(pathShape);
            return null;
        }

        public object Visit(SmartShapeBase smartShape, object arg)
        {
            VisitPathShapeBase(smartShape);
            return null;
        }

        /// <summary>
        /// PathShape and SmartShapeBase share this method, so both become a path tag whose d
        /// attribute comes from GetGeometry.
        /// </summary>
        void VisitPathShapeBase(PathShapeBase pathShape)
        {
            b.StartTag("path");

            WriteIdAttribute(pathShape);
            b.WriteStringAttribute("d", SvgRenderGeometryBuilder.BuildPathString(pathShape.GetGeometry()));
            WriteTransform(pathShape);

            WriteOpacityAttribute(pathShape);
            // IgnoreFill writes fill none directly and never reaches the element's fill pattern.
            if (pathShape.IgnoreFill) b.WriteStringAttribute("fill", "none");
            else WriteFillAttribute(pathShape);
            WriteStrokeAttributes(pathShape);
            WriteEvents(pathShape);

            b.EndTag(true);
        }

        public object Visit(Picture picture, object arg)
        {
            b.StartTag("image");

            WriteIdAttribute(picture);
            WriteTransform(picture);


            b.WriteDoubleAttribute("x", picture.X);
            b.WriteDoubleAttribute("y", picture.Y);

            b.WriteDoubleAttribute("width", picture.Width);
            b.WriteDoubleAttribute("height", picture.Height);

            b.WriteStringAttribute("preserveAspectRatio", "none");

            // The image bytes are embedded as a data URI labelled image/png; a null Image makes
            // Convert.ToBase64String throw.
            string base64data = $"{Convert.ToBase64String(picture.Image)}";

            b.WriteStringAttribute("xlink:href", "data:image/png;base64," + base64data);

            WriteEvents(picture);

            b.EndTag(true);

            return null;
        }

        public object Visit(Rectangle rectangle, object arg)
        {
            b.StartTag("rect");

            //Attributes
            WriteIdAttribute(rectangle);
            WriteTransform(rectangle);

            //Write rectangle data
            b.WriteDoubleAttribute("x", rectangle.X);
            b.WriteDoubleAttribute("y", rectangle.Y);
            b.WriteDoubleAttribute("width", rectangle.Width);
            b.WriteDoubleAttribute("height", rectangle.Height);
            // rx is written only for rounded rectangles; in SVG, ry defaults to rx when it is not
            // given.
            if (rectangle.CornerRadius != 0) b.WriteDoubleAttribute("rx", rectangle.CornerRadius);

            WriteOpacityAttribute(rectangle);
            WriteFillAttribute(rectangle);
            WriteStrokeAttributes(rectangle);
            WriteEvents(rectangle);

            b.EndTag(true);

            return null;
        }

        void WriteEvents(Element element)
        {
            if (!RenderEvents) return;

            // Any element with a click event gets a pointer cursor, written through the style
            // attribute.
            if (element.Events.ByName("click") != null) b.WriteStringAttribute("style", "cursor: pointer");

            foreach (var eventItem in element.Events)
            {
                // For example, an event named click becomes an onclick attribute that calls the
                // function IDGenerator names from the element, its Name and the event.
                string builderName = context.IDGenerator.GetId(element, element.Name, eventItem.Event);
                b.WriteStringAttribute("on" + eventItem.Event, builderName + "()");
            }
        }

        void WriteIdAttribute(Element element)
        {
            b.WriteStringAttribute("id", GetId(element));
        }

        void WriteOpacityAttribute(Element element)
        {
            // An opacity of 1 is left out.
            if (element.Opacity != 1) b.WriteDoubleAttribute("opacity", element.Opacity);
        }

        void WriteFillAttribute(ISupportFill element)
        {
            WriteFillPatternAttributeCore(element.Fill, element as Element, "Fill", "fill");
        }

        void WriteFillPatternAttributeCore(FillPattern fill, Element element, string elementPropertytName, string svgPropertyName)
        {
            string fillString = "none";

            // A null pattern gives none. Otherwise SvgFillVisitor is given defs, the element and
            // the property name (Fill or Stroke), and its Result becomes the attribute value.
            if (fill != null)
            {
                SvgFillVisitor visitor = new SvgFillVisitor(context, defs, element, elementPropertytName);
                fill.Visit(visitor);
                fillString = visitor.Result;
            }

          
            b.WriteStringAttribute(svgPropertyName, fillString);
        }

        void WriteStrokeAttributes(ISupportStroke_Ex element)
        {
            WriteFillPatternAttributeCore(element.Stroke, element as Element, "Stroke", "stroke");

            // Cap and join are written as lowercased enum names; a value named Round, for example,
            // becomes round.
            b.WriteStringAttribute("stroke-linecap", element.StrokeCap.ToString().ToLower());
            b.WriteStringAttribute("stroke-linejoin", element.StrokeJoin.ToString().ToLower());
            b.WriteStringAttribute("stroke-width", element.StrokeWidth.ToJS());

            if (element.StrokePattern != Belrelio.Drawing.LinePattern.Solid)
            {
                // Dash widths are multiples of the stroke width; for example, widths 3 and 1 with
                // a stroke width of 2 give "6 2".
                b.WriteStringAttribute("stroke-dasharray", string.Join(" ", element.StrokePattern.DashWidths.Select(d => (d * element.StrokeWidth).ToJS())));

                // The offset is written only for dashed strokes and only when it is nonzero.
                if (element.StrokePatternOffset != 0)
                {
                    b.WriteStringAttribute("stroke-dashoffset", element.StrokePatternOffset.ToJS());
                }
            }
            else
            {
                // Solid strokes get an explicit none rather than leaving the attribute out.
                b.WriteStringAttribute("stroke-dasharray", "none");
            }
        }

        string GetId(Element element)
        {
            string itemName = context.IDGenerator.GetId(element, element.Name, "");
            if (symbolPathStack.Count == 0) return itemName;
            // A Stack enumerates from the top, so Reverse puts the outermost instance first; for
            // example, an outer instance s1, an inner instance s2 and an item r give s1-s2-r.
            return string.Join("-", symbolPathStack.Reverse()) + "-" + itemName;
        }

        public object Visit(Scene scene, object arg)
        {
            // A scene writes no tag of its own; its visible elements go straight into the current
            // output.
            RenderList(scene.Elements);

            return null;
        }

        public object Visit(Ellipse ellipse, object arg)
        {
            b.StartTag("ellipse");

            //Attributes
            WriteIdAttribute(ellipse);
            WriteTransform(ellipse);

            //Write ellipse data
            b.WriteDoubleAttribute("cx", ellipse.X + ellipse.Width/2);
            b.WriteDoubleAttribute("cy", ellipse.Y + ellipse.Height / 2);
            b.WriteDoubleAttribute("rx", ellipse.Width / 2);
            b.WriteDoubleAttribute("ry", ellipse.Height / 2);

            WriteOpacityAttribute(ellipse);
            WriteFillAttribute(ellipse);
            WriteStrokeAttributes(ellipse);
            WriteEvents(ellipse);

            b.EndTag(true);
            return null;
        }

        public object Visit(Group group, object arg)
        {
            RenderComposite(group);
            return null;
        }

        public object Visit(ClipGroup group, object arg)
        {
            Element clipElement = null;

            // Only a first child that is IPathGeometry becomes the clip; otherwise the group is
            // written as a plain g without clip-path.
            if(group.Elements.Count > 0 && group.Elements[0] is IPathGeometry)
            {
                clipElement = group.Elements[0];
            }

            RenderComposite(group, clipElement);
            return null;
        }

        /// <summary>
        /// The copies the repeater generated are written, not its source element.
        /// </summary>
        public object Visit(GridRepeater gridRepeater, object arg)
        {
            b.StartTag("g");
            WriteIdAttribute(gridRepeater);
            WriteOpacityAttribute(gridRepeater);
            WriteEvents(gridRepeater);
            WriteTransform(gridRepeater);
            b.EndTag();
            b.IncreaseIndent();
            RenderList(gridRepeater.GeneratedElements);
            b.DecreaseIndent();
            b.CloseTag("g");
            return null;
        }

        public object Visit(SpriteGroup spriteGroup, object arg)
        {
            //Write opening tag
            b.StartTag("g");

            //Write attributes
            b.WriteStringAttribute("data-shapetype", "SpriteGroup");
            // data-currentframe takes FrameNumber, while frame visibility below uses
            // ActualFrameIndex.
            b.WriteStringAttribute("data-currentframe", spriteGroup.FrameNumber.ToJS());
            WriteIdAttribute(spriteGroup);
            
            WriteOpacityAttribute(spriteGroup);
            WriteEvents(spriteGroup);
            WriteTransform(spriteGroup);

            b.EndTag();

            //Scan inner elements
            b.IncreaseIndent();

            int actualFrame = spriteGroup.ActualFrameIndex;


            for (int i = 0; i < spriteGroup.Elements.Count; i++)
            {
                var element = spriteGroup.Elements[i];

                b.StartTag("g");

                // For example, with ActualFrameIndex 2 among four frames, the third wrapper gets
                // inherit and the other three get hidden.
                b.WriteStringAttribute("visibility", actualFrame == i ? "inherit" : "hidden");


                b.EndTag();

                b.IncreaseIndent();

                // A hidden frame still gets its empty wrapper g, so wrapper positions keep
                // matching frame indices.
                if (element.IsVisible) element.Accept(this, null);

                b.DecreaseIndent();
                b.CloseTag("g");
            }


            b.DecreaseIndent();
            b.CloseTag("g");

            return null;
        }

        public object Visit(SymbolInstance symbolInstance, object arg)
        {
            //Write opening tag
            b.StartTag("g");

            //Write attributes
          
            WriteIdAttribute(symbolInstance);
            WriteEvents(symbolInstance);
            WriteTransform(symbolInstance);

            b.EndTag();

            //Scan inner elements
            b.IncreaseIndent();

            // With no scene, the instance is written as an empty g.
            if (symbolInstance.Scene!=null)
            {
                // The pushed id is generated with the same arguments GetId uses, so the prefix
                // equals the instance's unprefixed id. It stays on the stack only while the scene
                // is rendered, and the instance's own id, written earlier, is prefixed only by
                // outer instances.
                symbolPathStack.Push(context.IDGenerator.GetId(symbolInstance,symbolInstance.Name,""));

                symbolInstance.Scene.Accept(this, null);

               symbolPathStack.Pop();
            }
           


            b.DecreaseIndent();
            b.CloseTag("g");


            return null;
        }
    }
}
