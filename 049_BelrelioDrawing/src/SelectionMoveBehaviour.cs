/*
 * Move behaviour for a selection. When the selection holds exactly one element, every transform,
 * bounds query and Start/EndTransform call goes to that element's own move behaviour, so a single
 * selected shape keeps its own bounds and rotation. Otherwise the container behaviour from the
 * base class handles the selection as a group.
 */
using System.Linq;

namespace Belrelio.Drawing
{
	[MoveBehaviour(typeof(SelectionElement))]
	public class SelectionMoveBehaviour : ContainerMoveBehaviour<SelectionElement>
	{
		/// <summary>
		/// Evaluated on every call, so a change in the selection count between StartTransform and
		/// EndTransform can send the two calls to different handlers.
		/// </summary>
		private bool IsSingleElement { get { return Element.Elements.Count == 1; } }
		private IDrawingElement FirstElement { get { return Element.Elements.First(); } }
		private IMoveBehaviour FirstElementMoveBehaviour { get { return Container.Resolve<IMoveBehaviour>(FirstElement); } }

		public override void ApplyAffineTransform(AffineTransform transform)
		{
			if (IsSingleElement)
				FirstElementMoveBehaviour.ApplyAffineTransform(transform);
			else
				base.ApplyAffineTransform(transform);
		}

		public override void Move(Vector2D delta)
		{
			if (IsSingleElement)
				FirstElementMoveBehaviour.Move(delta);
			else
				base.Move(delta);
		}

		public override void Rotate(Vector2D pivot, double angle)
		{
			if (IsSingleElement)
				FirstElementMoveBehaviour.Rotate(pivot, angle);
			else
				base.Rotate(pivot, angle);
		}

		public override LogicalBounds GetLogicalBounds()
		{
			if (IsSingleElement)
				return FirstElementMoveBehaviour.GetLogicalBounds();
			return base.GetLogicalBounds();
		}

		public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
		{
			if (IsSingleElement)
				FirstElementMoveBehaviour.SetLogicalBounds(newLogicalBounds);
			else
				base.SetLogicalBounds(newLogicalBounds);
		}

		public override void StartTransform()
		{
			if (IsSingleElement)
				FirstElementMoveBehaviour.StartTransform();
			else
				base.StartTransform();
		}

		public override void EndTransform()
		{
			if (IsSingleElement)
				FirstElementMoveBehaviour.EndTransform();
			else
				base.EndTransform();
		}
	}
}
