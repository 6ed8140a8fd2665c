/*
 * A colour whose double channels are meant to lie in 0..1, converting to and from the bytes of a
 * WPF Color.
 */
using System;
using System.Windows.Media;

namespace Belrelio.Drawing
{
	
	public struct RGBColor
	{
		public double Red { get; set; }
		public double Green { get; set; }
		public double Blue { get; set; }
		public double Alpha { get; set; }
		
		public Color ToColor()
		{
			// Convert.ToByte rounds to the nearest value with ties to even, and throws
			// OverflowException outside 0..255, so each channel must stay within 0..1. For
			// example, 0.5 gives 127.5, which rounds to 128.
			var bAlpha = Convert.ToByte(Alpha*255);
			var bRed = Convert.ToByte(Red*255);
			var bGreen = Convert.ToByte(Green*255);
			var bBlue = Convert.ToByte(Blue*255);
			
			return Color.FromArgb(bAlpha, bRed, bGreen, bBlue);
		}
		
		public static RGBColor FromColor(Color color)
		{
		 	return new RGBColor { 
		 			Red = (double) color.R / 255,
			 		Green = (double) color.G / 255,
					Blue = (double) color.B / 255,
					Alpha = (double) color.A / 255
			};
		}
		
			
	}
}
