/*
 * Stateful geometry adapter bound to one element, with no Base chain. ApplyAffineTransform,
 * GetLogicalBounds and SetLogicalBounds throw until a subclass overrides them. Move and Rotate are
 * built on ApplyAffineTransform through translate and rotate transforms, so overriding that one
 * method enables both. Flip does nothing. The attribute pairs a class with ITransformer.
 */
using Belrelio.Dispatch;
using System;

namespace Belrelio.Drawing
{
    public class Transformer<T> : StatefulImplementation<T>, ITransformer
        where T : class, IDrawingElement
    {
        public T Element
        {
            get { return Key; }
        }

        public virtual void ApplyAffineTransform(AffineTransform transform)
        {
            throw new NotImplementedException();
        }

        public virtual LogicalBounds GetLogicalBounds()
        {
            throw new NotImplementedException();
        }

        public virtual void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            throw new NotImplementedException();
        }

        public virtual void Move(Vector2D delta)
        {
            // A subclass that overrides only ApplyAffineTransform gets Move for free; calling this
            // without that override throws.
            ApplyAffineTransform(AffineTransform.CreateTranslateTransform(delta));
        }

        public virtual void Rotate(Vector2D pivot, double angle)
        {
            // The rotation is about pivot and goes through the same virtual ApplyAffineTransform
            // as Move.
            ApplyAffineTransform(AffineTransform.CreateRotateTransform(pivot, angle));
        }

        public virtual void Flip(Direction direction)
        {
        }
    }

    public class TransformerAttribute : TypeDispatchAttribute
    {
        public TransformerAttribute(Type dispatchType)
            : base(dispatchType)
        {
        }

        public override Type InterfaceType
        {
            get { return typeof(ITransformer); }
        }
    }
}
