namespace Belrelio
{
    /// <summary>
    /// Marks a control that displays the view of a navigation model.
    /// </summary>
    public interface IView
    {
    }
}
