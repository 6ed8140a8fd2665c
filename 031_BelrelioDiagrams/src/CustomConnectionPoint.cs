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
		/// Gets or sets position of the point in the relative function [0; 1]. It stays settable once the
		/// collection has sealed the point, since the port tools move an added point in place; the owner
		/// is invalidated so that it and its connections follow.
		/// </summary>
		[StoredProperty]
		public Vector2D Position { get { return position; } set { position = value; (Owner as Element)?.Invalidate(); } }

		private string id;

		/// <summary>
		/// Gets or sets ID
		/// </summary>
		[StoredProperty]
		public string Id { get { return id; } set { CheckIsNotSealed(); id = value; } }

		private PointPort port;

		/// <summary>
		/// The element whose collection holds the point; set when the point is added to it.
		/// </summary>
		public ISupportCustomConnectionPoints Owner { get; internal set; }

		/// <summary>
		/// The port is created once and cached; later calls return it even for a different
		/// connectable.
		/// </summary>
		internal ConnectionPort GetPort(ISupportCustomConnectionPoints connectable)
		{
			if (port == null)
			{
				port = new PointPort(
					connectable,
					id,
					() => GetPoint(connectable),
					() => GetDirection(connectable),
					null,
					ConnectionPortType.Undefined,
					true);
			}
			return port;
		}

		public ConnectionPort GetPort()
		{
			return GetPort(Owner);
		}

		public Vector2D GetPoint()
		{
			return GetPoint(Owner);
		}

		private Vector2D GetPoint(ISupportCustomConnectionPoints connectable)
		{
			// Position is a fraction of Size, scaled and then rotated with the element; (0.5,0.5)
			// is the centre before rotation.
			return connectable.GetLogicalBounds().GetPoint(Position);
		}

		private double GetDirection(ISupportCustomConnectionPoints connectable)
		{
			// Direction snaps to the nearest multiple of 90 degrees from the centre; a point at
			// (1,0.5) gives 0 plus Rotation.
			return connectable.GetLogicalBounds().Rotation + Math.Round(GeometryUtilities.ConvertToDegrees((Position - new Vector2D(.5, .5)).Angle) / 90) * 90;
		}

		/// <summary>
		/// The relative position of a point of the page on the owner, e.g. its centre gives (0.5, 0.5).
		/// </summary>
		public Vector2D CalculatePosition(Vector2D point)
		{
			return Owner.GetLogicalBounds().GetRelativePos(point);
		}

		/// <summary>
		/// As CalculatePosition, kept inside the owner: each coordinate clamped to [0; 1].
		/// </summary>
		public Vector2D CalculatePositionInBounds(Vector2D point)
		{
			var position = CalculatePosition(point);
			return new Vector2D(MathUtilities.Clamp(position.X, 0, 1), MathUtilities.Clamp(position.Y, 0, 1));
		}

		/// <summary>
		/// Gives the element the four ports at the middles of its sides (top, right, bottom, left).
		/// </summary>
		public static T CreateStandardPorts<T>(T element) where T : ISupportCustomConnectionPoints
		{
			foreach (var position in new[] { new Vector2D(0.5, 0), new Vector2D(1, 0.5), new Vector2D(0.5, 1), new Vector2D(0, 0.5) })
			{
				element.CustomConnectionPoints.Add(new CustomConnectionPoint() { Id = Guid.NewGuid().ToString(), Position = position });
			}
			return element;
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
