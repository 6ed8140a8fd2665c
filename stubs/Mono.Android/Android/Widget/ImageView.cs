// Stand-in for Android's android.widget.ImageView and ImageButton (Mono.Android's Android.Widget.ImageView,
// ImageButton): called members only. The image (resource id, bitmap or drawable) is kept, not drawn.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class ImageView : Android.Views.View
    {
        ScaleType scaleType = ScaleType.FitCenter;

        public ImageView(Context context) : this(context, null)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            string src = attrs?.GetAttributeValue(null, "src");
            if (src != null && src.StartsWith("@"))
                ImageResourceId = Android.Content.Res.ResourceTable.Resolve(src, null);
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The drawable resource last set (0 when the image came as a bitmap or drawable).</summary>
        public int ImageResourceId { get; private set; }

        public Drawable Drawable { get; private set; }

        public virtual void SetImageResource(int resId)
        {
            ImageResourceId = resId;
            Drawable = null;
            Invalidate();
        }

        public virtual void SetImageBitmap(Bitmap bm)
        {
            SetImageDrawable(bm == null ? null : new BitmapDrawable(bm));
        }

        public virtual void SetImageDrawable(Drawable drawable)
        {
            ImageResourceId = 0;
            Drawable = drawable;
            Invalidate();
        }

        public void SetScaleType(ScaleType scaleType)
        {
            this.scaleType = scaleType;
        }

        public enum ScaleType
        {
            Matrix,
            FitXy,
            FitStart,
            FitCenter,
            FitEnd,
            Center,
            CenterCrop,
            CenterInside
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : this(context, null)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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
