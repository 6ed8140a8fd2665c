/*
 * An observable view model that breaks a FillPattern into editable parts: fill type, two colours,
 * gradient angle and which colour is selected. It rebuilds the pattern whenever one of those parts
 * changes. Assigning Fill flows downward: the pattern is stored and announced, then
 * UpdateProperties sets each part from it. Each part setter that changes a value calls UpdateFill,
 * which replaces the stored fill with a new SolidFill or LinearFill and raises Fill again.
 * SelectedColor reads and writes Color1 or Color2 depending on SelectedColorIndex, and the two
 * commands switch that index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Belrelio;
using System.Windows.Media;
using Belrelio.UI;

namespace Belrelio.Drawing
{
    public class FillPickerModel : Observable
    {
        FillPattern fill;
        Belrelio.Color color1;
        Belrelio.Color color2;
        FillType fillType;
        double gradientAngle;

        public FillPattern Fill
        {
            get
            {
                return fill;
            }
            set
            {
                // Assigning the value already held raises nothing. When UpdateProperties changes a
                // part, the stored fill is replaced by a rebuilt one, so Fill may not return the
                // instance just assigned.
                if (fill != value)
                {
                    fill = value;
                    RaisePropertyChanged("Fill");
                    UpdateProperties();
                }
            }
        }
        public Belrelio.Color Color1 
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
                    // SelectedColor is announced only when it currently points at this colour.
                    if (SelectedColorIndex == 1)
                    {
                        RaisePropertyChanged("SelectedColor");
                    }
                    UpdateFill();
                }
            }
        }
        public Belrelio.Color Color2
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
                    {
                        RaisePropertyChanged("SelectedColor");
                    }
                    UpdateFill();
                }
            }
        }

        /// <summary>
        /// Index 1 maps to Color1, and any other index maps to Color2.
        /// </summary>
        public Belrelio.Color SelectedColor
        {
            get
            {
                return SelectedColorIndex == 1 ? this.Color1 : this.Color2;
            }
            set
            {
                if (SelectedColor != value)
                {
                    if (SelectedColorIndex == 1)
                    {
                        this.Color1 = value;
                    }
                    else
                    {
                        this.Color2 = value;
                    }
                }
            }
        }

        int selectedColorIndex = 1;
        /// <summary>
        /// There is no range check; any value other than 1 behaves as 2 for SelectedColor.
        /// </summary>
        public int SelectedColorIndex
        {
            get { return selectedColorIndex; }
            set 
            {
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
                return this.FillType == FillType.Gradient;
            }
        }

        public bool IsNotTransparent
        {
            get { return this.FillType != FillType.Transparent; }
        }

        /// <summary>
        /// Display names come from LocalizationService when the model is built. Each FillType
        /// appears exactly once, which FillTypeItem relies on.
        /// </summary>
        List<BindItem<FillType>> fillTypes = new List<BindItem<FillType>>
        {
            new BindItem<FillType>(FillType.Transparent, LocalizationService.Current.GetString("FillPattern", "Transparent", "Transparent")),
            new BindItem<FillType>(FillType.Solid, LocalizationService.Current.GetString("FillPattern", "Solid", "Solid")),
            new BindItem<FillType>(FillType.Gradient, LocalizationService.Current.GetString("FillPattern", "Gradient", "Gradient")),
        };

        public List<BindItem<FillType>> FillTypes 
        {
            get { return fillTypes; }
        }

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
                    RaisePropertyChanged("FillTypeItem");
                    RaisePropertyChanged("IsNotTransparent");
                    RaisePropertyChanged("IsGradient");
                    // A non-gradient fill uses only Color1, so the selection moves back to it.
                    if (FillType != FillType.Gradient)
                    {
                        SelectedColorIndex = 1;
                    }
                    UpdateFill();
                }
            }
        }

        public BindItem<FillType> FillTypeItem
        {
            // Single needs exactly one matching item, which the list above provides for each of
            // the three types.
            get { return FillTypes.Where(f => f.Value == FillType).Single(); }
            set { FillType = value.Value; }
        }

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
                    // Only a gradient uses the angle, so other fill types are not rebuilt.
                    if (FillType == FillType.Gradient)
                    {
                        UpdateFill();
                    }
                }
            }
        }

        public LocalizationService LS 
        {
            get { return LocalizationService.Current; }
        }


        /// <summary>
        /// Transparent, and any type not listed, becomes a solid transparent fill. Fill is raised
        /// unconditionally here, even if the new pattern matches the old one.
        /// </summary>
        void UpdateFill()
        {
            switch (FillType)
            {
                case FillType.Solid:
                    this.fill = new SolidFill(Color1);
                    break;
                case FillType.Gradient:
                    this.fill = new LinearFill(Color1, Color2, GradientAngle);
                    break;
                default:
                    this.fill = new SolidFill(Belrelio.Color.Transparent);
                    break;
            }
            RaisePropertyChanged("Fill");
        }




        /// <summary>
        /// A solid fill with alpha 0 becomes Transparent with white colours. Any other solid fill
        /// sets both colours to its colour. A linear fill copies both colours and its angle.
        /// Anything else, including null, becomes white Solid. The setters run in order and each
        /// calls UpdateFill, so listeners see in-between fills. For example, with a gradient
        /// arriving while the type is Solid, setting Color1 first raises Fill as a SolidFill of the
        /// start colour before the type changes.
        /// </summary>
        private void UpdateProperties()
        {
            SolidFill solidFill = this.fill as SolidFill;
            LinearFill linearFill = this.fill as LinearFill;

            if (solidFill != null)
            {
                if (solidFill.Color.A == 0)
                {
                    this.FillType = Drawing.FillType.Transparent;
                    this.Color1 = Belrelio.Color.White;
                    this.Color2 = Belrelio.Color.White;
                }
                else
                {
                    this.FillType = Drawing.FillType.Solid;
                    this.Color1 = solidFill.Color;
                    this.Color2 = solidFill.Color;
                }
                // Since the type is not Gradient at this point, resetting the angle does not
                // rebuild the fill.
                GradientAngle = 0;
            }
            else if (linearFill != null)
            {
                Color1 = linearFill.StartColor;
                Color2 = linearFill.EndColor;
                this.FillType = Drawing.FillType.Gradient;
                GradientAngle = linearFill.Angle;
            }
            else
            {
                Color1 = Belrelio.Color.White;
                Color2 = Belrelio.Color.White;
                this.FillType = Drawing.FillType.Solid;
                GradientAngle = 0;
            }
        }

        /// <summary>
        /// Created on first access and cached. CanExecute is always true.
        /// </summary>
        public Belrelio.DelegateCommand SelectColor1Command
        {
            get
            {
                if (selectColor1Command == null)
                {
                    selectColor1Command = new Belrelio.DelegateCommand(() => { this.SelectedColorIndex = 1; }, () => { return true; });
                }
                return selectColor1Command;
            }
        }

        public Belrelio.DelegateCommand SelectColor2Command
        {
            get
            {
                if (selectColor2Command == null)
                {
                    selectColor2Command = new Belrelio.DelegateCommand(() => { this.SelectedColorIndex = 2; }, () => { return true; });
                }
                return selectColor2Command;
            }
        }
        DelegateCommand selectColor1Command;
        DelegateCommand selectColor2Command;
    }
}
