/*
 * Tests that rendering, hit testing and geometry follow an element's offset and size, and that the
 * GIF, AVI and PNG-sequence export filters write the frames the timeline asks for, checked by
 * reading back their bytes; further tests check the argument guards of the bitmap size parameters,
 * AviWriter, the GIF encoder and Bitmap.FromStream. Each test builds its own container and
 * document through AnimationFixture, so the tests share no state and need no order.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Belrelio.Animations.Render;
using Belrelio.Animations.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.Avi;
using Belrelio.Drawing.Gif;
using Sdcb.SimdCodecs.Gif;
using Xunit;

namespace Belrelio.Animations.Tests
{
    public class ExportTests
    {
        [Fact]
        public void KeyFramedElementRendersDifferentFramesAtTwoTimes()
        {
            var container = AnimationFixture.CreateContainer();
            AnimationFixture.CreateDocument(out var scene, out var square);
            var processor = container.Resolve<IDrawingProcessor>();
            var serialization = container.Resolve<SerializationService>();

            // Moves the scene's first timeline to the given time, updates the elements with that
            // time, then renders the scene to PNG bytes; the asserts on OffsetX below read the
            // value this update left on the square.
            byte[] RenderAt(int time)
            {
                AnimationUtilities.MoveTo(scene.Timelines[0], time, processor);
                scene.Update(new ElementUpdateArgs(processor, serialization, time));
                using (var png = new MemoryStream())
                {
                    container.Resolve<IImageRenderer>().RenderImageSync(c => AnimatorProjector.Instance.Draw(scene, c, null, false), png, BitmapFormat.Png, 96, 100, 80, false);
                    return png.ToArray();
                }
            }

            var start = RenderAt(0);
            Assert.Equal(0.0, square.OffsetX);
            // The square goes from 0 to 50 over 1000 ms, so halfway gives 25; six digits of
            // precision allow for rounding in the interpolation.
            var middle = RenderAt(500);
            Assert.Equal(25.0, square.OffsetX, 6);
            var end = RenderAt(1000);
            Assert.Equal(50.0, square.OffsetX);

            // Whole PNG byte arrays are compared, so a different offset must change the drawn
            // pixels and so the encoded bytes.
            Assert.NotEqual(start, middle);
            Assert.NotEqual(middle, end);
        }

        [Fact]
        public void AMovedElementIsHitWhereItIsDrawn()
        {
            // The resolved processor is cast to IHitTestContext, so the test fails at once if it
            // does not implement that interface.
            var context = (IHitTestContext)AnimationFixture.CreateContainer().Resolve<IDrawingProcessor>();
            AnimationFixture.CreateDocument(out var scene, out var square);
            square.OffsetX = 50;

            // The square spans 10..40 and is drawn 50 to the right, at 60..90.
            var point = new Vector2D(75, 35);
            Assert.Same(square, AnimatorProjector.Instance.HitTest(scene, point, 0, context));
            Assert.Contains(square, AnimatorProjector.Instance.HitTestAll(scene, point, 0, context));
            // The point x = 25 lies inside the square's undrawn span 10..40 but outside its drawn
            // span 60..90, so no hit there shows that hit testing uses the offset.
            Assert.DoesNotContain(square, AnimatorProjector.Instance.HitTestAll(scene, new Vector2D(25, 35), 0, context));
        }

        [Fact]
        public void AResizedRectangleIsHitInItsNewArea()
        {
            var context = (IHitTestContext)AnimationFixture.CreateContainer().Resolve<IDrawingProcessor>();
            AnimationFixture.CreateDocument(out var scene, out var square);
            Assert.Same(square, AnimatorProjector.Instance.HitTest(scene, new Vector2D(25, 35), 0, context));

            // As the size handle sets it: the square now spans 10..70 by 20..80.
            square.Size = new Vector2D(60, 60);
            // The point (55, 75) lies outside the old 30-wide square, whose span is 10..40 by
            // 20..50, so only the resize explains the hit.
            Assert.Same(square, AnimatorProjector.Instance.HitTest(scene, new Vector2D(55, 75), 0, context));
        }

        [Fact]
        public void AListenerToAMovedRectangleOrLineGetsItsNewGeometry()
        {
            AnimationFixture.CreateDocument(out var scene, out var square);
            Rectangle2D seen = default;
            // The geometry is read once before the listener is added, so the listener's read after
            // the move follows an earlier read and must still give the moved bounds.
            square.GetPathGeometry();
            square.Invalidated += (s, e) => seen = square.GetPathGeometry().BoundingBox;
            square.OffsetX = 50;
            // The square's left edge is at 10, drawn 50 to the right.
            Assert.Equal(60, seen.Left);

            // The same check for a Line added to the scene's first layer: a start x of 10 plus an
            // offset of 50 gives a left edge of 60.
            var line = new Line { StartPoint = new Vector2D(10, 20), EndPoint = new Vector2D(40, 20) };
            ((Layer)scene.Elements[0]).Elements.Add(line);
            line.GetPathGeometry();
            line.Invalidated += (s, e) => seen = line.GetPathGeometry().BoundingBox;
            line.OffsetX = 50;
            Assert.Equal(60, seen.Left);
        }

        /// <summary>
        /// Uses 10 frames a second over all scenes; the document is handed out so that the caller
        /// can check it is unchanged after the export.
        /// </summary>
        static AnimatedGifExportFilter CreateGifFilter(out Document document)
        {
            document = AnimationFixture.CreateDocument(out var scene, out _);
            var filter = new AnimatedGifExportFilter { Fps = 10, ScenesRange = AnimationScenesRange.AllScenes };
            filter.SetSource(AnimationFixture.CreateContainer(), document, scene);
            return filter;
        }

        [Fact]
        public async Task GifExportHoldsOneFramePerStepAndTheFramesDiffer()
        {
            var filter = CreateGifFilter(out var document);
            byte[] gif;
            using (var stream = new MemoryStream())
            {
                await filter.Export(stream);
                gif = stream.ToArray();
            }

            Assert.Equal("GIF89a", Encoding.ASCII.GetString(gif, 0, 6));
            var info = GifDecoder.ReadInfo(gif);
            Assert.Equal(100, info.Width);
            Assert.Equal(80, info.Height);
            // 1000 ms at 10 frames a second: times 0, 100, ... 1000.
            Assert.Equal(11, info.FrameCount);
            Assert.Equal(10, info.LoopCount);

            // Frames 0 and 10 are the first and last of the 11, so their RGBA pixels differ when
            // the square has moved.
            Assert.True(GifImageDecoder.TryOpenFrames(gif, out var frames));
            Assert.True(frames.TryDecodeFrame(0, out var first, null, default));
            Assert.True(frames.TryDecodeFrame(10, out var last, null, default));
            Assert.False(first.ToRgba8().SequenceEqual(last.ToRgba8()));
            // The export works on a copy: the document keeps its time-zero value.
            Assert.Equal(0.0, ((Rectangle)((Layer)document.Scenes[0].Elements[0]).Elements[0]).OffsetX);
        }

        [Fact]
        public async Task AviExportHoldsDistinctJpegFrames()
        {
            var document = AnimationFixture.CreateDocument(out var scene, out _);
            var filter = new VideoExportFilter { Fps = 10, ScenesRange = AnimationScenesRange.CurrentScene };
            filter.SetSource(AnimationFixture.CreateContainer(), document, scene);
            byte[] avi;
            using (var stream = new MemoryStream())
            {
                await filter.Export(stream);
                avi = stream.ToArray();
            }

            Assert.Equal("RIFF", Encoding.ASCII.GetString(avi, 0, 4));
            // The RIFF size field counts everything after its own first eight bytes, so it must
            // equal the stream's length minus 8.
            Assert.Equal(avi.Length - 8, BitConverter.ToInt32(avi, 4));
            Assert.Equal("AVI ", Encoding.ASCII.GetString(avi, 8, 4));
            var frames = ReadMoviFrames(avi);
            Assert.Equal(11, frames.Length);
            // Each frame must start with the bytes FF D8, the JPEG start-of-image marker.
            Assert.All(frames, f => Assert.True(f[0] == 0xFF && f[1] == 0xD8));
            Assert.NotEqual(frames[0], frames[10]);
        }

        /// <summary>
        /// Finds the first "movi" tag; the four bytes before it hold the LIST size, which counts
        /// from the tag on, so the list ends at movi + size (tag at 200, size 1004: end at 1204);
        /// every chunk in it must be "00dc", and "idx1" must follow straight after.
        /// </summary>
        static byte[][] ReadMoviFrames(byte[] avi)
        {
            int movi = IndexOf(avi, "movi");
            int end = movi - 4 + BitConverter.ToInt32(avi, movi - 4) + 4;
            var result = new System.Collections.Generic.List<byte[]>();
            for (int p = movi + 4; p < end;)
            {
                int size = BitConverter.ToInt32(avi, p + 4);
                Assert.Equal("00dc", Encoding.ASCII.GetString(avi, p, 4));
                result.Add(avi.Skip(p + 8).Take(size).ToArray());
                // Chunk data is padded to an even length: a size of 5 advances 8 + 6 = 14 bytes, a
                // size of 6 advances 14 as well.
                p += 8 + ((size + 1) & ~1);
            }
            Assert.Equal("idx1", Encoding.ASCII.GetString(avi, end, 4));
            return result.ToArray();
        }

        /// <summary>
        /// Scans byte by byte and gives the first match, or -1 when the code is absent.
        /// </summary>
        static int IndexOf(byte[] data, string fourCC)
        {
            var code = Encoding.ASCII.GetBytes(fourCC);
            for (int i = 0; i + 4 <= data.Length; i++)
                if (data.Skip(i).Take(4).SequenceEqual(code))
                    return i;
            return -1;
        }

        [Fact]
        public async Task PngSequenceExportWritesNumberedDistinctFrames()
        {
            var document = AnimationFixture.CreateDocument(out var scene, out _);
            // Five frames a second over 1000 ms gives six files; FileName is the prefix of each.
            var filter = new PngSequenceExportFilter { Fps = 5, FileName = "Frame" };
            filter.SetSource(AnimationFixture.CreateContainer(), document, scene);
            var folder = Directory.CreateTempSubdirectory("anim-png");
            try
            {
                Assert.Equal(ExportDestinationType.Folder, filter.DestinationType);
                await filter.Export(new AnimationFixture.DiskFolder(folder.FullName));

                // The frame numbers are zero-padded to five digits, so sorting the names as
                // strings gives frame order.
                var files = folder.GetFiles().Select(f => f.Name).OrderBy(n => n).ToArray();
                // 1000 ms at 5 frames a second: times 0, 200, ... 1000.
                Assert.Equal(Enumerable.Range(0, 6).Select(i => "Frame" + i.ToString("00000") + ".png"), files);
                var first = File.ReadAllBytes(Path.Combine(folder.FullName, files[0]));
                var last = File.ReadAllBytes(Path.Combine(folder.FullName, files[5]));
                // The first four bytes of the PNG signature.
                Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, first.Take(4));
                Assert.NotEqual(first, last);
            }
            finally
            {
                // Runs even when an assert fails, so the temporary folder is always removed with
                // its files.
                folder.Delete(true);
            }
        }

        [Fact]
        public void BitmapSizeFollowsAgainAfterASideTooSmallToScale()
        {
            // A 200 by 100 source keeps a 2:1 ratio: width 1 gives height 0.5, which becomes 0 and
            // is refused; width 300 gives height 150 and DPI 144, that is 96 × 300 / 200.
            var size = new ExportBitmapSizeParameters();
            size.SetSource(200, 100);

            // Width 1 gives height 0, which is refused; the next width still sets height and DPI.
            Assert.Throws<ArgumentOutOfRangeException>(() => size.Width = 1);
            size.Width = 300;
            Assert.Equal(150, size.Height);
            Assert.Equal(144, size.DPI, 6);

            Assert.Throws<ArgumentOutOfRangeException>(() => size.DPI = 0.5);
            // DPI 0.5 would give a width near 1 and a height of 0, so it is refused; DPI 192 is
            // twice 96, so the size doubles to 400 by 200.
            size.DPI = 192;
            Assert.Equal(400, size.Width);
            Assert.Equal(200, size.Height);
        }

        [Fact]
        public void AviWriterTakesOnlyJpegFrames()
        {
            using (var writer = new AviWriter(new MemoryStream(), 10, 10, 24))
            {
                // The bytes given are the PNG signature, not a JPEG, so AddImage refuses them.
                Assert.Throws<ArgumentException>(() => writer.AddImage(new ImageData(new byte[] { 0x89, 0x50, 0x4E, 0x47 })));
            }
            Assert.Throws<ArgumentOutOfRangeException>(() => new AviWriter(new MemoryStream(), 10, 10, 0));
        }

        [Fact]
        public void GifEncoderNeedsFinishBeforeOutputAndRawFrames()
        {
            var encoder = new AnimatedGifEncoder();
            encoder.Start();
            // Output before Finish throws, and so does Finish with no frame added.
            Assert.Throws<InvalidOperationException>(() => encoder.Output(new MemoryStream()));
            Assert.Throws<InvalidOperationException>(() => encoder.Finish());
            // A PNG signature followed only by zeros is not a readable image, so FromStream throws
            // InvalidDataException.
            Assert.Throws<InvalidDataException>(() => Bitmap.FromStream(new MemoryStream(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0, 0, 0, 0, 0, 0, 0 })));
        }

        [Fact]
        public async Task SceneWithoutTimelineCannotBeExported()
        {
            // The scene gets no timeline, so Export has no time range to step through;
            // ThrowsAnyAsync also accepts a subclass of ArgumentOutOfRangeException.
            var document = new Document();
            var scene = new Scene { Width = 20, Height = 20 };
            document.Scenes.Add(scene);
            var filter = new VideoExportFilter();
            filter.SetSource(AnimationFixture.CreateContainer(), document, scene);
            await Assert.ThrowsAnyAsync<ArgumentOutOfRangeException>(() => filter.Export(new MemoryStream()));
        }
    }
}
