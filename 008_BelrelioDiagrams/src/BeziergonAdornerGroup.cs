using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Belrelio.Diagrams
{
    #region BeziergonAdornerGroup.cs
    /// <summary>
    /// Represents all adorners for a <see cref="Beziergon" />.
    /// </summary>
    public class BeziergonAdornerGroup : global::Belrelio.Drawing.CompositeAdorner
    {
        /// <summary>
        /// Holds point indices, not points, so it goes stale if points are inserted or removed
        /// without clearing it.
        /// </summary>
        readonly HashSet<int> selectedSet = new HashSet<int>();
        /// <summary>
        /// Adorners are cached per BeziergonPoint so base point handles survive child rebuilds,
        /// e.g. across a selection change during a drag.
        /// </summary>
        readonly Dictionary<BeziergonPoint, BeziergonBasePointAdorner> basePointDictionary = new Dictionary<BeziergonPoint, BeziergonBasePointAdorner>();
        
        /// <summary>
        /// This field is used to recognize change of point count and to recreate basePointDictionary on demand.
        /// </summary>
        int basePointCount = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="BeziergonAdornerGroup"/> class.
        /// </summary>
        /// <param name="container">Specifies a container that manages dependency injection.</param>
        /// <param name="beziergon">Specifies the associated <see cref="Beziergon" />.</param>
        /// <param name="tool">Specifies the parent <see cref="BeziergonTool"/>, where the adorners are defined.</param>
        public BeziergonAdornerGroup(global::Belrelio.IContainer container, Beziergon beziergon, BeziergonTool tool)
            : base(container, beziergon, "PointCount,IsClosed,IsLocked")
        {
            Beziergon = beziergon;
            Tool = tool;
        }

        /// <summary>
        /// Gets the associated <see cref="Beziergon" />.
        /// </summary>
        protected Beziergon Beziergon { get; private set; }

        /// <summary>
        /// Gets the parent <see cref="BeziergonTool" />.
        /// </summary>
        public BeziergonTool Tool { get; private set; }

        /// <summary>
        /// Gets the <see cref="HashSet{T}"/> object which contains indices of selected points.
        /// </summary>
        public HashSet<int> SelectedSet => selectedSet;

        /// <summary>
        /// Selects the specified point and adorners around.
        /// </summary>
        /// <param name="index">The index of point.</param>
        /// <param name="shift">Specifies whether shift key is pressed. If it is, then adorners for previous and next points are selected as well.</param>
        public void SelectPoint(int index, bool shift = false)
        {
            if (shift)
            {
                // With shift the point is added to the selection; an already selected point causes
                // no rebuild or event.
                if (!SelectedSet.Contains(index))
                {
                    SelectedSet.Add(index);
                    InvalidateChildren();
                    OnSelectedSetChanged();
                }
            }
            else if (SelectedSet.Count != 1 || !SelectedSet.Contains(index))
            {
                // Clearing goes through the tool, presumably resetting other groups too, before
                // this index is added.
                Tool.ClearSelectedPoints();
                SelectedSet.Add(index);
                InvalidateChildren();
                OnSelectedSetChanged();
            }
        }

        /// <summary>
        /// Occurs when the selection in the <see cref="SelectedSet"/> property changes.
        /// </summary>
        public event EventHandler SelectedSetChanged;

        /// <summary>
        /// Occurs when the <see cref="SelectedSetChanged" /> event is raised.
        /// </summary>
        public void OnSelectedSetChanged()
        {
            var handler = SelectedSetChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clears selection.
        /// </summary>
        public void SelectClear()
        {
            if (SelectedSet.Count > 0)
            {
                SelectedSet.Clear();
                InvalidateChildren();
                OnSelectedSetChanged();
            }
        }

        /// <summary>
        /// Creates a collection of children adorners.
        /// </summary>
        /// <returns>Returns a collection of children adorners.</returns>
        protected override IList<global::Belrelio.Drawing.Adorner> CreateChildrenCore()
        {
            var result = new List<global::Belrelio.Drawing.Adorner>();
            // Locked shapes keep only the base point handles; segment and control point adorners
            // are omitted.
            if (Element.IsLocked == false)
            {
                // Segment i joins point i to i + 1; a closed shape adds the wrap segment from the
                // last point back to 0.
                for (int i = 0; i < Beziergon.Points.Count - 1; i++)
                {
                    result.Add(new BeziergonCurveAdorner(Container, Beziergon, this, i));
                }

                if (Beziergon.IsClosed)
                {
                    result.Add(new BeziergonCurveAdorner(Container, Beziergon, this, Beziergon.Points.Count - 1));
                }

                for (int i = 0; i < Beziergon.Points.Count; i++)
                {
                    // Previous control point of i is shown when i or the point before it is
                    // selected; point 0 of an open shape has none. Example: 5 points, i = 0,
                    // closed: the neighbour index is (0 - 1 + 5) % 5 = 4.
                    if (i != 0 || Beziergon.IsClosed)
                    if (SelectedSet.Contains(i) || SelectedSet.Contains((i - 1 + Beziergon.Points.Count) % Beziergon.Points.Count))
                    {
                        result.Add(new BeziergonControlPointAdorner(Container, Beziergon, Beziergon.Points[i], BeziergonControlPointKind.Previous));
                    }
                    
                    // Next control point is shown when i or the following point is selected; the
                    // last point of an open shape has none.
                    if (i != Beziergon.Points.Count - 1 || Beziergon.IsClosed)
                    {
                        if (SelectedSet.Contains(i) || SelectedSet.Contains((i + 1) % Beziergon.Points.Count))
                        {
                            result.Add(new BeziergonControlPointAdorner(Container, Beziergon, Beziergon.Points[i], BeziergonControlPointKind.Next));
                        }
                    }
                }
            }

            // A changed point count discards the cache, since cached adorners hold the index they
            // were created with.
            if (basePointCount != Beziergon.Points.Count)
            {
                basePointCount = Beziergon.Points.Count;
                basePointDictionary.Clear();
            }

            for (int i = 0; i < Beziergon.Points.Count; i++)
            {
                if(!basePointDictionary.ContainsKey(Beziergon.Points[i]))
                {
                    basePointDictionary[Beziergon.Points[i]] = new BeziergonBasePointAdorner(Container, Beziergon, this, Beziergon.Points[i], i);
                }

                // Cached adorners are refreshed here because a selection change does not recreate
                // them.
                basePointDictionary[Beziergon.Points[i]].UpdateState();
                result.Add(basePointDictionary[Beziergon.Points[i]]);
            }

            return result;
        }
    }
    #endregion BeziergonAdornerGroup.cs

    #region BeziergonTransformer.cs
    /// <summary>
    /// Represents a class that provides extended tranformations for <see cref="Beziergon" />.
    /// </summary>
    [global::Belrelio.Drawing.Transformer(typeof(Beziergon))]
    public class BeziergonTransformer : global::Belrelio.Drawing.Transformer<Beziergon>
    {
        /// <summary>
        /// Applies an affine transform to an element.
        /// </summary>
        /// <param name="transform">Specifies the desired <see cref="AffineTransform" />.</param>
        public override void ApplyAffineTransform(global::Belrelio.AffineTransform transform)
        {
            var element = Element;
            // New transforms are appended to the current one, leaving point coordinates unchanged
            // until ResetTransform.
            element.Transform = element.Transform * transform;
        }

        /// <summary>
        /// Gets logical bounds of a regular <see cref="Beziergon" />.
        /// </summary>
        /// <returns>Returns logical bounds.</returns>
        public override global::Belrelio.Drawing.LogicalBounds GetLogicalBounds()
        {
            return Element.GetLogicalBounds();
        }

        /// <summary>
        /// Sets new logical bounds to a regular <see cref="Beziergon" />.
        /// </summary>
        /// <param name="newLogicalBounds">Specifies the new logical bounds.</param>
        public override void SetLogicalBounds(global::Belrelio.Drawing.LogicalBounds newLogicalBounds)
        {
            Element.SetLogicalBounds(newLogicalBounds);
        }

        /// <summary>
        /// Moves a <see cref="Beziergon" />.
        /// </summary>
        /// <param name="delta">Specifies a translation vector.</param>
        public override void Move(global::Belrelio.Vector2D delta)
        {
            var element = Element;
            element.Transform = element.Transform * global::Belrelio.AffineTransform.CreateTranslateTransform(delta);
        }

        /// <summary>
        /// Rotates a <see cref="Beziergon" />.
        /// </summary>
        /// <param name="pivot">Specifies a pivot.</param>
        /// <param name="angle">Specifies an angle in degrees.</param>
        public override void Rotate(global::Belrelio.Vector2D pivot, double angle)
        {
            var element = Element;
            element.Transform = element.Transform * global::Belrelio.AffineTransform.CreateRotateTransform(pivot, angle);
        }
    }
    #endregion BeziergonTransformer.cs

    #region BeziergonAdornersProvider.cs
    /// <summary>
    /// Represents a class that provides an extended adorners for a <see cref="Beziergon" />.
    /// </summary>
    [global::Belrelio.Drawing.AdornersProvider(typeof(Beziergon))]
    public class BeziergonAdornersProvider : global::Belrelio.Drawing.AdornersProvider<Beziergon>
    {
        /// <summary>
        /// Gets adorners for a <see cref="Beziergon" />.
        /// </summary>
        /// <param name="element">Specifies the associated <see cref="Beziergon" />.</param>
        /// <param name="adorners">Specifies an <see cref="IList{T}"/> where adorners are added.</param>
        public override void GetAdorners(Beziergon element, IList<global::Belrelio.Drawing.Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            
            global::Belrelio.Drawing.ResizeAdorner.CreateResizeAdorners(adorners, element, Container, null);
            adorners.Add(new global::Belrelio.Drawing.RotateAdorner(Container, element, null));
            adorners.Add(new global::Belrelio.Drawing.DeleteAdorner(Container, element, false, null));
            adorners.Add(new global::Belrelio.Drawing.SmartTagAdorner(Container, element, false, null));
            adorners.Add(new global::Belrelio.Drawing.MoveCloneAdorner(Container, element, false, null));
            adorners.Add(new global::Belrelio.Drawing.LinkAdorner(Container, element));
        }
    }
    #endregion BeziergonAdornersProvider.cs

    #region BeziergonMoveBehaviour.cs
    /// <summary>
    /// Represents a class that provides extended behaviour for moving of <see cref="Beziergon" />.
    /// </summary>
    [global::Belrelio.Drawing.MoveBehaviour(typeof(Beziergon))]
    public class BeziergonMoveBehaviour : global::Belrelio.Drawing.MoveBehaviour<Beziergon>
    {
        /// <summary>
        /// Performs extended actions when a start move operation.
        /// </summary>
        public override void StartTransform()
        {
            base.StartTransform();
            // The pending transform is folded in both before and after a move, so points are in
            // plain coordinates at each end of the drag.
            Element.ResetTransform();
        }

        /// <summary>
        /// Performs extended actions when a end move operation.
        /// </summary>
        public override void EndTransform()
        {
            Element.ResetTransform();
            base.EndTransform();
        }
    }
    #endregion BeziergonMoveBehaviour.cs

    #region BeziergonDesignTimeBehaviour.cs
    /// <summary>
    /// Represents a class which provides design-time behaviour for <see cref="Beziergon"/>.
    /// </summary>
    [global::Belrelio.Drawing.DesignTimeBehaviour(typeof(Beziergon))]
    public class BeziergonDesignTimeBehaviour : global::Belrelio.Drawing.DesignTimeBehaviour<Beziergon>
    {
        /// <summary>
        /// Performs show editor action.
        /// </summary>
        /// <param name="element">Specifies an element which started edit.</param>
        /// <param name="startText">Not used.</param>
        public override void ShowEditor(Beziergon element, string startText)
        {
            // The tool switch happens only when no start text is given; typing to start an edit
            // does not switch tools.
            if (string.IsNullOrEmpty(startText))
            {
                var beziergonTool = Container.Resolve<IProvideBeziergonTool>().BeziergonTool;
                Container.Resolve<global::Belrelio.Drawing.ViewService>().Tool = beziergonTool;
            }
        }
    }
    #endregion
}
