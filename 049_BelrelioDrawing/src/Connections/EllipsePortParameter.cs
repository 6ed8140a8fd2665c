/*
 * An angle parameter for EllipsePort. It is kept as its own subtype so that cloning preserves the
 * ellipse type and EllipsePort's type check accepts it.
 */
using Belrelio.Serialization;

namespace Belrelio.Drawing.Connections
{
    [StoredClass("Connections.EllipsePortParameter")]
    public class EllipsePortParameter : CirclePortParameter
    {
        public EllipsePortParameter()
        {
        }

        public EllipsePortParameter(double angle)
            : base(angle)
        {
        }

        public override Sealable Clone()
        {
            return new EllipsePortParameter { Angle = Angle };
        }
    }
}
