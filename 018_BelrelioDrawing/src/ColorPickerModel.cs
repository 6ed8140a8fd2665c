/*
 * Holds one color as both an RGB and an HSV value and keeps the two in step for a picker view.
 * Assigning a whole color through Color or HexColor rebuilds both forms and also records
 * OriginalColor. A single channel setter changes one form, rebuilds the other from it through
 * UpdateFromRGB or UpdateFromHSV, and leaves OriginalColor alone. After each change,
 * RaiseAllPropertyChanged announces every derived property so bound views refresh together.
 * ShowMore and its two commands form a separate flag with its own notification.
 */
using System;
using Belrelio;

namespace Belrelio.Drawing
{
    public class ColorPickerModel : Observable
    {
        /// <summary>
        /// Last color assigned as a whole; channel edits do not change it, so it keeps the color
        /// from before those edits.
        /// </summary>
        Color originalColor;

        /// <summary>
        /// Both forms describe the same color; whichever one is set is converted into the other
        /// before any notification is raised.
        /// </summary>
        RGBColor rgbColor;

        HSVColor hsvColor;

        bool showMore;

        private DelegateCommand showMoreCommand;

        private DelegateCommand showLessCommand;

        public Color Color
        {
            get
            {
                return this.rgbColor.ToColor();
            }
            set
            {
                // Compared with the color read back from rgbColor, so assigning the current color
                // changes nothing and raises nothing.
                if (Color != value)
                {
                    rgbColor = RGBColor.FromColor(value);
                    hsvColor = HSVColor.FromRgbColor(rgbColor);
                    OriginalColor = value;
                    RaiseAllPropertyChanged();
                }
            }
        }

        public Color OriginalColor
        {
            get
            {
                return originalColor;
            }
            private set
            {
                if (originalColor != value)
                {
                    originalColor = value;
                    this.RaisePropertyChanged("OriginalColor");
                }
            }
        }

        public double Hue
        {
            get { return hsvColor.Hue; }
            set
            {
                if (hsvColor.Hue != value)
                {
                    hsvColor.Hue = value;
                    UpdateFromHSV();
                }
            }
        }

        /// <summary>
        /// Hue scaled by 360 in each direction: setting 0.5 makes Hue 180, and a Hue of 90 reads as
        /// 0.25.
        /// </summary>
        public double HueNormalized
        {
            get
            {
                return Hue / 360;
            }
            set
            {
                Hue = value * 360;
            }
        }

        public double Saturation
        {
            get { return hsvColor.Saturation; }
            set
            {
                if (hsvColor.Saturation != value)
                {
                    hsvColor.Saturation = value;
                    UpdateFromHSV();
                }
            }
        }

        public double Value
        {
            get { return hsvColor.Value; }
            set
            {
                if (hsvColor.Value != value)
                {
                    hsvColor.Value = value;
                    UpdateFromHSV();
                }
            }
        }

        public double Red
        {
            get { return rgbColor.Red; }
            set
            {
                if (rgbColor.Red != value)
                {
                    rgbColor.Red = value;
                    UpdateFromRGB();
                }
            }
        }

        public double Green
        {
            get { return rgbColor.Green; }
            set
            {
                if (rgbColor.Green != value)
                {
                    rgbColor.Green = value;
                    UpdateFromRGB();
                }
            }
        }

        public double Blue
        {
            get { return rgbColor.Blue; }
            set
            {
                if (rgbColor.Blue != value)
                {
                    rgbColor.Blue = value;
                    UpdateFromRGB();
                }
            }
        }

        public double Alpha
        {
            get { return rgbColor.Alpha; }
            set
            {
                if (rgbColor.Alpha != value)
                {
                    rgbColor.Alpha = value;
                    UpdateFromRGB();
                }
            }
        }

        /// <summary>
        /// The current hue at full saturation, value and alpha, so every color with the same hue
        /// gives the same MaxColor.
        /// </summary>
        public Belrelio.Color MaxColor
        {
            get
            {
                var hsv = new HSVColor(hsvColor.Hue, 1, 1, 1);
                var maxRgb = hsv.ToArgb();

                return maxRgb.ToColor();
            }
        }

        /// <summary>
        /// Covers red, green and blue only; the getter drops alpha, and the setter sets it to 255.
        /// </summary>
        public string HexColor
        {
            get
            {
                return string.Format("#{0}{1}{2}", Color.R.ToString("X2"), Color.G.ToString("X2"), Color.B.ToString("X2"));
            }
            set
            {
                // Every "#" is removed, and exactly six characters must remain or a plain
                // Exception is thrown; a pair that is not hex makes byte.Parse throw. For example,
                // "#FF8000" gives red 255, green 128 and blue 0.
                string hex = value.Replace("#", "");
                if (hex.Length != 6) { throw new Exception(); }
                byte alpha = 255, red = 255, green = 255, blue = 255;
                int start = 0;
                red = byte.Parse(hex.Substring(start, 2), System.Globalization.NumberStyles.HexNumber);
                green = byte.Parse(hex.Substring(start + 2, 2), System.Globalization.NumberStyles.HexNumber);
                blue = byte.Parse(hex.Substring(start + 4, 2), System.Globalization.NumberStyles.HexNumber);
                // Goes through the Color setter, so OriginalColor is updated and all properties
                // are announced.
                Color = Color.FromArgb(alpha, red, green, blue);

            }
        }

        /// <summary>
        /// Called after one HSV channel changes; it rebuilds RGB from HSV, then announces
        /// everything.
        /// </summary>
        private void UpdateFromHSV()
        {
            rgbColor = hsvColor.ToArgb();

            // A converted alpha of 0 is set to 1, and HSV is rebuilt from that RGB so the two
            // forms still agree.
            if (rgbColor.Alpha == 0)
            {
                rgbColor.Alpha = 1;
                hsvColor = HSVColor.FromRgbColor(rgbColor);
            }

            RaiseAllPropertyChanged();
        }

        private void UpdateFromRGB()
        {


            hsvColor = HSVColor.FromRgbColor(rgbColor);

            RaiseAllPropertyChanged();
        }

        /// <summary>
        /// A change to any one channel alters all of these, so all are raised; OriginalColor and
        /// ShowMore raise their own notifications.
        /// </summary>
        private void RaiseAllPropertyChanged()
        {
            RaisePropertyChanged("Color");
            RaisePropertyChanged("Red");
            RaisePropertyChanged("Green");
            RaisePropertyChanged("Blue");
            RaisePropertyChanged("Alpha");
            RaisePropertyChanged("Hue");
            RaisePropertyChanged("Saturation");
            RaisePropertyChanged("Value");
            RaisePropertyChanged("HexColor");
            RaisePropertyChanged("MaxColor");
            RaisePropertyChanged("HueNormalized");
        }

        public bool ShowMore
        {
            get
            {
                return showMore;
            }
            set
            {
                if (showMore != value)
                {
                    showMore = value;
                    RaisePropertyChanged("ShowMore");
                }
            }
        }

        /// <summary>
        /// Created on the first read and reused afterwards, so each read returns the same command.
        /// </summary>
        public DelegateCommand ShowMoreCommand
        {
            get
            {
                return showMoreCommand ??
                    (showMoreCommand = new DelegateCommand(() => { ShowMore = true; }));
            }
        }

        public DelegateCommand ShowLessCommand
        {
            get
            {
                return showLessCommand ??
                    (showLessCommand = new DelegateCommand(() => { ShowMore = false; }));
            }
        }
    }
}
