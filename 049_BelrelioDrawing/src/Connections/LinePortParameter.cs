/*
 * Stores a position along a LinePort as the fraction between its ends, 0 at the start and 1 at the
 * end. The Portion setter first runs the base class's sealed-state check, and Clone copies the
 * value into a new instance.
 */
using Belrelio.Serialization;

namespace Belrelio.Drawing.Connections
{
    [StoredClass("Connections.LinePortParameter")]
    public class LinePortParameter : ConnectionParameter
    {
        private double portion;

        public LinePortParameter()
        {
        }

        public LinePortParameter(double portion)
        {
            this.portion = portion;
        }

        [StoredProperty]
        public double Portion
        {
            get { return portion; }
            set
            {
                CheckIsNotSealed();
                portion = value;
            }
        }

        public override Sealable Clone()
        {
            return new LinePortParameter { Portion = Portion };
        }
    }
}
