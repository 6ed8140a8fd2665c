using Belrelio.Dispatch;
using System;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Bazova trida pro vsechny prvky pro zpracovani ITransformer
    /// </summary>
    /// <typeparam name="T">Typ prvku, se ktereho se pracuje</typeparam>
    public class Transformer<T> : StatefulImplementation<T>, ITransformer where T : class, IDrawingElement
    {
        /// <summary>
        /// Prvek, se kterym se pracuje. READ ONLY
        /// </summary>
        public T Element
        {
            // The element is the dispatch key this implementation was created for.
            get { return base.Key; }
        }

        /// <summary>
        /// Pozadavek na provedeni affinni transformace
        /// </summary>
        /// <param name="transform">Transformacni matice</param>
        public virtual void ApplyAffineTransform(AffineTransform transform)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Vraci aktualni logicke umisteni
        /// </summary>
        /// <returns>Logicke umisteni</returns>
        public virtual LogicalBounds GetLogicalBounds()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Nastavi logicke umisteni
        /// </summary>
        /// <param name="newLogicalBounds">Logicke umisteni</param>
        public virtual void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Provede posun prvku
        /// </summary>
        /// <param name="delta">O kolik se ma prvek posunout</param>
        public virtual void Move(Vector2D delta)
        {
            // A subclass that overrides only ApplyAffineTransform also gets moving and rotating.
            ApplyAffineTransform(AffineTransform.CreateTranslateTransform(delta));
        }

        /// <summary>
        /// Provede rotaci prvku
        /// </summary>
        /// <param name="pivot">Bod, okolo ktereho se prvek otaci</param>
        /// <param name="angle">Uhel, o kolik se otaci</param>
        public virtual void Rotate(Vector2D pivot, double angle)
        {
            // Rotation around pivot is expressed as one affine matrix.
            ApplyAffineTransform(AffineTransform.CreateRotateTransform(pivot, angle));
        }

        /// <summary>
        /// Flip does nothing here.
        /// </summary>
        public virtual void Flip(Direction direction)
        {
        }
    }


}
