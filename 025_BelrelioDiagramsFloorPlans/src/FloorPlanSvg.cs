/*
 * Draws an SVG symbol from a zip library, chosen by SvgKey and scaled to the shape's size. Each
 * key's SVG text and its width and height are loaded once and then served from a static cache that
 * all instances share. Each shape owns an SvgPresenter. The constructor fills the presenter's
 * defaults from the shape's style, and OnPropertyChanged copies later changes to Fill, Stroke,
 * StrokePattern and StrokeWidth into it. KeyList gives the built-in key names, and GetSvgSize fits
 * a symbol's size within a given side.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Belrelio.Diagrams.Properties;
using Belrelio.Drawing;
using Belrelio.Framework;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans {
  [StoredClass("FloorPlans.FloorPlanSvg")]
  public class FloorPlanSvg : TextBlockBase {
    public FloorPlanSvg() {
      TextPlacement = TextPlacement.Center;
      StyleName = "Solid shape";
      // The style values copied here are the ones current when the constructor runs; after that,
      // only OnPropertyChanged keeps them in sync.
      presenter = new SvgPresenter {
        DefaultFontSize = 12,
        DefaultFontFamily = "Arial",
        DefaultIsBold = false,
        DefaultIsItalic = false,
        DefaultFill = Fill,
        DefaultStroke = Stroke,
        DefaultStrokePattern = StrokePattern,
        DefaultStrokeWidth = StrokeWidth
      };
    }

    private readonly SvgPresenter presenter;
    /// <summary>
    /// The cache is static, so the first load of a key is reused by every shape and by GetSvgSize.
    /// </summary>
    private static readonly Dictionary<string, SvgData> svgCache = new Dictionary<string, SvgData>();

    private class SvgData {
      public string Text {get;set;}
      public double Width {get;set;}
      public double Height {get;set;}
    }

    protected override void OnPropertyChanged(PropertyChangedEventArgs args) {
      switch(args.PropertyName) {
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
    /// The method takes the first match of the name and skips it plus two characters, for the `="`
    /// part. It then reads the run of digits, so width="120.5" gives 120. If the name is missing,
    /// it returns the rounded default. If no digit follows, int.Parse throws FormatException.
    /// </summary>
    private static int ParseIntFromSvg(string text, string name, double defaultValue) {
      int i = text.IndexOf(name);
      if (i == -1) return (int) Math.Round(defaultValue);
      i += name.Length + 2;
      int j = i;
      while(j < text.Length && text[j] >= '0' && text[j] <= '9') j++;
      return int.Parse(text.Substring(i, j - i));
    }
    private static SvgData BuildSvgData(string key) {
      if (svgCache.ContainsKey(key)) return svgCache[key];
      SvgData result = new SvgData();
      result.Text = GetSvgByKey(key);
      // This strips the fixed fill and stroke from that exact group tag. The text is otherwise
      // passed to the presenter unchanged.
      result.Text = result.Text.Replace("g fill=\"#E0E0E0\" stroke=\"black\"", "g");
      // A missing width or height defaults to 1, which keeps the divisions in DrawContent and
      // GetSvgSize from dividing by zero.
      result.Width = ParseIntFromSvg(result.Text, "width", 1);
      result.Height = ParseIntFromSvg(result.Text, "height", 1);
      svgCache[key] = result;
      return result;
    }

    public static readonly AutomatedPropertyKey SvgKeyPropertyKey = new AutomatedPropertyKey("");

    [AutomatedProperty, UpdatesVisuals]
    public string SvgKey {
      get {return (string) GetValue(SvgKeyPropertyKey);}
      set {SetValue(SvgKeyPropertyKey, value);}
    }
    protected override void DrawContent(IDrawingContext context) {
      SvgData data = BuildSvgData(SvgKey);
      // The scale is worked out per axis, so a 100 by 50 symbol in a 200 by 200 shape is scaled by
      // (2, 4) and does not keep its aspect ratio.
      presenter.Draw(new DrawingContextTranslatorWrapper(context
        , new ScaleDrawingContextTranslator(Size.DivideComponents(new Vector2D(data.Width, data.Height)))), data.Text);
    }
    public static string GetSvgByKey(string key) {
      // Keys are file names inside Library.zip, given without the .svg extension.
      return ResourceHelper.LoadFileFromZipArchive("Library.zip", key + ".svg");
    }
    public static Vector2D GetSvgSize(string key, int maxSide) {
      SvgData data = BuildSvgData(key);
      // The symbol keeps its aspect ratio and its longer side becomes maxSide. For 100 by 50 with
      // maxSide 64, k = 0.64, which gives 64 by 32.
      double k = Math.Min(maxSide/data.Width, maxSide/data.Height);
      return new Vector2D(data.Width, data.Height)*k;
    }
    public static List<string> KeyList {
      get {
        // The list is built on first access and the same mutable instance is returned each time
        // afterwards.
        if (keyList == null) {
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
    private static List<string> keyList;
  }
}
