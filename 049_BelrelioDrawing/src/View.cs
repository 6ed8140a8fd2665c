using Belrelio;
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Model a pohled
    /// </summary>
    public abstract class View : Observable
    {
        /// <summary>
        /// Element, ktery je vyplni view
        /// </summary>
        public abstract System.Windows.FrameworkElement UIElement
        {
            // The element the view fills; hosts place it in the visual tree.
            get;
        }

        /// <summary>
        /// Zoom pohledu
        /// </summary>
        public abstract Zoom Zoom
        {
            // Zoom of the view, read and written by hosts.
            get;
            set;
        }

        /// <summary>
        /// Event pro vyvolani prekresleni posuvniku
        /// </summary>
        public event EventHandler UpdateScrollBars;

        /// <summary>
        /// Vyvola event pro prekresleni posuvniku
        /// </summary>
        protected void RaiseUpdateScrollBars()
        {
            // Raised so hosts redraw scroll bars after pan or zoom changes.
            if (UpdateScrollBars != null)
                UpdateScrollBars(this, EventArgs.Empty);
        }

        /// <summary>
        /// Vertikal scroll bar model
        /// </summary>
        public abstract IScrollBarModel VerticalScrollBar
        {
            get;
        }

        /// <summary>
        /// Horizontal scroll bar model
        /// </summary>
        public abstract IScrollBarModel HorizontalScrollBar
        {
            get;
        }

        /// <summary>
        /// Posune pohled
        /// </summary>
        /// <param name="pan">O kolik se posune</param>
        public abstract void PanView(Vector2D pan);

        /// <summary>
        /// Zmeni zoom pohledu
        /// </summary>
        /// <param name="center">Bod, okolo ktereho se zoom meni</param>
        /// <param name="scale">Zmena zoomu</param>
        public abstract void ChangeZoom(Vector2D center, double scale);

        /// <summary>
        /// Provadi test pozice na prvek
        /// </summary>
        /// <param name="point">Pozice</param>
        /// <returns>Prvek na urcite pozici</returns>
        public abstract object HitTest(Vector2D point);

        /// <summary>
        /// Provadi test pozice na prvek v kruhovem okoli
        /// </summary>
        /// <param name="point">Pozice</param>
        /// <param name="radius">Polomer okolo pozice</param>
        /// <returns>Prvek na urcite pozici</returns>
        public object HitTest(Vector2D point, double radius)
        {
            // Point test becomes a square of side 2*radius centred on the point; e.g. point
            // (10,10), radius 2 gives rect (8,8,4,4). The square also covers corners outside the
            // circle.
            return HitTest(new Rectangle2D(point.X - radius, point.Y - radius,
                radius * 2, radius * 2));
        }

        /// <summary>
        /// Vraci prvek na prekryti obdelnikem.
        /// Pokud je viber nalezeno prvku, vraci jeden libovolny
        /// </summary>
        /// <param name="rect">Obdelnik</param>
        /// <returns>Nalezeny prvek</returns>
        public abstract object HitTest(Rectangle2D rect);

        /// <summary>
        /// Vraci prvky na prekryti obdelnikem
        /// </summary>
        /// <param name="rect">Obdelnik</param>
        /// <returns>Nalezene prvku</returns>
        public abstract IEnumerable<object> HitTestAll(Rectangle2D rect);

        /// <summary>
        /// Prevede obdelnik ve view do obdelniku v modelu
        /// </summary>
        /// <param name="point">Obdelnik</param>
        /// <returns>Transformovany obdelnik</returns>
        public abstract Rectangle2D ToModel(Rectangle2D point);

        /// <summary>
        /// Prevede bod v modelu do view
        /// </summary>
        /// <param name="point">Bod</param>
        /// <returns>Transformovany bod</returns>
        public abstract Vector2D ToView(Vector2D point);

        /// <summary>
        /// Prevede obdelnik v modelu do view
        /// </summary>
        /// <param name="rect">Obdelnik</param>
        /// <returns>Transformovany obdelnik</returns>
        public abstract Rectangle2D ToView(Rectangle2D rect);

        /// <summary>
        /// Prevede bod ve view do modelu
        /// </summary>
        /// <param name="point">Bod</param>
        /// <returns>Transformovany bod</returns>
        public abstract Vector2D ToModel(Vector2D point);

        /// <summary>
        /// Prevede velikost z pohledu do modelu
        /// </summary>
        /// <param name="size">Velikost</param>
        /// <returns>Transformovana velikost</returns>
        public abstract Vector2D SizeToModel(Vector2D size);

        /// <summary>
        /// Prevede velikost z modelu do pohledu
        /// </summary>
        /// <param name="size">Velikost</param>
        /// <returns>Transformovana velikost</returns>
        public abstract Vector2D SizeToView(Vector2D size);

        /// <summary>
        /// Prevede velikost z pohledu do modelu
        /// </summary>
        /// <param name="size">Velikost</param>
        /// <returns>Transformovana velikost</returns>
        public abstract double SizeToModel(double size);

        /// <summary>
        /// Prevede velikost z modelu do pohledu
        /// </summary>
        /// <param name="size">Velikost</param>
        /// <returns>Transformovana velikost</returns>
        public abstract double SizeToView(double size);

        /// <summary>
        /// Vraci root element, do ktereho se view vztahuje
        /// </summary>
        /// <returns>Root element</returns>
        public abstract ICompositeDrawingElement GetRootElement();

        /// <summary>
        /// Provede scroll na urcity obdelnik
        /// </summary>
        /// <param name="rect">Obdelnik</param>
        public abstract void ScrollFit(Rectangle2D rect);
    }
}
