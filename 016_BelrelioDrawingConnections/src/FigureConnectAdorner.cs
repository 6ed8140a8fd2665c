namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Same behavior as ConnectAdorner; a distinct type for figure ports.
    /// </summary>
    public class FigureConnectAdorner : ConnectAdorner
    {
        public FigureConnectAdorner(IContainer container, IDrawingElement element, ConnectionPort port)
            : base(container, element, port)
        {
        }

        /// <summary>
        /// Creates a new instance, incorporating a valid port parameter.
        /// </summary>
        /// <param name="container"></param>
        /// <param name="element"></param>
        /// <param name="port"></param>
        /// <param name="portParameter"></param>
        public FigureConnectAdorner(IContainer container, IDrawingElement element, ConnectionPort port, ConnectionParameter portParameter)
            : base(container, element, port, portParameter)
        {
        }
    }
}
