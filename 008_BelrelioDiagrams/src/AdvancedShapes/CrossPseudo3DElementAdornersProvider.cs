/*
 * Two handles shape a pseudo-3D cross: one sets RelativeRaysVector as fractions of Size, with Y
 * measured back from Size.Y, and the other sets ActualDepthVector. The depth handle's position
 * depends on the rays, so both its getter and its setter read RelativeRaysVector and Size.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[AdornersProvider(typeof(CrossPseudo3DElement))]
	public class CrossPseudo3DElementAdornersProvider : AdornersProvider<CrossPseudo3DElement>
	{
		public override void GetAdorners(CrossPseudo3DElement element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			this.AddAdornerPoint(adorners, element, this.GetRaysControlPoint, this.SetRaysControlPoint, "Location,Size,Rotation,RaysVector,DepthVector");
			this.AddAdornerPoint(adorners, element, this.GetControlPoint, this.SetControlPoint, "Location,Size,Rotation,RaysVector,DepthVector");
		}

		public Vector2D GetRaysControlPoint(CrossPseudo3DElement element)
		{
			Vector2D internalPoint = new Vector2D(element.RelativeRaysVector.X * element.Size.X, element.Size.Y - element.RelativeRaysVector.Y * element.Size.Y);
			return element.ToExternalCoords(internalPoint);
		}

		public void SetRaysControlPoint(CrossPseudo3DElement element, Vector2D value)
		{
			// Returns without changes when Square is below 1e-9, ahead of the divisions by Size.X
			// and Size.Y.
			if (element.Square < 1e-9)
				return;

			Vector2D internalPoint = element.ToInternalCoords(value);
			element.RelativeRaysVector = new Vector2D(internalPoint.X / element.Size.X, (element.Size.Y - internalPoint.Y) / element.Size.Y);
		}

		public Vector2D GetControlPoint(CrossPseudo3DElement element)
		{
			Vector2D internalPoint = new Vector2D(element.Size.X - element.ActualDepthVector.X - element.RelativeRaysVector.X * element.Size.X, -element.ActualDepthVector.Y + element.RelativeRaysVector.Y * element.Size.Y);
			return element.ToExternalCoords(internalPoint);
		}

		public void SetControlPoint(CrossPseudo3DElement element, Vector2D value)
		{
			Vector2D internalPoint = element.ToInternalCoords(value);
			double sizeX = element.Size.X;
			double sizeY = element.Size.Y;
			double raysX = element.RelativeRaysVector.X * sizeX;
			double raysY = element.RelativeRaysVector.Y * sizeY;
			// Inverts GetControlPoint, with each part floored at 0, so depth X is never negative
			// and depth Y never positive. With Size (100, 100) and rays (0.2, 0.3), a drag to (50,
			// 50) gives arms 30 and 20 and depth (30, -20). The getter puts that depth back at
			// (50, 50).
			double ArmsLeftSize = Math.Max(0, internalPoint.X - element.RelativeRaysVector.X * element.Size.X);
			double ArmsRightSize = Math.Max(0, element.Size.Y - internalPoint.Y - element.RelativeRaysVector.Y * element.Size.Y);

			element.ActualDepthVector = new Vector2D(Math.Max(0, sizeX - 2 * raysX - ArmsLeftSize), -Math.Max(0, sizeY - 2 * raysY - ArmsRightSize));
		}
	}
}
