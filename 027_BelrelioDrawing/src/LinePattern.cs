/*
 * A stroke dash pattern held as an array of alternating dash and gap lengths, where null means a
 * solid line. Equality compares the arrays element by element, and GetStrokeDashArray converts a
 * pattern to a WPF DoubleCollection. A fixed set of predefined patterns is exposed as a read-only
 * list that is built on first read.
 */
using System;
using Belrelio.Serialization;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace Belrelio.Drawing
{

	[SerializerAttribute(typeof(LinePatternSerializer))]
	[StoredClass("LinePattern")]
	public class LinePattern
	{
		/// <summary>
		/// Null for Solid; the constructor keeps the caller's array reference as passed.
		/// </summary>
		internal double[] dashArray;
		private DoubleCollection strokeDashArray;

		public LinePattern(double[] dashArray)
		{
			
			this.dashArray = dashArray;
		}
		
		/// <summary>
		/// Builds a fresh DoubleCollection on every call and also stores it in strokeDashArray;
		/// Solid returns null.
		/// </summary>
		public DoubleCollection GetStrokeDashArray()
		{
			if (dashArray == null) return null;
			strokeDashArray = new DoubleCollection();
			foreach (double d in dashArray) {
				strokeDashArray.Add(d);
			}
			return strokeDashArray;
		}
		
		/// <summary>
		/// Two nulls are equal and a null against an array is not; otherwise the arrays must match
		/// in length and in every value.
		/// </summary>
		private bool ArrayCompare(double[] a1, double[] a2)
		{
			if (a1 == null && a2 == null) return true;
			if (a1 == null || a2 == null) return false;
			
			if (a1.Length != a2.Length) return false;
			for (int i = 0; i < a1.Length; i++)
			{
				if (a1[i] != a2[i]) return false;
			}
			return true;
		}
		
		public override bool Equals(Object obj)
		{
			var v = obj as LinePattern;
			return v != null && ArrayCompare(this.dashArray, v.dashArray);
		}

		/// <summary>
		/// A constant hash stays consistent with the content-based Equals, so every pattern falls
		/// into the same hash bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		public static readonly LinePattern Solid = new LinePattern(null);
		public static readonly LinePattern Dash = new LinePattern(new double[] {10, 5});
		public static readonly LinePattern LongDash = new LinePattern(new double[] {20, 5});
		/// <summary>
		/// Lengths alternate dash, gap, dash, gap: here a dash of 10, a gap of 5, a dot of 2 and a
		/// gap of 5.
		/// </summary>
		public static readonly LinePattern DashDot = new LinePattern(new double[] {10, 5, 2, 5});
		public static readonly LinePattern Dot = new LinePattern(new double[] {2, 5});
		public static readonly LinePattern SmallDot = new LinePattern(new double[] {2, 2});
		public static readonly LinePattern DashDotDot = new LinePattern(new double[] {10, 5, 2, 5, 2, 5});
		
		private static ReadOnlyCollection<LinePattern> linePatterns;
		
		public static ReadOnlyCollection<LinePattern> LinePatterns
		{
			// Built on first read; the list order, with LongDash last, differs from the field
			// order above.
			get { if (linePatterns == null) {
					var v = new System.Collections.Generic.List<LinePattern>(
						new [] {  	LinePattern.Solid,
									LinePattern.Dash, 
									LinePattern.Dot,
									LinePattern.SmallDot,
									LinePattern.DashDot,
									LinePattern.DashDotDot,
									LinePattern.LongDash
							});
					linePatterns = new ReadOnlyCollection<LinePattern>(v);
						

				}
				return linePatterns; }
		}

	}
	
}
