/*
 * Four route shapes: Straight, Stepped, RoundedStepped and Curved. Every other member is an alias
 * with the same value as one of these four, so a switch or comparison cannot tell an alias from
 * its base.
 */
namespace Belrelio.Drawing.Connections
{
    public enum ConnectionRouteType
    {
        Straight,
        Stepped,
        RoundedStepped,
        Curved,
        Points = Straight,
        Rectangular = Stepped,
        Curve = Curved,
        Polyline = Straight,
        OrthogonalPolyline = Stepped,
        CurveLine = Curved,
        Line = Straight,
        Staight = Straight,
        Bezier = Curved,
        Orthogonal = Stepped,
        OrthogonalRounded = RoundedStepped
    }
}
