// Stand-in for Silverlight-only members of System.Windows.Application: Application.Current.Host (the plug-in
// host, one per process) and Application.GetResourceStream(zipInfo, uri), which reads one file of a zip
// resource.
using System.IO;
using System.IO.Compression;
using System.Windows.Interop;
using System.Windows.Resources;

namespace System.Windows
{
    public static class ApplicationExtensions
    {
        static readonly SilverlightHost host = new SilverlightHost();

        extension(Application application)
        {
            public SilverlightHost Host
            {
                get { return host; }
            }
        }

        extension(Application)
        {
            public static StreamResourceInfo GetResourceStream(StreamResourceInfo zipPackageStreamResourceInfo, Uri uriResource)
            {
                var archive = new ZipArchive(zipPackageStreamResourceInfo.Stream, ZipArchiveMode.Read);
                var entry = archive.GetEntry(uriResource.OriginalString.TrimStart('/'));
                if (entry == null)
                    return null;

                var stream = new MemoryStream();
                using (var entryStream = entry.Open())
                    entryStream.CopyTo(stream);
                stream.Position = 0;
                return new StreamResourceInfo(stream, null);
            }
        }
    }
}
