/*
 * Dispatch interface keyed on object that sets up an element: initial properties, position from
 * start and end points, and a drop point. The implementation interface repeats each call with the
 * element passed first.
 */
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    [DispatchInterface(Key = typeof(object), ImplementationInterface = typeof(IInitializerImplementation), Applicator = typeof(InitializerApplicator), SupportInheritance = true)]
    public interface IInitializer 
    {
        void InitProperties();
        void InitPosition(Vector2D startPoint, Vector2D endPoint);
        void Drop(Vector2D point);
    }

    public interface IInitializerImplementation
    {
        void InitProperties(object element);
        void InitPosition(object element, Vector2D startPoint, Vector2D endPoint);
        void Drop(object element, Vector2D point);
    }
}
