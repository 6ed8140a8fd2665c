/*
 * Holds a default-values object and sets those defaults on a target object.
 */
namespace Belrelio.Drawing;

public interface IDefaultValuesService
{
    object Values { get; }
    void SetDefaultValuesTo(object target);
}
