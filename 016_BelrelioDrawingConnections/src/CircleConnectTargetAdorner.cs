/*
 * Shows a circular connect target for a CirclePort. On each update it maps the port's model-space
 * center and radius into view coordinates and exposes them as Point and Diameter for the bound
 * visual.
 */
using Belrelio.Drawing.Design;
using Belrelio.Drawing.Visual;

namespace Belrelio.Drawing.Connections
{
    public class CircleConnectTargetAdorner : PointAdornerBase
    {
        private double diameter;

        public CircleConnectTargetAdorner(IContainer container, IDrawingElement element, CirclePort port) 
            : base(container, element, ToolStyles.DesignerComponent, InvalidateMode.Content)
        {
            Port = port;
        }

        public double Diameter
        {
            get { return diameter; }
            protected set
            {
                // Assigning an equal value raises no Diameter notification, so repeated updates
                // with the same size stay quiet.
                if (diameter != value)
                {
                    diameter = value;
                    RaisePropertyChanged("Diameter");
                }
            }
        }

        public CirclePort Port { get; private set; }

        protected override void UpdateCore()
        {
            Point = View.ToView(Port.Center);
            // The radius is doubled before scaling, so a port radius of 5 is sized as a span of 10
            // model units.
            Diameter = View.SizeToView(Port.Radius*2);
        }
    }
}
