/*
 * Base for ports that stand for a whole figure rather than a spot on it. They take no parameter,
 * yield a single null parameter, and report the bounds' center as the point and 0 as the
 * direction. Bounds and optional margins are read through delegates, and the subclasses here add
 * the hit test and visitor dispatch.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
    public abstract class FigurePort : ConnectionPort
    {
        private readonly Func<LogicalBounds> getBounds;
        private readonly Func<Margins> getMargins;

        public FigurePort(IConnectable owner, string id, Func<LogicalBounds> getBounds, Func<Margins> getMargins = null)
            : base(owner, id, null, ConnectionPortType.Master)
        {
            this.getBounds = getBounds;
            this.getMargins = getMargins;
        }

        public LogicalBounds Bounds
        {
            get { return getBounds(); }
        }

        protected Margins Margins
        {
            get
            {
                // Without a margins delegate the margins are all zero, so hit tests use the bounds
                // as given.
                if (getMargins != null)
                    return getMargins();
                return new Margins(0);
            }
        }

        public override ConnectionParameter GetParameter(Vector2D point)
        {
            return null;
        }

        public override IEnumerable<ConnectionParameter> GetFullParameterList(int desiredListSize)
        {
            yield return null;
        }

        public override Vector2D GetPoint(ConnectionParameter parameter)
        {
            return Bounds.GetCenter();
        }

        public override double GetDirection(ConnectionParameter parameter)
        {
            return 0;
        }
    }
}
