/*
 * Enumerates two callout arrow kinds: Double is zero and Quad is one.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using static Belrelio.Diagrams.DrawingExtensions;
namespace Belrelio.Diagrams.AdvancedShapes {
	public enum ArrowShapeCalloutKind { Double, Quad }

}
