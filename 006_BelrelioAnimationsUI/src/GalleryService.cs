/*
 * Supplies the start gallery. GetGroups builds a fresh list of two groups on every call: a Blank
 * group whose single code item produces a new document through CreateDocument, and a Samples group
 * of 25 file items. The code item holds CreateDocument as a delegate, so no document is built
 * until the gallery invokes it, and each invocation yields an independent document. Sample items
 * carry only name strings in FileUrl and PreviewUrl, and nothing here loads them.
 */
using System.Collections.Generic;
using Belrelio.Drawing.UI;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// Implements IGalleryService with no fields, so instances hold no state and calls do not
    /// affect one another.
    /// </summary>
    public class GalleryService : IGalleryService
    {
        /// <summary>
        /// Returns a new list each time, so a caller may modify it without affecting later calls;
        /// groups keep the order they are added in, with Blank first.
        /// </summary>
        public List<GalleryGroup> GetGroups()
        {
            List<GalleryGroup> result = new List<GalleryGroup>();

            // Items = { ... } is a collection initializer: it calls Add on the Items collection
            // the GalleryGroup already holds instead of assigning a new one, so Items must be
            // non-null when the initializer runs.
            result.Add(new GalleryGroup()
            {
                Title = "Blank",
                Items =
                {
                    new CodeGalleryItem<Document>()
                    {
                        // CreateDocument is assigned as a method group, so the item stores a
                        // delegate to the private method rather than a built document; this item
                        // sets PreviewUrl but no FileUrl.
                        Title = "New animation",
                        PreviewUrl="BlankAnimation",
                        CreateDocument = CreateDocument
                    },
                }
            });

            // Samples holds 25 FileGalleryItem entries in a fixed order that the list keeps; in
            // every one of them PreviewUrl and FileUrl are the same string.
            result.Add(new GalleryGroup()
            {
                Title = "Samples",
                Items =
                {
                    new FileGalleryItem()
                    {
                        // Titles are not unique: Sequence keyframes is used for both Sequence and
                        // Sequence_small, and Banner for both BelrelioBanner and Banner, so only
                        // the URL strings tell those entries apart.
                        Title = "Logo",
                        PreviewUrl = "Logo",
                        FileUrl = "Logo",
                    },
                    new FileGalleryItem()
                    {
                        Title = "Circus",
                        PreviewUrl="Circus",
                        FileUrl="Circus"
                    },
                    new FileGalleryItem()
                    {
                        Title = "Hand-writing emulation",
                        PreviewUrl="Handwriting",
                        FileUrl = "Handwriting",
                    },
                    new FileGalleryItem()
                    {
                        Title = "Helicopter",
                        PreviewUrl="Helicopter",
                        FileUrl = "Helicopter",
                    },
                    new FileGalleryItem()
                    {
                        Title = "Running cat (sprite groups)",
                        PreviewUrl = "Running_cat",
                        FileUrl = "Running_cat",
                    },
                    new FileGalleryItem()
                    {
                        Title = "Weather icon",
                        PreviewUrl="Weather",
                        FileUrl = "Weather"
                    },
                    new FileGalleryItem()
                    {
                        Title = "Run and jump (sprite groups)",
                        PreviewUrl="Running_man",
                        FileUrl = "Running_man"
                    },
                    new FileGalleryItem()
                    {
                        Title = "Motion paths",
                        PreviewUrl="Pathmotion",
                        FileUrl = "Pathmotion",

                    },
                    new FileGalleryItem()
                    {
                        Title = "Playback actions",
                        PreviewUrl = "Playback_controls",
                        FileUrl = "Playback_controls",
                    },
                    new FileGalleryItem()
                    {
                        Title = "Scenes actions",
                        PreviewUrl = "Scenes",
                        FileUrl = "Scenes",

                    },
                    new FileGalleryItem()
                    {
                        Title = "Sequence keyframes",
                        PreviewUrl = "Sequence",
                        FileUrl = "Sequence",
                    },
                    new FileGalleryItem()
                    {
                        Title = "Sequence keyframes",
                        PreviewUrl = "Sequence_small",
                        FileUrl = "Sequence_small",
                    },
                    new FileGalleryItem()
                    {
                        Title = "Movement",
                        PreviewUrl="Ball",
                        FileUrl = "Ball"
                    },
                    new FileGalleryItem()
                    {
                        Title = "Hour Glass Icon",
                        PreviewUrl="HourGlass",
                        FileUrl = "HourGlass"
                    },
                    new FileGalleryItem()
                    {
                        Title = "Dolphin",
                        PreviewUrl="Dolphin",
                        FileUrl="Dolphin"
                    },
                    new FileGalleryItem()
                    {
                        Title = "Balls",
                        PreviewUrl="Balls",
                        FileUrl = "Balls"
                    },
                    new FileGalleryItem()
                    {
                        Title = "Banner",
                        PreviewUrl = "BelrelioBanner",
                        FileUrl = "BelrelioBanner",
                    },
                    new FileGalleryItem()
                    {
                        Title = "Aquarium",
                        PreviewUrl="Aquarium",
                        FileUrl = "Aquarium",
                    },
                    new FileGalleryItem()
                    {
                        Title = "Animatable Properties",
                        PreviewUrl = "Diamond",
                        FileUrl = "Diamond"
                    },
                    new FileGalleryItem()
                    {
                        Title = "Gears",
                        PreviewUrl = "Gears",
                        FileUrl = "Gears",
                    },
                    new FileGalleryItem()
                    {
                        Title = "Clip group",
                        PreviewUrl="Clip",
                        FileUrl="Clip"
                    },
                    new FileGalleryItem()
                    {
                        Title = "Banner",
                        PreviewUrl = "Banner",
                        FileUrl = "Banner",
                    },
                    new FileGalleryItem()
                    {
                        Title = "Chicken",
                        PreviewUrl = "Chicken",
                        FileUrl = "Chicken",
                    },
                    new FileGalleryItem()
                    {
                        Title = "Worm",
                        PreviewUrl="Worm",
                        FileUrl="Worm"
                    },
                    new FileGalleryItem()
                    {
                        Title = "Smiley",
                        PreviewUrl = "Smiley",
                        FileUrl = "Smiley",
                    },
                }
            });
            // The result always holds exactly these two groups.
            return result;
        }

        /// <summary>
        /// Builds the blank document from scratch on every call: one 1024 by 768 scene with grid
        /// display and snapping off, holding one layer and one auto-starting timeline.
        /// </summary>
        private Document CreateDocument()
        {
            Document document = new Document();
                        
            var scene = new Scene()
            {
                Name = "Scene 1",
                Width = 1024,
                Height = 768,
                SnapToGrid = false,
                ShowGrid = false
            };
            Layer layer = new Layer {Name = "Layer 1"};
            SceneTimeline timeline = new SceneTimeline { Name = "Main Timeline", AutoStart = true };
            // The layer is added to the scene's Elements and also made CurrentLayer, so the
            // current layer is one the scene contains; the timeline gets the same treatment with
            // Timelines and CurrentTimeline.
            scene.Elements.Add(layer);
            scene.CurrentLayer = layer;
            scene.Timelines.Add(timeline);
            scene.CurrentTimeline = timeline;
            // The scene is attached to the document last, after its layer and timeline are in
            // place, so the returned document has exactly one fully set-up scene.
            document.Scenes.Add(scene);
            return document;
        }
    }
}
