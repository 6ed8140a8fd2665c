/*
 * Provides the drag handle, drawn at the point Page.Size, that resizes the root page. Dragging
 * converts the pointer to model coordinates, snaps it and writes it through Point. Point clamps
 * each side to at least 16 and builds a custom pixel paper size, swapping the sides for portrait
 * pages. The drag runs inside a content-manipulation session and a change-tracker transaction
 * opened at start, committed on end or rolled back on cancel.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

public class PageSizeAdorner : Adorner
{
    /// <summary>
    /// The pen and the three fills are created together on the first Draw and reused afterwards.
    /// </summary>
    Pen pen;
    FillPattern normalFill;
    FillPattern highlightFill;
    FillPattern pressedFill;
    public PageSizeAdorner(IContainer container) : base(container)
    {
    }
    public Page Page => ViewModel.GetRootElement() as Page;
    public Vector2D Point
    {
        get
        {
            return Page.Size;
        }
        set
        {
            var page = Page;
            // Each side is clamped separately, so dragging to (10, 300) gives width 16 and height
            // 300.
            var width = Math.Max(16, value.X);
            var height = Math.Max(16, value.Y);
            // For portrait pages the clamped values are passed swapped, so width 400 and height
            // 600 become PaperSize(600, 400, ...).
            if (page.PageOrientation == PageOrientation.Portrait)
                page.PaperSize = new PaperSize(height, width, "Custom", MeasureUnit.Pixel);
            else
                page.PaperSize = new PaperSize(width, height, "Custom", MeasureUnit.Pixel);
        }
    }
    /// <summary>
    /// The handle position in view coordinates. Setting it converts back to model space and goes
    /// through Point's clamping.
    /// </summary>
    public Vector2D ViewPoint
    {
        get
        {
            return ViewModel.ToView(Point);
        }
        set
        {
            Point = ViewModel.ToModel(value);
        }
    }


    protected Color GetColor()
    {
        return Color.LightGreen;
    }
    protected Color GetBorderColor()
    {
        return Color.White;
    }
    protected double GetRadius()
    {
        return 15;
    }

    public override void Draw(IDrawingContext context)
    {
        if (normalFill is null)
        {
            var clr = GetColor();
            // Alpha values 200, 240 and 255 give the normal, hover and pressed shades of the same
            // color.
            normalFill = new SolidFill(Color.FromArgb(200, clr.R, clr.G, clr.B));
            highlightFill = new SolidFill(Color.FromArgb(240, clr.R, clr.G, clr.B));
            pressedFill = new SolidFill(Color.FromArgb(255, clr.R, clr.G, clr.B));
            pen = new Pen(new SolidFill(GetBorderColor()), 1);
        }
        // Radius 15 is multiplied by the view's AdornerScale, giving 30 at scale 2. HitTest uses
        // the same radius, so the clickable area matches the drawn circle.
        var radius = GetRadius() * ViewModel.DrawingView.AdornerScale;
        var fill = IsPressed ? pressedFill : IsPointerOver ? highlightFill : normalFill;
        context.DrawEllipse(ViewPoint - new Vector2D(radius, radius), new Vector2D(radius * 2, radius * 2), fill, pen);
    }


    public override bool HitTest(Vector2D point)
    {
        var radius = GetRadius() * ViewModel.DrawingView.AdornerScale;
        // The comparison is strict, so a point exactly on the rim does not hit.
        return (ViewPoint - point).Length < radius;
    }

    public override void DrawOverlay(IDrawingContext context)
    {
        var snapService = Container.Resolve<ISnapService>();
        Vector2D size = Page.PageSize;
        // Annotates the page rectangle from the origin to PageSize, using the snap service's
        // measure unit and scale.
        AdornerPainter.DrawSize(context, ViewModel, snapService.DrawingMeasureUnit, snapService.Scale, new Rectangle2D(new Vector2D(0, 0), size));
    }

    protected override void OnStartOperation(MouseData data)
    {
        // Opens the session, transaction and operation in this order. OnEndOperation and
        // OnCancelOperation each close them in reverse order.
        ViewModel.StartContentManipulation(null);
        ChangeTracker.BeginTransaction();
        ChangeTracker.BeginOperation();
    }

    protected override void OnProceedOperation(MouseData data)
    {
        var position = ViewModel.ToModel(data.Position);
        // Every move writes a new PaperSize, and each one falls within the transaction opened at
        // start.
        Point = SnapService.SnapPoint(position);
    }

    protected override void OnEndOperation(MouseData data)
    {
        ChangeTracker.EndOperation();
        ChangeTracker.CommitTransaction();
        ViewModel.EndContentManipulation();
    }

    protected override void OnCancelOperation(MouseData data)
    {
        ChangeTracker.EndOperation();
        // Rolling back discards every intermediate size written during the drag.
        ChangeTracker.RollbackTransaction();
        ViewModel.EndContentManipulation();
    }
}
