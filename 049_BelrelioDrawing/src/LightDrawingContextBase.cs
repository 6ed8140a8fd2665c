/*
 * Maps rectangles, ellipses, lines, polygons and polylines to path geometries through
 * DrawingPathUtilities and sends all of them to OwnDrawGeometry, so a subclass only needs to
 * render geometry. It also keeps a stack of cumulative transform and opacity states: each push
 * combines with the state at the top of the stack, a pop removes that state, and an empty stack
 * stands for identity transform with opacity 1.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing;

[Obsolete]
public abstract class LightDrawingContextBase : DrawingContextBase {
    private readonly Stack<DrawingState> stateStack = new Stack<DrawingState>();

    protected LightDrawingContextBase(ITextMeasure textMeasure) : base(textMeasure) {}

    protected class DrawingState {

        public AffineTransform Transform { get; set; }

        public double Opacity { get; set; }

        /// <summary>
        /// A new default object is built on each call, so no shared instance is ever changed.
        /// </summary>
        public static DrawingState GetDefault() {
            return new DrawingState() {
                Transform = AffineTransform.CreateIdentity(),
                Opacity = 1
            };
        }
    }

    protected override void OwnDrawRectangle(Vector2D location, Vector2D size, double cornerRadius, FillPattern fill, Pen pen) {
        OwnDrawGeometry(DrawingPathUtilities.ConvertRectangleToPath(location, size, cornerRadius), fill, pen);
    }

    protected override void OwnDrawEllipse(Vector2D location, Vector2D size, FillPattern fill, Pen pen) {
        OwnDrawGeometry(DrawingPathUtilities.ConvertEllipseToPath(location, size), fill, pen);
    }

    protected override void OwnDrawLine(Vector2D startPoint, Vector2D endPoint, Pen pen) {
        // Lines and polylines have no fill argument, so FillPattern.White is passed; their
        // geometry is created with both flags false.
        OwnDrawGeometry(DrawingPathUtilities.ConvertLineToPath(startPoint, endPoint), FillPattern.White, pen);
    }

    protected override void OwnDrawPolygon(IEnumerable<Vector2D> points, FillPattern fill, Pen pen) {
        OwnDrawGeometry(DrawingPathUtilities.ConvertPolygonToPath(points), fill, pen);
    }

    protected override void OwnDrawPolyline(IEnumerable<Vector2D> points, Pen pen) {
        OwnDrawGeometry(DrawingPathUtilities.ConvertPolylineToPath(points), FillPattern.White, pen);
    }


    protected override object OwnDrawDirect(Func<object> objectToInsert) {
        // The callback runs at once and its result is returned unchanged.
        return objectToInsert();
    }

    protected DrawingState GetCurrentState() {
        if (stateStack.Count > 0) {
            return stateStack.Peek();
        }

        // The default state is returned but not pushed, so any change made to it is lost.
        return DrawingState.GetDefault();
    }

    protected override void OwnPushTransform(AffineTransform transform) {
        DrawingState currentState = GetCurrentState();

        DrawingState newState = new DrawingState() {
            Transform = transform * currentState.Transform,
            Opacity = currentState.Opacity
        };
        
        stateStack.Push(newState);
    }
    
    
    protected override void OwnPushOpacity(double opacity) {
        // Opacity is clamped before it is multiplied in, so pushing 1.5 counts as 1, and two
        // pushes of 0.5 give 0.25.
        opacity = MathUtilities.Clamp(opacity, 0, 1);
        
        DrawingState currentState = GetCurrentState();

        DrawingState newState = new DrawingState() {
            Transform = currentState.Transform,
            Opacity = currentState.Opacity * opacity
        };
        
        stateStack.Push(newState);
    }

    protected override void OwnPop() {
        // A pop on an empty stack is ignored instead of throwing.
        if (stateStack.Count > 0) {
            stateStack.Pop();
        }
    }
}
