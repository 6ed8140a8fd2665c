using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Belrelio.Drawing.Avi
{
    /// <summary>
    /// Writes a Motion-JPEG AVI: one video stream whose frames are the JPEG images given to
    /// AddImage, shown at a fixed frame rate. The file is written to the stream when the writer is
    /// disposed; the stream itself is left open.
    /// </summary>
    public sealed class AviWriter : IDisposable
    {
        private const int AvifHasIndex = 0x10;
        private const int AviifKeyFrame = 0x10;

        private readonly Stream stream;
        private readonly int width;
        private readonly int height;
        private readonly int fps;
        private readonly List<byte[]> frames = new List<byte[]>();
        private bool disposed;

        public AviWriter(Stream stream, int width, int height, int fps)
        {
            if (fps <= 0)
                throw new ArgumentOutOfRangeException(nameof(fps));
            this.stream = stream;
            this.width = width;
            this.height = height;
            this.fps = fps;
        }

        /// <summary>
        /// Adds one frame; the image must be a JPEG.
        /// </summary>
        public void AddImage(ImageData image)
        {
            if (disposed)
                throw new ObjectDisposedException(nameof(AviWriter));
            var data = image.ImageStream;
            if (data.Length < 2 || data[0] != 0xFF || data[1] != 0xD8)
                throw new ArgumentException("Frames of a Motion-JPEG AVI must be JPEG images.", nameof(image));
            frames.Add(data);
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            var writer = new BinaryWriter(stream, Encoding.ASCII, true);
            Write(writer);
            writer.Flush();
        }

        private void Write(BinaryWriter w)
        {
            int maxFrame = 0;
            int moviSize = 4;
            foreach (var frame in frames)
            {
                maxFrame = Math.Max(maxFrame, frame.Length);
                moviSize += 8 + Padded(frame.Length);
            }

            const int strlSize = 4 + (8 + 56) + (8 + 40);
            const int hdrlSize = 4 + (8 + 56) + (8 + strlSize);
            int idxSize = 16 * frames.Count;
            int riffSize = 4 + (8 + hdrlSize) + (8 + moviSize) + (8 + idxSize);

            Chunk(w, "RIFF", riffSize);
            FourCC(w, "AVI ");

            Chunk(w, "LIST", hdrlSize);
            FourCC(w, "hdrl");
            Chunk(w, "avih", 56);
            w.Write(1000000 / fps);                      // microseconds per frame
            w.Write(maxFrame * fps);                     // max bytes per second
            w.Write(0);                                  // padding granularity
            w.Write(AvifHasIndex);
            w.Write(frames.Count);                       // total frames
            w.Write(0);                                  // initial frames
            w.Write(1);                                  // streams
            w.Write(maxFrame);                           // suggested buffer size
            w.Write(width);
            w.Write(height);
            w.Write(0); w.Write(0); w.Write(0); w.Write(0);

            Chunk(w, "LIST", strlSize);
            FourCC(w, "strl");
            Chunk(w, "strh", 56);
            FourCC(w, "vids");
            FourCC(w, "MJPG");
            w.Write(0);                                  // flags
            w.Write((short)0);                           // priority
            w.Write((short)0);                           // language
            w.Write(0);                                  // initial frames
            w.Write(1);                                  // scale
            w.Write(fps);                                // rate: rate / scale frames a second
            w.Write(0);                                  // start
            w.Write(frames.Count);                       // length in frames
            w.Write(maxFrame);                           // suggested buffer size
            w.Write(-1);                                 // quality: default
            w.Write(0);                                  // sample size: varies
            w.Write((short)0); w.Write((short)0); w.Write((short)width); w.Write((short)height);

            Chunk(w, "strf", 40);
            w.Write(40);                                 // BITMAPINFOHEADER size
            w.Write(width);
            w.Write(height);
            w.Write((short)1);                           // planes
            w.Write((short)24);                          // bits per pixel
            FourCC(w, "MJPG");
            w.Write(width * height * 3);
            w.Write(0); w.Write(0); w.Write(0); w.Write(0);

            Chunk(w, "LIST", moviSize);
            FourCC(w, "movi");
            foreach (var frame in frames)
            {
                Chunk(w, "00dc", frame.Length);
                w.Write(frame);
                if ((frame.Length & 1) != 0)
                    w.Write((byte)0);
            }

            // Index offsets count from the "movi" four-character code.
            Chunk(w, "idx1", idxSize);
            int offset = 4;
            foreach (var frame in frames)
            {
                FourCC(w, "00dc");
                w.Write(AviifKeyFrame);
                w.Write(offset);
                w.Write(frame.Length);
                offset += 8 + Padded(frame.Length);
            }
        }

        private static int Padded(int length)
        {
            return (length + 1) & ~1;
        }

        private static void Chunk(BinaryWriter w, string id, int size)
        {
            FourCC(w, id);
            w.Write(size);
        }

        private static void FourCC(BinaryWriter w, string code)
        {
            w.Write(Encoding.ASCII.GetBytes(code));
        }
    }
}
