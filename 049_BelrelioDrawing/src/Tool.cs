using Belrelio;
using Belrelio.Drawing;
using System.Linq;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Reprezentuje nastroj
    /// </summary>
    public abstract class Tool : Observable
    {
        #region Fields
        /// <summary>
        /// Base tool: receives input events and switches active state.
        /// </summary>
        bool isActive;
        #endregion

        public Tool(IContainer container)
        {
            this.Container = container;
        }

        #region Properties
        /// <summary>
        /// Oblast v view UI
        /// </summary>
        public abstract IViewSurface ViewSurface
        {
            get;
            set;
        }

        /// <summary>
        /// Kontejner
        /// </summary>
        public IContainer Container { get; private set; }
        #endregion

        #region API
        /// <summary>
        /// Zapne nastroj
        /// </summary>
        public virtual void SwitchOn()
        {
            // Activation sets the cursor; subclasses override UpdateCursor for their own cursor.
            IsActive = true;
            UpdateCursor();
        }

        protected internal virtual void UpdateCursor()
        {
            ViewSurface.SetCursor(CursorStyles.Select, this);
        }

        /// <summary>
        /// Vypne nastroj
        /// </summary>
        public virtual void SwitchOff()
        {
            IsActive = false;
        }

        /// <summary>
        /// Urci, zda nastroj je aktivni
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
            private set
            {
                if (isActive != value)
                {
                    isActive = value;
                    RaisePropertyChanged("IsActive");
                }
            }
        }
        #endregion

        #region Generic events
        /// <summary>
        /// Mys je stisknuta
        /// </summary>
        /// <param name="data">Informace o stisknuti mysi</param>
        public abstract void MouseDown(MouseData data);

        /// <summary>
        /// Mys je pustena
        /// </summary>
        /// <param name="data">Informace stisknuti mysi</param>
        public abstract void MouseUp(MouseData data);

        /// <summary>
        /// Mys je posunuta
        /// </summary>
        /// <param name="data">Informace o stisknuti mysi</param>
        public abstract void MouseMove(MouseData data);

        /// <summary>
        /// Je stisknuto tlacitko mysi vpravo
        /// </summary>
        /// <param name="data">Informace stisknuti mysi</param>
        public abstract void MouseRightButtonDown(MouseData data);

        /// <summary>
        /// Mys je pustena vpravo
        /// </summary>
        /// <param name="data">Informace stisknuti mysi</param>
        public abstract void MouseRightButtonUp(MouseData data);

        /// <summary>
        /// Double click with the left button.
        /// </summary>
        public abstract void DoubleClick(MouseData data);

        /// <summary>
        /// Klavesa je stisknuta
        /// </summary>
        /// <param name="data">Informace o stisknute klavese</param>
        public abstract void KeyDown(KeyboardData data);

        /// <summary>
        /// Klavesa je uvolnena
        /// </summary>
        /// <param name="data">Informace o stisknute klavese</param>
        public abstract void KeyUp(KeyboardData data);

        /// <summary>
        /// Je pouzito kolecko na mysi
        /// </summary>
        /// <param name="data">Informace o mysi</param>
        public abstract void MouseWheel(MouseData data);

        public abstract bool IsViewHitTestVisible
        {
            get;
        }

        #endregion

        #region Helper methods
        /// <summary>
        /// Provadi test prvku
        /// </summary>
        /// <param name="point">Místo na mape</param>
        /// <param name="radius">Polomer v pixelech</param>
        protected IDrawingElement HitTestInternal(Vector2D point, double radius = 2)
        {
            IDrawingElement element = ViewSurface.View.HitTest(point, radius) as IDrawingElement;
            // A hit on the root counts as nothing.
            if (element is IRootDrawingElement)
                return null;
            return element;
        }

        /// <summary>
        /// Provadi test prvku
        /// </summary>
        /// <param name="point">Místo na mape</param>
        /// <param name="radius">Polomer v pixelech</param>
        protected IDrawingElement HitTest(Vector2D point, double radius = 2)
        {
            IDrawingElement element = HitTestInternal(point, radius);
            if (element != null)
            {
                // Goes up through Composite layout parents so one click selects the whole
                // composite group.
                while (element.Parent is ILayoutElement && (element.Parent as ILayoutElement).LayoutElementGroupKind == LayoutElementGroupKind.Composite)
                {
                    element = element.Parent;
                }
            }
            return element;
        }
        #endregion

        public virtual void TextInput(string text)
        {
        }
    }
}
