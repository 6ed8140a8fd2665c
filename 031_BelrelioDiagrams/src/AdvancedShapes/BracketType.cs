/*
 * Enumerates three bracket styles, Square, Round and Figured, numbered from zero.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.AdvancedShapes
{
	public enum BracketType { Square, Round, Figured }

}
