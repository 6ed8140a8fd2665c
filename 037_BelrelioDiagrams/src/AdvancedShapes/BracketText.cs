/*
 * Adds drag handles and the drop setup for a bracketed text shape. The callout handle is shown
 * only while the element is a callout. The bracket width handle sits on the bottom edge and is
 * measured from whichever side has the bracket. No connection adorners are offered. On drop, the
 * initializer places the callout point away from the shape, scaled by the shape's size.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Brush = System.Windows.Media.Brush;
using FrameworkElement = System.Windows.FrameworkElement;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(BracketText))]
    public class BracketTextAdornersProvider : AdornersProvider<BracketText>
    {
        public override void GetAdorners(BracketText element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            #region CalloutPoint

            // The handle is shown only while IsCallout is true, and it re-evaluates when IsCallout
            // changes.
            adorners.AddAdornerPoint(this, element,
                GetCalloutControlPoint, SetCalloutControlPoint, "Location,Size,Rotation", () => element.IsCallout, "IsCallout");

            #endregion

            #region BracketWidth

            adorners.AddAdornerPoint(this, element,
                GetBracketWidthControlPoint, SetBracketWidthControlPoint,
                    "Location,Size,Rotation,BracketWidth,CalloutPoint");

            #endregion
        }

        /// <summary>
        /// Left empty, so this shape offers no connection handles.
        /// </summary>
        public override void GetConnectAdorners(BracketText element, IList<Adorner> adorners)
        {
        }

        public Vector2D GetCalloutControlPoint(BracketText element)
        {
            return element.ToExternalCoords(element.ActualCalloutPoint);
        }

        public void SetCalloutControlPoint(BracketText element, Vector2D value)
        {
            element.ActualCalloutPoint = element.ToInternalCoords(value);
        }

        public Vector2D GetBracketWidthControlPoint(BracketText element)
        {
            // The handle is at X = width when LeftExist is true, and otherwise at X = Size.X −
            // width, which measures from the right edge. For example, with Size.X 100 and width 15
            // and no left bracket, the handle is at X 85.
            return element.ToExternalCoords(
                   new Vector2D(element.LeftExist ? element.AbsoluteBracketWidth : element.Size.X - element.AbsoluteBracketWidth, element.Size.Y)); 
        }

        public void SetBracketWidthControlPoint(BracketText element, Vector2D value)
        {
            // This mirrors the getter. Without a left bracket, dragging to internal X 70 on a
            // 100-wide shape gives a width of 30.
            element.AbsoluteBracketWidth = element.LeftExist ? element.ToInternalCoords(value).X : element.Size.X - element.ToInternalCoords(value).X;
        }
    }

    [Initializer(typeof(BracketText))]
    public class BracketTextInitializer : Initializer<BracketText>
    {
        public override void Drop(BracketText element, Vector2D point)
        {
            base.Drop(element, point);

            // The callout point is placed from the size on drop. A 100×40 shape gets the internal
            // point (120, −20).
            element.ActualCalloutPoint = element.Size.MultiplyComponents(new Vector2D(1.2, -0.5));
        }
    }
}
