using System;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Custom connection point
	/// </summary>
	[StoredClass("Diagrams.CustomConnectionPoint")]
	public class CustomConnectionPoint : Immutable
	{
		private Vector2D position;

		/// <summary>
		/// Gets or sets position of the point in the relative function [0; 1]
		/// </summary>
		[StoredProperty]
		public Vector2D Position { get { return position; } set { CheckIsNotSealed(); position = value; } }

		private string id;

		/// <summary>
		/// Gets or sets ID
		/// </summary>
		[StoredProperty]
		public string Id { get { return id; } set { CheckIsNotSealed(); id = value; } }

		private PointPort port;

		/// <summary>
		/// The port is created once and cached; later calls return it even for a different
		/// connectable.
		/// </summary>
		internal ConnectionPort GetPort(RectangleBase connectable)
		{
			if (port == null)
			{
				port = new PointPort(
					connectable,
					id,
					() => GetPoint(connectable),
					() => GetDirection(connectable),
					null,
					ConnectionPortType.Undefined);
			}
			return port;
		}

		private Vector2D GetPoint(RectangleBase connectable)
		{
			// Position is a fraction of Size, scaled and then rotated with the element; (0.5,0.5)
			// is the centre before rotation.
			return connectable.Location + connectable.Size.MultiplyComponents(Position).Rotate(GeometryUtilities.ConvertToRadians(connectable.Rotation));
		}

		private double GetDirection(RectangleBase connectable)
		{
			// Direction snaps to the nearest multiple of 90 degrees from the centre; a point at
			// (1,0.5) gives 0 plus Rotation.
			return connectable.Rotation + Math.Round(GeometryUtilities.ConvertToDegrees((Position - new Vector2D(.5, .5)).Angle) / 90) * 90;
		}

		/// <inheritdoc/>
		public override Immutable Clone()
		{
			// The clone copies only Position and Id, so it starts unsealed and builds its own
			// port.
			return new CustomConnectionPoint() { Position = Position, Id = Id };
		}
	}
}
