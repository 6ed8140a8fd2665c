/*
 * Registers the default move behaviour for Element, adding no members.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[MoveBehaviour(typeof(Element))]
public class ElementMoveBehaviour : DefaultMoveBehaviour<Element>
{
}
