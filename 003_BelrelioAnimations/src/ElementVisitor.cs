/*
 * Default visitor that routes every typed Visit overload to one of two fallbacks: VisitElement for
 * leaf elements and VisitComposite for container types. Both fallbacks return default(R), and
 * subclasses override only the overloads or fallbacks they need.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations
{
	public abstract class ElementVisitor<R, A> : IElementVisitor<R, A>
	{
		/// <summary>
		/// With no overrides, every visit yields default(R), for example null for reference types
		/// or 0 for int.
		/// </summary>
		public virtual R VisitElement(Element element, A arg)
		{
			return default(R);
		}

		public virtual R VisitComposite(CompositeElement composite, A arg)
		{
			return default(R);
		}

		public virtual R Visit(BlockText blockText, A arg)
		{
			return this.VisitElement(blockText, arg);
		}

		public virtual R Visit(Layer layer, A arg)
		{
			return this.VisitComposite(layer, arg);
		}

		public virtual R Visit(Line line, A arg)
		{
			return this.VisitElement(line, arg);
		}

		public virtual R Visit(PathShape pathShape, A arg)
		{
			return this.VisitElement(pathShape, arg);
		}

		public virtual R Visit(Picture picture, A arg)
		{
			return this.VisitElement(picture, arg);
		}

		public virtual R Visit(Rectangle rectangle, A arg)
		{
			return this.VisitElement(rectangle, arg);
		}

		public virtual R Visit(Scene scene, A arg)
		{
			return this.VisitComposite(scene, arg);
		}

		public virtual R Visit(Ellipse ellipse, A arg)
		{
			return this.VisitElement(ellipse, arg);
		}

		public virtual R Visit(Group group, A arg)
		{
			return this.VisitComposite(group, arg);
		}

		public virtual R Visit(ClipGroup clipGroup, A arg)
		{
			return this.VisitComposite(clipGroup, arg);
		}

		public virtual R Visit(SymbolInstance symbolInstance, A arg)
		{
			return this.VisitElement(symbolInstance, arg);
		}

		/// <summary>
		/// SpriteGroup goes to VisitElement rather than VisitComposite, so a visitor that handles
		/// containers through VisitComposite will not see it there.
		/// </summary>
		public virtual R Visit(SpriteGroup spriteGroup, A arg)
		{
			return this.VisitElement(spriteGroup, arg);
		}

		/// <summary>
		/// Layer, Scene, Group, ClipGroup and GridRepeater are the overloads routed to
		/// VisitComposite.
		/// </summary>
		public virtual R Visit(GridRepeater gridRepeater, A arg)
		{
			return this.VisitComposite(gridRepeater, arg);
		}

		public virtual R Visit(SmartShapeBase smartShapeBase, A arg)
		{
			return this.VisitElement(smartShapeBase, arg);
		}
	}
}
