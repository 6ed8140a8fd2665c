/*
 * Binding converter that places a point relative to a referenced element's bounding box: the box
 * location plus its size scaled per component by RelativePosition, plus the fixed AbsolutePosition
 * offset. It returns a Vector2D, or a point from AsPoint when ResultAsPoint is set.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Belrelio.Drawing
{
	public class PositionConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var element = (ElementReference) value;
			var bounds = element.Owner.GetBoundingBox();
			if (UseRotation)
			{
				throw new NotImplementedException();
			}
			// E.g. box at (10,20) with size (100,50), RelativePosition (0.5,1) and
			// AbsolutePosition (0,5) gives (10,20) + (50,50) + (0,5) = (60,75).
			var point = bounds.Location + bounds.Size.MultiplyComponents(RelativePosition) + AbsolutePosition;
			if (ResultAsPoint)
			{
				return point.AsPoint();
			}
			return point;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		public Vector2D AbsolutePosition { get; set; }
		public Vector2D RelativePosition { get; set; }
		public bool ResultAsPoint { get; set; }

		public bool UseRotation { get; set; }
	}
}
