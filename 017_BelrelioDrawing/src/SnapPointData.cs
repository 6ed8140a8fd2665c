/*
 * Holds a single point and stores nothing else.
 */
namespace Belrelio.Drawing
{
	public class SnapPointData
	{
	    public SnapPointData ()
		{
	    }
        public Vector2D Point { get; set; }
	    
	}
}
