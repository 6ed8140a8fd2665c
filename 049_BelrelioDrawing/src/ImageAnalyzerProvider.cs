/*
 * Reads an image's width and height from its header bytes without decoding pixels. GetDimensions
 * reads leading bytes one at a time through ByteReader. As soon as they begin with one of the
 * signature keys, it passes the same reader to that key's decoder, which continues from just after
 * the signature. ByteReader is a forward cursor that yields 0 instead of failing past the end, so
 * truncated data gives zeros. GetImageSize turns any failure into one "Wrong image format"
 * exception.
 */
using System.Linq;
using System.Collections.Generic;
using System;

namespace Belrelio.Drawing;

public class ImageAnalyzerProvider : IImageAnalyzerProvider {
    /// <summary>
    /// Each key is a byte signature that an image format begins with, paired with the decoder for
    /// that format. The table is only scanned in order, never looked up by key.
    /// </summary>
    static readonly Dictionary<byte[], Func<ByteReader, Vector2D>> imageFormatDecoders = new Dictionary<byte[], Func<ByteReader, Vector2D>> {
        { new byte[] { 66, 77 }, DecodeBitmap },
        { new byte[] { 71, 73, 70, 56, 55, 97 }, DecodeGif },
        { new byte[] { 71, 73, 70, 56, 57, 97 }, DecodeGif },
        { new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, DecodePng },
        { new byte[] { 255, 216 }, DecodeJpeg }
    };

    public Vector2D GetImageSize(ImageData imageData) {
        try {
            return GetDimensions(new ByteReader(imageData.ImageStream));
        }
        catch (Exception) {
            throw new Exception("Wrong image format");
        }
    }

    public static Vector2D GetDimensions(ByteReader byteReader) {
        // The longest signature sets how many bytes are read before the method gives up with an
        // exception.
        var maxMagicBytesLength = imageFormatDecoders.Keys.OrderByDescending(x => x.Length).First().Length;
        var magicBytes = new byte[maxMagicBytesLength];

        for (var i = 0; i < maxMagicBytesLength; i += 1) {
            magicBytes[i] = byteReader.ReadByte();
            // Unread slots stay 0 and no key contains a 0 byte, so a key can only match once all
            // its bytes have been read. That leaves the reader right after the signature.
            foreach (var kvPair in imageFormatDecoders) {
                if (StartsWith(magicBytes, kvPair.Key))
                    return kvPair.Value(byteReader);
            }
        }

        throw new Exception();
    }

    private static bool StartsWith(byte[] source, byte[] start) {
        for (var i = 0; i < start.Length; i++) {
            if (source[i] != start[i])
                return false;
        }

        return true;
    }

    private static Vector2D DecodeBitmap(ByteReader byteReader) {
        // After the 2-byte signature, skipping 16 bytes puts width and height at offsets 18 and
        // 22, read as 32-bit values.
        byteReader.SkipBytes(16);
        int width = byteReader.ReadInt32();
        int height = byteReader.ReadInt32();
        return new Vector2D(width, height);
    }

    private static Vector2D DecodeGif(ByteReader byteReader) {
        // After the 6-byte signature, width and height are the 16-bit values at offsets 6 and 8.
        ushort width = byteReader.ReadInt16();
        int height = byteReader.ReadInt16();
        return new Vector2D(width, height);
    }

    private static Vector2D DecodePng(ByteReader byteReader) {
        // The 8-byte signature plus 8 skipped bytes puts width at offset 16 and height at offset
        // 20, read most significant byte first.
        byteReader.SkipBytes(8);
        int width = byteReader.ReadReverseInt32();
        int height = byteReader.ReadReverseInt32();
        return new Vector2D(width, height);
    }

    private static Vector2D DecodeJpeg(ByteReader byteReader)
    {
        // Walks the marker segments until a frame header (C0 to CF except C4, C8 and CC, so
        // progressive and other frames count too), which holds the height before the width.
        while (byteReader.ReadByte() == 0xFF) {
            byte marker = byteReader.ReadByte();
            int chunkLength = byteReader.ReadReverseInt16();

            if (marker >= 0xc0 && marker <= 0xcf && marker != 0xc4 && marker != 0xc8 && marker != 0xcc) {
                // One byte between the length and the height is read and discarded.
                byteReader.ReadByte();
                int height = byteReader.ReadReverseInt16();
                int width = byteReader.ReadReverseInt16();
                return new Vector2D(width, height);
            }

            // The segment length counts its own two bytes, hence chunkLength minus 2 when
            // skipping.
            byteReader.SkipBytes(chunkLength - 2);
        }

        // Any byte other than 0xFF where a marker should begin ends the walk here. That includes
        // the 0 returned at the end of data.
        throw new Exception();
    }

    public class ByteReader {
        private readonly byte[] bytes;
        private int pointer;

        public ByteReader(byte[] bytes) {
            this.bytes = bytes;
            pointer = 0;
        }

        /// <summary>
        /// Reading past the end returns 0 rather than throwing. SkipBytes can move the pointer
        /// beyond the end, after which every read is 0.
        /// </summary>
        public Byte ReadByte() {
            if (pointer >= bytes.Length)
                return 0;

            return bytes[pointer++];
        }

        /// <summary>
        /// Bytes are combined in stream order and BitConverter interprets them in the machine's
        /// byte order. The Reverse variants fill the array backwards, so on a little-endian machine
        /// they read the most significant byte first.
        /// </summary>
        public ushort ReadInt16() {
            var result = new byte[2];
            for (var i = 0; i < 2; i++)
                result[i] = ReadByte();
            return BitConverter.ToUInt16(result, 0);
        }

        public int ReadInt32() {
            var result = new byte[4];
            for (var i = 0; i < 4; i++)
                result[i] = ReadByte();
            return BitConverter.ToInt32(result, 0);
        }

        public ushort ReadReverseInt16() {
            var result = new byte[2];
            for (var i = 0; i < 2; i++)
                result[1 - i] = ReadByte();
            return BitConverter.ToUInt16(result, 0);
        }

        public int ReadReverseInt32() {
            var result = new byte[4];
            for (var i = 0; i < 4; i++)
                result[3 - i] = ReadByte();
            return BitConverter.ToInt32(result, 0);
        }

        public void SkipBytes(int count) {
            pointer += count;
        }
    }
}
