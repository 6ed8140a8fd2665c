/*
 * Builds the fixtures the animation export tests share: a container and a serialization service
 * that both scan the animation, drawing and element assemblies, with Skia drawing and rendering
 * instances added to the container. It also builds a one-scene document whose square has an
 * OffsetX animated by two keyframes, and a disk-backed folder and file through which frame
 * sequence filters write. The container and the document are built independently, and a test
 * creates each and hands them to the code under test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Belrelio;
using Belrelio.Animations;
using Belrelio.Drawing;
using Belrelio.Drawing.Skia;

namespace Belrelio.Animations.Tests
{
    /// <summary>
    /// The services the export filters resolve, registered as the Animator registers them, and a
    /// one-scene animation: a red square whose OffsetX is key-framed from 0 at 0 ms to 50 at
    /// 1000 ms.
    /// </summary>
    static class AnimationFixture
    {
        public static Container CreateContainer()
        {
            // Each assembly goes into both the container and the serialization service, so scanned
            // types resolve and serialize alike; the service is then added as an instance, so
            // resolving SerializationService yields this scanned object.
            var c = new Container();
            var ss = new SerializationService();
            foreach (var a in new[] { typeof(Automated).Assembly, typeof(IDrawingElement).Assembly, typeof(Element).Assembly })
            {
                c.Register(a);
                ss.Register(a);
            }
            c.RegisterInstance(typeof(SerializationService), ss);
            // Both entries are registered as single instances, so every resolve from this
            // container gets the same Skia context and the same renderer.
            c.RegisterInstance(typeof(IDrawingProcessor), new SkiaDrawingContext(1));
            c.RegisterInstance(typeof(IImageRenderer), new SkiaImageRenderer());
            return c;
        }

        public static Document CreateDocument(out Scene scene, out Rectangle square)
        {
            var document = new Document();
            scene = new Scene { Width = 100, Height = 80 };
            var layer = new Layer();
            square = new Rectangle { Location = new Vector2D(10, 20), Size = new Vector2D(30, 30), Fill = new SolidFill(Color.Red) };
            layer.Elements.Add(square);
            scene.Elements.Add(layer);
            var timeline = new SceneTimeline { Name = "Main", AutoStart = true };
            scene.Timelines.Add(timeline);
            // The true argument lets the timeline create the square's OffsetX property timeline
            // when there is none yet; the keyframes are added to the timeline it returns.
            var offsetX = timeline.GetPropertyTimeline(square, nameof(Element.OffsetX), true);
            // Keyframes are made through the property info of Rectangle's OffsetX so that their
            // values are built for that property; the values are doubles, 0.0 at time 0 and 50.0
            // at time 1000.
            var info = AnimatablePropertyInfo.GetProperty(typeof(Rectangle), nameof(Element.OffsetX));
            offsetX.KeyFrames.Add(info.CreateKeyframe(0, 0.0));
            offsetX.KeyFrames.Add(info.CreateKeyframe(1000, 50.0));
            document.Scenes.Add(scene);
            return document;
        }

        /// <summary>
        /// A folder in the file system, as the frame sequence filters write into.
        /// </summary>
        public class DiskFolder : IFolder
        {
            public DiskFolder(string path)
            {
                Path = path;
            }

            public string Path { get; }
            /// <summary>
            /// DisplayName is only the last path segment, while FullName is the whole path.
            /// </summary>
            public string DisplayName => System.IO.Path.GetFileName(Path);
            public string FullName => Path;

            public Task<IFile> CreateFile(string fileName)
            {
                // Nothing is written here: the path is only combined, and the file comes into
                // being when its write stream is opened.
                return Task.FromResult<IFile>(new DiskFile(System.IO.Path.Combine(Path, fileName)));
            }
        }

        class DiskFile : IFile
        {
            public DiskFile(string path)
            {
                Path = path;
            }

            public string Path { get; }
            /// <summary>
            /// DisplayName drops the extension and Extension keeps its leading dot, so
            /// "frame001.png" gives "frame001" and ".png".
            /// </summary>
            public string DisplayName => System.IO.Path.GetFileNameWithoutExtension(Path);
            public string FullName => Path;
            public string Extension => System.IO.Path.GetExtension(Path);
            public string Token => Path;
            /// <summary>
            /// File.Create makes the file or truncates an existing one, and the caller owns the
            /// returned stream; opening for read fails if the file does not exist.
            /// </summary>
            public Task<Stream> OpenStreamForWriteAsync() => Task.FromResult<Stream>(File.Create(Path));
            public Task<Stream> OpenStreamForReadAsync() => Task.FromResult<Stream>(File.OpenRead(Path));
        }
    }
}
