/*
 * Supplies design-time extras for two mockup elements. MockupSmartTagProvider<T> gives subclasses
 * Localize helpers bound to the Mockup localization section. The tab control provider uses these
 * helpers for four smart tag commands that switch the tab side, and its initializer sizes a
 * dropped tab control to 300 by 300. For MockupPieChart2, the adorners provider adds two draggable
 * points that edit Angle1 and Angle2 on the inscribed circle, and the behaviour class reports that
 * the aspect ratio is always kept.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Types;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Mockup element delesign-time behaviour provider.
	/// </summary>
	/// <typeparam name="T">Model class.</typeparam>
	public class MockupSmartTagProvider<T> : SmartTagsProvider<T> where T : class
	{
		protected string Localize(string name)
		{
			// The key doubles as the default text, so Localize("LeftTabs") passes "LeftTabs" for
			// both arguments.
			return Localize(name, name);
		}

		protected string Localize(string name, string @default)
		{
			return LocalizationManager.GetString("Belrelio.Diagrams.FlowCharts.Mockup", name, @default);
		}
	}

	/// <summary>
	/// Represents the design-time behaviour for the <see cref="MockupTabControl"/> class.
	/// </summary>
	[SmartTagsProvider(typeof(MockupTabControl))]
	public class MockupTabControlSmartTagProvider : MockupSmartTagProvider<MockupTabControl>
	{
		public override void GetSmartTags(MockupTabControl element, IList<SmartTagItem> items)
		{
			// Each lambda captures element, so when the command runs it changes the Kind of the
			// element these tags were built for.
			items.Add(new SmartTagCommandItem(Localize("LeftTabs"), "", () => { element.Kind = MockupTabControlKind.Left; }));
			items.Add(new SmartTagCommandItem(Localize("RightTabs"), "", () => { element.Kind = MockupTabControlKind.Right; }));
			items.Add(new SmartTagCommandItem(Localize("TopTabs"), "", () => { element.Kind = MockupTabControlKind.Top; }));
			items.Add(new SmartTagCommandItem(Localize("BottomTabs"), "", () => { element.Kind = MockupTabControlKind.Bottom; }));
			// The separator and the base class's tags are added to items after the four tab
			// commands.
			items.Add(new SmartTagSeparatorItem());

			base.GetSmartTags(element, items);
		}
	}

	/// <summary>
	/// Presents the initializer for the <see cref="MockupTabControl"/> object.
	/// </summary>	
	[Initializer(typeof(MockupTabControl))]
	public class MockupTabControlInitializer : Initializer<MockupTabControl>
	{
		public override void Drop(MockupTabControl element, Vector2D point)
		{
			base.Drop(element, point);

			// The size is assigned after base.Drop, so 300 by 300 is the last size this method
			// sets, whatever base.Drop assigned.
			element.Size = new Vector2D(300f, 300f);
		}
	}

	/// <summary>
	/// Represents adorners and effectors for <see cref="MockupPieChart2"/> type.
	/// </summary>
	[AdornersProvider(typeof(MockupPieChart2))]
	public class MockupPieChart2AdornersProvider : AdornersProvider<MockupPieChart2>
	{
		public override void GetAdorners(MockupPieChart2 element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			this.AddAdornerPoint(adorners, element, GetAngle1ControlPoint, SetAngle1ControlPoint, "Location,Size,Rotation,Angle1");
			this.AddAdornerPoint(adorners, element, GetAngle2ControlPoint, SetAngle2ControlPoint, "Location,Size,Rotation,Angle2");
		}

		/// <summary>
		/// Places the handle on the largest circle centred in the element. The radius is half the
		/// shorter side and the centre is Size / 2, and the point is offset by the polar vector at
		/// Angle1 before being converted to external coordinates. For Size 100 by 60, the radius is
		/// 30 and the centre is (50, 30).
		/// </summary>
		public Vector2D GetAngle1ControlPoint(MockupPieChart2 element)
		{
			var radius = Math.Min(element.Size.X, element.Size.Y) / 2;

			return element.ToExternalCoords(element.Size / 2 + Vector2D.FromPolar(radius, element.Angle1));
		}

		/// <summary>
		/// Does the inverse of the getter and keeps only the direction from the centre to the
		/// dragged point. A drag off the circle therefore changes only the angle, and the handle
		/// lands back on the circle when it is read again. Nothing changes while either side is
		/// below 1e-9.
		/// </summary>
		public void SetAngle1ControlPoint(MockupPieChart2 element, Vector2D value)
		{
			if (element.Size.X < 1e-9 || element.Size.Y < 1e-9)
				return;

			element.Angle1 = (element.ToInternalCoords(value) - element.Size / 2).Angle;
		}

		/// <summary>
		/// Uses the same construction as GetAngle1ControlPoint, with Angle2 in place of Angle1.
		/// </summary>
		public Vector2D GetAngle2ControlPoint(MockupPieChart2 element)
		{
			var radius = Math.Min(element.Size.X, element.Size.Y) / 2;

			return element.ToExternalCoords(element.Size / 2 + Vector2D.FromPolar(radius, element.Angle2));
		}

		public void SetAngle2ControlPoint(MockupPieChart2 element, Vector2D value)
		{
			if (element.Size.X < 1e-9 || element.Size.Y < 1e-9)
				return;

			element.Angle2 = (element.ToInternalCoords(value) - element.Size / 2).Angle;
		}
	}

	/// <summary>
	/// Represents the design-time behaviour for the <see cref="MockupPieChart2" /> type.
	/// </summary>
	[DesignTimeBehaviour(typeof(MockupPieChart2))]
	public class MockupPieChart2DesignTimeBehaviour : DesignTimeBehaviour<MockupPieChart2>
	{
		/// <summary>
		/// Returns true for every pie chart, whatever its state.
		/// </summary>
		public override bool GetAlwaysKeepAspectRatio(MockupPieChart2 element)
		{
			return true;
		}
	}
}
