/*
 * Writes an image as a PDF image XObject: a dictionary declaring DCT-encoded 8-bit RGB data, then
 * the image stream's raw bytes.
 */
using System;
using System.IO;

namespace Belrelio.Pdf
{
	internal class PdfImage : PdfObject
	{
		public PdfImage(PdfFile file)
			: base(file)
		{
		}

		public Stream ImageStream { get; set; }

		public double Width { get; set; }

		public double Height { get; set; }

		public double Dpi { get; set; }

		public override void WriteBody(StreamWriter writer)
		{
			writer.WriteLine("<<");
			writer.WriteLine("/Type /XObject");
			writer.WriteLine("/Subtype /Image");
			writer.WriteLine("/Name /I" + Num.ToString());
			// The cast truncates, so a width of 100.7 is written as 100.
			writer.WriteLine("/Width " + ((int)Width).ToString());
			writer.WriteLine("/Height " + ((int)Height).ToString());
			writer.WriteLine("/ColorSpace /DeviceRGB");
			writer.WriteLine("/Filter /DCTDecode");
			writer.WriteLine("/BitsPerComponent 8");
			writer.WriteLine("/Length " + this.ImageStream.Length.ToString());
			writer.WriteLine(">>");
			writer.WriteLine("stream");
			// Flushing puts the buffered dictionary text ahead of the raw bytes copied straight to
			// the base stream.
			writer.Flush();
			// Rewinding copies the whole stream, matching the declared /Length.
			this.ImageStream.Position = 0;
			this.ImageStream.CopyTo(writer.BaseStream);
			writer.WriteLine("\nendstream");

		}


	}
}
