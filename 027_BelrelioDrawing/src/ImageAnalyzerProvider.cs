/*
 * Reads an image's width and height from its first bytes without decoding the picture.
 * GetImageSize wraps the stream in a ByteReader, and GetDimensions picks a decoder by the leading
 * signature bytes. That decoder starts reading right after the signature. Any failure, such as
 * reading past the end or finding no known signature, becomes the same generic exception.
 */
namespace Belrelio.Drawing
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class ImageAnalyzerProvider: IImageAnalyzerProvider
	{
		public Vector2D GetImageSize (ImageData imageData)
		{
			try {
				var byteReader = new ByteReader (imageData.ImageStream);
				return GetDimensions (byteReader);
			} catch (System.Exception) {
				throw new System.Exception ("Wrong image format");
			}
		}

		/// <summary>
		/// Forward-only cursor over a byte array with no bounds checks of its own, so reading past
		/// the end throws from the array indexer. Plain reads use BitConverter's machine byte
		/// order, and Reverse reads flip the bytes, so on a little-endian machine they read
		/// big-endian values.
		/// </summary>
		public class ByteReader
		{
			readonly byte[] bytes;
			int pointer;

			public ByteReader(byte[] bytes)
			{
				this.bytes = bytes;
				pointer = 0;
			}

			public byte ReadByte()
			{
				return bytes[pointer++];
			}

			public short ReadInt16()
			{
				var buffer = new byte[2];
				for (int i = 0; i < 2; ++i) {
					buffer [i] = ReadByte ();
				}
				return BitConverter.ToInt16 (buffer, 0);
			}

			public int ReadInt32()
			{
				var buffer = new byte[4];
				for (var i = 0; i < 4; ++i) {
					buffer [i] = ReadByte ();
				}
				return BitConverter.ToInt32 (buffer, 0);
			}

			public short ReadReverseInt16()
			{
				var buffer = new byte[2];
				for (int i = 0; i < 2; ++i) {
					buffer [1 - i] = ReadByte ();
				}
				return BitConverter.ToInt16 (buffer, 0);
			}

			public int ReadReverseInt32()
			{
				var buffer = new byte[4];
				for (var i = 0; i < 4; ++i) {
					buffer [3 - i] = ReadByte ();
				}
				return BitConverter.ToInt32 (buffer, 0);
			}

			public void SkipBytes(int count)
			{
				pointer += count;
			}
		}

		static readonly Dictionary<byte[], Func<ByteReader, Vector2D>> imageFormatDecoders = new Dictionary<byte[], Func<ByteReader, Vector2D>> {
			{ new byte[]{ 0x42, 0x4D }, DecodeBitmap },
			{ new byte[]{ 0x47, 0x49, 0x46, 0x38, 0x37, 0x61 }, DecodeGif },
			{ new byte[]{ 0x47, 0x49, 0x46, 0x38, 0x39, 0x61 }, DecodeGif },
			{ new byte[]{ 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, DecodePng },
			{ new byte[]{ 0xff, 0xd8 }, DecodeJpeg }
		};

		public static Vector2D GetDimensions (ByteReader byteReader)
		{
			var maxMagicBytesLength = imageFormatDecoders.Keys.OrderByDescending (x => x.Length).First ().Length;
			var header = new byte[maxMagicBytesLength];
			// Signatures are tested after each byte read, so the shortest match wins and the
			// reader stops just past it. Header slots not yet read are still zero. The longest
			// signature has 8 bytes, and data matching none after 8 bytes throws.
			for (int i = 0; i < maxMagicBytesLength; ++i) {
				header [i] = byteReader.ReadByte ();
				foreach (var pair in imageFormatDecoders) {
					if (StartsWith (header, pair.Key)) {
						return pair.Value (byteReader);
					}
				}
			}
			throw new Exception ();
		}

		static bool StartsWith(byte[] source, byte[] start)
		{
			for (var i = 0; i < start.Length; i++) {
				if (source [i] != start [i])
					return false;
			}
			return true;
		}

		private static Vector2D DecodeBitmap(ByteReader byteReader)
		{
			// After the 2-byte signature, skipping 16 bytes reaches file offset 18, where width
			// and height are read as 32-bit values.
			byteReader.SkipBytes(16);
			int width = byteReader.ReadInt32();
			int height = byteReader.ReadInt32();
			return new Vector2D (width, height);
		}

		private static Vector2D DecodeGif(ByteReader byteReader)
		{
			int width = byteReader.ReadInt16();
			int height = byteReader.ReadInt16();
			return new Vector2D (width, height);
		}

		private static Vector2D DecodePng(ByteReader byteReader)
		{
			// After the 8-byte signature, skipping 8 reaches offset 16, where width and height are
			// read big-endian.
			byteReader.SkipBytes(8);
			int width = byteReader.ReadReverseInt32();
			int height = byteReader.ReadReverseInt32();
			return new Vector2D (width, height);
		}

		private static Vector2D DecodeJpeg(ByteReader byteReader)
		{
			while (byteReader.ReadByte() == 0xff) {
				byte marker = byteReader.ReadByte();
				// The ushort cast keeps lengths above 32767 positive: bytes 0x80 0x00 read as
				// -32768 and become 32768. The length counts its own 2 bytes, hence the skip of
				// chunkLength - 2.
				int chunkLength = (ushort)byteReader.ReadReverseInt16();
				if (marker >= 0xc0 && marker <= 0xcf && marker != 0xc4 && marker != 0xc8 && marker != 0xcc) {
					byteReader.ReadByte();
					int height = byteReader.ReadReverseInt16();
					int width = byteReader.ReadReverseInt16();
					return new Vector2D (width, height);
				}
				byteReader.SkipBytes(chunkLength - 2);
			}
			throw new Exception ();
		}
	}
}
