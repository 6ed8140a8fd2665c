// Stand-in for Android's android.R (Mono.Android's Android.Resource): the platform attribute ids that callers name.
namespace Android
{
    public sealed class Resource
    {
        public sealed class Attribute
        {
            public const int Checked = 16843014;
            public const int StateFocused = 16842908;
            public const int StateEnabled = 16842910;
            public const int StateSelected = 16842913;
            public const int StatePressed = 16842919;
        }
    }
}
