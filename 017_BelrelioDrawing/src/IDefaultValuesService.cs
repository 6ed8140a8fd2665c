/*
 * Exposes an untyped Values object and a method that applies defaults to a target.
 */
namespace Belrelio.Drawing
{
    public interface IDefaultValuesService
    {
        object Values { get; }
        void SetDefaultValuesTo(object target);
    }
}
