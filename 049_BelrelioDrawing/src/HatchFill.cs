/*
 * Hatch settings (colours, line spacing, thickness and angle), with the drawing itself handed to a
 * HatchType. The fill does not depend on position: it ignores transforms and bounds and never
 * reports absolute coordinates. A static catalogue of ready-made line and grid hatches is built
 * lazily and exposed through Fills.
 */
using Belrelio.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Belrelio.Drawing
{
    [StoredClass("HatchFill")]
    public sealed class HatchFill : FillPattern
    {
        private Color backgroundColor = Color.White;
        private Color hatchColor = Color.Black;
        private double step = 10;
        private double thickness = 1;
        private int angle;
        private HatchType hatchType;

        [StoredProperty]
        public Color BackgroundColor
        {
            get { return backgroundColor; }
            set
            {
                CheckIsNotSealed();
                if (backgroundColor != value)
                {
                    backgroundColor = value;
                }
            }
        }

        [StoredProperty]
        public Color HatchColor
        {
            get { return hatchColor; }
            set
            {
                CheckIsNotSealed();
                if (hatchColor != value)
                {
                    hatchColor = value;
                }
            }
        }

        [StoredProperty]
        [System.ComponentModel.DefaultValue(10.0)]
        public double Step
        {
            get { return step; }
            set
            {
                CheckIsNotSealed();
                if (step != value)
                {
                    step = value;
                }
            }
        }

        [StoredProperty]
        [System.ComponentModel.DefaultValue(1.0)]
        public double Thickness
        {
            get { return thickness; }
            set
            {
                CheckIsNotSealed();
                if (thickness != value)
                {
                    thickness = value;
                }
            }
        }

        [StoredProperty]
        public int Angle
        {
            get { return angle; }
            set
            {
                CheckIsNotSealed();
                if (angle != value)
                {
                    angle = value;
                }
            }
        }

        [StoredProperty]
        public HatchType HatchType
        {
            get { return hatchType; }
            set
            {
                CheckIsNotSealed();
                if (hatchType != value)
                {
                    hatchType = value;
                }
            }
        }

        /// <summary>
        /// Without a hatch type the size is Vector2D.Empty and DrawPattern draws nothing.
        /// </summary>
        public Vector2D GetPatternSize()
        {
            if (HatchType != null)
            {
                return HatchType.GetPatternSize(this);
            }
            return Vector2D.Empty;
        }

        /// <summary>
        /// paintBackground defaults to true; passing false draws only the lines over whatever is
        /// already there.
        /// </summary>
        public void DrawPattern(IDrawingContext context, bool paintBackground = true)
        {
            if (HatchType != null)
            {
                HatchType.Draw(context, this, paintBackground);
            }
        }

        /// <summary>
        /// Compares every setting, but the hatch type only by its runtime class, so two separate
        /// LineHatch instances count as the same.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != typeof(HatchFill))
            {
                return false;
            }
            var other = obj as HatchFill;
            return BackgroundColor == other.BackgroundColor &&
                HatchColor == other.HatchColor &&
                Step == other.Step &&
                Thickness == other.Thickness &&
                Angle == other.Angle &&
                EqualsHatchType(HatchType, other.HatchType);
        }

        private bool EqualsHatchType(HatchType hatchType1, HatchType hatchType2)
        {
            return (hatchType1?.GetType()) == (hatchType2?.GetType());
        }

        /// <summary>
        /// Hashing on HatchColor alone stays consistent with Equals, because fills that compare
        /// equal always share that colour.
        /// </summary>
        public override int GetHashCode()
        {
            return HatchColor.GetHashCode();
        }

        public override bool IsInAbsoluteCoordinates
        {
            get { return false; }
        }

        /// <summary>
        /// Bounds and transforms don't change a hatch. A sealed fill is returned as it is; an
        /// unsealed one is copied, so the caller never gets back the same mutable instance.
        /// </summary>
        public override FillPattern AlignToBounds(Rectangle2D bounds)
        {
            if (IsSealed) return this;
            return (FillPattern)Clone();
        }

        public override FillPattern ApplyTransform(AffineTransform transform)
        {
            if (IsSealed) return this;
            return (FillPattern)Clone();
        }

        /// <summary>
        /// The copy shares the same HatchType object rather than creating a new one.
        /// </summary>
        public override Sealable Clone()
        {
            return new HatchFill()
            {
                backgroundColor = backgroundColor,
                hatchColor = hatchColor,
                angle = angle,
                step = step,
                thickness = thickness,
                hatchType = hatchType
            };
        }

        /// <summary>
        /// Where one flat colour must stand in for the hatch, the background colour is used.
        /// </summary>
        public override Color GetReplaceColor()
        {
            return backgroundColor;
        }

        public override void Visit(IFillPatternVisitor visitor)
        {
            visitor.Visit(this);
        }

        private static ReadOnlyCollection<HatchFill> fills;

        /// <summary>
        /// The catalogue is built on first read and kept for later calls.
        /// </summary>
        public static ReadOnlyCollection<HatchFill> Fills
        {
            get
            {
                if (fills == null)
                {
                    CreateFills();
                }
                return fills;
            }
        }

        /// <summary>
        /// Steps 5, 10 and 15 times thicknesses 1 to 3 give 9 combinations. Each combination gets
        /// four line hatches (0, 45, 90 and 135 degrees) and two grid hatches, 54 fills in all.
        /// Grids stop at 45 because a grid already draws its angle plus 90, so 90 and 135 would
        /// repeat 0 and 45. The stored Step is step plus thickness, for example 5 + 2 = 7.
        /// </summary>
        private static void CreateFills()
        {
            List<HatchFill> fillsList = new List<HatchFill>();
            for (int step = 5; step < 20; step += 5)
            {
                for (int thickness = 1; thickness < 4; thickness++)
                {
                    for (int angle = 0; angle < 180; angle += 45)
                    {
                        fillsList.Add(new HatchFill()
                        {
                            BackgroundColor = Color.White,
                            HatchColor = Color.Black,
                            Angle = angle,
                            Step = step + thickness,
                            Thickness = thickness,
                            HatchType = new LineHatch()
                        });
                    }
                    for (int angle = 0; angle < 90; angle += 45)
                    {
                        fillsList.Add(new HatchFill()
                        {
                            BackgroundColor = Color.White,
                            HatchColor = Color.Black,
                            Angle = angle,
                            Step = step + thickness,
                            Thickness = thickness,
                            HatchType = new GridHatch()
                        });
                    }
                }
            }
            fills = new ReadOnlyCollection<HatchFill>(fillsList);
        }
    }
}
