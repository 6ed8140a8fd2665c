/*
 * Describes a serializable line-end decoration that draws up to two symbols at a line's endpoint.
 * Each symbol is built by CreateSymbolGeometry in a 0..100 box, with its tip at (100, 50) and its
 * base centre at (0, 50). Draw maps that box onto the endpoint with an affine transform. The
 * secondary symbol is placed directly behind the primary one. Every setter runs CheckIsNotSealed
 * before assigning. Equals compares all five stored values, and the hash uses only Symbol, which
 * equal instances always share.
 */
using Belrelio.Serialization;
using System;
using System.ComponentModel;

namespace Belrelio.Drawing
{
    [StoredClass("SymbolLineCap")]
    public class SymbolLineCap : DrawingLineCap
    {
        private LineCapSymbol symbol;
        private LineCapSymbol secondarySymbol;
        private bool contrastFill;

        public SymbolLineCap() { }
        public SymbolLineCap(LineCapSymbol symbol, bool contrastFill, double size)
        {
            this.Symbol = symbol;
            this.ContrastFill = contrastFill;
            this.Size = size;
        }

        [StoredProperty()]
        [DefaultValue(LineCapSymbol.None)]
        public LineCapSymbol Symbol
        {
            get { return this.symbol; }
            set
            {
                this.CheckIsNotSealed();
                if (this.symbol != value)
                {
                    this.symbol = value;
                }
            }
        }

        [StoredProperty()]
        [DefaultValue(LineCapSymbol.None)]
        public LineCapSymbol SecondarySymbol
        {
            get { return this.secondarySymbol; }
            set
            {
                this.CheckIsNotSealed();
                if (this.secondarySymbol != value)
                {
                    this.secondarySymbol = value;
                }
            }
        }

        [StoredProperty()]
        [DefaultValue(false)]
        public bool ContrastFill
        {
            get { return this.contrastFill; }
            set
            {
                this.CheckIsNotSealed();
                if (this.contrastFill != value)
                {
                    this.contrastFill = value;
                }
            }
        }

        public override Sealable Clone()
        {
            // Copies Size, Ratio and all three symbol settings into a new instance through the
            // property setters.
            return new SymbolLineCap() { Size = this.Size, Symbol = this.Symbol, SecondarySymbol = this.SecondarySymbol, ContrastFill = this.ContrastFill, Ratio = this.Ratio };
        }

        /// <summary>
        /// angle is in degrees. The transform maps (100, 50) to location, (0, 50) to a point
        /// Size·Ratio back along the line, and (0, 100) to Size/2 sideways from that point. The
        /// symbol is therefore Size·Ratio long and Size wide. Example: Size 10 and Ratio 1.5 give a
        /// cap 15 long and 10 wide.
        /// </summary>
        public override void Draw(IDrawingContext context, Vector2D location, double angle, FillPattern fill, double strokeThickness)
        {
            if (this.Symbol != LineCapSymbol.None)
            {
                var geom = TransformGeometryBuider.Transform(AffineTransform.CreateByPoints(new Vector2D(100, 50), new Vector2D(0, 50), new Vector2D(0, 100), location, location - Vector2D.FromPolar(Size * Ratio, angle.ConvertToRadians()), location - Vector2D.FromPolar(Size * Ratio, angle.ConvertToRadians()) + Vector2D.FromPolar(Size / 2, (angle + 90).ConvertToRadians())), CreateSymbolGeometry(symbol, Size, Ratio));
                // With ContrastFill, the symbol is filled white and outlined in the line's fill;
                // otherwise both use the line's fill. The outline uses the line's stroke
                // thickness.
                context.DrawGeometry(geom, this.ContrastFill ? FillPattern.White : fill, new Pen(fill, strokeThickness, LinePattern.Solid, 0, StrokeCap.Round, StrokeJoin.Round));
            }
            // The secondary symbol is checked separately from the primary and uses the same size.
            // Its tip is at secondLoc, the primary's base, so the two sit back to back along the
            // line.
            if (this.SecondarySymbol != LineCapSymbol.None)
            {
                var secondLoc = (location - Vector2D.FromPolar(Size * Ratio, angle.ConvertToRadians()));
                var secondGeom = TransformGeometryBuider.Transform(AffineTransform.CreateByPoints(new Vector2D(100, 50), new Vector2D(0, 50), new Vector2D(0, 100), secondLoc, secondLoc - Vector2D.FromPolar(Size * Ratio, angle.ConvertToRadians()), secondLoc - Vector2D.FromPolar(Size * Ratio, angle.ConvertToRadians()) + Vector2D.FromPolar(Size / 2, (angle + 90).ConvertToRadians())), CreateSymbolGeometry(SecondarySymbol, Size, Ratio));
                context.DrawGeometry(secondGeom, this.ContrastFill ? FillPattern.White : fill, new Pen(fill, strokeThickness, LinePattern.Solid, 0, StrokeCap.Round, StrokeJoin.Round));
            }
        }

        public override bool Equals(object obj)
        {
            if (obj is SymbolLineCap lc)
                return lc.Symbol == this.Symbol && lc.SecondarySymbol == this.SecondarySymbol && lc.Size == this.Size && lc.Ratio == this.Ratio && lc.ContrastFill == this.ContrastFill;
            else
                return false;
        }

        /// <summary>
        /// Hashing only Symbol still agrees with Equals, because equal caps have equal symbols.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Symbol.GetHashCode();
        }

