// Stand-in for Android's android.widget.ImageView and ImageButton (Mono.Android's Android.Widget.ImageView,
// ImageButton): called members only. The image is not drawn, so it is not kept either.
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class ImageView : Android.Views.View
    {
        public ImageView(Context context) : this(context, null)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual void SetImageResource(int resId)
        {
            Invalidate();
        }

        public virtual void SetImageBitmap(Bitmap bm)
        {
            Invalidate();
        }

        /// <summary>
        /// The scale type is ignored here; Android's setScaleType keeps it and redraws the image.
        /// </summary>
        public void SetScaleType(ScaleType scaleType)
        {
        }

        public enum ScaleType
        {
            CenterInside
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
            Focusable = true;
        }

        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Clickable = true;
            Focusable = true;
        }
    }
}
