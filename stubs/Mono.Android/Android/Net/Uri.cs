// Stand-in for Android's android.net.Uri and Uri.Builder (Mono.Android's Android.Net.Uri): the scheme, the path and
// the string form of a URI.
using System;

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        public abstract string Scheme { get; }
        public abstract string Path { get; }

        public static Uri Parse(string uriString)
        {
            return new StringUri(uriString);
        }

        /// <summary>
        /// A file: URI of the file (how the host hands a file to the app).
        /// </summary>
        public static Uri FromFile(Java.IO.File file)
        {
            return new Builder().Scheme("file").AppendPath(file.AbsolutePath).Build();
        }

        sealed class StringUri : Uri
        {
            readonly string text;
            readonly System.Uri parsed;

            public StringUri(string text)
            {
                this.text = text;
                System.Uri.TryCreate(text, UriKind.Absolute, out parsed);
            }

            public override string Scheme { get { int i = text.IndexOf(':'); return i > 0 && text.IndexOf('/') > i ? text.Substring(0, i) : null; } }
            public override string Path { get { return parsed != null ? System.Uri.UnescapeDataString(parsed.AbsolutePath) : text.Split('?')[0]; } }
            public override string ToString() { return text; }
        }

        sealed class BuiltUri : Uri
        {
            readonly string scheme, path;

            public BuiltUri(string scheme, string path)
            {
                this.scheme = scheme;
                this.path = path;
            }

            public override string Scheme { get { return scheme; } }
            public override string Path { get { return path; } }
            public override string ToString() { return (scheme != null ? scheme + "://" : "") + path; }
        }

        public sealed class Builder : Java.Lang.Object
        {
            string scheme, path;

            public Builder Scheme(string scheme)
            {
                this.scheme = scheme;
                return this;
            }

            /// <summary>
            /// Adds a segment to the path; a segment holding '/' (a whole file path) adds its parts.
            /// </summary>
            public Builder AppendPath(string newSegment)
            {
                path = (path ?? "").TrimEnd('/') + "/" + (newSegment ?? "").TrimStart('/');
                return this;
            }

            public Uri Build()
            {
                return new BuiltUri(scheme, path);
            }
        }
    }
}
