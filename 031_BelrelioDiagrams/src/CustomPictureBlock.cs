/*
 * A picture block whose connection ports follow user-defined points. Only a figure port is
 * registered up front. In Fill scale mode, each custom point becomes a port whose position and
 * direction are computed on demand from the element's size, its rotation and the picture's
 * proportions. None falls back to the base ports, and other modes yield no custom ports.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams
{
	[StoredClass("Diagrams.CustomPictureBlock")]
	public class CustomPictureBlock : PictureBlock
	{
		protected override void RegisterPorts()
		{
			RegisterPort(CreateFigurePort());
		}

		protected override IEnumerable<ConnectionPort> GetKnownCustomPorts()
		{
			switch (ScaleMode)
			{
				case PictureScaleMode.None:
					{
						foreach (ConnectionPort port in GetBaseKnownCustomPorts())
						{
							yield return port;
						}
					}
					break;
				case PictureScaleMode.Fill:
					{
						foreach (CustomConnectionPoint point in CustomConnectionPoints)
						{
							yield return new PointPort(this, point.Id,
								() => GetUniformPoint(point.Position),
								() => GetDirection(point.Position));
						}
					}
					break;
			}
		}

		private IEnumerable<ConnectionPort> GetBaseKnownCustomPorts()
		{
			return base.GetKnownCustomPorts();
		}

		private Vector2D GetUniformPoint(Vector2D position)
		{
			Vector2D offset = Size.MultiplyComponents(position);

			// The image size is read from the image stream on every call; a zero size keeps the
			// plain box-relative offset.
			Vector2D imageSize = new ImageAnalyzerProvider().GetImageSize(new ImageData(ImageStream));

			if (imageSize.LengthSquare > 1e-9)
			{
				// Fits the image uniformly and centres it. For Size (200,100) and a 100x100 image
				// the scale is 1, and position (1, 0.5) maps to (50,0) + (100,50) = (150,50)
				// before rotation.
				double scale = Math.Min(Size.X / imageSize.X, Size.Y / imageSize.Y);
				imageSize *= scale;
				offset = Size / 2 - imageSize / 2 + position.MultiplyComponents(imageSize);
			}

			return Location + offset.Rotate(GeometryUtilities.ConvertToRadians(Rotation));
		}

		private double GetDirection(Vector2D position)
		{
			// Snaps the point's angle from the centre to the nearest multiple of 90 degrees, so 30
			// gives 0 and 50 gives 90, then adds the element rotation.
			return Rotation + Math.Round(GeometryUtilities.ConvertToDegrees((position - new Vector2D(0.5, 0.5)).Angle) / 90) * 90;
		}

		public static CustomPictureBlock CreateWithStandardPorts()
		{
			return CustomConnectionPoint.CreateStandardPorts(new CustomPictureBlock());
		}
	}
}
