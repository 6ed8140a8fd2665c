/*
 * Provides the adorner styles as static properties read from a single XAML resource dictionary.
 * The dictionary is loaded through ResourceHelper.GetResourceDictionary on the first access of any
 * style property and kept in a static field that all the properties share. Every property looks up
 * its own key and converts the entry with as, so an entry that is not a Style comes back as null
 * instead of raising an exception.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace Belrelio.Drawing
{
	public static class AdornerStyles
	{
		/// <summary>
		/// Null until Dictionary is first read; after a successful load it holds that same instance
		/// from then on.
		/// </summary>
		static ResourceDictionary dictionary = null;
		/// <summary>
		/// The test is against null, so a load that returns null is not remembered and is attempted
		/// again on each later access.
		/// </summary>
		static ResourceDictionary Dictionary 
		{
			get
			{
				if(dictionary == null)
					dictionary = ResourceHelper.GetResourceDictionary("Styles/AdornerStyles.xaml");
				return dictionary;
			}
		}

		/// <summary>
		/// Key Resize2D; every property below repeats this lookup with a key equal to its own name,
		/// so a new style needs both an entry in AdornerStyles.xaml and a property of the same
		/// shape here.
		/// </summary>
		public static Style Resize2D
		{
			get { return Dictionary["Resize2D"] as Style; }
		}
		
		public static Style Resize1D
		{
			get { return Dictionary["Resize1D"] as Style; }
		}

		public static Style ControlPoint
		{
			get { return Dictionary["ControlPoint"] as Style; }
		}

		public static Style ControlSubPoint
		{
			get { return Dictionary["ControlSubPoint"] as Style; }
		}

		public static Style ControlOffsetSubPoint
		{
			get { return Dictionary["ControlOffsetSubPoint"] as Style; }
		}

		public static Style ConnectablePoint	
		{
			get { return Dictionary["ConnectablePoint"] as Style; }
		}

		public static Style ConnectTarget	
		{
			get { return Dictionary["ConnectTarget"] as Style; }
		}

		public static Style AimPoint
		{
			get { return Dictionary["AimPoint"] as Style; }
		}

		public static Style Rotate
		{
			get { return Dictionary["Rotate"] as Style; }
		}

		public static Style Connect
		{
			get { return Dictionary["Connect"] as Style; }
		}

		public static Style FigureConnect
		{
			get { return Dictionary["FigureConnect"] as Style; }
		}

		public static Style PositionData
		{
			get { return Dictionary["PositionData"] as Style; }
		}

		public static Style SmartTag
		{
			get { return Dictionary["SmartTag"] as Style; }
		}

		public static Style CircleConnectTarget
		{
			get { return Dictionary["CircleConnectTarget"] as Style; }
		}

		public static Style EllipseConnectTarget
		{
			get { return Dictionary["EllipseConnectTarget"] as Style; }
		}

		public static Style LineConnectTarget
		{
			get { return Dictionary["LineConnectTarget"] as Style; }
		}

		public static Style RectangleConnectTarget
		{
			get { return Dictionary["RectangleConnectTarget"] as Style; }
		}

		public static Style CurvedPointManipulator
		{
			get { return Dictionary["CurvedPointManipulator"] as Style; }
		}

		public static Style Border
		{
			get { return Dictionary["Border"] as Style; }
		}

		public static Style Select
		{
			get { return Dictionary["Select"] as Style; }
		}

		public static Style Move
		{
			get { return Dictionary["Move"] as Style; }
		}

		public static Style MoveSecondary
		{
			get { return Dictionary["MoveSecondary"] as Style; }
		}

		public static Style MoveX
		{
			get { return Dictionary["MoveX"] as Style; }
		}

		public static Style MoveXSecondary
		{
			get { return Dictionary["MoveXSecondary"] as Style; }
		}

		public static Style MoveY
		{
			get { return Dictionary["MoveY"] as Style; }
		}

		public static Style MoveYSecondary
		{
			get { return Dictionary["MoveYSecondary"] as Style; }
		}

		public static Style ExpandButton
		{
			get { return Dictionary["ExpandButton"] as Style; }
		}

		public static Style TextHint
		{
			get { return Dictionary["TextHint"] as Style; }
		}

		public static Style SnapSegment
		{
			get { return Dictionary["SnapSegment"] as Style; }
		}

		public static Style CubicBezierCurve
		{
			get { return Dictionary["CubicBezierCurve"] as Style; }
		}

		public static Style BeziergonPoint
		{
			get { return Dictionary["BeziergonPoint"] as Style; }
		}

	}
}
