/*
 * Element behaviours are layered so that each typed method defers to Base when IsBaseDefined is
 * true and otherwise falls back to a fixed default. DesignTimeBehaviour holds no per-element state
 * and takes the element as an argument. MoveBehaviour and SnapLinesProvider-style classes are
 * stateful and keyed by the element, exposed as Element. Callers go through the untyped interface,
 * and the explicit implementations cast to T and forward to the virtual typed methods, so subclass
 * overrides take effect. DefaultMoveBehaviour is the end of the chain for moving: it hands the
 * work to RelatedTransformHelper and to the element's resolved ITransformer.
 */
using System;
using System.Collections.Generic;
using Belrelio;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	/// <summary>
	/// With no Base, the permission checks CanBeDeleted, CanBeCopied, CanChildBeDeleted and
	/// CanChildBeCopied answer true. The other queries answer false or null, and the notifications
	/// do nothing.
	/// </summary>
	public class DesignTimeBehaviour<T> : InheritableStatelessImplementation<IDesignTimeBehaviourImplementation>, IDesignTimeBehaviourImplementation
		where T : class, IDrawingElement
	{
		public virtual void OnElementDeleted(T element, object deletedElement)
		{
			if (IsBaseDefined) Base.OnElementDeleted(element, deletedElement);
		}

		public virtual bool GetAlwaysKeepAspectRatio(T element)
		{
			// The && short-circuits, so Base is only touched when IsBaseDefined is true. The
			// result is false when no base exists.
			return IsBaseDefined && Base.GetAlwaysKeepAspectRatio(element);
		}

		public virtual bool GetProvidesCustomPropertySources(T element)
		{
			return IsBaseDefined && Base.GetProvidesCustomPropertySources(element);
		}

		public virtual IEnumerable<object> GetCustomPropertySources(T element)
		{
			// Callers must accept null here, because that is what is returned when there is no
			// base.
			return IsBaseDefined ? Base.GetCustomPropertySources(element) : null;
		}

		public virtual bool CanBeReplacedWith(T element, Type type)
		{
			return IsBaseDefined && Base.CanBeReplacedWith(element, type);
		}

		public virtual void OnReplace(T element, object newElement)
		{
			if (IsBaseDefined) Base.OnReplace(element, newElement);
		}

		public virtual bool CanBeDeleted(T element)
		{
			// The permission is inverted compared with the queries above: with no base the answer
			// is true, so deletion is allowed unless some layer refuses.
			return !IsBaseDefined || Base.CanBeDeleted(element);
		}

		public virtual bool CanBeCopied(T element)
		{
			return !IsBaseDefined || Base.CanBeCopied(element);
		}
		
		public virtual bool CanChildBeDeleted(T element)
		{
			return !IsBaseDefined || Base.CanChildBeDeleted(element);
		}

		public virtual bool CanChildBeCopied(T element)
		{
			return !IsBaseDefined || Base.CanChildBeCopied(element);
		}

		public virtual bool CanBeChildOf(T element, object parentElement)
		{
			// Unlike the Can*Copied/Deleted checks, parenting defaults to false, so an element is
			// accepted as a child only if some layer says yes.
			return IsBaseDefined && Base.CanBeChildOf(element, parentElement);
		}

		public virtual void ShowEditor(T element, string startText)
		{
			if (IsBaseDefined)
				Base.ShowEditor(element, startText);
		}

		#region Explicit interface implementation

		/// <summary>
		/// Each (T) cast throws InvalidCastException when the object is not a T. A null element
		/// passes through as null.
		/// </summary>
		void IDesignTimeBehaviourImplementation.OnElementDeleted(object element, object deletedElement)
		{
			OnElementDeleted((T)element, deletedElement);
		}

		bool IDesignTimeBehaviourImplementation.GetAlwaysKeepAspectRatio(object element)
		{
			return GetAlwaysKeepAspectRatio((T)element);
		}

		bool IDesignTimeBehaviourImplementation.GetProvidesCustomPropertySources(object element)
		{
			return GetProvidesCustomPropertySources((T)element);
		}

		IEnumerable<object> IDesignTimeBehaviourImplementation.GetCustomPropertySources(object element)
		{
			return GetCustomPropertySources((T)element);
		}

		bool IDesignTimeBehaviourImplementation.CanBeReplacedWith(object element, Type type)
		{
			return CanBeReplacedWith((T)element, type);
		}

		void IDesignTimeBehaviourImplementation.OnReplace(object element, object newElement)
		{
			OnReplace((T)element, newElement);
		}

		bool IDesignTimeBehaviourImplementation.CanBeDeleted(object element)
		{
			return CanBeDeleted((T)element);
		}

		bool IDesignTimeBehaviourImplementation.CanBeCopied(object element)
		{
			return CanBeCopied((T)element);
		}

		bool IDesignTimeBehaviourImplementation.CanChildBeDeleted(object element)
		{
			return CanChildBeDeleted((T)element);
		}

		bool IDesignTimeBehaviourImplementation.CanChildBeCopied(object element)
		{
			return CanChildBeCopied((T)element);
		}

		bool IDesignTimeBehaviourImplementation.CanBeChildOf(object element, object parentElement)
		{
			return CanBeChildOf((T)element, parentElement);
		}

		void IDesignTimeBehaviourImplementation.ShowEditor(object element, string startText)
		{
			ShowEditor((T)element, startText);
		}

		#endregion

	}

	/// <summary>
	/// Key is the element this instance was created for. Every member either chains to Base or
	/// supplies a fallback.
	/// </summary>
	public class MoveBehaviour<T> : InheritableStatefulImplementation<T, IMoveBehaviour>, IMoveBehaviour, ITransformer where T : class, IDrawingElement
	{
		public T Element
		{
			get { return Key; }
		}

		public virtual void ApplyAffineTransform(AffineTransform transform)
		{
			if (IsBaseDefined)
			{
				Base.ApplyAffineTransform(transform);
			}
			else
			{
				// With no base and no override, bounds and transforms throw
				// NotImplementedException, so a concrete subclass such as DefaultMoveBehaviour has
				// to supply them.
				throw new NotImplementedException();
			}
		}

		public virtual LogicalBounds GetLogicalBounds()
		{
			if (IsBaseDefined)
			{
				return Base.GetLogicalBounds();
			}
			else
			{
				throw new NotImplementedException();
			}
		}

		public virtual void SetLogicalBounds(LogicalBounds newLogicalBounds)
		{
			if (IsBaseDefined)
			{
				Base.SetLogicalBounds(newLogicalBounds);
			}
			else
			{
				throw new NotImplementedException();
			}
		}
		
	    public virtual void Move(Vector2D delta)
	    {
	        if (IsBaseDefined)
	        {
	            Base.Move(delta);
	        }
	        else
	        {
	            // With no base, the move is expressed as a translation and sent through Top rather
	            // than this, so the ApplyAffineTransform that Top resolves to performs it.
	            Top.ApplyAffineTransform(AffineTransform.CreateTranslateTransform(delta));
	        }
	    }
	
	    public virtual void Rotate(Vector2D pivot, double angle)
	    {
	        if (IsBaseDefined)
	        {
	            Base.Rotate(pivot, angle);
	        }
	        else
	        {
	            // Rotation follows the same route: the pivot and angle become a rotate transform
	            // applied through Top.
	            Top.ApplyAffineTransform(AffineTransform.CreateRotateTransform(pivot, angle));
	        }
	    }

		/// <summary>
		/// Start and end of a transform are optional hooks: with no base they silently do nothing
		/// instead of throwing.
		/// </summary>
		public virtual void StartTransform()
		{
			if (IsBaseDefined)
			{
				Base.StartTransform();
			}
		}

		public virtual void EndTransform()
		{
			if (IsBaseDefined)
			{
				Base.EndTransform();
			}
		}

		public virtual Rectangle2D? GetSnapBoundingBox()
		{
			if (IsBaseDefined)
			{
				return Base.GetSnapBoundingBox();
			}
			else
			{
				throw new NotImplementedException();
			}
		}

		///<summary>
		///Определяет элементы, перемещения которых после изменения 
		///перемещений текущего элемента необходимо согласовать.
		///</summary>
		public virtual IEnumerable<IDrawingElement> GetRelatedElements()
		{
			if (IsBaseDefined)
			{
				return Base.GetRelatedElements();
			}
			else
			{
				throw new NotImplementedException();
			}
		}

		public virtual void Flip(Direction direction)
		{
		}

		public virtual void DrawOverlay(IDrawingContext context)
		{
			if (IsBaseDefined)
			{
				Base.DrawOverlay(context);
			}
		}
	}

	/// <summary>
	/// Each transform is passed to RelatedTransformHelper together with a one-element array holding
	/// only this element. The bounds are read from and written to the ITransformer that Container
	/// resolves for the element.
	/// </summary>
	public class DefaultMoveBehaviour<T> : MoveBehaviour<T>
		where T : class, IDrawingElement
	{
		public override void ApplyAffineTransform(AffineTransform transform)
		{
			RelatedTransformHelper.ApplyAffineTransform(Container, transform, new[] { Element });
		}

		public override void Move(Vector2D delta)
		{
			RelatedTransformHelper.Move(Container, delta, new[] { Element });
		}

		public override void Rotate(Vector2D pivot, double angle)
		{
			RelatedTransformHelper.Rotate(Container, pivot, angle, new[] { Element });
		}

		public override LogicalBounds GetLogicalBounds()
		{
			return Container.Resolve<ITransformer>(Element).GetLogicalBounds();
		}

		public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
		{
			Container.Resolve<ITransformer>(Element).SetLogicalBounds(newLogicalBounds);
		}

		public override void StartTransform()
		{
			//Здесь для внутриэлементного перемещения ничего не делаем.
		}

		public override void EndTransform()
		{
			//Здесь для внутриэлементного перемещения ничего не делаем.
		}

		/// <summary>
		/// This goes through the overridden GetLogicalBounds, so the snap box is the bounding box
		/// of the resolved ITransformer's logical bounds.
		/// </summary>
		public override Rectangle2D? GetSnapBoundingBox()
		{
			return GetLogicalBounds().GetBoundingBox();
		}

		/// <summary>
		/// An empty array rather than null is returned, so callers can enumerate the result without
		/// a null check.
		/// </summary>
		public override IEnumerable<IDrawingElement> GetRelatedElements()
		{
			//Нет ни каких связей.
			return new IDrawingElement[0];
		}
}
}
