// Stand-in for Android's android.util.AttributeSet (Mono.Android's Android.Util.IAttributeSet): called members only.
// The inflater hands each view its XML attributes by local name (no namespace prefix): "id", "text", "Bind".
namespace Android.Util
{
    public interface IAttributeSet
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);

        /// <summary>The value of the attribute with this local name (the namespace is not compared), or null.</summary>
        string GetAttributeValue(string namespaceUri, string name);

        bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue);
    }
}
