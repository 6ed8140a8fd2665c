/*
 * Stateful move behaviour bound to one element, with Key exposed as Element. Each virtual member
 * defers to Base when one is defined. Without a base, the geometry queries and
 * ApplyAffineTransform throw NotImplementedException, so a subclass without a base must override
 * them. Move and Rotate instead build a translate or rotate transform and send it to
 * Top.ApplyAffineTransform rather than to this instance's method. StartTransform, EndTransform and
 * DrawOverlay do nothing without a base, and Flip does nothing at all. The attribute pairs a class
 * with IMoveBehaviour.
 */
using Belrelio.Dispatch;
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class MoveBehaviour<T> : InheritableStatefulImplementation<T, IMoveBehaviour>, IMoveBehaviour, ITransformer
        where T : class, IDrawingElement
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
                // There is no fallback: without a base, a subclass has to provide this.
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
                // Same rule as ApplyAffineTransform: without a base, reading bounds needs an
                // override.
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
                // The call goes through Top, not this, so the transform reaches Top's
                // ApplyAffineTransform.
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
                // Same route as Move, with a rotation about pivot; angle units follow
                // AffineTransform.CreateRotateTransform.
                Top.ApplyAffineTransform(AffineTransform.CreateRotateTransform(pivot, angle));
            }
        }

        public virtual void StartTransform()
        {
            // Optional hook: without a base it does nothing, unlike the geometry members, which
            // throw.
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
                // Snapping needs a box, so without a base this throws like the other geometry
                // queries.
                throw new NotImplementedException();
            }
        }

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

        /// <summary>
        /// Flip never reaches Base and does nothing unless overridden.
        /// </summary>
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

    public class MoveBehaviourAttribute : TypeDispatchAttribute
    {
        public MoveBehaviourAttribute(Type dispatchType)
            : base(dispatchType)
        {
        }

        public override Type InterfaceType
        {
            get { return typeof(IMoveBehaviour); }
        }
    }
}
