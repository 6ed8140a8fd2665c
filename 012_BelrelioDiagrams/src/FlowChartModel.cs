/*
 * Backs a flow-chart layout panel, holding the chosen layout type, direction, apply mode and
 * spacing. On the AutoLayout command it builds an annealing layout object from those choices, runs
 * it over either the page or the current selection, and records how long the run took. The choice
 * lists are static and shared by all instances, and the constructor selects the first entry of
 * each. Spacing is stored in the default measure unit and converted to the page's drawing unit on
 * every read and write. The layout work runs inside one change-tracker transaction, with a
 * progress dialog shown before it and hidden after it.
 */
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Belrelio.Diagrams
{
    public class FlowChartModel : ChildViewModel<DocumentModel>
    {
        /// <summary>
        /// Kept in MeasureUnit.DefaultUnit rather than the page unit; the Spacing property converts
        /// it on each access, while PerformLayout passes this raw value to the layout.
        /// </summary>
        private double spacing = 60;
        /// <summary>
        /// Wall-clock duration of the last successful layout; it is left unchanged when Init finds
        /// no nodes.
        /// </summary>
        private TimeSpan layoutTime;
        private BindItem<FlowLayoutDirection> layoutDirection;
        /// <summary>
        /// Static lists are built once, when the type is initialized, so their captions come from
        /// the localization service as it stood at that moment.
        /// </summary>
        private static List<BindItem<bool>> applyModes = new List<BindItem<bool>>()
        {
            new BindItem<bool>(false, LocalizationService.Current.GetString("LayoutPanel", "Page", "Page")),
            new BindItem<bool>(true, LocalizationService.Current.GetString("LayoutPanel", "Selection", "Selection"))
        };
        private BindItem<bool> applyMode;
        /// <summary>
        /// PerformLayout interprets these values: 2 selects the compact layout, 1 the centered flow
        /// layout, and any other value the plain flow layout.
        /// </summary>
        private static List<BindItem<int>> layoutTypes = new List<BindItem<int>>()
        {
            new BindItem<int>(0, LocalizationService.Current.GetString("LayoutPanel", "FlowLayout", "Flow Layout")),
            new BindItem<int>(1, LocalizationService.Current.GetString("LayoutPanel", "FlowLayoutCentered", "Flow Layout (Centered)")),
            new BindItem<int>(2, LocalizationService.Current.GetString("LayoutPanel", "CompactLayout", "Compact Layout"))
        };
        private BindItem<int> layoutType;
        private static List<BindItem<FlowLayoutDirection>> layoutDirections = new List<BindItem<FlowLayoutDirection>>()
        {
            new BindItem<FlowLayoutDirection>(FlowLayoutDirection.TopBottom, LocalizationService.Current.GetString("LayoutPanel", "TopToBottom", "Top to bottom")),
            new BindItem<FlowLayoutDirection>(FlowLayoutDirection.BottomTop, LocalizationService.Current.GetString("LayoutPanel", "BottomToTop", "Bottom to top")),
            new BindItem<FlowLayoutDirection>(FlowLayoutDirection.LeftRight, LocalizationService.Current.GetString("LayoutPanel", "LeftToRight", "Left to right")),
            new BindItem<FlowLayoutDirection>(FlowLayoutDirection.RightLeft, LocalizationService.Current.GetString("LayoutPanel", "RightToLeft", "Right to left")),
        };

        public FlowChartModel(IContainer container, DocumentModel parentModel)
            : base(container, parentModel)
        {
            // Defaults are top to bottom, page mode, and plain flow layout.
            LayoutDirection = LayoutDirections[0];
            ApplyMode = ApplyModes[0];
            LayoutType = LayoutTypes[0];
            // Only pure flow documents subscribe. The handler makes bindings re-read Spacing after
            // page properties change, so it shows in the page's current unit.
            if (IsFlowChart == true)
                ParentModel.PagePropertiesUpdated += ParentModel_PagePropertiesUpdated;
        }

        private void ParentModel_PagePropertiesUpdated(object sender, EventArgs e)
        {
            RaisePropertyChanged("Spacing");
        }

        public bool IsFlowChart
        {
            get
            {
                // A hierarchical type that also derives from the flow base is excluded here, while
                // IsSupportLayout still accepts it.
                return ParentModel.Document.DocumentType is FlowDocumentTypeBase && !(ParentModel.Document.DocumentType is HierarchicalDocumentTypeBase);
            }
        }

        public bool IsSupportLayout
        {
            get
            {
                return ParentModel.Document.DocumentType is FlowDocumentTypeBase;
            }
        }

        public TimeSpan LayoutTime
        {
            get
            {
                return layoutTime;
            }
            set
            {
                if (layoutTime != value)
                {
                    layoutTime = value;
                    RaisePropertyChanged("LayoutTime");
                }
            }
        }

        public BindItem<FlowLayoutDirection> LayoutDirection
        {
            get
            {
                return layoutDirection;
            }
            set
            {
                if (this.layoutDirection != value)
                {
                    this.layoutDirection = value;
                    RaisePropertyChanged("LayoutDirection");
                }
            }
        }

        public BindItem<bool> ApplyMode
        {
            get
            {
                return applyMode;
            }
            set
            {
                if (this.applyMode != value)
                {
                    this.applyMode = value;
                    RaisePropertyChanged("ApplyMode");
                }
            }
        }

        public List<BindItem<bool>> ApplyModes
        {
            get
            {
                return applyModes;
            }
        }

        public BindItem<int> LayoutType
        {
            get
            {
                return layoutType;
            }
            set
            {
                if (this.layoutType != value)
                {
                    this.layoutType = value;
                    RaisePropertyChanged("LayoutType");
                }
            }
        }

        public List<BindItem<int>> LayoutTypes
        {
            get
            {
                return layoutTypes;
            }
        }

        public double Spacing
        {
            get
            {
                // Reading converts from the default unit to the page unit, and the setter converts
                // back, so the stored value does not depend on which unit the page uses.
                return MeasureUnit.ConvertTo(MeasureUnit.DefaultUnit, ParentModel.Page.DrawingMeasureUnit, spacing);
            }
            set
            {
                spacing = MeasureUnit.ConvertTo(ParentModel.Page.DrawingMeasureUnit, MeasureUnit.DefaultUnit, value);
                // Raised unconditionally, even when the converted value equals the old one.
                RaisePropertyChanged("Spacing");
            }
        }

        public List<BindItem<FlowLayoutDirection>> LayoutDirections
        {
            get
            {
                return layoutDirections;
            }
        }

        [Command]
        public void AutoLayout()
        {
            PerformLayout();
        }

        private async Task PerformLayout()
        {
            AnnealingLayoutBase layout = null;
            // Values 0 and 1 build an AnnealingFlowLayout with AllowChangeRow off, with Centered
            // set only for 1. Value 2 builds an AnnealingLayout with AllowChangeRow on. Both run
            // 20 passes.
            if (this.LayoutType.Value != 2)
                layout = new AnnealingFlowLayout() { PassCount = 20, AllowChangeRow = false, Centered = this.LayoutType.Value == 1 };
            else
            {
                layout = new AnnealingLayout() { PassCount = 20, AllowChangeRow = true };
            }
            layout.FlowDirection = this.LayoutDirection.Value;
            layout.PreferedDirection = PreferedLayoutDirection.None;
            // Uses the stored default-unit value, not the page-unit Spacing property.
            layout.Spacing = spacing;
            IList<IDrawingElement> nodes = null;
            // Selection mode passes every selected item that is an IDrawingElement and skips the
            // rest; an empty selection yields an empty list. Page mode passes the page itself as
            // the single node.
            if (this.ApplyMode.Value == true)
                nodes = ParentModel.SelectionService.Selection.OfType<IDrawingElement>().ToList();
            else
                nodes = new[] { ParentModel.Page };
            var progress = Container.Resolve<IProgressDialog>();
            var message = Container.Resolve<IMessageDialog>();
            progress.Show("");
            // Yields once so the progress dialog gets a chance to render before the synchronous
            // layout work occupies the thread.
            await Task.Delay(20);
            // Timing starts after the delay, so the 20 ms wait is excluded; it covers Init,
            // FindLayout and Apply.
            DateTime start = DateTime.Now;
            // When Init returns false, nothing is changed, the user gets a message instead, and
            // LayoutTime keeps its previous value.
            if (layout.Init(nodes))
            {
                // FindLayout and Apply run between one begin and one commit, so the whole layout
                // is recorded as a single tracked change.
                ParentModel.ChangeTracker.BeginTransaction();
                layout.FindLayout();
                layout.Apply(Container, ParentModel.Page.Size);
                ParentModel.ChangeTracker.CommitTransaction();
                LayoutTime = DateTime.Now - start;
            }
            else
                await message.ShowMessageAsync(LS.GetString("LayoutPanel", "NoNodes", "Can't find nodes for layout"));
            // Reached on both branches, on the failure path only after the message task completes.
            progress.Hide();
        }
    }
}
