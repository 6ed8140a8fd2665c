/*
 * Describes the styling of one character range in a text: start index, Lenght, font family and
 * size, and four optional style flags. Every setter calls CheckIsNotSealed before writing, so a
 * sealed run is changed through Clone instead. Each property is marked for storage, and the flags
 * declare null as their default.
 */
namespace Belrelio.Drawing
{
    using System.ComponentModel;

    using Belrelio.Serialization;

    [StoredClass("TextRun")]
    public sealed class TextRun : Sealable
    {
        private int startIndex;

        private int lenght;

        private string fontFamily;

        /// <summary>
        /// 0 is treated as no size by TextFormat.HasFormat and is what TextFormat.RemoveFontSize
        /// sets.
        /// </summary>
        private double fontSize;

        /// <summary>
        /// null means the flag is not set; true and false both count as formatting in
        /// TextFormat.HasFormat.
        /// </summary>
        private bool? isBold;

        private bool? isItalic;

        private bool? isUnderline;

        private bool? isStrikeThrough;

        [StoredProperty]
        public int StartIndex
        {
            get
            {
                return this.startIndex;
            }

            set
            {
                this.CheckIsNotSealed();
                this.startIndex = value;
            }
        }

        [StoredProperty]
        public int Lenght
        {
            get
            {
                return this.lenght;
            }

            set
            {
                this.CheckIsNotSealed();
                this.lenght = value;
            }
        }

        [StoredProperty]
        public string FontFamily
        {
            get
            {
                return this.fontFamily;
            }

            set
            {
                this.CheckIsNotSealed();
                this.fontFamily = value;
            }
        }

        [StoredProperty]
        public double FontSize
        {
            get
            {
                return this.fontSize;
            }

            set
            {
                this.CheckIsNotSealed();
                this.fontSize = value;
            }
        }

        [StoredProperty]
        [DefaultValue(null)]
        public bool? IsBold
        {
            get
            {
                return this.isBold;
            }

            set
            {
                this.CheckIsNotSealed();
                this.isBold = value;
            }
        }

        [StoredProperty]
        [DefaultValue(null)]
        public bool? IsItalic
        {
            get
            {
                return this.isItalic;
            }

            set
            {
                this.CheckIsNotSealed();
                this.isItalic = value;
            }
        }

        [StoredProperty]
        [DefaultValue(null)]
        public bool? IsUnderline
        {
            get
            {
                return this.isUnderline;
            }

            set
            {
                this.CheckIsNotSealed();
                this.isUnderline = value;
            }
        }

        [StoredProperty]
        [DefaultValue(null)]
        public bool? IsStrikeThrough
        {
            get
            {
                return this.isStrikeThrough;
            }

            set
            {
                this.CheckIsNotSealed();
                this.isStrikeThrough = value;
            }
        }

        public override Sealable Clone()
        {
            // Builds a new run through the public setters with all eight values; the FontFamily
            // string is shared by reference, and .NET strings cannot change.
            return new TextRun()
            {
                StartIndex = this.StartIndex,
                Lenght = this.Lenght,
                FontFamily = this.FontFamily,
                FontSize = this.FontSize,
                IsBold = this.IsBold,
                IsItalic = this.IsItalic,
                IsUnderline = this.IsUnderline,
                IsStrikeThrough = this.IsStrikeThrough
            };
        }
    }
}
