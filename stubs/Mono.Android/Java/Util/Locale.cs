// Stand-in for Java's java.util.Locale (Mono.Android's Java.Util.Locale): the device's language, from the current
// culture. (The callers name the namespace Java.Util only.)
using System.Globalization;

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        public static Locale Default { get { return new Locale(); } }

        public string Language { get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName; } }
    }
}
