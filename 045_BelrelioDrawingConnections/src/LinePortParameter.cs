/*
 * Holds one stored portion value as a serializable connection parameter. The setter calls
 * CheckIsNotSealed first, so the value can change only while the object is unsealed. Clone copies
 * the portion into a new instance through that same setter.
 */
using Belrelio.Serialization;

namespace Belrelio.Drawing.Connections
{
    [StoredClass("Connections.LinePortParameter")]
    public class LinePortParameter : ConnectionParameter
    {
        #region Fields

        double portion;

        #endregion


        #region Constructors and destructors

        public LinePortParameter()
        {
        }

        public LinePortParameter(double portion)
        {
            this.portion = portion;
        }

        #endregion


        #region Properties

        [StoredProperty]
        public double Portion
        {
            get
            {
                return portion;
            }

            set
            {
                CheckIsNotSealed();

                portion = value;
            }
        }

        #endregion

        public override Immutable Clone()
        {
            return new LinePortParameter { Portion = Portion };
        }
    }
}
