// Stand-in for Android's android.widget.TextView and EditText (Mono.Android's Android.Widget.TextView, EditText):
// called members only. The text, size, colour, typeface, gravity and input type are kept (not drawn); setting the
// text raises TextChanged, as Android's text watchers are told of every setText.
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        float textSize;

        public TextView(Context context) : this(context, null)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            textSize = TypedValue.ApplyDimension(ComplexUnitType.Sp, 14, Resources.DisplayMetrics);
            text = attrs?.GetAttributeValue(null, "text") ?? "";
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                TextChanged?.Invoke(this, new TextChangedEventArgs());
                Invalidate();
            }
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>Reads in pixels; sets in scaled pixels (sp), as Android's getTextSize and setTextSize(float).</summary>
        public float TextSize
        {
            get { return textSize; }
            set { SetTextSize(ComplexUnitType.Sp, value); }
        }

        public void SetTextSize(ComplexUnitType unit, float size)
        {
            textSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);
            Invalidate();
        }

        public int CurrentTextColor { get; private set; } = Color.Black.ToArgb();

        public void SetTextColor(Color color)
        {
            CurrentTextColor = color.ToArgb();
            Invalidate();
        }

        public Typeface Typeface { get; set; }

        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
            Typeface = tf;
        }

        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;

        public TextUtils.TruncateAt Ellipsize { get; set; }

        public InputTypes InputType { get; set; }

        /// <summary>Text is not laid out here, so the line mode is not kept.</summary>
        public void SetSingleLine(bool singleLine)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : this(context, null)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Focusable = true;
            FocusableInTouchMode = true;
            Clickable = true;
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Focusable = true;
            FocusableInTouchMode = true;
            Clickable = true;
        }
    }
}
