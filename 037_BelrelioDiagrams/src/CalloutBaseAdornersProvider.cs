/*
 * Adds a callout point handle to callout shapes. The handle is shown only while IsCallout is true.
 * It converts between internal and external coordinates and offers no connection handles.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Brush = System.Windows.Media.Brush;
using FrameworkElement = System.Windows.FrameworkElement;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(CalloutBase))]
    public class CalloutBaseAdornersProvider : AdornersProvider<CalloutBase>
    {
        public override void GetAdorners(CalloutBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            #region Callout Point

            adorners.AddAdornerPoint(this, element,
                GetCalloutControlPoint, SetCalloutControlPoint, "Location,Size,Rotation", () => element.IsCallout, "IsCallout");

            #endregion
        }

        /// <summary>
        /// Left empty, so callouts offer no connection handles.
        /// </summary>
        public override void GetConnectAdorners(CalloutBase element, IList<Adorner> adorners)
        {
        }

        public Vector2D GetCalloutControlPoint(CalloutBase element)
        {
            return element.ToExternalCoords(element.ActualControlPoint);
        }

        public void SetCalloutControlPoint(CalloutBase element, Vector2D value)
        {
            element.ActualControlPoint = element.ToInternalCoords(value);
        }
    }
}
