// Stand-in for Java's java.util.Locale (Mono.Android's Java.Util.Locale): the callers name the namespace Java.Util
// only, so this class holds no members.
namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
    }
}
