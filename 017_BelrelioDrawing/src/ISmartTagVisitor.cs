/*
 * Visitor with one overload each for separator and command items.
 */
namespace Belrelio.Drawing
{
    public interface ISmartTagVisitor
    {
        void Visit(SmartTagSeparatorItem item);
        void Visit(SmartTagCommandItem item);
    }
}
