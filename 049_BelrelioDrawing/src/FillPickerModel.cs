/*
 * View model for choosing a fill: transparent, solid, or a two-colour linear gradient at an angle.
 * Assigning Fill breaks the pattern down into FillType, the two colours and the angle. Changing
 * any of those rebuilds the pattern through UpdateFill and raises Fill. SelectedColorIndex picks
 * which colour SelectedColor edits, and the two commands switch it. Because the setters call each
 * other, the order of assignments inside UpdateProperties decides which intermediate fills are
 * raised.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class FillPickerModel : Observable
    {
        /// <summary>
        /// Index 1 by default, so SelectedColor edits Color1 until the second colour is picked.
        /// List order sets the order of the choices.
        /// </summary>
        public FillPickerModel()
        {
            selectedColorIndex = 1;
            List<BindItem<FillType>> fillTypes = new List<BindItem<FillType>>();
            fillTypes.Add(new BindItem<FillType>(FillType.Transparent, LocalizationService.Current["Trasparent"]));
            fillTypes.Add(new BindItem<FillType>(FillType.Solid, LocalizationService.Current["Solid"]));
            fillTypes.Add(new BindItem<FillType>(FillType.Gradient, LocalizationService.Current["Gradient"]));
            this.fillTypes = fillTypes;
        }

        private FillPattern fill;
        public FillPattern Fill
        {
            get
            {
                return fill;
            }
            set
            {
                // Only a different reference triggers the breakdown; reassigning the same instance
                // does nothing.
                if(fill != value)
                {
                    fill = value;
                    RaisePropertyChanged("Fill");
                    UpdateProperties();
                }
            }
        }

        private Color color1;
        public Color Color1
        {
            get
            {
                return color1;
            }
            set
            {
                if (color1 != value)
                {
                    color1 = value;
                    RaisePropertyChanged("Color1");
                    // SelectedColor is derived, so its change is raised only while it mirrors
                    // Color1.
                    if (SelectedColorIndex == 1)
                        RaisePropertyChanged("SelectedColor");
                    UpdateFill();
                }
            }
        }

        private Color color2;
        public Color Color2
        {
            get
            {
                return color2;
            }
            set
            {
                if (color2 != value)
                {
                    color2 = value;
                    RaisePropertyChanged("Color2");
                    if (SelectedColorIndex == 2)
                        RaisePropertyChanged("SelectedColor");
                    UpdateFill();
                }
            }
        }

        /// <summary>
        /// Any index other than 1 reads Color2, so an index of 0 or 3 also edits the second colour.
        /// </summary>
        public Color SelectedColor
        {
            get
            {
                return selectedColorIndex == 1 ? Color1 : Color2;
            }
            set
            {
                if(SelectedColor != value)
                {
                    if (SelectedColorIndex == 1)
                        Color1 = value;
                    else
                        Color2 = value;
                }
            }
        }

        private int selectedColorIndex;
        public int SelectedColorIndex
        {
            get
            {
                return selectedColorIndex;
            }
            set
            {
                // No range check is made; any integer is stored.
                if (selectedColorIndex != value)
                {
                    selectedColorIndex = value;
                    RaisePropertyChanged("SelectedColorIndex");
                    RaisePropertyChanged("SelectedColor");
                }
            }
        }

        public bool IsGradient
        {
            get
            {
                return FillType == FillType.Gradient;
            }
        }

        public bool IsNotTransparent
        {
            get
            {
                return (FillType != FillType.Transparent);
            }
        }

        private List<BindItem<FillType>> fillTypes;
        public List<BindItem<FillType>> FillTypes
        {
            get
            {
                return fillTypes;
            }
        }


        private FillType fillType;
        public FillType FillType
        {
            get
            {
                return fillType;
            }
            set
            {
                if (fillType != value)
                {
                    fillType = value;
                    RaisePropertyChanged("FillType");
                    RaisePropertyChanged("IsNotTransparent");
                    RaisePropertyChanged("IsGradient");
                    // Only a gradient uses Color2, so leaving the gradient type forces editing
                    // back to the first colour.
                    if (FillType != FillType.Gradient)
                        SelectedColorIndex = 1;
                    UpdateFill();
                }
            }
        }


        
        private double gradientAngle;
        public double GradientAngle
        {
            get
            {
                return gradientAngle;
            }
            set
            {
                if (gradientAngle != value)
                {
                    gradientAngle = value;
                    RaisePropertyChanged("GradientAngle");
                    // The angle only affects a gradient, so for other types the rebuild is
                    // skipped.
                    if (FillType == FillType.Gradient)
                        UpdateFill();
                }
            }
        }

        /// <summary>
        /// Writes the field instead of the Fill setter, so rebuilding does not run UpdateProperties
        /// and loop back into the colour setters. Transparent becomes a SolidFill of
        /// Colors.Transparent, which UpdateProperties maps back to Transparent because its A
        /// component is 0.
        /// </summary>
        private void UpdateFill()
        {
            switch(FillType)
            {
                case FillType.Gradient:
                    fill = new LinearFill(Color1, Color2, GradientAngle);
                    break;
                case FillType.Solid:
                    fill = new SolidFill(Color1);
                    break;
                default:
                    fill = new SolidFill(Colors.Transparent);
                    break;
            }
            RaisePropertyChanged("Fill");
        }

        /// <summary>
        /// Each setter below may call UpdateFill, which overwrites fill with a rebuilt pattern.
        /// After Fill is assigned, the field can therefore hold an equal pattern built from the
        /// final values rather than the assigned instance. The gradient branch sets the angle after
        /// FillType is Gradient, so the angle setter rebuilds with it.
        /// </summary>
        private void UpdateProperties()
        {
            SolidFill solidFill = fill as SolidFill;
            LinearFill gradientFill = fill as LinearFill;

            if(solidFill != null)
            {
                // A colour whose A component is 0 counts as transparent. Both colours reset to
                // white, so switching to Solid later starts from white.
                if(solidFill.Color.A != 0)
                {
                    FillType = FillType.Solid;
                    Color1 = solidFill.Color;
                    Color2 = solidFill.Color;
                }
                else
                {
                    FillType = FillType.Transparent;
                    Color1 = Colors.White;
                    Color2 = Colors.White;
                }
                GradientAngle = 0;
            }
            else if(gradientFill != null)
            {
                Color1 = gradientFill.StartColor;
                Color2 = gradientFill.EndColor;
                FillType = FillType.Gradient;
                GradientAngle = gradientFill.Angle;
            }
            else
            {
                // A null Fill, or any other pattern type, falls back to solid white.
                Color1 = Colors.White;
                Color2 = Colors.White;
                FillType = FillType.Solid;
                GradientAngle = 0;
            }
        }

        private DelegateCommand selectColor1Command;
        public DelegateCommand SelectColor1Command
        {
            get
            {
                if (selectColor1Command == null)
                    selectColor1Command = new DelegateCommand(() => { SelectedColorIndex = 1; }, () => { return true; });
                return selectColor1Command;
            }
        }

        private DelegateCommand selectColor2Command;
        public DelegateCommand SelectColor2Command
        {
            get
            {
                if (selectColor2Command == null)
                    selectColor2Command = new DelegateCommand(() => { SelectedColorIndex = 2; }, () => { return true; });
                return selectColor2Command;
            }
        }
    }
}
