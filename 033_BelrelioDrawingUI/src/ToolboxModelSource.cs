namespace Belrelio.Drawing.UI
{
    /// <summary>
    /// Provide a source that gives us our ToolboxModel. 
    /// </summary>
    public class ToolboxModelSource : ModelSource<ToolboxModel>
    {
    }
}
