using System;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FloorPlans {
	public class FloorPlanWallBuilder {
		public const double DefaultThickness = 20;
		public double Thickness { get; set; }

		public Vector2D StartPoint { get; set; }
		public Vector2D EndPoint { get; set; }
		public ConnectionPort StartPort { get; set; }
		public ConnectionPort EndPort { get; set; }
		public ConnectorCollection Connectors { get; set; }
		public List<FloorPlanWallBuilder> WallBuilders { get; set; }

		public FloorPlanWallPort WallPort { get; set; }

		public Vector2D LeftTopPoint {
			get { return BuildPoint(StartPoint, StartPort, true); }
		}

		public Vector2D LeftBottomPoint {
			get { return BuildPoint(StartPoint, StartPort, false); }
		}

		public Vector2D RightTopPoint {
			get { return BuildPoint(EndPoint, EndPort, true); }
		}

		public Vector2D RightBottomPoint {
			get { return BuildPoint(EndPoint, EndPort, false); }
		}

		/// <summary>
		/// Offsets a corner so it lies on the other edge's line. cs is the cosine between dir and
		/// that edge's normal; dividing by it lengthens the shift as the walls meet more obliquely.
		/// </summary>
		private Vector2D? CalcPoint(Vector2D point, Vector2D dir, Vector2D start, Vector2D end, double thicknessOther) {
			var n = (start - end).GetNormalized();

			// Flip the normal to the same side as dir so cs is never negative.
			if (dir*n < 0) {
				n = -n;
			}
			
			var cs = dir*n;

			// Below 0.15 the edges are near parallel and 1/cs would blow up (0.15 gives about 6.7
			// times half the thickness), so no corner is returned.
			if (cs > 0.15) {
				var center = (this.StartPoint + this.EndPoint)/2;
				// Moves the point toward this wall's centre by half the other thickness, scaled by
				// 1/cs.
				var pointShifted = point + (center - point).GetNormalized()*(thicknessOther/cs)/2;
				return pointShifted + n*(this.Thickness/cs)/2;
			}

			return null;
		}

		/// <summary>
		/// Построить точку, в зависимости от состояния соседних стен. Либо определяет
		/// пересечение границ пачки под углом, либо смещает точку на нормаль,
		/// проведенную к стене в зависимости от того, верхняя это или нижняя граница 
		/// </summary>
		/// <param name="point">точка, для котрой нужно раситать границу</param>
		/// <param name="port">порт, который был построен для этой точки. В зависимости от его типа определяется поведение</param>
		/// <param name="isTop">верхняя или нижняя граница</param>
		private Vector2D BuildPoint(Vector2D point, ConnectionPort port, bool isTop) {
			// A wall shorter than 1e-9 has no direction; both corners collapse to its midpoint.
			var step = EndPoint - StartPoint;

			if (step.Length < 1e-9) {
				return (this.StartPoint + this.EndPoint)/2;
			}

			// Определить сдвиг точки относительно нормали к стене
			var od = (EndPoint - StartPoint).Rotate(Math.PI/2).GetNormalized();

			// Top and bottom edges lie on opposite sides of the wall axis.
			if (!isTop) {
				od = -od;
			}

			// вычисленная по стандартной схеме точка
			var stdPoint = point + od*Thickness/2;

			// если это края пачки, и соседи подходят близко, нужно рассчитать пересечения
			if (WallBuilders != null) {
				foreach (var wb in WallBuilders) {
					var tr = (wb.StartPoint - point).Length;
					var br = (wb.EndPoint - point).Length;

					// A neighbour counts as joined only if one of its ends is within 1 unit of
					// this point.
					if (tr < 1 || br < 1) {
						var dir = (EndPoint - StartPoint).GetNormalized();
						var dirOther = (wb.EndPoint - wb.StartPoint).GetNormalized();

						var sum = (dir + dirOther);
						var ninetyToSum = sum.Rotate(Math.PI/2);

						// Walls pointing opposite or the same way give a near-zero sum or
						// difference, so the bisector is undefined.
						if (sum.Length < 0.1 || (dir - dirOther).Length < 0.1) {
							// Если стены направлены навстречу друг другу или в одну сторону, пересечение
							// не считаем. Угол в первом случае слишком широкий (близкий к 180 градусам) 
							// или слишком узкий (близкий к нулю)
							continue;
						} 
						
						// Passing Empty and the rotated sum as the edge makes the miter lie along
						// the angle bisector of the two walls, with zero other thickness.
						var side = CalcPoint(point, od, Vector2D.Empty, ninetyToSum, 0);
						
						if (side != null) {
							return side.Value;
						}
					}
				}
			}

			// Without a port, only the neighbour miter above can change the plain offset point.
			if (port == null) {
				return stdPoint;
			}

			// Если есть порты, к которым можно в эту точку присоединиться - просчитать нужное смещение
			if (Connectors != null) {
				foreach (var connector in Connectors) {
					// Only connections where this port is the slave and the master is a wall port
					// shape the corner.
					if (connector.SlavePort == port && connector.MasterPort is FloorPlanWallPort) {
						var masterPort = (FloorPlanWallPort) connector.MasterPort;

						var side = CalcPoint(point, od, masterPort.StartPoint, masterPort.EndPoint, masterPort.Thickness);
						if (side != null) return side.Value;
					}
				}
			}

			return stdPoint;
		}
		
		public Rectangle2D GetBoundingBox() {
			// The box is taken from an unmitered rectangle from LeftTopPoint, length by thickness,
			// rotated to the wall angle.
			var rect = new LogicalBounds(
				LeftTopPoint,
				new Vector2D((EndPoint - StartPoint).Length, Thickness),
				GeometryUtilities.ConvertToDegrees((EndPoint - StartPoint).Angle)
			).GetBoundingBox();

			return rect;
		}

		public DrawingPathGeometry GetBodyGeomery() {
			var geom = new DrawingPathGeometry {
				StartPoint = this.LeftTopPoint
			};
			
			// Corner order goes around the outline so the path does not cross itself.
			geom.AddLine(this.LeftBottomPoint);
			geom.AddLine( this.RightBottomPoint);
			geom.AddLine( this.RightTopPoint);

			return geom;
		}

		public DrawingGeometry GetBorderGeometry() {
			var geom = GetBodyGeomery();
			// The border reuses the body outline closed and unfilled.
			geom.IsFilled = false;
			geom.IsClosed = true;
			return geom;
		}
	}
}
