/*
 * Paints a stored image as the fill pattern, with an affine transform placed on it. The image
 * bytes and the transform are the persisted state. The decoded ImageData is built on first read
 * and dropped whenever a different array is assigned to Image. The setters call CheckIsNotSealed,
 * so a sealed instance rejects changes; ApplyTransform and Clone build new instances instead of
 * changing this one.
 */
using System;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    [StoredClass("BitmapFill")]
    public class BitmapFill : FillPattern
    {
        [StoredProperty]
        public byte[] Image 
        {
            get => image;
            set
            {
                CheckIsNotSealed();
                if (image != value)
                {
                    image = value;
                    // Clears the cached decode so the next ImageData read rebuilds it from the new
                    // bytes. The check is by reference, so refilling the same array in place keeps
                    // the old decode.
                    imageData = null;
                }
            }
        }

        private byte[] image;
        private AffineTransform transform = AffineTransform.CreateIdentity();
        private ImageData imageData;

        [StoredProperty]
        public AffineTransform Transform
        {
            get => transform;
            set
            {
                CheckIsNotSealed();
                if (!transform.Equals(value))
                {
                    transform = value;
                }
            }
        }

        public ImageData ImageData
        {
            get
            {
                if (imageData == null)
                {
                    imageData = new ImageData(image);
                }

                return imageData;
            }
        }

        public override bool IsInAbsoluteCoordinates => false;

        public override void Visit(IFillPatternVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override Color GetReplaceColor()
        {
            return Color.Transparent;
        }

        public override FillPattern ApplyTransform(AffineTransform transform)
        {
            // Builds a new fill that shares the same byte array and carries the current transform
            // combined with the given one through AffineTransform's * operator.
            return new BitmapFill { Image = Image, Transform = Transform * transform };
        }

        public override FillPattern AlignToBounds(Rectangle2D bounds)
        {
            return this;
        }

        public override Sealable Clone()
        {
            return new BitmapFill { Image = Image, Transform = Transform };
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != typeof(BitmapFill))
            {
                return false;
            }

            return Equals((BitmapFill)obj);
        }

        public bool Equals(BitmapFill other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The arrays are compared by reference, so two fills that hold equal bytes in
            // different arrays are unequal.
            if (other.Image == Image)
            {
                return other.Transform.Equals(Transform);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return Transform.GetHashCode() ^ Image.GetHashCode();
        }
    }
}
