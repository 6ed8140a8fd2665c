/*
 * Stores a position on a circular outline as an angle in radians, the form CirclePort uses. The
 * angle is set at construction or through Angle, whose setter first runs the base class's
 * sealed-state check; Clone copies the angle into a new instance.
 */
using Belrelio.Serialization;

namespace Belrelio.Drawing.Connections
{
    [StoredClass("Connections.CirclePortParameter")]
    public class CirclePortParameter : ConnectionParameter
    {
        private double angle;

        public CirclePortParameter()
        {
        }

        public CirclePortParameter(double angle)
        {
            this.angle = angle;
        }

        [StoredProperty]
        public double Angle
        {
            get { return angle; }
            set
            {
                CheckIsNotSealed();
                angle = value;
            }
        }

        public override Sealable Clone()
        {
            return new CirclePortParameter { Angle = Angle };
        }
    }
}
