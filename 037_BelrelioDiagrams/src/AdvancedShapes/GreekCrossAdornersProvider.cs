/*
 * Adds two control points to a greek cross, after the base adorners, that edit its X and Y
 * displacement. Each getter places its point on one internal axis and converts it to external
 * coordinates. Each setter converts the dragged point back to internal coordinates and keeps only
 * the matching component.
 */
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>
	/// Provides greek cross adorners
	/// </summary>
	[AdornersProvider( typeof( GreekCross ) )]
	public class GreekCrossAdornersProvider : AdornersProvider<GreekCross>
		{
		public override void GetAdorners( GreekCross element, IList<Adorner> adorners )
			{
			base.GetAdorners( element, adorners );

			this.AddAdornerPoint( adorners, element, GetDisplacementXControlPoint, SetDisplacementXControlPoint, "Location,Size,Rotation,DisplacementX" );
			this.AddAdornerPoint( adorners, element, GetDisplacementYControlPoint, SetDisplacementYControlPoint, "Location,Size,Rotation,DisplacementY" );
			}

		public Vector2D GetDisplacementXControlPoint( GreekCross element )
			{
			return element.ToExternalCoords( new Vector2D( element.AbsoluteDisplacementX, 0 ) );
			}

		public void SetDisplacementXControlPoint( GreekCross element, Vector2D value )
			{
			Vector2D internalValue = element.ToInternalCoords( value );
			// The Y component of the dragged point is dropped, so this handle only moves along the
			// internal X axis.
			element.AbsoluteDisplacementX = internalValue.X;
			}

		public Vector2D GetDisplacementYControlPoint( GreekCross element )
			{
			return element.ToExternalCoords( new Vector2D( 0, element.AbsoluteDisplacementY ) );
			}

		public void SetDisplacementYControlPoint( GreekCross element, Vector2D value )
			{
			Vector2D internalValue = element.ToInternalCoords( value );
			// Here the X component is dropped, so this handle only moves along the internal Y
			// axis.
			element.AbsoluteDisplacementY = internalValue.Y;
			}
		}
}
