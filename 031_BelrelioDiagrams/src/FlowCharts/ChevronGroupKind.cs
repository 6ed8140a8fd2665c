/*
 * Holds three settings for a chevron group (a default side kind, a shear flag and an alternation
 * flag) as stored properties. Every setter calls CheckIsNotSealed before it writes its field.
 * Clone passes the current values to the three-argument constructor.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Chevrons.ChevronGroupKind")]
    public class ChevronGroupKind : Sealable
    {
        /// <summary>
        /// Leaves DefaultSideKind at the enum's default value, and WithShear and IsAlternation
        /// false.
        /// </summary>
        public ChevronGroupKind()
        {

        }

        public ChevronGroupKind(ChevronSideKind defaultSideKind, bool withShear, bool isAlternation)
        {
            // These assign through the properties rather than the fields, so each assignment runs
            // CheckIsNotSealed.
            DefaultSideKind = defaultSideKind;
            WithShear = withShear;
            IsAlternation = isAlternation;
        }

        [StoredProperty]
        public ChevronSideKind DefaultSideKind
        {
            get => defaultSideKind;
            set
            {
                CheckIsNotSealed();
                defaultSideKind = value;
            }
        }
        private ChevronSideKind defaultSideKind;

        [StoredProperty]
        public bool WithShear
        {
            get => withShear;
            set
            {
                CheckIsNotSealed();
                withShear = value;
            }
        }
        private bool withShear;

        [StoredProperty]
        public bool IsAlternation
        {
            get => isAlternation;
            set
            {
                CheckIsNotSealed();
                isAlternation = value;
            }
        }
        private bool isAlternation;

        /// <summary>
        /// The copy is built from the three current property values, so it holds the same settings.
        /// </summary>
        public override Sealable Clone() => new ChevronGroupKind(DefaultSideKind, WithShear, IsAlternation);
    }
}
