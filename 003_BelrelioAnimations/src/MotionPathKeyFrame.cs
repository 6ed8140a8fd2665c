/*
 * A number key frame that also carries a path geometry, kept by reference when stored, and a flag
 * for rotating along the path. The number is interpolated as in DoubleKeyFrame.
 */
using Belrelio.Drawing;
using System.ComponentModel;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.MotionPathKeyFrame")]
    public sealed class MotionPathKeyFrame : DoubleKeyFrame
    {
        private IPathGeometry path;
        private bool rotateAlongPath;

        [StoredProperty(PropertyStoreMode.Reference)]
        public IPathGeometry Path
        {
            get
            {
                return path;
            }
            set
            {
                SetProperty(ref path, value);
            }
        }

        [StoredProperty]
        [DefaultValue(false)]
        public bool RotateAlongPath
        {
            get
            {
                return rotateAlongPath;
            }

            set
            {
                SetProperty(ref rotateAlongPath, value);
            }
        }

        public override KeyFrame Clone()
        {
            // The copy shares the same path object rather than a duplicate, and keeps the time,
            // easing, value and rotate flag.
            return new MotionPathKeyFrame
            {
                Time = Time,
                Easing = Easing,
                Value = Value,
                Path = Path,
                RotateAlongPath = RotateAlongPath
            };
        }
    }
}
