/*
 * Abstract selection tool that also creates new elements. It declares the create, initialize and
 * position steps, and it turns on the special behaviour, so SelectToolBase.MouseDown uses a
 * NewToolBehaviour when the press is on empty space or on an element not yet selected, unless pan
 * or recognition applies first.
 */
namespace Belrelio.Drawing
{
	public abstract class NewToolBase : SelectToolBase
	{
		public NewToolBase(IContainer container)
			: base(container)
		{
		}

		public abstract IDrawingElement NewElement { get; }

		public abstract void CreateNewElement();

		public abstract void InitNewElement();

		public abstract void InitPosition(Vector2D startPoint, Vector2D endPoint);

		/// <summary>
		/// Returning true makes SelectToolBase call CreateSpecialBehaviour instead of falling back
		/// to lasso or move.
		/// </summary>
		protected override bool SupportSpecialBehaviour => true;

		protected override ToolBehaviour CreateSpecialBehaviour()
		{
			return new NewToolBehaviour(this);
		}
	}
}
