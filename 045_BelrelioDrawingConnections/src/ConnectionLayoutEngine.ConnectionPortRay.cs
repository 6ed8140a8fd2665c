/*
 * Models a port as a ray: a start point plus one of four axis-aligned sides, in coordinates where
 * Y grows downward. Static helpers convert angles to sides and sides to unit directions. Others
 * test whether two rays, or a ray and a rectangle, meet, and build the corners of an orthogonal
 * path between two rays. Border from the engine serves as the minimum clearance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
  public partial class ConnectionLayoutEngine
  {
    public class ConnectionPortRay
    {
      public ConnectionPortSide Side;
      public Vector2D Point;

      public ConnectionPortRay(Rectangle2D rect, int side)
      {
        Side = (ConnectionPortSide)side;
        switch (Side)
        {
          case ConnectionPortSide.Left:
            Point = rect.LeftCenter;
            return;
          case ConnectionPortSide.Right:
            Point = rect.RightCenter;
            return;
          case ConnectionPortSide.Top:
            Point = rect.TopCenter;
            return;
          case ConnectionPortSide.Bottom:
            Point = rect.BottomCenter;
            return;
        }
      }

      public ConnectionPortRay(Vector2D point, ConnectionPortSide side)
      {
        Point = point;
        Side = side;
      }

      /// <summary>
      /// Bottom is (0,1) and Top is (0,-1) because Y grows downward; any other value throws.
      /// </summary>
      public static Vector2D GetRayDirection(ConnectionPortSide side)
      {
        var side1 = side;
        switch (side1)
        {
          case ConnectionPortSide.Right: return new Vector2D(1, 0);
          case ConnectionPortSide.Bottom: return new Vector2D(0, 1);
          case ConnectionPortSide.Left: return new Vector2D(-1, 0);
          case ConnectionPortSide.Top: return new Vector2D(0, -1);
          default: throw new Exception("Incorrect side");
        }
      }

      /// <summary>
      /// Divides the snapped angle by 90: 0 gives Right, 90 Bottom, 180 Left and 270 Top, matching
      /// GetRayDirection; an index outside 0 to 3 throws.
      /// </summary>
      public static ConnectionPortSide GetSide(double angleInDegrees)
      {
        int index = GeometryUtilities.GetRectangleAngleInDegrees(angleInDegrees) / 90;
        var side = index switch
        {
          0 => ConnectionPortSide.Right,
          1 => ConnectionPortSide.Bottom,
          2 => ConnectionPortSide.Left,
          3 => ConnectionPortSide.Top,
          _ => throw new Exception("Incorrect angle")
        };
        return side;
      }

      public Vector2D GetRayDirection() => GetRayDirection(Side);

      public static bool Cross(ConnectionPortRay ray1, ConnectionPortRay ray2)
      {
        int side1Num = (int)ray1.Side;
        int side2Num = (int)ray2.Side;
        var a = ray1.Point;
        var b = ray2.Point;
        // Rays on the same side always count as meeting.
        if (side1Num == side2Num)
          return true;
        // Sides whose enum values differ only in bit 1 are treated as facing rays. The second
        // point must lie at least 2*Border (40) ahead along the first ray, e.g. ray1 Right at x=0
        // needs ray2 at x>=40.
        if ((side1Num ^ side2Num) == 2)
          switch (ray1.Side)
          {
            case ConnectionPortSide.Left:
              return a.X - b.X >= Border * 2;
            case ConnectionPortSide.Right:
              return b.X - a.X >= Border * 2;
            case ConnectionPortSide.Top:
              return a.Y - b.Y >= Border * 2;
            case ConnectionPortSide.Bottom:
              return b.Y - a.Y >= Border * 2;
          }

        // The other pairs meet at one corner, which must be at least Border from each point on
        // both axes.
        if (Math.Abs(a.X - b.X) < Border || Math.Abs(a.Y - b.Y) < Border)
          return false;
        // XOR binds tighter than &&. ray1 must point toward b (Bottom needs b below a, Top above).
        // ray2 must point back toward a's column or row, e.g. ray2 Right needs b left of a,
        // otherwise b must be right of a.
        switch (ray1.Side)
        {
          case ConnectionPortSide.Top:
          case ConnectionPortSide.Bottom:
            return (b.Y > a.Y) ^ (ray1.Side == ConnectionPortSide.Top) &&
              (b.X > a.X) ^ (ray2.Side == ConnectionPortSide.Right);
          case ConnectionPortSide.Left:
          case ConnectionPortSide.Right:
            return (a.X < b.X) ^ (ray1.Side == ConnectionPortSide.Left) &&
              (a.Y < b.Y) ^ (ray2.Side == ConnectionPortSide.Bottom);
        }
        return false;
      }

      /// <summary>
      /// True when the rectangle spans the ray's line and reaches past the start point in the ray's
      /// direction, e.g. a Left ray from (100,50) and a rectangle covering y=50 whose Left is below
      /// 100.
      /// </summary>
      public static bool Cross(ConnectionPortRay ray, Rectangle2D rect)
      {
        var point = ray.Point;
        switch (ray.Side)
        {
          case ConnectionPortSide.Left:
            return rect.Top <= point.Y && rect.Bottom >= point.Y && rect.Left < point.X;
          case ConnectionPortSide.Right:
            return rect.Top <= point.Y && rect.Bottom >= point.Y && rect.Right > point.X;
          case ConnectionPortSide.Top:
            return rect.Left <= point.X && rect.Right >= point.X && rect.Top < point.Y;
          case ConnectionPortSide.Bottom:
            return rect.Left <= point.X && rect.Right >= point.X && rect.Bottom > point.Y;
        }
        return false;
      }

      /// <summary>
      /// Returns only the corners between the rays. Both rays are mapped into a frame where ray1
      /// starts at the origin and heads along +Y. Corners are picked there from ray2's local side
      /// and start, then mapped back.
      /// </summary>
      public static Vector2D[] BuildMiddlePath(ConnectionPortRay ray1, ConnectionPortRay ray2)
      {
        var F1 = ray1.Point;
        var F2 = ray1.Point + ray1.GetRayDirection();
        var F3 = ray1.Point + ray1.GetRayDirection().Rotate(Math.PI / 2);

        var S1 = ray2.Point;
        var S2 = ray2.Point + ray2.GetRayDirection();
        var S3 = ray2.Point + ray2.GetRayDirection().Rotate(Math.PI / 2);

        var standard1 = new Vector2D(0, 0);
        var standard2 = new Vector2D(0, 1);
        var standard3 = new Vector2D(1, 0);
        var convert = AffineTransform.CreateByPoints(F1, F2, F3, standard1, standard2, standard3);
        var transformMatrix = AffineTransform.CreateByPoints(standard1, standard2, standard3, F1, F2, F3);
        var newS1 = convert.Apply(S1);
        var newS2 = convert.Apply(S2);
        var newS3 = convert.Apply(S3);

        var newSide = GetSide(GeometryUtilities.ConvertToDegrees((newS2 - newS1).Angle));
        var corners = new List<Vector2D>();

        var newS1Point = newS1;
        switch (newSide)
        {
          // Example: ray2 starting at local (40,100) gives (0,50) and (40,50). A start at or
          // behind the origin instead detours to half its X and to Border short of its Y.
          case ConnectionPortSide.Bottom:
            if (newS1Point.Y > 0)
            {
              corners.Add(new Vector2D(0, newS1Point.Y / 2));
              corners.Add(new Vector2D(newS1Point.X, newS1Point.Y / 2));
            }
            else
            {
              corners.Add(new Vector2D(newS1Point.X / 2, 0));
              corners.Add(new Vector2D(newS1Point.X / 2, newS1Point.Y - Border));
              corners.Add(new Vector2D(newS1Point.X, newS1Point.Y - Border));
            }
            break;
          // The crossing line lies Border beyond whichever of origin and target is farther along
          // +Y: target (30,-10) gives (0,20) and (30,20).
          case ConnectionPortSide.Top:
            double border = Math.Max(0, newS1Point.Y) + Border;
            corners.Add(new Vector2D(0, border));
            corners.Add(new Vector2D(newS1Point.X, border));
            break;
          // A target at positive X: the path runs Border past it and comes back, with mid at half
          // of Y but at least Border. With X<=0 and Y>0 one corner (0,Y) is enough. Otherwise the
          // path steps out by Border and crosses at half of X.
          case ConnectionPortSide.Left:
            if (newS1Point.X > 0)
            {
              double mid = newS1Point.Y > Border ? newS1Point.Y / 2 : Border;
              corners.Add(new Vector2D(0, mid));
              corners.Add(new Vector2D(newS1Point.X + Border, mid));
              corners.Add(new Vector2D(newS1Point.X + Border, newS1Point.Y));
            }
            else if (newS1Point.Y > 0)
              corners.Add(new Vector2D(0, newS1Point.Y));
            else
            {
              corners.Add(new Vector2D(0, Border));
              corners.Add(new Vector2D(newS1Point.X / 2, Border));
              corners.Add(new Vector2D(newS1Point.X / 2, newS1Point.Y));
            }
            break;
          // Mirror of the Left case, with the X tests and the Border offset reversed.
          case ConnectionPortSide.Right:
            if (newS1Point.X < 0)
            {
              double mid = newS1Point.Y > Border ? newS1Point.Y / 2 : Border;
              corners.Add(new Vector2D(0, mid));
              corners.Add(new Vector2D(newS1Point.X - Border, mid));
              corners.Add(new Vector2D(newS1Point.X - Border, newS1Point.Y));
            }
            else if (newS1Point.Y > 0)
              corners.Add(new Vector2D(0, newS1Point.Y));
            else
            {
              corners.Add(new Vector2D(0, Border));
              corners.Add(new Vector2D(newS1Point.X / 2, Border));
              corners.Add(new Vector2D(newS1Point.X / 2, newS1Point.Y));
            }
            break;
        }
        return corners.Select(transformMatrix.Apply).ToArray();
      }
    }
  }
}
