namespace Belrelio.Diagrams.AdvancedShapes
{
    using Belrelio;
    using Belrelio.Drawing;

    /// <summary>
    /// Man design time behaviour.
    /// </summary>
    [DesignTimeBehaviour(typeof(Man))]
    public class ManDesignTimeBahaviour : DesignTimeBehaviour<Man>
    {
        /// <summary>
        /// Gets the value that indicates should aspect ratio be kept or not.
        /// </summary>
        /// <param name="element">The element.</param>
        public override bool GetAlwaysKeepAspectRatio(Man element)
        {
            // Returning true unconditionally makes every resize of a man keep its width-to-height
            // ratio.
            return true;
        }
    }
}
