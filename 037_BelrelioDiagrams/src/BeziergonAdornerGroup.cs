/*
 * Regenerates the adorners for a beziergon from its points and a set of selected point indices.
 * Every generation yields one base-point adorner per point. Unless the shape is locked, it also
 * yields curve-segment adorners and Bézier handles next to selected points. Base-point adorners
 * are cached per point object, so they persist across generations. Each selection change calls
 * RaiseReGenerate and then raises SelectedSetChanged, in that order.
 */
using System;
using Belrelio;
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams
{
    public class BeziergonAdornerGroup : GeneratedAdorner
    {
        public BeziergonAdornerGroup(IContainer container, Beziergon beziergon, BeziergonTool tool)
            : base(container, beziergon, "PointCount,IsClosed,IsLocked")
        {
            this.Beziergon = beziergon;
            this.Tool = tool;
        }

        protected Beziergon Beziergon
        {
            get;
            private set;
        }

        public BeziergonTool Tool
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds indices into Beziergon.Points. SelectedSet exposes the set itself, so outside
        /// edits skip the regenerate and change notifications.
        /// </summary>
        readonly HashSet<int> selectedSet = new HashSet<int>();

        public HashSet<int> SelectedSet
        {
            get
            {
                return this.selectedSet;
            }
        }

        /// <summary>
        /// With shift held, the index is added to the current selection. Without it, the index
        /// replaces the selection through Tool.ClearSelectedPoints.
        /// </summary>
        public void SelectPoint(int index, bool shift = false)
        {
            if(shift)
            {
                if (!SelectedSet.Contains(index))
                {
                    SelectedSet.Add(index);
                    this.RaiseReGenerate();
                    this.OnSelectedSetChanged();
                }
            }
            else
            {
                // Does nothing when the index is already the only selected one, so clicking it
                // again neither regenerates nor raises the event.
                if (SelectedSet.Count != 1 || !SelectedSet.Contains(index))
                {
                    this.Tool.ClearSelectedPoints();
                    this.SelectedSet.Add(index);
                    this.RaiseReGenerate();
                    this.OnSelectedSetChanged();
                }
            }
        }

        public event EventHandler SelectedSetChanged;

        public void OnSelectedSetChanged()
        {
            // Copies the delegate to a local so an unsubscribe between the null check and the call
            // cannot null it.
            var handler = this.SelectedSetChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void SelectClear()
        {
            // Clearing an empty selection triggers no regeneration or event.
            if (this.SelectedSet.Count > 0)
            {
                this.SelectedSet.Clear();
                this.RaiseReGenerate();
                this.OnSelectedSetChanged();
            }
        }

        /// <summary>
        /// Caching by point object keeps each base-point adorner across generations. The cache is
        /// cleared whenever the point count changes, because each cached adorner was built with an
        /// index that may no longer match.
        /// </summary>
        readonly Dictionary<BeziergonPoint, BeziergonBasePointAdorner> basePointDictionary = new Dictionary<BeziergonPoint, BeziergonBasePointAdorner>();
        int basePointCount = -1;

        public override IList<Adorner> Generate()
        {
            List<Adorner> adorners = new List<Adorner>();
            // A locked beziergon gets only base-point adorners: no handles and no curve segments.
            if(!Element.IsLocked)
            {
                // point
                for(int i = 0; i < this.Beziergon.Points.Count; i++)
                {
                    // The incoming (First) handle shows when the point or its predecessor is
                    // selected. Index 0 has no predecessor on an open path. With 5 points, the
                    // predecessor of i = 0 is (0 − 1 + 5) % 5 = 4.
                    if(i != 0 || this.Beziergon.IsClosed)
                    if (this.SelectedSet.Contains(i) || this.SelectedSet.Contains((i - 1 + Beziergon.Points.Count) % Beziergon.Points.Count))
                    {
                        adorners.Add(new BeziergonControlPointAdorner(this.Container, Beziergon, this.Beziergon.Points[i], BeziergonControlPointKind.First));
                    }

                    // The outgoing (Second) handle shows when the point or its successor is
                    // selected. The last point has none on an open path. With 5 points, the
                    // successor of i = 4 is 5 % 5 = 0.
                    if(i != this.Beziergon.Points.Count - 1 || this.Beziergon.IsClosed)
                    if (this.SelectedSet.Contains(i) || this.SelectedSet.Contains((i + 1) % Beziergon.Points.Count))
                    {
                        adorners.Add(new BeziergonControlPointAdorner(this.Container, Beziergon, this.Beziergon.Points[i], BeziergonControlPointKind.Second));
                    }
                }

                // One curve per consecutive pair, indexed by its start point. A closed shape adds
                // the wrapping segment with index Count − 1.
                for(int i = 0; i < this.Beziergon.Points.Count - 1; i++)
                {
                    adorners.Add(new BeziergonCurveAdorner(this.Container, Beziergon, this, i));
                }

                if(this.Beziergon.IsClosed)
                {
                    adorners.Add(new BeziergonCurveAdorner(this.Container, Beziergon, this, this.Beziergon.Points.Count - 1));
                }
            }

            // Resetting the cache before the loop means a count change rebuilds every base-point
            // adorner with its current index.
            if (this.basePointCount != this.Beziergon.Points.Count)
            {
                this.basePointCount = Beziergon.Points.Count;
                this.basePointDictionary.Clear();
            }

            for(int i = 0; i < this.Beziergon.Points.Count; i++)
            {
                if (!this.basePointDictionary.ContainsKey(this.Beziergon.Points[i]))
                {
                    this.basePointDictionary[this.Beziergon.Points[i]] = new BeziergonBasePointAdorner(this.Container, Beziergon, this, this.Beziergon.Points[i], i);
                }

                // Every cached adorner is refreshed on each generation, not only newly created
                // ones.
                this.basePointDictionary[this.Beziergon.Points[i]].UpdateState();

                adorners.Add(this.basePointDictionary[this.Beziergon.Points[i]]);
            }
            

            return adorners;
        }
    }
}
