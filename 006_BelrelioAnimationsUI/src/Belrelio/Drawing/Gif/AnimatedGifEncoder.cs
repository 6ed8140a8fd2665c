using System;
using System.Collections.Generic;
using System.IO;
using Sdcb.SimdCodecs.Gif;

namespace Belrelio.Drawing.Gif
{
    /// <summary>
    /// Collects frames of one size shown at a fixed frame rate and encodes them as an animated
    /// GIF89a. Call Start, AddFrame for each frame, Finish, then Output.
    /// </summary>
    public class AnimatedGifEncoder
    {
        private readonly List<GifAnimationFrame> frames = new List<GifAnimationFrame>();
        private TimeSpan delay = TimeSpan.FromMilliseconds(100);
        private int repeat;
        private int width;
        private int height;
        private bool started;
        private byte[] result;

        /// <summary>
        /// Each frame is shown for 1/fps of a second, kept in hundredths of a second by the
        /// format.
        /// </summary>
        public void SetFrameRate(float fps)
        {
            if (fps > 0)
                delay = TimeSpan.FromSeconds(1.0 / fps);
        }

        /// <summary>
        /// How many times the animation repeats after it has played once (the GIF loop count);
        /// 0 repeats it forever.
        /// </summary>
        public void SetRepeat(int iterations)
        {
            repeat = Math.Max(0, iterations);
        }

        public void SetSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public void Start()
        {
            frames.Clear();
            result = null;
            started = true;
        }

        /// <summary>
        /// The frame is placed at the top left of the canvas; a larger frame is clipped and a
        /// smaller one leaves the rest transparent.
        /// </summary>
        public void AddFrame(Bitmap frame)
        {
            if (!started)
                throw new InvalidOperationException("Start has not been called.");
            if (width <= 0 || height <= 0)
                SetSize(frame.Width, frame.Height);

            var rgba = new byte[width * height * 4];
            int rows = Math.Min(height, frame.Height);
            int columns = Math.Min(width, frame.Width);
            for (int y = 0; y < rows; y++)
            {
                int source = y * frame.Width * 4;
                int target = y * width * 4;
                for (int x = 0; x < columns; x++, source += 4, target += 4)
                {
                    rgba[target] = frame.Pixels[source + 2];
                    rgba[target + 1] = frame.Pixels[source + 1];
                    rgba[target + 2] = frame.Pixels[source];
                    rgba[target + 3] = frame.Pixels[source + 3];
                }
            }
            frames.Add(new GifAnimationFrame(rgba, delay));
        }

        public void Finish()
        {
            if (!started)
                throw new InvalidOperationException("Start has not been called.");
            if (frames.Count == 0)
                throw new InvalidOperationException("No frames were added.");
            result = GifEncoder.EncodeAnimation(frames, width, height, 4, new GifEncodeOptions { LoopCount = repeat == 0 ? 0 : repeat + 1 });
            frames.Clear();
            started = false;
        }

        public void Output(Stream stream)
        {
            if (result == null)
                throw new InvalidOperationException("Finish has not been called.");
            stream.Write(result, 0, result.Length);
        }
    }
}
