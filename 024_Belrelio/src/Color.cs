/*
 * Colour values packed as four bytes, with the named colours built from 0xAARRGGBB constants
 * through FromUInt and the Colors class returning the same values. Equality and hashing use all
 * four channels, while ToHexColor drops alpha and ToString keeps it.
 */
using System;

namespace Belrelio
{
	/// <summary>
	/// An sRGB colour with alpha, one byte a channel.
	/// </summary>
	public struct Color : IEquatable<Color>
	{
		public byte A { get; set; }
		public byte R { get; set; }
		public byte G { get; set; }
		public byte B { get; set; }

		public static Color FromArgb(byte a, byte r, byte g, byte b)
		{
			return new Color { A = a, R = r, G = g, B = b };
		}

		/// <summary>
		/// From a packed 0xAARRGGBB value.
		/// </summary>
		public static Color FromUInt(uint argb)
		{
			// Each shift moves a channel into the low byte and the cast keeps only that byte:
			// 0xFFA9A9A9 gives A=255 and R=G=B=0xA9.
			return FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
		}

		public static Color Black { get { return FromUInt(0xFF000000); } }
		public static Color White { get { return FromUInt(0xFFFFFFFF); } }
		/// <summary>
		/// Alpha is 0 but the colour channels are white, so this value is not equal to FromArgb(0,
		/// 0, 0, 0) although both report IsTransparent.
		/// </summary>
		public static Color Transparent { get { return FromUInt(0x00FFFFFF); } }
		public static Color DarkGray { get { return FromUInt(0xFFA9A9A9); } }
		public static Color LightGray { get { return FromUInt(0xFFD3D3D3); } }
		public static Color Red { get { return FromUInt(0xFFFF0000); } }
		public static Color Green { get { return FromUInt(0xFF008000); } }
		public static Color LightGreen { get { return FromUInt(0xFF90EE90); } }
		public static Color Blue { get { return FromUInt(0xFF0000FF); } }
		public static Color BlueViolet { get { return FromUInt(0xFF8A2BE2); } }
		public static Color Yellow { get { return FromUInt(0xFFFFFF00); } }
		public static Color Orange { get { return FromUInt(0xFFFFA500); } }

		/// <summary>
		/// True when alpha is 0.
		/// </summary>
		public bool IsTransparent
		{
			get { return A == 0; }
		}

		/// <summary>
		/// "#RRGGBB", without alpha, as SVG colors are written.
		/// </summary>
		public string ToHexColor()
		{
			// With alpha dropped, Transparent and White both give #FFFFFF.
			return "#" + R.ToString("X2") + G.ToString("X2") + B.ToString("X2");
		}

		public bool Equals(Color other)
		{
			return A == other.A && R == other.R && G == other.G && B == other.B;
		}

		public override bool Equals(object obj)
		{
			return obj is Color && Equals((Color)obj);
		}

		public override int GetHashCode()
		{
			// Repacks the channels as FromUInt reads them, so equal colours hash equally; an alpha
			// of 128 or more sets the sign bit, so Black hashes to a negative int.
			return (A << 24) | (R << 16) | (G << 8) | B;
		}

		public static bool operator ==(Color c1, Color c2)
		{
			return c1.Equals(c2);
		}

		public static bool operator !=(Color c1, Color c2)
		{
			return !c1.Equals(c2);
		}

		public override string ToString()
		{
			// Keeps alpha in front, so Black prints as #FF000000 while ToHexColor gives #000000.
			return "#" + A.ToString("X2") + R.ToString("X2") + G.ToString("X2") + B.ToString("X2");
		}
	}

	/// <summary>
	/// The named colours.
	/// </summary>
	public static class Colors
	{
		public static Color Black { get { return Color.Black; } }
		public static Color White { get { return Color.White; } }
		public static Color Transparent { get { return Color.Transparent; } }
		public static Color DarkGray { get { return Color.DarkGray; } }
		public static Color LightGray { get { return Color.LightGray; } }
		public static Color Red { get { return Color.Red; } }
		public static Color Green { get { return Color.Green; } }
		public static Color Yellow { get { return Color.Yellow; } }
		public static Color Orange { get { return Color.Orange; } }
	}
}
