namespace Belrelio.Drawing.UI
{
    #region Class: PngExportModelSource

    /// <summary>
    /// Provide a source that gives us our PngExportModel.
    /// </summary>
    public class PngExportModelSource : ModelSource<PngExportModel>
    {
    }

    #endregion
}
