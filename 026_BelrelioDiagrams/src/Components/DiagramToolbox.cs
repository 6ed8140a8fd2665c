/*
 * A user control that ties its inner toolbox to a DiagramComponent. Setting the DiagramComponent
 * property gives the toolbox that component's model container, and clearing it sets the container
 * to null. Model exposes the inner toolbox's model. The file also defines an event-args type that
 * carries a container.
 */
using System.Windows;
using System.Windows.Controls;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams.Components
{
    public partial class DiagramToolbox : UserControl
    {
        public DiagramToolbox()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty DiagramComponentProperty =
            DependencyProperty.Register("DiagramComponent", typeof (DiagramComponent), typeof (DiagramToolbox),
                                        new PropertyMetadata(OnDiagramComponentChanged));

        public DiagramComponent DiagramComponent
        {
            get { return (DiagramComponent) GetValue(DiagramComponentProperty); }
            set { SetValue(DiagramComponentProperty, value); }
        }

        static void OnDiagramComponentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = d as DiagramToolbox;
            self.OnDiagramComponentChanged((DiagramComponent) e.NewValue, (DiagramComponent) e.OldValue);
        }

        protected virtual void OnDiagramComponentChanged(DiagramComponent newValue, DiagramComponent oldValue)
        {
            // Reading newValue.Model makes the component build its environment if it has not done
            // so yet, so assigning the property can trigger the full setup.
            toolbox.Container = newValue != null ? newValue.Model.Container : null;
        }

        public ToolboxModel Model
        {
            get { return toolbox.Model; }
        }
    }

    public class ComponentInitializingArgs : System.EventArgs
    {
        /// <summary>
        /// Stores the container once; the private setter keeps it read-only from outside.
        /// </summary>
        public ComponentInitializingArgs(Container container)
        {
            Container = container;
        }

        public Container Container { get; private set; }
    }
}
