namespace Belrelio.Diagrams
{
    /// <summary>
    /// Holds custom connection points and is tied to an owning automated object.
    /// </summary>
    public class CustomConnectionPointCollection : AutomatedImmutableCollection<CustomConnectionPoint>
    {
        public CustomConnectionPointCollection(Automated owner)
            : base(owner)
        {
        }
    }
}
