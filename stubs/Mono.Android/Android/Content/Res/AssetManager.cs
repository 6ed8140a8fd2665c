// Stand-in for Android's android.content.res.AssetManager (Mono.Android's Android.Content.Res.AssetManager): an app's
// assets are the files that a loaded assembly embeds with the logical name "Assets/<path>".
using System;
using System.IO;
using System.Linq;

namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        AssetManager()
        {
        }

        public Stream Open(string fileName)
        {
            string name = "Assets/" + fileName.TrimStart('/');
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                var stream = asm.GetManifestResourceStream(name);
                if (stream != null)
                    return stream;
            }
            throw new FileNotFoundException(fileName);
        }
    }
}
