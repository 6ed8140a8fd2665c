// Stand-in for Android's android.content.res.TypedArray (Mono.Android's Android.Content.Res.TypedArray): called
// members only. Entry i stands for the attribute that the styleable array's i-th field names (the Resource
// classes' Styleable fields), read from the view's XML attributes by local name.
using Android.Util;

namespace Android.Content.Res
{
    public class TypedArray : Java.Lang.Object
    {
        readonly IAttributeSet set;
        readonly int[] attrs;

        public TypedArray(IAttributeSet set, int[] attrs)
        {
            this.set = set;
            this.attrs = attrs;
        }

        string Value(int index)
        {
            string name = set == null ? null : ResourceTable.StyleableAttributeName(attrs, index);
            return name == null ? null : set.GetAttributeValue(null, name);
        }

        public bool GetBoolean(int index, bool defValue)
        {
            string value = Value(index);
            return value == null ? defValue : bool.Parse(value);
        }

        public string GetString(int index)
        {
            return Value(index);
        }

        public void Recycle()
        {
        }
    }
}
