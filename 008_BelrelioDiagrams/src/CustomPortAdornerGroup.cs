namespace Belrelio.Diagrams
{
    #region CustomPortAdornerGroup.cs
    /// <summary>
    /// <see cref="CustomPortAdornerGroup" /> class represents a class that represent a group of adorners for elements which support
    /// <see cref="ISupportCustomConnectionPoints" /> interface.
    /// </summary>
    public class CustomPortAdornerGroup : global::Belrelio.Drawing.CompositeAdorner
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomPortAdornerGroup" /> class. 
        /// </summary>
        /// <param name="container">Specifies a container that manages dependency injection.</param>
        /// <param name="element">Specifies the element which supports <see cref="ISupportCustomConnectionPoints" /> interface.</param>
        /// <param name="tool">Specifies the associated <see cref="CustomPortTool" />.</param>
        public CustomPortAdornerGroup(global::Belrelio.IContainer container, global::Belrelio.Drawing.IDrawingElement element, CustomPortTool tool)
            : base(container, element, "RouteType,PointCount,IsLocked")
        {
            // The cast yields null when the element does not implement
            // ISupportCustomConnectionPoints; CreateChildrenCore then dereferences it, so only
            // such elements may be passed.
            PointsElement = element as ISupportCustomConnectionPoints;
            Tool = tool;
        }

        /// <summary>
        /// Gets the <see cref="ISupportCustomConnectionPoints" /> element.
        /// </summary>
        public ISupportCustomConnectionPoints PointsElement { get; private set; }

        /// <summary>
        /// Gets the associated <see cref="CustomPortTool" />.
        /// </summary>
        public CustomPortTool Tool { get; private set; }

        /// <summary>
        /// Creates a collection of <see cref="CustomPortAdorner" /> objects.
        /// </summary>
        /// <returns>Returns a collection of children adorners.</returns>
        protected override System.Collections.Generic.IList<global::Belrelio.Drawing.Adorner> CreateChildrenCore()
        {
            // Unlike the route group, no locked or active check is made here; ports get adorners
            // regardless of IsLocked.
            var list = new System.Collections.Generic.List<global::Belrelio.Drawing.Adorner>();
            // One adorner per custom connection point, identified by its Id rather than its
            // position, so an adorner keeps pointing at the same port if the list is reordered.
            foreach (var cp in PointsElement.CustomConnectionPoints)
            {
                list.Add(new CustomPortAdorner(Container, Element, this, cp.Id));
            }

            return list;
        }
    }
    #endregion CustomPortAdornerGroup.cs
}
