// Stand-in for Android's android.widget.TextView and EditText (Mono.Android's Android.Widget.TextView, EditText):
// called members only. The text, size, colour, gravity and input type are kept (not drawn); setting the text
// raises TextChanged, as Android's text watchers are told of every setText.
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

        public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            textSize = TypedValue.ApplyDimension(ComplexUnitType.Sp, 14, Resources.DisplayMetrics);
            if (attrs == null)
                return;
            string value = attrs.GetAttributeValue(null, "text");
            if (value != null)
                text = value.StartsWith("@string/") ? Resources.GetString(Android.Content.Res.ResourceTable.Resolve(value, null)) : value;
            value = attrs.GetAttributeValue(null, "textSize");
            if (value != null)
                textSize = TypedValue.ParseDimension(value);
            value = attrs.GetAttributeValue(null, "textColor");
            if (value != null && value.StartsWith("#"))
                CurrentTextColor = Color.ParseColor(value).ToArgb();
            value = attrs.GetAttributeValue(null, "gravity");
            if (value != null)
                Gravity = ParseGravity(value);
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal static GravityFlags ParseGravity(string value)
        {
            GravityFlags flags = GravityFlags.NoGravity;
            foreach (string part in value.Split('|'))
                flags |= (GravityFlags)Enum.Parse(typeof(GravityFlags), part.Replace("_", ""), true);
            return flags;
        }

        public string Text
        {
            get { return text; }
            set { SetText(value); }
        }

        public void SetText(string value)
        {
            int before = text.Length;
            text = value ?? "";
            TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, before, text.Length));
            Invalidate();
        }

        public void SetText(int resid)
        {
            SetText(Resources.GetString(resid));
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

        public bool SingleLine { get; private set; }

        public void SetSingleLine(bool singleLine)
        {
            SingleLine = singleLine;
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : this(context, null)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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
