// Stand-in for Android's android.graphics.Picture (Mono.Android's Android.Graphics.Picture): called members only,
// recorded with SkiaSharp's SKPictureRecorder and replayed as an SKPicture.
using System;
using SkiaSharp;

namespace Android.Graphics
{
    /// <summary>
    /// Records drawing calls once and replays them onto any canvas.
    /// </summary>
    public class Picture : IDisposable
    {
        private SKPictureRecorder recorder;
        private SKPicture picture;

        /// <summary>
        /// Starts a new recording; what was recorded before is dropped.
        /// </summary>
        public Canvas BeginRecording(int width, int height)
        {
            EndRecording();
            recorder = new SKPictureRecorder();
            return new Canvas(recorder.BeginRecording(new SKRect(0, 0, width, height)));
        }

        public void EndRecording()
        {
            if (recorder != null)
            {
                if (picture != null)
                {
                    picture.Dispose();
                }

                picture = recorder.EndRecording();
                recorder.Dispose();
                recorder = null;
            }
        }

        /// <summary>
        /// Replays the recording; a picture still recording is ended first, as Android does.
        /// </summary>
        public void Draw(Canvas canvas)
        {
            EndRecording();
            if (picture != null)
            {
                canvas.SKCanvas.DrawPicture(picture);
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (recorder != null)
                {
                    recorder.Dispose();
                    recorder = null;
                }

                if (picture != null)
                {
                    picture.Dispose();
                    picture = null;
                }
            }
        }
    }
}
