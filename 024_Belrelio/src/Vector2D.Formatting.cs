/*
 * Text conversion for Vector2D: the ToString overloads join X and Y with "; " using the given
 * format and provider, and the Parse overloads split on ';' and read the first two parts as
 * doubles.
 */
using System;
using System.Globalization;

namespace Belrelio
{
  public partial struct Vector2D
  {
    public override string ToString()
    {
      return X.ToString() + "; " + Y.ToString();
    }

    public string ToString(IFormatProvider provider)
    {
      return X.ToString(provider) + "; " + Y.ToString(provider);
    }

    public string ToString(string format)
    {
      return X.ToString(format) + "; " + Y.ToString(format);
    }

    public string ToString(string format, IFormatProvider provider)
    {
      return X.ToString(format, provider) + "; " + Y.ToString(format, provider);
    }

    public static Vector2D Parse(string s)
    {
      // For "1.5; 2" the parts are "1.5" and " 2"; the default number styles accept the leading
      // space, and any parts after the second are ignored.
      string[] components = s.Split(';');
      return new Vector2D(Double.Parse(components[0]), Double.Parse(components[1]));
    }

    public static Vector2D Parse(string s, IFormatProvider provider)
    {
      string[] components = s.Split(';');
      return new Vector2D(
        Double.Parse(components[0], provider),
        Double.Parse(components[1], provider));
    }

    public static Vector2D Parse(string s, NumberStyles style)
    {
      // The style passed in must allow leading white space, since the second part keeps the space
      // that ToString writes after ';'.
      string[] components = s.Split(';');
      return new Vector2D(
        Double.Parse(components[0], style),
        Double.Parse(components[1], style));
    }

    public static Vector2D Parse(string s, NumberStyles style, IFormatProvider provider)
    {
      string[] components = s.Split(';');
      return new Vector2D(
        Double.Parse(components[0], style, provider),
        Double.Parse(components[1], style, provider));
    }
  }
}
