/*
 * Carries the start and end ports a strategy may replace, plus the parameters it chose. It also
 * privately keeps the ports it was constructed with, so callers can tell whether a figure-port end
 * was changed.
 */
using Belrelio;

namespace Belrelio.Drawing.Connections
{
    public class PortConnectionStrategyRequest
    {
        #region Properies

        private ConnectionPort OriginalStartPort { get; set; }

        private ConnectionPort OriginalEndPort { get; set; }

        public ConnectionPort StartPort { get; set; }

        public ConnectionPort EndPort { get; set; }

        public ConnectionParameter StartParameter { get; set; }

        public ConnectionParameter EndParameter { get; set; }

        /// <summary>
        /// Builds a new ConnectionPoint from the current port and parameter on every read.
        /// </summary>
        public ConnectionPoint StartPoint => new ConnectionPoint(StartPort, StartParameter);

        public ConnectionPoint EndPoint => new ConnectionPoint(EndPort, EndParameter);

        /// <summary>
        /// True only when the original start was a figure port and either the port was replaced or
        /// a parameter was assigned.
        /// </summary>
        public bool IsUpdatedStart() => (OriginalStartPort != StartPort || StartParameter != null) && PortConnectionStrategyUtils.IsFigurePort(OriginalStartPort);

        public bool IsUpdatedEnd() => (OriginalEndPort != EndPort || EndParameter != null) && PortConnectionStrategyUtils.IsFigurePort(OriginalEndPort);


        #endregion

        #region Ctor

        public PortConnectionStrategyRequest(ConnectionPort startPort, ConnectionPort endPort)
        {
            OriginalStartPort = StartPort = startPort;
            OriginalEndPort = EndPort = endPort;
        }

        #endregion
    }
}
