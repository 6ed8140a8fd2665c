/*
 * Exposes a hatch fill's step, thickness, preset pattern and two colours as editable properties
 * for the fill editor. Each setter clones the current Fill, changes the clone and assigns it back
 * rather than changing the existing instance, and each does nothing when there is no fill.
 * IsBackgroundColorEdited decides which of the two colours the single Color property reads and
 * writes, and the EditHatchColor and EditBackgroundColor commands switch it. HatchType is found by
 * matching the current fill against the HatchFill.Fills presets, so UpdateCore re-raises it
 * whenever the fill changes.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Defines an editor model for a hatch fill.
    /// </summary>
    public class HatchFillEditorModel : FillTypeEditorModelOfT<HatchFill>
    {
        /// <summary>
        /// Starts false, so Color reads and writes the hatch colour until background editing is
        /// chosen.
        /// </summary>
        bool isBackgroundColorEdited;

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="container">A container.</param>
        /// <param name="service">A style service.</param>
        public HatchFillEditorModel(IContainer container, FillEditorService service) : base(container, service)
        {
        }

        /// <summary>
        /// Gets or sets a flag indicating if background color is edited, otherwise hatch color is edited.
        /// </summary>
        public bool IsBackgroundColorEdited
        {
            get => isBackgroundColorEdited;
            set
            {
                // Assigning the same value raises nothing; a real change also raises Color because
                // Color's getter depends on this flag.
                if (isBackgroundColorEdited != value)
                {
                    isBackgroundColorEdited = value;
                    RaisePropertyChanged(nameof(IsBackgroundColorEdited));
                    RaisePropertyChanged(nameof(Color));
                }
            }
        }

        /// <summary>
        /// Gets or sets a hatch step.
        /// </summary>
        public double Step
        {
            get
            {
                if (Fill != null)
                {
                    return Fill.Step;
                }
                else
                {
                    // With no fill, Step reports 1 and the setter ignores new values.
                    return 1;
                }
            }
            set
            {
                if (Fill != null)
                {
                    HatchFill newStyle = Fill.GetTypedClone();
                    newStyle.Step = value;
                    Fill = newStyle;
                }
            }
        }

        /// <summary>
        /// Gets or sets a hatch thickness.
        /// </summary>
        public double Thickness
        {
            get
            {
                if (Fill != null)
                {
                    return Fill.Thickness;
                }
                else
                {
                    return 1;
                }
            }
            set
            {
                if (Fill != null)
                {
                    HatchFill newStyle = Fill.GetTypedClone();
                    newStyle.Thickness = value;
                    Fill = newStyle;
                }
            }
        }

        /// <summary>
        /// Gets or sets a predefined hatch type.
        /// </summary>
        public HatchFill HatchType
        {
            get
            {
                if (Fill != null)
                {
                    if (Fill.HatchType != null)
                    {
                        foreach (var item in this.HatchTypes)
                        {
                            // A preset matches only on the same runtime hatch type and exactly
                            // equal thickness, step and angle; colours are not compared. After
                            // Step or Thickness is set to a value no preset has, this returns null
                            // and no preset shows as selected.
                            if (item.HatchType.GetType() == Fill.HatchType.GetType() && item.Thickness == Fill.Thickness && item.Step == Fill.Step && item.Angle == Fill.Angle)
                            {
                                return item;
                            }
                        }
                    }
                }

                return null;
            }
            set
            {
                if (Fill != null)
                {
                    HatchFill newStyle = Fill.GetTypedClone();
                    // Only the pattern, angle, step and thickness are copied from the preset; the
                    // current hatch and background colours are kept.
                    newStyle.HatchType = value.HatchType;
                    newStyle.Angle = value.Angle;
                    newStyle.Step = value.Step;
                    newStyle.Thickness = value.Thickness;
                    Fill = newStyle;
                }
            }
        }

        /// <summary>
        /// Gets a list of predefined hatch types.
        /// </summary>
        public IList<HatchFill> HatchTypes => HatchFill.Fills;

        /// <inheritdoc/>
        public override void SetFillType()
        {
            // Does nothing while the source is disabled.
            if (Service.Source.IsEnabled)
            {
                var orig = Service.Fill;
                // The preset at position 21 of HatchTypes is cloned with a black hatch colour,
                // replacing whatever fill was set before.
                var newStyle = HatchTypes[21].GetTypedClone();
                newStyle.HatchColor = Color.Black;
                Service.Fill = newStyle;
            }
        }

        /// <inheritdoc/>
        public override Color Color
        {
            get
            {
                if (Fill == null)
                {
                    return Color.Transparent;
                }
                else
                {
                    // The flag picks which colour is shown: hatch colour by default, background
                    // colour after EditBackgroundColor.
                    if (IsBackgroundColorEdited == false)
                    {
                        return Fill.HatchColor;
                    }
                    else
                    {
                        return Fill.BackgroundColor;
                    }
                }
            }
            set
            {
                if (Fill != null)
                {
                    HatchFill newStyle = Fill.GetTypedClone();
                    if (IsBackgroundColorEdited)
                    {
                        newStyle.BackgroundColor = value;
                    }
                    else
                    {
                        newStyle.HatchColor = value;
                    }
                    // The clone is sealed before it becomes the service's fill.
                    newStyle.Seal();
                    Fill = newStyle;
                }
            }
        }

        /// <summary>
        /// Edits the hatch color.
        /// </summary>
        [Command]
        public void EditHatchColor()
        {
            IsBackgroundColorEdited = false;
        }

        /// <summary>
        /// Edits the background color.
        /// </summary>
        [Command]
        public void EditBackgroundColor()
        {
            IsBackgroundColorEdited = true;
        }

        /// <inheritdoc/>
        public override void UpdateCore()
        {
            base.UpdateCore();
            // Raised after the base update because HatchType is derived from the fill the base has
            // just refreshed.
            RaisePropertyChanged(nameof(HatchType));
        }

        /// <inheritdoc/>
        public override string IconGlyph => "\uE042";
    }
}
