/*
 * Typed wrapper for Line elements, adding no members to VisioElement.
 */
namespace Belrelio.Diagrams.Visio {
    public class VisioLine : VisioElement {
        
    }
}
