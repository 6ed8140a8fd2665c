/*
 * Adapts the untyped IAdornerUIProvider calls to the typed Draw and HitAdorner members that a
 * subclass writes for one adorner type. Every interface entry point applies the same visibility
 * check, casts the adorner to TAdorner and forwards the call. Click is built on HitAdorner, and
 * ToPixel gives subclasses sizes in millimetres.
 */
using System.Drawing;
using Android.Graphics;
using Android.Util;
using Belrelio.Dispatch;
using Android;
using Android.Content.Res;

namespace Belrelio.Drawing.DesignTime
{
    public abstract class AdornerUIProvider<TAdorner> : StatelessImplementation, IAdornerUIProvider
        where TAdorner : Adorner
    {
        protected abstract void Draw(TAdorner adorner, Android.Graphics.Canvas canvas);
        protected abstract Adorner HitAdorner(TAdorner adorner, Rectangle2D rectangle);
        /// <summary>
        /// Sends a pointer-down and then a pointer-up, at the rectangle's centre, to whatever
        /// HitAdorner returns. A composite can return one of its children here. Nothing happens
        /// when nothing is hit.
        /// </summary>
        protected virtual void Click(TAdorner adorner, Rectangle2D hitRectangle)
        {
            var hitAdorner = HitAdorner(adorner, hitRectangle);
            if (hitAdorner != null)
            {
                hitAdorner.PointerDown(new MouseData(hitRectangle.Center));
                hitAdorner.PointerUp(new MouseData(hitRectangle.Center));
            }
        }

        static float Density
        {
            get { return Android.Content.Res.Resources.System.DisplayMetrics.Xdpi; }
        }

        /// <summary>
        /// ”словный пиксель - переводит миллиметры в Android-пиксели
        /// </summary>
        public static int ToPixel(double size)
        {
            // Xdpi is pixels per inch and an inch is 25.4 mm, so Xdpi 320 and size 10 give
            // 320*10/25.4 = 125.98, which is truncated to 125.
            return (int)(Density * size / 25.4);
        }

        #region IAdornerUIProvider Members

        void IAdornerUIProvider.Draw(Adorner adorner, Android.Graphics.Canvas canvas)
        {
            // An adorner that is not a PointAdornerBase makes the expression null and passes. A
            // point adorner passes only when IsVisible is true.
            if ((adorner as PointAdornerBase)?.IsVisible != false)
                Draw((TAdorner)adorner, canvas);
        }

        void IAdornerUIProvider.Click(Adorner adorner, Rectangle2D hitRectangle)
        {
            if ((adorner as PointAdornerBase)?.IsVisible != false)
                Click((TAdorner)adorner, hitRectangle);
        }

        Adorner IAdornerUIProvider.HitAdorner(Adorner adorner, Rectangle2D rectangle)
        {
            if ((adorner as PointAdornerBase)?.IsVisible != false)
                return HitAdorner((TAdorner)adorner, rectangle);
            else
                return null;
        }

        #endregion
    }
}
