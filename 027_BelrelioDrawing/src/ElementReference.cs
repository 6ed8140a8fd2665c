namespace Belrelio.Drawing
{
    /// <summary>
    /// The ElementReference struct.
    /// </summary>
    public struct ElementReference
    {
        /// <summary>
        /// The owner.
        /// </summary>
        private IDrawingElement owner;

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementReference"/> struct.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public ElementReference(IDrawingElement owner)
        {
            // A default instance of this struct has a null Owner.
            this.owner = owner;
        }

        /// <summary>
        /// Gets the owner.
        /// </summary>
        public IDrawingElement Owner
        {
            get
            {
                return owner;
            }
        }
    }
}
