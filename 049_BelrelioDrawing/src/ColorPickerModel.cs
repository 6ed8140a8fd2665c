/*
 * Holds one colour in two synchronised forms, RGB and HSV, for binding by a colour picker. Setting
 * an RGB channel recomputes HSV, and setting an HSV component recomputes RGB. Either path raises
 * change notifications for every exposed property, because one edit can change them all. Setting
 * Color replaces both forms and also records the value as OriginalColor, which later component
 * edits leave untouched.
 */
namespace Belrelio.Drawing
{
	public class ColorPickerModel : Observable
	{
		/// <summary>
		/// Holds the last colour assigned through Color; channel and component edits leave it
		/// unchanged.
		/// </summary>
		private Color originalColor;
		private RGBColor rgbColor;
		private HSVColor hsvColor;

		public Color Color
		{
			get
			{
				return this.rgbColor.ToColor();
			}
			set
			{
				// Compares against the colour rebuilt from rgbColor, so assigning the current
				// colour raises no notifications.
				if (this.Color != value)
				{
					this.rgbColor = RGBColor.FromColor(value);
					this.hsvColor = HSVColor.FromRgbColor(this.rgbColor);
					this.OriginalColor = value;
					RaiseAllPropertyChanged();
				}
			}
		}

		public Color OriginalColor
		{
			get
			{
				return this.originalColor;
			}
			private set
			{
				if (this.originalColor != value)
				{
					this.originalColor = value;
					RaisePropertyChanged("OriginalColor");
				}
			}
		}

		public double Hue
		{
			get
			{
				return this.hsvColor.Hue;
			}
			set
			{
				if (this.hsvColor.Hue != value)
				{
					this.hsvColor.Hue = value;
					this.UpdateFromHSV();
				}
			}
		}

		public double HueNormalized
		{
			get
			{
				// Expresses the hue in degrees as a fraction of 360: hue 180 reads as 0.5, and
				// setting 0.25 stores hue 90.
				return this.Hue / 360;
			}
			set { this.Hue = value * 360; }
		}

		public double Saturation
		{
			get
			{
				return this.hsvColor.Saturation;
			}
			set
			{
				if (this.hsvColor.Saturation != value)
				{
					this.hsvColor.Saturation = value;
					this.UpdateFromHSV();
				}
			}
		}

		public double Value
		{
			get
			{
				return this.hsvColor.Value;
			}
			set
			{
				if (this.hsvColor.Value != value)
				{
					this.hsvColor.Value = value;
					this.UpdateFromHSV();
				}
			}
		}

		public double Red
		{
			get
			{
				return this.rgbColor.Red;
			}
			set
			{
				if (this.rgbColor.Red != value)
				{
					this.rgbColor.Red = value;
					this.UpdateFromRGB();
				}
			}
		}

		public double Green
		{
			get
			{
				return this.rgbColor.Green;
			}
			set
			{
				if (this.rgbColor.Green != value)
				{
					this.rgbColor.Green = value;
					this.UpdateFromRGB();
				}
			}
		}

		public double Blue
		{
			get
			{
				return this.rgbColor.Blue;
			}
			set
			{
				if (this.rgbColor.Blue != value)
				{
					this.rgbColor.Blue = value;
					this.UpdateFromRGB();
				}
			}
		}

		public Color MaxColor
		{
			get { return new HSVColor(this.hsvColor.Hue, 1, 1, 1).ToArgb().ToColor(); }
		}

		public string HexColor
		{
			// Writes two uppercase hex digits per channel with no alpha: R=255, G=128, B=0 gives
			// #FF8000.
			get { return string.Format("#{0}{1}{2}", this.Color.R.ToString("X2"), this.Color.G.ToString("X2"), this.Color.B.ToString("X2")); }
		}

		private void UpdateFromHSV()
		{
			// Only RGB is rebuilt here, so the HSV values just set are kept exactly as entered.
			this.rgbColor = this.hsvColor.ToArgb();
			RaiseAllPropertyChanged();
		}

		private void UpdateFromRGB()
		{
			this.hsvColor = HSVColor.FromRgbColor(this.rgbColor);
			RaiseAllPropertyChanged();
		}

		private void RaiseAllPropertyChanged()
		{
			this.RaisePropertyChanged("Color");
			this.RaisePropertyChanged("Red");
			this.RaisePropertyChanged("Green");
			this.RaisePropertyChanged("Blue");
			this.RaisePropertyChanged("Alpha");
			this.RaisePropertyChanged("Hue");
			this.RaisePropertyChanged("Saturation");
			this.RaisePropertyChanged("Value");
			this.RaisePropertyChanged("HexColor");
			this.RaisePropertyChanged("MaxColor");
			this.RaisePropertyChanged("HueNormalized");
		}
	}
}
