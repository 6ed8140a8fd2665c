/*
 * Treats the first child as the group's clip shape when that child supplies path geometry.
 * GetClipGeometry returns that child's geometry, and invalidation of that child invalidates the
 * whole group.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
	[StoredClass("Animations.ClipGroup")]
	public sealed class ClipGroup : GroupBase
	{
		protected override void OnInvalidated(CoreObject target, InvalidateMode mode)
		{
			if (this.Elements.Count > 0)
			{
				if (target == this.Elements[0])
				{
					if (target is IPathGeometry)
					{
						this.Invalidate(InvalidateMode.All);
					}
				}
			}
			base.OnInvalidated(target, mode);
		}

		public DrawingGeometry GetClipGeometry()
		{
			// The result is null when the group is empty or its first child is not an
			// IPathGeometry; later children never act as the clip.
			if (this.Elements.Count > 0)
			{
				var obj = this.Elements[0]  as IPathGeometry;
				if (obj != null)
				{
					return obj.GetPathGeometry();
				}
			}
			return null;
		}

		public override R Accept<R, A>(IElementVisitor<R, A> visitor, A arg)
		{
			return visitor.Visit(this, arg);
		}
	}
}
