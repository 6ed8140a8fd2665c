/*
 * Exports an animation as a sequence of bitmaps, with the frame rate, the scenes to export and the
 * pixel size held here. SetSource and CopyParametersFrom keep the shared
 * ExportBitmapSizeParameters in step with the current scene and with a previously used filter. A
 * subclass calls WriteAnimation, which steps the time of a render copy of the document and hands
 * each frame to its callback. That callback can render the frame through RenderCurrentFrame, which
 * draws via DrawCurrentFrame, and can read FrameNumber as the index of the frame.
 */
using Belrelio.Animations.Render;
using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Belrelio.Animations.UI
{
    public abstract class BitmapAnimationExportFilterBase : ExportFilterBase, IBitmapExportFilter
    {
        ExportBitmapSizeParameters bitmapSizeParameters = new ExportBitmapSizeParameters();
        int fps = 24;
        AnimationScenesRange scenesRange;
        /// <summary>
        /// Overridden to export with a transparent background; the value goes straight to the image
        /// renderer in RenderCurrentFrame.
        /// </summary>
        protected virtual bool GetIsTransparentBackgound()
        {
            return false;
        }
        public ExportBitmapSizeParameters BitmapSizeParameters
        {
            get { return bitmapSizeParameters; }
            set { SetProperty(ref bitmapSizeParameters, value, nameof(BitmapSizeParameters)); }
        }        
        public int Fps
        {
            get { return fps; }
            set { SetProperty(ref fps, value, nameof(Fps)); }
        }
        public AnimationScenesRange ScenesRange
        {
            get { return scenesRange; }
            set
            {
                SetProperty(ref scenesRange, value, nameof(ScenesRange));
            }
        }
        /// <summary>
        /// The scene's size becomes the source for pixel sizes, so at the default 96 DPI an 800 x
        /// 600 scene gives an 800 x 600 bitmap. With no scene, the previous size stays.
        /// </summary>
        public override void SetSource(IContainer container, Document document, Scene scene)
        {
            base.SetSource(container, document, scene);
            if (scene != null)
            {
                bitmapSizeParameters.SetSource(scene.Width, scene.Height);
            }
        }
        /// <summary>
        /// Only DPI is carried over, not width or height. When it differs, the DPI setter rebuilds
        /// the pixel size from this filter's own source size, so the new scene keeps the chosen
        /// resolution.
        /// </summary>
        public override void CopyParametersFrom(ExportFilterBase filter)
        {
            base.CopyParametersFrom(filter);
            IBitmapExportFilter source = filter as IBitmapExportFilter;
            if (source != null)
            {
                bitmapSizeParameters.DPI = source.BitmapSizeParameters.DPI;
            }
        }
        /// <summary>
        /// Frames are produced strictly one after another: each callback is awaited before time
        /// advances, so the scene state it sees is the one set for that frame.
        /// </summary>
        protected async Task WriteAnimation(Func<Document, Scene, Task> frameCallback)
        {
            //Создание копии, в копии документа удаляются имеющиеся анимации, чтобы потом вручную эмулировать 
            //Прокручивание времени
            Document sourceCopy = RenderUtilities.CreateCopyForRender(Document, Container.Resolve<SerializationService>(), Container.Resolve<IDrawingProcessor>());
            IEnumerable<Scene> exportingScenes = null;
            // если сцена от одной до конца, создаем временную коллекцию из сцены
            // если это вся не временная коллекция из всех сцен
            if (ScenesRange == AnimationScenesRange.AllScenes)
            {
                exportingScenes = sourceCopy.Scenes;
            }
            else
            {
                // The current scene is found by its index in the original document, and the same
                // index picks its counterpart in the copy, so both documents must list scenes in
                // the same order.
                exportingScenes = new Scene[] { sourceCopy.Scenes[Document.Scenes.IndexOf(Scene)] };
            }
            //для расчета количества кадров расчитываем сколько мс проходит между кадрами
            FrameNumber = 0;
            // At 24 fps, 1000 / 24 = 41.67 rounds to 42 ms, so the real frame rate differs
            // slightly from Fps.
            int step = (int)Math.Round(1000.0 / Fps);
            foreach (var scene in exportingScenes)
            {
              
                // Only the scene's first timeline drives the time. With AutoReverse, both the
                // forward and the backward pass get frames, so the duration doubles.
                var timeline = scene.Timelines[0];
                int duration = timeline.GetEndTime();
                if (timeline.AutoReverse) duration = duration * 2;
                // The end time is included: a 1000 ms timeline at step 42 yields times 0, 42, ...
                // 966, which is 24 frames, while a 1008 ms timeline yields 25.
                for (int time = 0; time <= duration; time += step)
                {
                    // The scene is moved to the timeline's converted time, while Update below
                    // receives the running time itself.
                    int localTime = timeline.GetLocalTime(time);
                    //Расчитываем анимацию сцены
                    AnimationUtilities.MoveTo(timeline, localTime, Container.Resolve<IDrawingProcessor>());
                    //Эта строка на случай если связываниия не обновятся в потоке рендера
                    scene.Update(new ElementUpdateArgs(Container.Resolve<IDrawingProcessor>(), Container.Resolve<SerializationService>(), time));
                    await frameCallback(sourceCopy, scene);                    
                    // Counted after the callback, so during a callback FrameNumber is the
                    // zero-based index of that frame, and numbering continues across scenes.
                    FrameNumber++;
                }
            }
        }
        /// <summary>
        /// Gathers the timelines that start automatically and falls back to the first timeline when
        /// none does, so the result is not empty as long as the scene has a timeline.
        /// </summary>
        IList<SceneTimeline> CollectTimelines(Scene animatedScene)
        {
            List<SceneTimeline> timelines = animatedScene.Timelines.Where(t => t.AutoStart).ToList();
            if (timelines.Count == 0)
            {
                timelines.Add(animatedScene.Timelines[0]);
            }
            return timelines;
        }
        protected int FrameNumber { get; private set; }        
        /// <summary>
        /// The renderer is given 96 DPI together with the pixel size from BitmapSizeParameters; the
        /// chosen DPI is applied instead by the scale transform in DrawCurrentFrame.
        /// </summary>
        protected async Task RenderCurrentFrame(Stream stream, Scene animatedScene, Belrelio.Drawing.BitmapFormat bitmapFormat)
        {
           
            await Container.Resolve<IImageRenderer>().RenderImage(context =>
            {
                DrawCurrentFrame(context, animatedScene);
            }, stream, bitmapFormat, 96.0, BitmapSizeParameters.Width, BitmapSizeParameters.Height, GetIsTransparentBackgound());
            
         
        }
        protected void DrawCurrentFrame( IDrawingContext context, Scene animatedScene)
        {
            ExportBitmapSizeParameters dimensions = BitmapSizeParameters;

            double scale = dimensions.Scale;
            context.StartTransform(AffineTransform.CreateScaleTransform(new Vector2D(scale, scale)));
            AnimatorProjector.Instance.Draw(animatedScene, context, null, false);
            context.EndTransform();
            // The watermark is drawn after EndTransform, so it uses unscaled output pixels and
            // covers the whole bitmap.
            if (this.InsertWatermark)
            {
                Watermark.DrawWatermark(context, dimensions.Width, dimensions.Height);
            }
        }
    }
}
