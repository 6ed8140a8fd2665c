/*
 * Edits hatch fills. A shared preset list supplies combinations of pattern, angle, step and
 * thickness, and separate properties adjust step, thickness and color. A single Color property
 * writes either the hatch color or the background color, chosen by the IsBackgroundColorEdited
 * flag that the two edit commands set. Every setter clones the current fill, changes the copy and
 * assigns it back, and does nothing when there is no fill.
 */
namespace Belrelio.Drawing
{
    using System.Collections.Generic;
    using Belrelio;

    public class HatchFillEditorModel : FillTypeEditorModelOfT<HatchFill>
    {
        private bool isBackgroundColorEdited;

        public HatchFillEditorModel(IContainer container, FillEditorService service)
            : base(container, service)
        {
        }

        public bool IsBackgroundColorEdited
        {
            get
            {
                return this.isBackgroundColorEdited;
            }

            set
            {
                // Changing the flag also raises Color, because the same property now reads the
                // fill's other color.
                if (this.isBackgroundColorEdited != value)
                {
                    this.isBackgroundColorEdited = value;
                    this.RaisePropertyChanged("IsBackgroundColorEdited");
                    this.RaisePropertyChanged("Color");
                }
            }
        }

        /// <summary>
        /// Reads 1 when there is no fill. A write sets Step on a clone and reassigns it, so the
        /// previous fill object stays unchanged.
        /// </summary>
        public double Step
        {
            get
            {
                return this.Fill != null ? this.Fill.Step : 1d;
            }

            set
            {
                if (this.Fill != null)
                {
                    var fill = this.Fill.GetTypedClone();
                    fill.Step = value;
                    this.Fill = fill;
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as Step, reporting 1 when there is no fill.
        /// </summary>
        public double Thickness
        {
            get
            {
                return this.Fill != null ? this.Fill.Thickness : 1d;
            }

            set
            {
                if (this.Fill != null)
                {
                    var fill = this.Fill.GetTypedClone();
                    fill.Thickness = value;
                    this.Fill = fill;
                }
            }
        }

        public HatchFill HatchType
        {
            get
            {
                // Picks the first preset whose pattern runtime type, thickness, step and angle all
                // equal the current fill's. Colors are not compared, so a recolored fill still
                // matches. The result is null when nothing matches, for example after Step is set
                // to a value no preset uses.
                if (this.Fill != null && this.Fill.HatchType != null)
                {
                    foreach (var value in HatchTypes)
                    {
                        if (value.HatchType.GetType() == this.Fill.HatchType.GetType() &&
                            value.Thickness == this.Fill.Thickness &&
                            value.Step == this.Fill.Step &&
                            value.Angle == this.Fill.Angle)
                        {
                            return value;
                        }
                    }
                }

                return null;
            }

            set
            {
                if (this.Fill != null)
                {
                    // Copies only pattern, angle, step and thickness from the preset, so the
                    // current hatch and background colors are kept.
                    var fill = this.Fill.GetTypedClone();
                    fill.HatchType = value.HatchType;
                    fill.Angle = value.Angle;
                    fill.Step = value.Step;
                    fill.Thickness = value.Thickness;
                    this.Fill = fill;
                }
            }
        }

        public IList<HatchFill> HatchTypes
        {
            get
            {
                return HatchFill.Fills;
            }
        }

        public override void SetFillType()
        {
            if (this.Service.Source.IsEnabled)
            {
                // A new hatch fill starts as a clone of the preset at index 21, with a black hatch
                // color.
                var newFill = HatchTypes[21].GetTypedClone();
                newFill.HatchColor = Color.Black;
                this.Service.Fill = newFill;
            }
        }

        /// <summary>
        /// Returns Transparent with no fill. Otherwise the flag picks HatchColor when false and
        /// BackgroundColor when true; after EditBackgroundColor, for example, a color picker reads
        /// and writes BackgroundColor.
        /// </summary>
        public override Color Color
        {
            get
            {
                if (this.Fill == null)
                {
                    return Color.Transparent;
                }
                else if (!this.IsBackgroundColorEdited)
                {
                    return this.Fill.HatchColor;
                }

                return this.Fill.BackgroundColor;
            }

            set
            {
                if (this.Fill != null)
                {
                    var newFill = this.Fill.GetTypedClone();

                    if (this.IsBackgroundColorEdited)
                    {
                        newFill.BackgroundColor = value;
                    }
                    else
                    {
                        newFill.HatchColor = value;
                    }

                    newFill.Seal();
                    this.Fill = newFill;
                }
            }
        }

        [CommandAttribute]
        public void EditHatchColor()
        {
            this.IsBackgroundColorEdited = false;
        }

        [CommandAttribute]
        public void EditBackgroundColor()
        {
            this.IsBackgroundColorEdited = true;
        }

        public override void UpdateCore()
        {
            base.UpdateCore();
            // HatchType is raised after the base update so that the matched preset follows the
            // refreshed fill.
            this.RaisePropertyChanged("HatchType");
        }

        public override string IconGlyph
        {
            get
            {
                return "\ue042";
            }
        }
    }
}
