/*
 * Turns image bytes from a binding into a BitmapImage by reading them through an in-memory stream.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;

namespace Belrelio
{
	public class ArrayToImageConverter : ValueConverter<ImageSource, byte[]>
	{
		/// <summary>
		/// A null array makes the stream constructor throw, which the base wrapper turns into a
		/// null result.
		/// </summary>
		public override ImageSource Convert(byte[] value)
		{
			var image = new BitmapImage();
			image.BeginInit();
			image.StreamSource = new MemoryStream(value);
			image.EndInit();
			return image;
		}
	}
}
