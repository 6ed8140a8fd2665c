using System.Windows;
using System.Windows.Media;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Maps the drawing's text alignments and line patterns onto WPF's.
	/// </summary>
	public static class XamlUtilities
	{
		public static VerticalAlignment ConvertToVerticalAlignment(VAlign vAlign)
		{
			switch (vAlign)
			{
				case VAlign.Top: return VerticalAlignment.Top;
				case VAlign.Bottom: return VerticalAlignment.Bottom;
				default: return VerticalAlignment.Center;
			}
		}

		public static HorizontalAlignment ConvertToHorizontalAlignment(TextAlign textAlign)
		{
			switch (textAlign)
			{
				case TextAlign.Left: return HorizontalAlignment.Left;
				case TextAlign.Right: return HorizontalAlignment.Right;
				default: return HorizontalAlignment.Center;
			}
		}

		public static TextAlignment ConvertToTextAlignment(TextAlign textAlign)
		{
			switch (textAlign)
			{
				case TextAlign.Left: return TextAlignment.Left;
				case TextAlign.Right: return TextAlignment.Right;
				default: return TextAlignment.Center;
			}
		}

		/// <summary>
		/// The pattern's dashes as a WPF dash array; null for a solid line (no dashes).
		/// </summary>
		public static DoubleCollection GetStrokeDashArray(this LinePattern linePattern)
		{
			if (linePattern == null || linePattern.IsSolid)
				return null;
			return new DoubleCollection(linePattern.DashWidths);
		}
	}
}
