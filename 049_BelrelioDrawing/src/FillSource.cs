/*
 * Abstract base for a fill source: it keeps a display name and holds a FillEditorService from Init
 * until CleanUp, and subclasses supply the fill and its state. Point conversion between document
 * space and fill space defaults to returning the point unchanged.
 */
using Belrelio;
using System.Linq;

namespace Belrelio.Drawing
{
    public abstract class FillSource : Belrelio.Observable
    {
        public FillSource(string displayName)
        {
            this.DisplayName = displayName;
        }

        public string DisplayName{ get; }
        /// <summary>
        /// Private setter, so only Init assigns it and CleanUp resets it to null; it is null before
        /// Init and after CleanUp.
        /// </summary>
        public FillEditorService Service { get; private set; }
        public virtual void Init(FillEditorService service)
        {
            this.Service = service;
        }
        public virtual void CleanUp()
        {
            this.Service = null;
        }
        public abstract bool IsEnabled { get; }
        public abstract bool IsDefined { get; }
        public abstract FillPattern Fill { get; set; }
        public abstract object Key { get; }
        /// <summary>
        /// convert a point from Global to the fill textures's space.
        /// </summary>
        /// <param name="point">a global(document) space point</param>
        /// <returns>a fill texture's space point</returns>
        public virtual Vector2D ToFillSpace(Vector2D point)
        {
            return point;
        }
        /// <summary>
        /// Returns the point unchanged, like ToFillSpace, so converting a point to fill space and
        /// back gives the same point.
        /// </summary>
        public virtual Vector2D ToGlobalSpace(Vector2D point)
        {
            return point;
        }
        public virtual bool IsAbsoluteSpace { get { return false; } }

        /// <summary>
        /// Draws nothing by default.
        /// </summary>
        public virtual void DrawFillBounds(IDrawingContext context)
        {
        }
    }
}
