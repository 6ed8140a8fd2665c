/*
 * Exposes a read-only ConnectTargetsManager through the implementing object.
 */
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams;

public interface ILinkTool {
	ConnectTargetsManager Manager { get; }
}
