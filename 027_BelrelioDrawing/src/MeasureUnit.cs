/*
 * Describes a length unit by name, short name and Ratio, the number of pixels in one unit, with
 * predefined units built on 96 pixels per inch. Conversion multiplies by the source Ratio and
 * divides by the target's, so values pass through pixels. ByName and ByShortName search AllUnits,
 * while StandardUnits is a shorter list of the same instances in another order.
 */
using Belrelio.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Belrelio.Drawing
{
    [Serializer(typeof(MeasureUnitSerializer))]
    [StoredClass("MeasureUnit")]
    public class MeasureUnit
    {
        public MeasureUnit(string name, string shortName, double ratio)
        {
            Name = name;
            ShortName = shortName;
            Ratio = ratio;
        }

        public string Name { get; private set; }
        public string LocalizedName
        {
            get
            {
                return LocalizationManager.GetString("MeasureUnit", Name, Name);
            }
        }

        public string ShortName { get; private set; }
        public string LocalizedShortName
        {
            get
            {
                return LocalizationManager.GetString("MeasureUnit", ShortName, ShortName);
            }
        }

        public double Ratio { get; private set; }

        /// <summary>
        /// Ratios computed below start from this value. For example, Millimeter is 96 / 25.4 ≈ 3.78
        /// pixels, Foot is 96 × 12 = 1152, and Point is 96 / 72 ≈ 1.33.
        /// </summary>
        private const double pixelInInch = 96.0;

        /// <summary>
        /// Unnamed unit with ratio 1 that ByName returns for a blank name. It is not in AllUnits,
        /// so ByShortName("") returns null.
        /// </summary>
        public static readonly MeasureUnit DefaultUnit = new MeasureUnit("", "", 1);
        public static readonly MeasureUnit Pixel = new MeasureUnit("Pixel", "px", 1);

        public static readonly MeasureUnit Millimeter = new MeasureUnit("Millimeter", "mm", pixelInInch / 25.4);
        public static readonly MeasureUnit Centimeter = new MeasureUnit("Centimeter", "cm", pixelInInch / 2.54);
        public static readonly MeasureUnit Meter = new MeasureUnit("Meter", "m", pixelInInch / 0.0254);
        public static readonly MeasureUnit Kilometer = new MeasureUnit("Kilometer", "km", pixelInInch / 0.0000254);

        public static readonly MeasureUnit Inch = new MeasureUnit("Inch", "in", pixelInInch);
        public static readonly MeasureUnit Foot = new MeasureUnit("Foot", "ft", pixelInInch * 12);
        public static readonly MeasureUnit Yard = new MeasureUnit("Yard", "yd", pixelInInch * 36);
        public static readonly MeasureUnit Mile = new MeasureUnit("Mile", "mi", pixelInInch * 63360);

        public static readonly MeasureUnit Point = new MeasureUnit("Point", "pt", pixelInInch / 72.0);
        public static readonly MeasureUnit Picas = new MeasureUnit("Picas", "pc", pixelInInch / 6.0);

        /// <summary>
        /// Цицера
        /// </summary>
        public static readonly MeasureUnit Cirero = new MeasureUnit("Cirero", "cr", 17.051968512000002);

        private static ReadOnlyCollection<MeasureUnit> standardUnits;
        public static ReadOnlyCollection<MeasureUnit> StandardUnits
        {
            get
            {
                // Built on first read and then cached; later reads return the same read-only
                // collection, which has Pixel last.
                if (standardUnits == null)
                {
                    var temp = new List<MeasureUnit>()
                    {
                        Millimeter,
                        Centimeter,
                        Meter,
                        Inch,
                        Foot,
                        Yard,
                        Pixel
                    };
                    standardUnits = new ReadOnlyCollection<MeasureUnit>(temp);
                }
                return standardUnits;
            }
        }

        private static ReadOnlyCollection<MeasureUnit> allUnits;
        public static ReadOnlyCollection<MeasureUnit> AllUnits
        {
            get
            {
                // Uses the same caching as StandardUnits. This list also feeds both lookup
                // methods, and its short names are all distinct, so order does not decide a match.
                if (allUnits == null)
                {
                    var temp = new List<MeasureUnit>()
                    {
                        Pixel,
                        Millimeter,
                        Centimeter,
                        Meter,
                        Kilometer,
                        Inch,
                        Foot,
                        Yard,
                        Mile,
                        Point,
                        Picas,
                        Cirero
                    };
                    allUnits = new ReadOnlyCollection<MeasureUnit>(temp);
                }
                return allUnits;
            }
        }

        public static MeasureUnit ByShortName(string shortName)
        {
            // Uses an exact, case-sensitive comparison; an unknown or null short name gives null.
            return AllUnits.FirstOrDefault(unit => unit.ShortName == shortName);
        }

        public static MeasureUnit ByName(string name)
        {
            // When name.IsNullOrWhiteSpace() holds, DefaultUnit is returned; any other unknown
            // name falls through to null.
            if (name.IsNullOrWhiteSpace())
            {
                return DefaultUnit;
            }
            return AllUnits.FirstOrDefault(unit => unit.Name == name);
        }

        public double ConvertTo(MeasureUnit toUnit, double value)
        {
            // Value times Ratio gives pixels, and dividing by the target Ratio gives target units.
            // For example, 10 mm to inches is 10 × 3.7795 / 96 ≈ 0.3937.
            return value * Ratio / toUnit.Ratio;
        }
        public static double ConvertTo(MeasureUnit fromUnit, MeasureUnit toUnit, double fromValue)
        {
            // Static form of the same formula, with fromUnit in place of this.
            return fromValue * fromUnit.Ratio / toUnit.Ratio;
        }
    }
}
