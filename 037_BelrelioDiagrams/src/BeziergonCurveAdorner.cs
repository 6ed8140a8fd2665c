/*
 * Adorner for one cubic segment of a beziergon, running from the point at index to the next point
 * and wrapping to the first point after the last. UpdateProperties maps both end points and their
 * inner control points into view coordinates. It then builds a relative path string that the UI
 * element binds to. Mouse events go to the group's tool for curve dragging. While active, the
 * adorner listens to both points and rebuilds the path whenever either of them changes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Belrelio.Drawing;
using System.Diagnostics.Contracts;
using System.Globalization;

namespace Belrelio.Diagrams
	{
	/// <summary>
	/// Provides editing beziergon curve
	/// </summary>
	public class BeziergonCurveAdorner : PointAdornerBase
		{
		/// <summary>
		/// Start beziergon point
		/// </summary>
		private BeziergonPoint beziergonPoint1;

		/// <summary>
		/// End beziergon point
		/// </summary>
		private BeziergonPoint beziergonPoint2;
		/// <summary>
		/// Beziergon element
		/// </summary>
		private Beziergon beziergon;

		/// <summary>
		/// Gets index of adorner in adorner group 
		/// </summary>
		readonly int index;

		/// <summary>
		/// Shared group whose Tool receives the CurveMoveStart, CurveMoveProgress and CurveMoveEnd
		/// calls.
		/// </summary>
		readonly BeziergonAdornerGroup adornerGroup;

		private string path;

		#region Constructor

		/// <summary>
		/// Initializes new instance of BeziergonCurveAdorner class
		/// </summary>
		/// <param name="container">Parent container</param>
		/// <param name="element">Beziergon element</param>
		/// <param name="adornerGroup">Beziergon adorner group</param>
		/// <param name="index">Index of adorner in adorner group</param>
		public BeziergonCurveAdorner( IContainer container, Beziergon element, BeziergonAdornerGroup adornerGroup, int index )
			: base( container, element, "Transform" )
			{
			beziergon = element;
			this.adornerGroup = adornerGroup;
			beziergonPoint1 = beziergon.Points[index];
			// The modulo closes the shape: with 4 points, index 3 pairs point 3 with point 0.
			beziergonPoint2 = beziergon.Points[( index + 1 ) % beziergon.Points.Count];
			this.index = index;
			}

		#endregion

		#region Public properties

		/// <summary>
		/// CreateUIElement binds this property to AdornerControl.PathProperty. The setter raises
		/// PropertyChanged so that the binding picks up each new string.
		/// </summary>
		public string Path
			{
			get
				{
				return path;
				}
			set
				{
				path = value;
				RaisePropertyChanged( "Path" );
				}
			}

		#endregion

		#region Overrides

		protected override void UpdateProperties()
			{
			var beziergonPoint1Position = beziergon.Transform.Apply( beziergonPoint1.Position );
			var beziergonPoint1NextControlPosition = beziergon.Transform.Apply( beziergonPoint1.GetNextControlPoint() );
			var beziergonPoint2PreviousControlPosition = beziergon.Transform.Apply( beziergonPoint2.GetPreviousControlPoint() );
			var beziergonPoint2Position = beziergon.Transform.Apply( beziergonPoint2.Position );

			// Offsets are measured from the first point, which becomes Point, because the path
			// starts at 0,0 and uses the relative c command. For example, a first point at view
			// (100,50) and an end point at (140,50) give m2 = (40,0).
			var m0 = View.SizeToView( beziergonPoint1NextControlPosition - beziergonPoint1Position );
			var m1 = View.SizeToView( beziergonPoint2PreviousControlPosition - beziergonPoint1Position );
			var m2 = View.SizeToView( beziergonPoint2Position - beziergonPoint1Position );
			Point = View.ToView( beziergonPoint1Position );

			// An invariant culture with "." as the decimal separator keeps the numbers free of
			// decimal commas, which would clash with the commas between x,y pairs.
			var ci = new CultureInfo( "" );
			ci.NumberFormat.NumberDecimalSeparator = ".";

			Path = string.Format( ci, "M 0,0 c {0},{1} {2},{3} {4},{5}",
				m0.X, m0.Y,
				m1.X, m1.Y,
				m2.X, m2.Y
				);
			}

		public override void MouseDown( MouseData data )
			{
			// The element transform is reset before the base handler and the tool see the press.
			beziergon.ResetTransform();
			base.MouseDown( data );
			adornerGroup.Tool.CurveMoveStart( data, beziergon, index );
			}

		public override void MouseMove( MouseData data )
			{
			base.MouseMove( data );
			adornerGroup.Tool.CurveMoveProgress( data );
			}

		public override void MouseUp( MouseData data )
			{
			base.MouseUp( data );
			adornerGroup.Tool.CurveMoveEnd( data );
			}

		public override System.Windows.FrameworkElement CreateUIElement()
			{
			var ret = base.CreateUIElement();
			BindingHelper.SetBinding( ret, AdornerControl.PathProperty, "Path" );
			return ret;
			}

		protected override Style GetCursorStyle()
			{
			return CursorStyles.EditCurve;
			}

		public override Style GetControlStyle()
			{
			return AdornerStyles.CubicBezierCurve;
			}

		protected override void OnActivate()
			{
			base.OnActivate();

			beziergonPoint1.PropertyChanged += BeziergonBasePointAdorner_PropertyChanged;
			beziergonPoint2.PropertyChanged += BeziergonBasePointAdorner_PropertyChanged;
			}

		protected override void OnDeactivate()
			{
			// This removes the handlers added in OnActivate. Without it, the points would keep
			// calling UpdateProperties on a deactivated adorner.
			beziergonPoint1.PropertyChanged -= BeziergonBasePointAdorner_PropertyChanged;
			beziergonPoint2.PropertyChanged -= BeziergonBasePointAdorner_PropertyChanged;
			base.OnDeactivate();
			}

		private void BeziergonBasePointAdorner_PropertyChanged( object sender, PropertyChangedEventArgs e )
			{
			UpdateProperties();
			}

		#endregion
		}
	}
