using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Belrelio
{
  [TypeConverter(typeof(Vector2DConverter))]
  public partial struct Vector2D
  {
    #region Fields

    /// <summary>
    /// Equal to the zero vector (0; 0), not a distinct "no value" marker.
    /// </summary>
    public static readonly Vector2D Empty = new Vector2D();

    double x, y;

    #endregion Fields

    #region Constructors

    public Vector2D(double x, double y) : this()
    {
      this.x = x;
      this.y = y;
    }

    /// <summary>
    /// Both coordinates take the same value, e.g. a square size.
    /// </summary>
    public Vector2D(double value) : this(value, value)
    {
    }

    /// <summary>
    /// Lets direction-agnostic layout code build a vector, e.g. (Direction.Y, 5, 2) gives X = 2, Y
    /// = 5.
    /// </summary>
    public Vector2D(Direction primaryDirection, double primaryValue, double secondaryValue)
    {
      if (primaryDirection == Direction.X)
      {
        this.x = primaryValue;
        this.y = secondaryValue;
      }
      else
      {
        this.y = primaryValue;
        this.x = secondaryValue;
      }
    }

    #endregion Constructors

    #region Properties

    public double X
    {
      get
      {
        return x;
      }
      set
      {
        x = value;
      }
    }

    public double Y
    {
      get
      {
        return y;
      }
      set
      {
        y = value;
      }
    }

    public double this[Direction d]
    {
      get
      {
        return (d == Direction.X) ? X : Y;
      }
      set
      {
        if (d == Direction.X)
          X = value;
        else
          Y = value;
      }
    }

    /// <summary>
    /// Angle to the x axis. The values range from [0; 2*PI).
    /// </summary>
    public double Angle
    {
      // Atan2 yields (-PI; PI]; negative results are shifted up, e.g. -PI/2 becomes 3*PI/2.
      get
      {
        double result = Math.Atan2(y, x);
        if (result < 0)
          result += 2 * Math.PI;
        return result;
      }
      // Keeps the length and rotates; for a zero vector the result stays zero.
      set
      {
        Vector2D vector = FromPolar(this.Length, value);
        this.X = vector.x;
        this.Y = vector.y;
      }
    }

    public double Length
    {
      get
      {
        return Math.Sqrt(x * x + y * y);
      }
      // Keeps the direction; a zero vector has angle 0, so setting Length 3 on it yields (3; 0).
      set
      {
        Vector2D vector = FromPolar(value, this.Angle);
        this.X = vector.x;
        this.Y = vector.y;
      }
    }

    public double LengthSquare
    {
      get
      {
        return x * x + y * y;
      }
    }

    #endregion Properties

    #region Object methods

    /// <summary>
    /// Mixes x with a prime so (1; 2) and (2; 1) usually hash differently.
    /// </summary>
    public override int GetHashCode()
    {
      return (x.GetHashCode() * 397) ^ y.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      if (!(obj is Vector2D))
        return false;
      Vector2D v = (Vector2D)obj;
      return (this == v);
    }
    #endregion

    #region Other methods

    /// <summary>
    /// Tolerant comparison by distance, e.g. (0; 0) and (0.3; 0.4) are equal for any delta above
    /// 0.5.
    /// </summary>
    public bool Equals(Vector2D v, double delta)
    {
      return (this - v).Length < delta;
    }

    #endregion

    #region Operators (without checks, considered to be fast as possible)

    public static Vector2D operator +(Vector2D v)
    {
      return v;
    }

    public static Vector2D operator -(Vector2D v)
    {
      return new Vector2D(-v.x, -v.y);
    }

    public static Vector2D operator +(Vector2D a, Vector2D b)
    {
      return new Vector2D(a.x + b.x, a.y + b.y);
    }

    public static Vector2D operator -(Vector2D a, Vector2D b)
    {
      return new Vector2D(a.x - b.x, a.y - b.y);
    }

    public static Vector2D operator *(double a, Vector2D v)
    {
      return new Vector2D(v.x * a, v.y * a);
    }

    public static Vector2D operator *(Vector2D v, double a)
    {
      return new Vector2D(v.x * a, v.y * a);
    }

    /// <summary>
    /// The vector-by-vector product is the dot product, same as DotProduct.
    /// </summary>
    public static double operator *(Vector2D a, Vector2D b)
    {
      return a.x * b.x + a.y * b.y;
    }

    public static Vector2D operator /(Vector2D v, double a)
    {
      return new Vector2D(v.x / a, v.y / a);
    }

    public static bool operator ==(Vector2D v1, Vector2D v2)
    {
      return v1.x == v2.x && v1.y == v2.y;
    }

    public static bool operator !=(Vector2D v1, Vector2D v2)
    {
      return(v1.x != v2.x || v1.y != v2.y);
    }

#if WPF
    public static implicit operator Vector2D(Point point)
    {
      return new Vector2D(point.X, point.Y);
    }

    public static implicit operator Vector2D(Size size)
    {
      return new Vector2D(size.Width, size.Height);
    }

    public static implicit operator Point(Vector2D vector)
    {
      return new Point(vector.X, vector.Y);
    }

    public static implicit operator Size(Vector2D vector)
    {
      return new Size(vector.X, vector.Y);
    }
#endif

    public static double DotProduct(Vector2D v1, Vector2D v2)
    {
      return v1.X * v2.X + v1.Y * v2.Y;
    }

    public static double CrossProduct(Vector2D v1, Vector2D v2)
    {
      // Positive when v2 lies counter-clockwise from v1 in standard axes.
      return v1.X * v2.Y - v1.Y * v2.X;
    }

    public double CrossProduct(Vector2D other)
    {
      return x * other.y - y * other.x;
    }

    public Vector2D Rotate(double angle)
    {
      double s = Math.Sin(angle);
      double c = Math.Cos(angle);
      return new Vector2D(x * c - y * s, x * s + y * c);
    }

    public Vector2D RotateAt(Vector2D pivot, double angle)
    {
      Vector2D vectorToPivot = this - pivot;

      // New coordinates in terms of the pivot
      Vector2D afterRotation = Vector2D.FromPolar(vectorToPivot.Length, vectorToPivot.Angle + angle);

      // New coordinates in terms of the counted rotation
      return afterRotation + pivot;
    }

    public static Vector2D RotateAt(Vector2D point, Vector2D pivot, double angle)
    {
      Vector2D vectorToPivot = point - pivot;

      // New coordinates in terms of the pivot
      Vector2D afterRotation = Vector2D.FromPolar(vectorToPivot.Length, vectorToPivot.Angle + angle);

      // New coordinates in terms of the counted rotation
      return afterRotation + pivot;
    }

    /// <summary>
    /// Returns the foot of the perpendicular from this point onto the infinite line through
    /// startPoint and endPoint; a degenerate line returns startPoint and a horizontal line is
    /// handled separately to avoid dividing by zero in the slope.
    /// </summary>
    public Vector2D GetProjection(Vector2D startPoint, Vector2D endPoint)
    {
      const double eps = 1E-9;

      if ((endPoint - startPoint).Length < eps)
        return startPoint;

      if (Math.Abs(endPoint.y - startPoint.y) < eps)
        return new Vector2D(x, startPoint.y);

      // slope is the negative reciprocal of the line slope, i.e. the slope of the perpendicular
      // through this point.
      double slope = (startPoint.x - endPoint.x) / (endPoint.y - startPoint.y);
      double px = (slope * (startPoint.y - y) + startPoint.x + slope * slope * x) / (slope * slope + 1.0);
      double py = (slope * px) + y - slope * x;
      return new Vector2D(px, py);
    }

    /// <summary>
    /// Projects onto the line through the origin at the given angle.
    /// </summary>
    public Vector2D GetProjection(double angle)
    {
      return GetProjection(new Vector2D(0.0, 0.0), FromPolar(1.0, angle));
    }

    public static Vector2D FromPolar(double length, double angle)
    {
      return new Vector2D(length * Math.Cos(angle), length * Math.Sin(angle));
    }

    public static Direction PerpendicularDirection(Direction direction)
    {
      return (direction == Direction.X) ? Direction.Y : Direction.X;
    }

    public Vector2D Round()
    {
      return new Vector2D(Math.Round(X), Math.Round(Y));
    }

    public Vector2D MultiplyComponents(Vector2D other)
    {
      return new Vector2D(x * other.x, y * other.y);
    }

    public Vector2D MultiplyComponents(double otherX, double otherY)
    {
      return new Vector2D(x * otherX, y * otherY);
    }

    public Vector2D DivideComponents(Vector2D other)
    {
      return new Vector2D(x / other.x, y / other.y);
    }

    public Vector2D AbsComponents()
    {
      return new Vector2D(Math.Abs(x), Math.Abs(y));
    }

    public Vector2D Abs()
    {
      return AbsComponents();
    }

    public Vector2D GetComponent(Direction direction)
    {
      return (direction == Direction.X) ? new Vector2D(X, 0) : new Vector2D(0, Y);
    }

    public Vector2D SwapComponents()
    {
      return new Vector2D(Y, X);
    }

    /// <summary>
    /// A zero vector divides by zero and yields NaN components.
    /// </summary>
    public Vector2D GetNormalized()
    {
      return this / Length;
    }
    
    /// <summary>
    /// Vectors shorter than 1E-9 are returned unchanged because they have no usable direction.
    /// </summary>
    public Vector2D GetReScaleVector(double newLength)
    {
      double length = Length;
      return (length < 1E-9)? this : this / length * newLength;
    }
    
    public Vector2D IncreaseLength(double deltaLength)
    {
      double length = Length;
      return (length <= 1E-9) ? this : GetReScaleVector(length + deltaLength);
    }

    public Vector2D DecreaseLength(double deltaLength)
    {
      double length = Length;
      // Length is clamped at 0 so the vector never flips direction, e.g. length 3 minus 5 gives a
      // zero vector.
      return (length <= 1E-9) ? this : GetReScaleVector(Math.Max(length - deltaLength, 0));
    }
    #endregion Operators
  }
}