        /// <summary>
        /// Returns null for None and throws for any symbol without a case. Shapes are given in the
        /// 0..100 box. In Parse, size only scales the radius of A commands, and none of these paths
        /// contain one, so the coordinates stay in box units and Draw does the scaling. Composite
        /// symbols are groups with the even-odd fill rule. Fork has no Z, so it stays open and
        /// retraces its prongs.
        /// </summary>
        public static DrawingGeometry CreateSymbolGeometry(LineCapSymbol symbol, double size, double ratio)
        {
            switch (symbol)
            {
                case LineCapSymbol.None:
                    return null;
                case LineCapSymbol.Arrow1:
                    return Parse(size, "M 0,0 L 100,50 L 0,100 L 50,50 Z");
                case LineCapSymbol.Arrow2:
                    return Parse(size, "M 0,0 L 100,50 L 0,100 Z");
                case LineCapSymbol.Arrow3:
                    return Parse(size, "M 0,0 L 100,50 L 0,100 L 100,50 Z");
                case LineCapSymbol.Arrow4:
                    return Parse(size, "M 0,0 L 100,50 L 0,100 L 30,50 Z");
                case LineCapSymbol.Arrow5:
                    return Parse(size, "M 25,0 L 100,50 L 25,100 L 0,50 Z");
                case LineCapSymbol.Circle:
                    return DrawingPathUtilities.ConvertEllipseToPath(new Vector2D(0, 0), new Vector2D(100, 100));
                case LineCapSymbol.Strikethrough:
                    return Parse(size, "M 20,20 L 80,80 Z");
                case LineCapSymbol.DoubleStrikethrough:
                    var g1 = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
                    g1.Add(Parse(size, "M 10,20 L 70,80 Z"));
                    g1.Add(Parse(size, "M 30,20 L 90,80 Z"));
                    return g1;
                case LineCapSymbol.Cross:
                    var g2 = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
                    g2.Add(Parse(size, "M 20,20 L 80,80 Z"));
                    g2.Add(Parse(size, "M 80,20 L 20,80 Z"));
                    return g2;
                case LineCapSymbol.Fork:
                    return Parse(size, "M 0,50 L 100,50 L 0,50 L 100,0 L 0,50 L 100,100 L 0,50");
                case LineCapSymbol.Diamond:
                    return Parse(size, "M 50,0 L 100,50 L 50,100 L 0,50 Z");
                case LineCapSymbol.Triangle:
                    return Parse(size, "M 0,50 L 100,0 L 100,100 L 0,50 Z");
                case LineCapSymbol.Square:
                    return Parse(size, "M 0,0 L 100,0 L 100,100 L 0,100 Z");
                case LineCapSymbol.Dash:
                    return DrawingPathUtilities.ConvertLineToPath(new Vector2D(50, 10), new Vector2D(50, 90));
                case LineCapSymbol.DoubleDash:
                    var g3 = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
                    g3.Add(DrawingPathUtilities.ConvertLineToPath(new Vector2D(40, 10), new Vector2D(40, 90)));
                    g3.Add(DrawingPathUtilities.ConvertLineToPath(new Vector2D(60, 10), new Vector2D(60, 90)));
                    return g3;
                case LineCapSymbol.TripleDash:
                    var g4 = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
                    g4.Add(DrawingPathUtilities.ConvertLineToPath(new Vector2D(30, 10), new Vector2D(30, 90)));
                    g4.Add(DrawingPathUtilities.ConvertLineToPath(new Vector2D(50, 10), new Vector2D(50, 90)));
                    g4.Add(DrawingPathUtilities.ConvertLineToPath(new Vector2D(70, 10), new Vector2D(70, 90)));
                    return g4;
                case LineCapSymbol.DoubleArrow:
                    var g5 = new DrawingGeometryGroup(DrawingFillRule.EvenOdd);
                    g5.Add(Parse(size, "M 0,0 L 50,50 L 0,100 L 50,50 Z"));
                    g5.Add(Parse(size, "M 50,0 L 100,50 L 50,100 L 100,50 Z"));
                    return g5;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Expects "x,y" with no spaces. Each part goes through double.Parse, which follows the
        /// current culture.
        /// </summary>
        private static Vector2D ParsePoint(string s)
        {
            var parts = s.Split(new[] { ',' });
            return new Vector2D(double.Parse(parts[0]), double.Parse(parts[1]));
        }

        /// <summary>
        /// Reads space-separated tokens. M sets the start point, L adds a line, and A adds an arc
        /// whose radius is scaled by size/100, followed by a rotation, two integer flags and an end
        /// point. Z closes the path and stops parsing, so any later tokens are ignored. Example: "M
        /// 0,0 L 100,50 L 0,100 Z" becomes a closed, filled triangle starting at (0, 0).
        /// </summary>
        private static DrawingPathGeometry Parse(double size, string path)
        {
            var result = new DrawingPathGeometry() { IsFilled = true };
            var parts = path.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int i = 0;
            while (i < parts.Length)
            {
                // Any other token is consumed as a command that does nothing, so it is simply
                // skipped.
                string cmd = parts[i++];
                if (cmd == "M")
                {
                    result.StartPoint = ParsePoint(parts[i++]);
                }
                else if (cmd == "L")
                {
                    result.AddLine(ParsePoint(parts[i++]));
                }
                else if (cmd == "Z")
                {
                    result.IsClosed = true;
                    break;
                }
                else if (cmd == "A")
                {
                    result.AddArc(ParsePoint(parts[i++]) * size / 100, double.Parse(parts[i++]), int.Parse(parts[i++]), int.Parse(parts[i++]), ParsePoint(parts[i++]));
                }
            }
            return result;
        }
    }
}
