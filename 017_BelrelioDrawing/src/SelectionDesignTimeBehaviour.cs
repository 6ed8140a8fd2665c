namespace Belrelio.Drawing
{
    /// <summary>
    /// Represents <see cref="DesignTimeBehaviour{T}"/> for <see cref="SelectionElement"/>.
    /// </summary>
    [DesignTimeBehaviour(typeof(SelectionElement))]
    public class SelectionDesignTimeBehaviour : DesignTimeBehaviour<SelectionElement>
    {
    }
}
