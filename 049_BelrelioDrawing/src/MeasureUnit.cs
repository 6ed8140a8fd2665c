namespace Belrelio.Drawing
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Belrelio.Serialization;

    /// <summary>
    /// Directly represents a measure unit.
    /// </summary>
    [Serializer(typeof(MeasureUnitSerializer))]
    [StoredClass("MeasureUnit")]
    public class MeasureUnit
    {
        /// <summary>
        /// Pixels per inch.
        /// </summary>
        const double pixelInInch = 96;

        /// <summary>
        /// Gets default unit.
        /// </summary>
        /// <value>Default unit.</value>
        public static readonly MeasureUnit DefaultUnit = new MeasureUnit(string.Empty, string.Empty, 1);

        /// <summary>
        /// Gets pixel unit.
        /// </summary>
        /// <value>Pixel.</value>
        public static readonly MeasureUnit Pixel = new MeasureUnit("Pixel", "px", 1);

        /// <summary>
        /// Gets millimeter unit.
        /// </summary>
        /// <value>Millimeter.</value>
        public static readonly MeasureUnit Millimeter = new MeasureUnit("Millimeter", "mm", pixelInInch / 25.4);

        /// <summary>
        /// Gets centimeter unit.
        /// </summary>
        /// <value>Centimeter.</value>
        public static readonly MeasureUnit Centimeter = new MeasureUnit("Centimeter", "cm", pixelInInch / 2.54);

        /// <summary>
        /// Gets meter unit.
        /// </summary>
        /// <value>Meter.</value>
        public static readonly MeasureUnit Meter = new MeasureUnit("Meter", "m", pixelInInch / 2.54 * 100);

        /// <summary>
        /// Gets kilometer unit.
        /// </summary>
        /// <value>Kilometer.</value>
        public static readonly MeasureUnit Kilometer = new MeasureUnit("Kilometer", "km", pixelInInch / 2.54 * 100000);

        /// <summary>
        /// Gets inch unit.
        /// </summary>
        /// <value>Inch.</value>
        public static readonly MeasureUnit Inch = new MeasureUnit("Inch", "in", pixelInInch);

        /// <summary>
        /// Gets foot unit.
        /// </summary>
        /// <value>Foot.</value>
        public static readonly MeasureUnit Foot = new MeasureUnit("Foot", "ft", pixelInInch * 12);

        /// <summary>
        /// Gets yard unit.
        /// </summary>
        /// <value>Yard.</value>
        public static readonly MeasureUnit Yard = new MeasureUnit("Yard", "yd", pixelInInch * 12 * 3);

        /// <summary>
        /// Gets mile unit.
        /// </summary>
        /// <value>Mile.</value>
        public static readonly MeasureUnit Mile = new MeasureUnit("Mile", "mi", pixelInInch * 12 * 3 * 1760);

        /// <summary>
        /// Gets point unit.
        /// </summary>
        /// <value>Point.</value>
        public static readonly MeasureUnit Point = new MeasureUnit("Point", "pt", pixelInInch * 1 / 72);

        /// <summary>
        /// Gets picas unit.
        /// </summary>
        /// <value>Picas.</value>
        public static readonly MeasureUnit Picas = new MeasureUnit("Picas", "pc", pixelInInch * 1 / 72 * 12);

        /// <summary>
        /// Gets Cirero unit.
        /// </summary>
        /// <value>Cirero.</value>
        public static readonly MeasureUnit Cirero = new MeasureUnit("Cirero", "cr", 17.051968512000002);

        /// <summary>
        /// Standard units.
        /// </summary>
        private static ReadOnlyCollection<MeasureUnit>? standardUnits;

        /// <summary>
        /// All units.
        /// </summary>
        private static ReadOnlyCollection<MeasureUnit>? allUnits;

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureUnit"/> class.
        /// </summary>
        /// <param name="name">Name of a unit.</param>
        /// <param name="shortName">Unit string description.</param>
        /// <param name="ratio">How much pixels in a single unit.</param>
        public MeasureUnit(string name, string shortName, double ratio)
        {
            // Ratio is the number of pixels in one unit, at 96 pixels per inch. For example,
            // Millimeter is 96 / 25.4 ≈ 3.7795 and Foot is 96 * 12 = 1152.
            this.Name = name;
            this.ShortName = shortName;
            this.Ratio = ratio;
        }

        /// <summary>
        /// Gets name of a unit.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets localized name.
        /// </summary>
        public string LocalizedName => LocalizationService.Current.GetString(
                    nameof(MeasureUnit), this.Name, this.Name);

        /// <summary>
        /// Gets unit short name.
        /// </summary>
        public string ShortName { get; private set; }

        /// <summary>
        /// Gets localized short name.
        /// </summary>
        public string LocalizedShortName => LocalizationService.Current.GetString(
                    nameof(MeasureUnit), this.ShortName, this.ShortName);

        /// <summary>
        /// Gets ratio.
        /// </summary>
        public double Ratio { get; private set; }

        /// <summary>
        /// Gets standard units.
        /// </summary>
        /// <value>Standard units.</value>
        public static ReadOnlyCollection<MeasureUnit> StandardUnits
        {
            // Built on first read and cached afterwards. The list is a shorter picker set than
            // AllUnits and leaves out Kilometer, Mile, Point, Picas and Cirero.
            get
            {
                // There is no locking. Concurrent first reads may each build a list, but every
                // list holds the same static instances, so any of them is equivalent.
                if (standardUnits == null)
                {
                    // The entry order here is the order callers see. It differs from AllUnits:
                    // Pixel comes last here but first there.
                    standardUnits = new ReadOnlyCollection<MeasureUnit>(new List<MeasureUnit>
                    {
                        Millimeter,
                        Centimeter,
                        Meter,
                        Inch,
                        Foot,
                        Yard,
                        Pixel,
                    });
                }

                // The same cached collection is returned on every later call.
                return standardUnits;
            }
        }

        /// <summary>
        /// Gets all units.
        /// </summary>
        /// <value>All units.</value>
        public static ReadOnlyCollection<MeasureUnit> AllUnits
        {
            // This is the lookup source for ByName and ByShortName. A unit that is not listed here
            // cannot be found by name, and so cannot be read back by MeasureUnitSerializer.
            get
            {
                // This uses the same unlocked lazy build as StandardUnits. Any racing builds
                // produce equivalent lists.
                if (allUnits == null)
                {
                    allUnits = new ReadOnlyCollection<MeasureUnit>(new List<MeasureUnit>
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
                        Cirero,
                    });
                }

                return allUnits;
            }
        }

        /// <summary>
        /// Finds a measurement unit by short name.
        /// </summary>
        /// <param name="shortName">Short name of a unit.</param>
        /// <returns><see cref="MeasureUnit"/> instance.</returns>
        public static MeasureUnit ByShortName(string shortName) =>
            AllUnits.FirstOrDefault(unit => unit.ShortName == shortName);

        /// <summary>
        /// Finds a measurement unit by name.
        /// </summary>
        /// <param name="name">Name of a unit.</param>
        /// <returns><see cref="MeasureUnit"/> instance or <see langword="null"/>.</returns>
        public static MeasureUnit ByName(string name)
        {
            // Null, empty or whitespace names map to DefaultUnit, whose Name is empty and whose
            // Ratio is 1. This is how MeasureUnitSerializer's empty output reads back.
            if (string.IsNullOrWhiteSpace(name))
            {
                return DefaultUnit;
            }

            // Matching is on the exact, case-sensitive, non-localized Name. An unknown name
            // returns null, not DefaultUnit. ByShortName never falls back to DefaultUnit and
            // returns null for any miss.
            return AllUnits.FirstOrDefault(unit => unit.Name == name);
        }

        /// <summary>
        /// Converts value to given unit type.
        /// </summary>
        /// <param name="toUnit">Destination unit.</param>
        /// <param name="value">Value to convert.</param>
        /// <returns>Converted value.</returns>
        public double ConvertTo(MeasureUnit toUnit, double value) => value * this.Ratio / toUnit.Ratio;

        /// <summary>
        /// Converts value from one unit to another.
        /// </summary>
        /// <param name="fromUnit">Source units.</param>
        /// <param name="toUnit">Destination units.</param>
        /// <param name="fromValue">Value to convert.</param>
        /// <returns>Converted value.</returns>
        public static double ConvertTo(MeasureUnit fromUnit, MeasureUnit toUnit, double fromValue) =>
            fromValue * fromUnit.Ratio / toUnit.Ratio;

        /// <summary>
        /// Size of one fromUnit in toUnit.
        /// </summary>
        public static double ConvertTo(MeasureUnit fromUnit, MeasureUnit toUnit) => ConvertTo(fromUnit, toUnit, 1);
    }
}
