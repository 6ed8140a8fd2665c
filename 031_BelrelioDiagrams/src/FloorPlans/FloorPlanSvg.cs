/*
 * Draws a named floor-plan symbol from SVG text inside the shape's box, scaled to Size and
 * optionally mirrored on either axis, with a text label placed at the right top. The SVG text is
 * fetched through FloorPlanLibrary, lightly edited, and stored in a static cache along with the
 * width and height read from its markup. A per-instance SvgPresenter renders that text. Its
 * default fill, stroke, stroke pattern and stroke width start from the shape's style, and
 * OnPropertyChanged keeps them in step. KeyList supplies a fixed set of symbol keys, and
 * GetSvgSize returns an aspect-preserving size for a key.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams.FloorPlans
{
    [StoredClass("FloorPlans.FloorPlanSvg")]
    public class FloorPlanSvg : TextBlockBase
    {
        public readonly static AutomatedPropertyKey SvgKeyPropertyKey = new AutomatedPropertyKey("");

        /// <summary>
        /// Shared by all instances and keyed by SvgKey. Entries are added on first use and never
        /// removed, so each key's text and size are fetched and parsed once per process.
        /// </summary>
        private static readonly Dictionary<string, SvgData> svgCache = new Dictionary<string, SvgData>();
        /// <summary>
        /// Owned by this instance and created in the constructor. DrawContent passes it the SVG
        /// text on every draw.
        /// </summary>
        private readonly SvgPresenter presenter;

        [AutomatedProperty]
        [UpdatesVisuals]
        public string SvgKey
        {
            get { return GetValue<string>(SvgKeyPropertyKey); }
            set { SetValue(SvgKeyPropertyKey, value); }
        }

        public readonly static AutomatedPropertyKey FlipXPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals]
        public bool FlipX
        {
            get { return GetValue<bool>(FlipXPropertyKey); }
            set { SetValue(FlipXPropertyKey, value); }
        }

        public readonly static AutomatedPropertyKey FlipYPropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
        [UpdatesVisuals]
        public bool FlipY
        {
            get { return GetValue<bool>(FlipYPropertyKey); }
            set { SetValue(FlipYPropertyKey, value); }
        }

        public FloorPlanSvg()
            : base()
        {
            TextPlacement = TextPlacement.RightTop;
            this.StyleName = "Solid shape";
            presenter = new();

            // Font defaults are fixed here, and nothing below changes them later.
            presenter.DefaultFontSize = 12;
            presenter.DefaultFontFamily = "Arial";
            presenter.DefaultIsBold = false;
            presenter.DefaultIsItalic = false;
            // Seeds the presenter with the current style values. OnPropertyChanged copies any
            // later change to these four.
            presenter.DefaultFill = Fill;
            presenter.DefaultStroke = Stroke;
            presenter.DefaultStrokePattern = StrokePattern;
            presenter.DefaultStrokeWidth = StrokeWidth;
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            // The base handler runs first. Only Fill, Stroke, StrokePattern and StrokeWidth are
            // mirrored into the presenter, and other property names pass through untouched.
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(Fill):
                    presenter.DefaultFill = Fill;
                    break;
                case nameof(Stroke):
                    presenter.DefaultStroke = Stroke;
                    break;
                case nameof(StrokePattern):
                    presenter.DefaultStrokePattern = StrokePattern;
                    break;
                case nameof(StrokeWidth):
                    presenter.DefaultStrokeWidth = StrokeWidth;
                    break;
            }
        }


        /// <summary>
        /// Cached result for one key: the edited SVG text and the width and height that DrawContent
        /// scales into Size.
        /// </summary>
        private class SvgData
        {
            public string Text { get; set; }
            public double Width { get; set; }
            public double Height { get; set; }
        }

        /// <summary>
        /// Finds the first occurrence of name and reads the digits that begin two characters after
        /// it, so text such as width="120" yields 120. Reading stops at the first non-digit, which
        /// drops any decimal part. If name is absent, the rounded default is returned. If no digit
        /// follows, int.Parse receives an empty string and throws FormatException.
        /// </summary>
        private static int ParseIntFromSvg(string text, string name, double defaultValue)
        {
            int startIndex = text.IndexOf(name);
            if (startIndex == -1)
                return (int)Math.Round(defaultValue);

            startIndex += name.Length + 2;
            int endIndex = startIndex;
            while (endIndex < text.Length && text[endIndex] >= '0' && text[endIndex] <= '9')
                endIndex++;

            return int.Parse(text.Substring(startIndex, endIndex - startIndex));
        }

        /// <summary>
        /// Returns the cached entry when one exists. Otherwise it loads the text, edits it, parses
        /// its size with a default of 1 on each axis, and stores the result. A missing width or
        /// height therefore treats the symbol as one unit along that axis, so the scale equals Size
        /// there.
        /// </summary>
        private static SvgData BuildSvgData(string key)
        {
            if (svgCache.ContainsKey(key))
                return svgCache[key];

            SvgData result = new SvgData();
            result.Text = GetSvgByKey(key);
            // Removes the fixed fill and stroke from a group tag written exactly in this form, so
            // that group no longer carries those values in its own markup. Any other spelling of
            // the tag is left as it is.
            result.Text = result.Text.Replace("g fill=\"#E0E0E0\" stroke=\"black\"", "g");
            result.Width = ParseIntFromSvg(result.Text, "width", 1);
            result.Height = ParseIntFromSvg(result.Text, "height", 1);
            svgCache[key] = result;
            return result;
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // The scale maps the SVG's own width and height onto Size per axis, e.g. a 100 by 50
            // symbol in a 200 by 100 shape scales by 2 on both axes.
            SvgData svgData = BuildSvgData(SvgKey);
            Vector2D translateFlip = Vector2D.Empty;
            Vector2D scaleFlip = Size.DivideComponents(new Vector2D(svgData.Width, svgData.Height));
            // Flipping negates that axis's scale and shifts by minus the full SVG extent. When the
            // shift is applied before the scale, SVG x from 0 to 100 in the example lands at 200
            // down to 0, inside the same box.
            if (FlipX)
            {
                scaleFlip.X *= -1;
                translateFlip.X = -svgData.Width;
            }
            if (FlipY)
            {
                scaleFlip.Y *= -1;
                translateFlip.Y = -svgData.Height;
            }

            // Drawing goes through a wrapping context so the transform applies to the presenter's
            // geometry. EndTransform follows Draw to close the transform started here.
            GeometryTransformDrawingContext innerContext = new(context);
            innerContext.StartTransform(AffineTransform.CreateTranslateTransform(translateFlip) *
                AffineTransform.CreateScaleTransform(scaleFlip));
            presenter.Draw(innerContext, svgData.Text);
            innerContext.EndTransform();
        }

        /// <summary>
        /// Every SVG text lookup goes through this one call, which BuildSvgData uses before
        /// caching.
        /// </summary>
        public static string GetSvgByKey(string key)
        {
            return FloorPlanLibrary.GetSvg(key);
        }

        /// <summary>
        /// Fits the symbol's aspect ratio into a square of maxSide: a 100 by 50 symbol with maxSide
        /// 40 gives zoom min(0.4, 0.8) = 0.4 and a size of 40 by 20, so the longer side equals
        /// maxSide. Width and Height are doubles, so the int maxSide divides without truncation.
        /// The call also fills the cache for the key.
        /// </summary>
        public static Vector2D GetSvgSize(string key, int maxSide)
        {
            SvgData svgData = BuildSvgData(key);
            double zoom = Math.Min(maxSide / svgData.Width, maxSide / svgData.Height);
            return new Vector2D(svgData.Width, svgData.Height) * zoom;
        }

        /// <summary>
        /// Built on the first access to KeyList and reused after that. Callers all receive this
        /// same mutable list instance, in the order the entries are added below.
        /// </summary>
        private static List<string> keyList;
        public static List<string> KeyList
        {
            get
            {
                if (keyList == null)
                {
                    keyList = new List<string>();
                    keyList.Add("2-Way corner");
                    keyList.Add("4-Way panel connection");
                    keyList.Add("Accessible sign");
                    keyList.Add("Adjustable bed");
                    keyList.Add("Basketball 3pt");
                    keyList.Add("Basketball key");
                    keyList.Add("Bath");
                    keyList.Add("Bathroom scale 1");
                    keyList.Add("Bidet");
                    keyList.Add("Chair");
                    keyList.Add("Chest");
                    keyList.Add("Chute");
                    keyList.Add("Circular dining table");
                    keyList.Add("Conference table 2");
                    keyList.Add("Conference table 3");
                    keyList.Add("Conference table");
                    keyList.Add("Corner bath");
                    keyList.Add("Corner countertop");
                    keyList.Add("Corner cut-out desk");
                    keyList.Add("Corner cut-out");
                    keyList.Add("Corner panel");
                    keyList.Add("Corner shower");
                    keyList.Add("Corner table");
                    keyList.Add("Couch");
                    keyList.Add("Counter work table");
                    keyList.Add("Cove counter");
                    keyList.Add("Cove ogee counter");
                    keyList.Add("Dessert table");
                    keyList.Add("Divided return stairs");
                    keyList.Add("Double compartment sink");
                    keyList.Add("Double dresser");
                    keyList.Add("Electric range with grill");
                    keyList.Add("Elevator");
                    keyList.Add("Escalator");
                    keyList.Add("Flat electric range");
                    keyList.Add("Floor lamp");
                    keyList.Add("Gas range");
                    keyList.Add("Grand piano");
                    keyList.Add("House plant");
                    keyList.Add("L shaped stairs");
                    keyList.Add("Left spiral stairs");
                    keyList.Add("Lounge chair");
                    keyList.Add("Loveseat 2");
                    keyList.Add("Loveseat 3");
                    keyList.Add("Loveseat");
                    keyList.Add("Nirses' Station Rounded");
                    keyList.Add("Oblong dining table");
                    keyList.Add("Ottoman");
                    keyList.Add("Oval bath");
                    keyList.Add("Oval dining table");
                    keyList.Add("Oven");
                    keyList.Add("Picnic table");
                    keyList.Add("Plate");
                    keyList.Add("Range hood");
                    keyList.Add("Reception deck");
                    keyList.Add("Recliner");
                    keyList.Add("Reed stool");
                    keyList.Add("Right spiral stairs");
                    keyList.Add("Round chair");
                    keyList.Add("Round drinking fountain");
                    keyList.Add("Rounded desk");
                    keyList.Add("Signle bed");
                    keyList.Add("Single compartment sink");
                    keyList.Add("Sink 2");
                    keyList.Add("Sink 3");
                    keyList.Add("Sink");
                    keyList.Add("Soccer field");
                    keyList.Add("Spinet piano");
                    keyList.Add("Square chair");
                    keyList.Add("Square table");
                    keyList.Add("Stage");
                    keyList.Add("Stool");
                    keyList.Add("Storage unit");
                    keyList.Add("Straight run stairs");
                    keyList.Add("Sweetheart table");
                    keyList.Add("Television");
                    keyList.Add("Toilet side");
                    keyList.Add("Toilet");
                    keyList.Add("Triple compartment corner sink");
                    keyList.Add("Triple compartment sink");
                    keyList.Add("Triple dresser");
                    keyList.Add("Washing Machine");
                    keyList.Add("Water cooler");
                    keyList.Add("White folding chair");
                    keyList.Add("Wide-U return flight stairs");
                    keyList.Add("Winding Stairs");
                    keyList.Add("Work table 45 degree");
                    keyList.Add("Work table corner");
                    keyList.Add("Z-shaped stairs");
                }
                return keyList;
            }
        }
    }
}
