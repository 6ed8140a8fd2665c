// Stand-in for Java's java.security.MessageDigest (Mono.Android's Java.Security.MessageDigest): the callers name the
// namespace Java.Security only, so this class holds no members.
namespace Java.Security
{
    public sealed class MessageDigest : Java.Lang.Object
    {
    }
}
