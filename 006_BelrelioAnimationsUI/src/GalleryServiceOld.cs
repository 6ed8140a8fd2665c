/*
 * Builds the same two-group gallery as GalleryService: a Blank group with one code item that
 * creates a new document through CreateDocument, and a Samples group, here of 12 file items. Those
 * 12 match the tail of GalleryService's sample list in the same order, except that Balls is
 * absent. Each call returns a new list, and CreateDocument here is identical to GalleryService's,
 * so both produce the same blank document.
 */
using System.Collections.Generic;
using Belrelio.Drawing.UI;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// Holds no fields, so each call to GetGroups is independent.
    /// </summary>
    public class GalleryServiceOld : IGalleryService
    {
        public List<GalleryGroup> GetGroups()
        {
            List<GalleryGroup> result = new List<GalleryGroup>();

            result.Add(new GalleryGroup()
            {
                Title = "Blank",
                Items =
                {
                    new CodeGalleryItem<Document>()
                    {
                        // The delegate points to this class's own private CreateDocument, so
                        // changing the blank document here does not change GalleryService's.
                        Title = "New animation",
                        PreviewUrl="BlankAnimation",
                        CreateDocument = CreateDocument
                    },
                }
            });

            // As in GalleryService, PreviewUrl and FileUrl carry the same string in every sample,
            // and the title Banner is used for both BelrelioBanner and Banner.
            result.Add(new GalleryGroup()
            {
                Title = "Samples",
                Items =
                {
                    new FileGalleryItem()
                    {
                        Title = "Movement",
                        PreviewUrl = "Ball",
                        FileUrl = "Ball",
                    },
                    new FileGalleryItem()
                    {
                        Title = "Hour Glass Icon",
                        PreviewUrl="HourGlass",
                        FileUrl="HourGlass"
                    },
                    new FileGalleryItem()
                    {
                        Title = "Dolphin",
                        PreviewUrl="Dolphin",
                        FileUrl = "Dolphin",
                    },
                    new FileGalleryItem()
                    {
                        Title = "Banner",
                        PreviewUrl="BelrelioBanner",
                        FileUrl = "BelrelioBanner",
                    },
                    new FileGalleryItem()
                    {
                        Title = "Aquarium",
                        PreviewUrl = "Aquarium",
                        FileUrl = "Aquarium",
                    },
                    new FileGalleryItem()
                    {
                        Title = "Animatable Properties",
                        PreviewUrl="Diamond",
                        FileUrl = "Diamond"
                    },
                    new FileGalleryItem()
                    {
                        Title = "Gears",
                        PreviewUrl="Gears",
                        FileUrl = "Gears"
                    },
                    new FileGalleryItem()
                    {
                        Title = "Clip group",
                        PreviewUrl="Clip",
                        FileUrl = "Clip",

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
                        PreviewUrl="Smiley",
                        FileUrl = "Smiley"
                    },
                }
            });
            return result;
        }

        /// <summary>
        /// Creates a fresh document per call: one 1024 by 768 scene without grid or snapping, one
        /// layer and one auto-starting timeline.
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
            // Each element is added to its scene collection before being set as current, so the
            // current layer and timeline are ones the scene holds.
            scene.Elements.Add(layer);
            scene.CurrentLayer = layer;
            scene.Timelines.Add(timeline);
            scene.CurrentTimeline = timeline;
            // The scene joins the document only once it is fully set up.
            document.Scenes.Add(scene);
            return document;
        }
    }
}
