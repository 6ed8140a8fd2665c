/*
 * Opens a rotated text editor over a cycle part and gives parts their editing adorners: border,
 * delete, smart tag and text editing.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [DesignTimeBehaviour(typeof(CyclePartBase))]
    public class CyclePartBaseDesignTimeBehaviour : DesignTimeBehaviour<CyclePartBase>
    {
        public override async void ShowEditor(CyclePartBase element, string startText)
        {
            Rectangle2D nonRotatedTextBounds = element.TextBounds;
            Rectangle2D bounds = nonRotatedTextBounds;
            // The editor bounds are centred on the origin, and Translate moves them to the real
            // centre of the text area. For text bounds at (50, 50) with size (100, 100), Location
            // becomes (-50, -50) and Translate becomes (100, 100), so the rotation by TextRotation
            // turns around the centre.
            bounds.Location = -nonRotatedTextBounds.Size / 2;
            await RichTextEditorUtilities.EditText(Container, element,
                new Belrelio.Drawing.BoundedRichTextEditorParameters
                {
                    Translate = nonRotatedTextBounds.Location + nonRotatedTextBounds.Size / 2,
                    Angle = element.TextRotation,
                    Font = element.GetFont(),
                    Bounds = bounds,
                    VerticalAlignment = VAlign.Center,
                    TextAlign = TextAlign.Center
                }, startText);
        }
    }


    [AdornersProvider(typeof(CyclePartBase))]
    public class CyclePartBaseAdornersProvider : AdornersProvider<CyclePartBase>
    {
        public override void GetAdorners(CyclePartBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            adorners.Add(new BorderAdorner(Container, element));

            adorners.Add(new DeleteAdorner(Container, element, true, null));

            adorners.Add(new SmartTagAdorner(Container, element, true, null));

            adorners.Add(new EditTextAdorner(Container, element, true, null));
        }
    }
}
