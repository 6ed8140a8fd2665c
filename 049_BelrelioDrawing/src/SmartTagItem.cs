/*
 * Base for smart tag items, which a visitor handles through Visit.
 */
namespace Belrelio.Drawing
{
    public abstract class SmartTagItem {

        public abstract void Visit(ISmartTagVisitor visitor);
    }
}
