/*
 * Holds a set of text formatting values and raises a change event for each one that actually
 * changes. Font size is stored in the default measure unit and also exposed in points, and the two
 * are kept in step: setting either one updates both.
 */
using System;


namespace Belrelio.Drawing
{
    public class TextSelection : Observable, ISupportText
    {
        private string fontFamily;
        private double fontSize;
        private bool isBold;
        private bool isItalic;
        private bool isUnderline;
        private bool isStrikeThrough;

        public string FontFamily
        {
            get { return fontFamily; }
            set
            {
                if (fontFamily != value)
                {
                    fontFamily = value;
                    RaisePropertyChanged("FontFamily");
                }
            }
        }

        public double FontSize
        {
            get { return fontSize; }
            set
            {
                if (fontSize != value)
                {
                    fontSize = value;
                    RaisePropertyChanged("FontSize");
                    // FontSizeInPoints is computed from fontSize, so it is announced with every
                    // size change.
                    RaisePropertyChanged("FontSizeInPoints");
                }
            }
        }

        public double FontSizeInPoints
        {
            // Rounded to one decimal place, so a size of 12.34 points reads back as 12.3, and a
            // read followed by a write can change the stored size slightly.
            get { return Math.Round(MeasureUnit.DefaultUnit.ConvertTo(MeasureUnit.Point, fontSize), 1); }
            // Goes through FontSize, so the equality check and both notifications apply to writes
            // in points as well.
            set { FontSize = MeasureUnit.Point.ConvertTo(MeasureUnit.DefaultUnit, value); }
        }

        public bool IsBold
        {
            get { return isBold; }
            set
            {
                if (isBold != value)
                {
                    isBold = value;
                    RaisePropertyChanged("IsBold");
                }
            }
        }

        public bool IsItalic
        {
            get { return isItalic; }
            set
            {
                if (isItalic != value)
                {
                    isItalic = value;
                    RaisePropertyChanged("IsItalic");
                }
            }
        }

        public bool IsUnderline
        {
            get { return isUnderline; }
            set
            {
                if (isUnderline != value)
                {
                    isUnderline = value;
                    RaisePropertyChanged("IsUnderline");
                }
            }
        }

        public bool IsStrikeThrough
        {
            get { return isStrikeThrough; }
            set
            {
                if (isStrikeThrough != value)
                {
                    isStrikeThrough = value;
                    RaisePropertyChanged("IsStrikeThrough");
                }
            }
        }
    }
}
