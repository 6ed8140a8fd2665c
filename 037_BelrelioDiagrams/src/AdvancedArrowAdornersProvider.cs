/*
 * Adds two drag handles to an AdvancedArrow after the base adorners: one moves the cap control
 * point and one sets the shaft width. Each handle is wired to a getter and setter pair that read
 * and write the arrow's ActualCapControlPoint or ActualWidthControlPoint, and both pass the same
 * comma-separated list of property names.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(AdvancedArrow))]
    public class AdvancedArrowAdornersProvider : AdornersProvider<AdvancedArrow>
    {
        public override void GetAdorners(AdvancedArrow element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            // The getter and setter are passed as method groups, so reading the handle's position
            // goes through GetCapControlPoint and each drag calls SetCapControlPoint with the new
            // position.
            AddAdornerPoint(adorners, element, GetCapControlPoint, SetCapControlPoint, "StartPoint,EndPoint,StartCapKind,EndCapKind,Width,CapControlPoint");
            AddAdornerPoint(adorners, element, GetWidthControlPoint, SetWidthControlPoint, "StartPoint,EndPoint,StartCapKind,EndCapKind,Width,CapControlPoint");
        }

        //Control adorner for head modification
        public Vector2D GetCapControlPoint(AdvancedArrow element)
        {
            return element.ActualCapControlPoint;
        }

        //Modification of head control adorner
        public void SetCapControlPoint(AdvancedArrow element, Vector2D value)
        {
            element.ActualCapControlPoint = value;
            
        }

        //Control adorner for ray width
        public Vector2D GetWidthControlPoint(AdvancedArrow element)
        {
            return element.ActualWidthControlPoint;
        }

        //Modification of ray width control adorner
        public void SetWidthControlPoint(AdvancedArrow element, Vector2D value)
        {
            element.ActualWidthControlPoint = value;
        }
    }
}
