/*
 * Creates elements of type T for a drawing tool. The calls must run in order: CreateNewElement
 * instantiates T, InitNewElement resolves an IInitializer for that instance and applies properties
 * and defaults, and InitPosition then uses the same initializer to place it. Calling InitPosition
 * before InitNewElement finds no initializer.
 */
namespace Belrelio.Drawing
{
	public class NewTool<T> : NewToolBase
		where T : IDrawingElement, new()
	{
		private IInitializer initializer;

		public NewTool(IContainer container, Tool nextTool, System.Action<T> initialization = null)
			: base(container)
		{
			// An optional callback applied to each new element after the initializer and any
			// default values.
			Initialization = initialization;
		}

		protected T NewElementCore { get; private set; }

		protected System.Action<T> Initialization { get; private set; }

		public override void CreateNewElement()
		{
			NewElementCore = new T();
		}

		public override void InitNewElement()
		{
			// The initializer is resolved for this specific element and kept in a field, so
			// InitPosition can reuse it.
			initializer = this.Container.Resolve<IInitializer>(NewElementCore);
			initializer.InitProperties();

            // The default-values service is optional, so a container without one simply skips this
            // step.
            var defaultValuesService = this.Container.ResolveOptional<IDefaultValuesService>();
            defaultValuesService?.SetDefaultValuesTo(NewElement);

            // Running last lets the caller's callback override both initializer properties and
            // stored defaults.
            Initialization?.Invoke(NewElementCore);
		}

		public override void InitPosition(Vector2D startPoint, Vector2D endPoint)
		{
			initializer.InitPosition(startPoint, endPoint);
		}

		public override IDrawingElement NewElement => NewElementCore;
	}
}
