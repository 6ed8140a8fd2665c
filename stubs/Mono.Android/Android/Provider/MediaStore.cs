// Stand-in for Android's android.provider.MediaStore (Mono.Android's Android.Provider.MediaStore): the name of the
// camera intent's output extra.
namespace Android.Provider
{
    public sealed class MediaStore
    {
        public const string ExtraOutput = "output";
    }
}
