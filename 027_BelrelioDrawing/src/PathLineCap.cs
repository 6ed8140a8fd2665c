/*
 * A named line-end marker whose shape is a small path string in 0–100 units, drawn at a line end,
 * scaled by Size and rotated to the line's angle. Draw builds an affine transform from three
 * reference points and parses the M, L, A and Z tokens into a DrawingPathGeometry. The shape is
 * filled white or with the line's fill and outlined with a pen of that fill. Properties can only
 * be set before sealing, and Clone copies all four into a new instance.
 */
using System;
using System.Globalization;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
	[StoredClass("PathLineCap")]
	internal class PathLineCap : LineCap
	{
		public PathLineCap(string name, string path, bool useWhiteFill, double size)
		{
			Name = name;
			Path = path;
			UseWhiteFill = useWhiteFill;
			Size = size;
		}

		private string name;

		/// <summary>
		/// LineCapSerializer uses this name as the key to find built-in caps.
		/// </summary>
		[StoredProperty]
		public string Name
		{
			get { return name; }
			private set
			{
				CheckIsNotSealed();
				name = value;
			}
		}

		private string path;

		[StoredProperty]
		private string Path
		{
			get { return path; }
			set
			{
				CheckIsNotSealed();
				path = value;
			}
		}

		private bool useWhiteFill;

		[StoredProperty]
		private bool UseWhiteFill
		{
			get { return useWhiteFill; }
			set
			{
				CheckIsNotSealed();
				useWhiteFill = value;
			}
		}

		private double size;

		[StoredProperty]
		private double Size
		{
			get { return size; }
			set
			{
				CheckIsNotSealed();
				size = value;
			}
		}

		private Vector2D GetPoint(string s, AffineTransform transform)
		{
			var split = s.Split(',');
			// A point is written "x,y" and parsed with the invariant culture, so the decimal
			// separator is a dot.
			var point = new Vector2D(double.Parse(split[0], CultureInfo.InvariantCulture), double.Parse(split[1], CultureInfo.InvariantCulture));
			return transform.Apply(point);
		}

		public override void Draw(IDrawingContext context, Vector2D location, double angle, FillPattern fill, double strokeThickness)
		{
			// Maps path point (100,50) to the line end, (0,50) to Size back along the angle, and
			// (0,100) a further Size/2 to the side, so path units scale by Size/100 with (100,50)
			// as the tip. E.g. Size 10, angle 0, location (0,0): (0,50) maps to (-10,0).
			var transform = AffineTransform.CreateByPoints(
				new Vector2D(100, 50), new Vector2D(0, 50), new Vector2D(0, 100),
				location, location - Vector2D.FromPolar(Size, GeometryUtilities.ConvertToRadians(angle)),
				location - Vector2D.FromPolar(Size, GeometryUtilities.ConvertToRadians(angle)) + Vector2D.FromPolar(Size / 2, GeometryUtilities.ConvertToRadians(angle + 90)));

			var split = Path.Split(new[]
			{
				' '
			}, StringSplitOptions.RemoveEmptyEntries);
			var i = 0;
			var geometry = new DrawingPathGeometry
			{
				IsFilled = true
			};
			// Commands and operands are separate space-delimited tokens; Z closes the shape and
			// ends parsing, and any other token is skipped.
			while (i < split.Length)
			{
				var s = split[i++];
				if (s == "M")
				{
					geometry.StartPoint = GetPoint(split[i++], transform);
				}
				else if (s == "L")
				{
					geometry.AddLine(GetPoint(split[i++], transform));
				}
				else if (s == "Z")
				{
					geometry.IsClosed = true;
					break;
				}
				else if (s == "A")
				{
					// Arc operands are the radii "rx,ry" scaled by Size/100 without rotation or
					// offset, then a rotation angle, two integer flags and an end point mapped
					// through the full transform.
					geometry.AddArc(GetPoint(split[i++], AffineTransform.CreateIdentity()) * Size/100.0, double.Parse(split[i++], CultureInfo.InvariantCulture), int.Parse(split[i++]),
						int.Parse(split[i++]), GetPoint(split[i++], transform));
				}
			}
			// With UseWhiteFill the cap is white inside and outlined in the line's fill.
			context.DrawGeometry(geometry, UseWhiteFill ? FillPattern.White : fill, new Pen(fill, strokeThickness, LinePattern.Solid));
		}

		public override Immutable Clone()
		{
			return new PathLineCap(Name, Path, UseWhiteFill, Size);
		}
	}
}
