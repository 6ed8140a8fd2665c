namespace Belrelio.Diagrams
{
	using Belrelio.Drawing;

    /// <summary>
    /// Provides the bezier gon tool.
    /// </summary>
    public interface IProvideBeziergonTool
    {
        /// <summary>
        /// Gets the path shape tool.
        /// </summary>
        PathShapeTool ShapeTool
        {
            // The tool holds the path that CropPicture accepts as the crop outline.
            get;
        }

        /// <summary>
        /// Accept the current path and crop the picture.
        /// </summary>
        void CropPicture();
    }
}
