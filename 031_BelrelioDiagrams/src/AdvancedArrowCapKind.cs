/*
 * Enumerates seven arrow cap kinds, numbered from zero in declaration order.
 */
using Belrelio.Serialization;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	public enum AdvancedArrowCapKind
	{
		Common,
		Common2,
		Plain,
		Dart,
		Expansion,
		Constriction,
		Jag
	}
}
