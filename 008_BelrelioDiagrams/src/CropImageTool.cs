/*
 * Runs an interactive image-crop session on the selected picture block, and also provides a
 * selection tool for editing text margins. CropImageTool stores a crop rectangle in normalized
 * coordinates: (0,0) to (1,1) spans the picture's visible image area. GetImageRectangle,
 * GetImagePoint and ToImagePoint convert between that space and model space, taking rotation into
 * account. Dragging inside the image moves the crop through CropImageOperation, corner and edge
 * adorners resize it, and Enter, a click or the apply button calls ApplyCrop. ApplyCrop replaces
 * the image bytes, location and size in one change-tracker transaction, then hands control back to
 * PreviousTool. TextMarginTool reads each selected element's margins to draw a dashed outline and
 * to place handles that edit CustomTextMargins.
 */
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Drawing.BasicElements;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// This handle is created for every press under CropImageTool. Dragging translates the crop
    /// rectangle without resizing it, and a click applies the crop.
    /// </summary>
    public class CropImageOperation : Drawing.OperationHandle
    {
        public CropImageOperation(IContainer container, CropImageTool tool) : base(container)
        {
            this.tool = tool;
        }

        private readonly CropImageTool tool;
        /// <summary>
        /// Holds the crop as it was at press time, so each move applies the full offset from the
        /// start point to the original rectangle instead of accumulating increments.
        /// </summary>
        private Rectangle2D startCrop;

        protected override void OnStartOperation(Drawing.MouseData data)
        {
            startCrop = tool.CropRectangle;
        }

        protected override void OnProceedOperation(Drawing.MouseData data)
        {
            // ToImagePoint dereferences the picture block, so the drag does nothing when the
            // selection is not a picture.
            if (tool.PictureBlock == null)
                return;
            // Both points are in normalized image units. For an unrotated image area 200 wide, a
            // 50-unit horizontal drag gives offset.X = 0.25.
            var start = tool.ToImagePoint(ViewModel.ToModel(StartPoint));
            var offset = tool.ToImagePoint(ViewModel.ToModel(data.Position)) - start;
            var crop = startCrop;
            // The allowed locations run from (0,0) to (1 - width, 1 - height), which keeps the
            // whole crop inside the image. For a crop sized 0.5 by 0.4, X may range over 0 to 0.5
            // and Y over 0 to 0.6.
            var range = new Rectangle2D(new Vector2D(0, 0), new Vector2D(1, 1) - crop.Size);
            crop.Location = range.Clamp(crop.Location + offset);
            tool.CropRectangle = crop;
        }

        /// <summary>
        /// A press released without dragging commits the crop, in the same way as the apply button
        /// and the Return key.
        /// </summary>
        protected override void OnClick(Drawing.MouseData data)
        {
            tool.ApplyCrop();
        }

        public override void DrawOverlay(Drawing.IDrawingContext context)
        {
        }
    }

    /// <summary>
    /// A selection tool that outlines each selected element's text-margin area in dashed red and
    /// offers handles that drag those margins. The adorner set is cached and rebuilt on first use
    /// after activation or after any selection change.
    /// </summary>
    public class TextMarginTool : SelectToolBase
    {
        public TextMarginTool(IContainer container) : base(container)
        {
        }

        private Drawing.AdornerGroup adornerGroup;

        /// <summary>
        /// The relative point spans the margin area: (0,0) is one corner and (1,1) is the opposite
        /// corner. The result is in model coordinates.
        /// </summary>
        public static Vector2D GetMarginPoint(IContainer container, Drawing.IDrawingElement element, Vector2D relativePoint)
        {
            return GetMarginBounds(container, element).GetPoint(relativePoint);
        }

        /// <summary>
        /// This takes the element's logical bounds and shrinks them by ActualTextMargins. For
        /// bounds of 100 by 50 with margins left 10, right 5, top 4 and bottom 6, the origin moves
        /// to internal point (10,4) and the size becomes 85 by 40. The rotation is kept.
        /// </summary>
        public static Drawing.LogicalBounds GetMarginBounds(IContainer container, Drawing.IDrawingElement element)
        {

            if (element is Drawing.ISupportTextMargins margin)
            {
                var transformer = container.Resolve<Drawing.ITransformer>(element);
                var bounds = transformer.GetLogicalBounds();
                var m = margin.ActualTextMargins;
                if (m != null)
                {
                    // The inset origin is converted through ToExternalCoords, so on a rotated
                    // element it moves along the rotated axes instead of along the model axes.
                    var p = bounds.ToExternalCoords(new Vector2D(m.Left, m.Top));
                    bounds = new Drawing.LogicalBounds(p, bounds.Size - new Vector2D(m.Left + m.Right, m.Top + m.Bottom), bounds.Rotation);
                }
                return bounds;
            }
            // Elements without text-margin support yield default bounds.
            return default;
        }
        public static Drawing.LogicalBounds GetElementBounds(IContainer container, Drawing.IDrawingElement element)
        {
            var transformer = container.Resolve<Drawing.ITransformer>(element);
            return transformer.GetLogicalBounds();
        }

        /// <summary>
        /// An element shows margins only if it supports text margins and either has no
        /// text-placement setting or has TextPlacement set to None. Any other placement hides both
        /// the outline and the margin handles.
        /// </summary>
        public static bool HasMargin(Drawing.IDrawingElement element)
        {                       
            if(element is Drawing.ISupportTextMargins)
            {
                if(element is Drawing.ISupportTextPlacement placement)
                {                    
                    return placement.TextPlacement == Drawing.TextPlacement.None;
                }
                return true;
            }
            return false;                        
        }


        /// <summary>
        /// Every selected element that supports margins gets eight TextMarginAdorner handles: the
        /// four corners flagged 2D and the four edge midpoints flagged 1D. Text blocks and
        /// connections also get a text-position adorner, so one element can receive several kinds
        /// of handle.
        /// </summary>
        private void CreateAdorners()
        {
            adornerGroup = new Drawing.AdornerGroup(Container);
            foreach (var element in SelectionService.Selection.OfType<Element>())
            {
                if(element is Drawing.ISupportTextMargins)
                {
                    adornerGroup.Adorners.Add(new TextMarginAdorner(Container, element, Drawing.ResizePoint.BottomRight, true));
                    adornerGroup.Adorners.Add(new TextMarginAdorner(Container, element, Drawing.ResizePoint.TopLeft, true));
                    adornerGroup.Adorners.Add(new TextMarginAdorner(Container, element, Drawing.ResizePoint.BottomLeft, true));
                    adornerGroup.Adorners.Add(new TextMarginAdorner(Container, element, Drawing.ResizePoint.TopRight, true));
                    adornerGroup.Adorners.Add(new TextMarginAdorner(Container, element, Drawing.ResizePoint.BottomCenter, false));
                    adornerGroup.Adorners.Add(new TextMarginAdorner(Container, element, Drawing.ResizePoint.TopCenter, false));
                    adornerGroup.Adorners.Add(new TextMarginAdorner(Container, element, Drawing.ResizePoint.CenterLeft, false));
                    adornerGroup.Adorners.Add(new TextMarginAdorner(Container, element, Drawing.ResizePoint.CenterRight, false));
                }
                if(element is TextBlockBase tbb)
                {      
                    adornerGroup.Adorners.Add(new TextBlockTextPositionAdorner(Container, tbb));
                }
                if(element is Connection connection)
                {
                    adornerGroup.Adorners.Add(new ConnectionTextPositionAdorner(Container, connection));
                }
            }
        }


        /// <summary>
        /// The group is built lazily here, because SwitchOn and SelectionChanged only clear the
        /// cached value.
        /// </summary>
        protected override Drawing.Adorner AdornerGroup
        {
            get
            {
                if (adornerGroup == null)
                    CreateAdorners();
                return adornerGroup;
            }
        }

        public override void DrawOverlay(Drawing.IDrawingContext context)
        {
            DrawMargins(context);
            base.DrawOverlay(context);
        }

        /// <summary>
        /// For each element, this converts the four margin corners to view space in the order
        /// (0,0), (0,1), (1,1), (1,0), then back to the first corner, and draws them as a closed
        /// dashed red polyline. Because every corner goes through GetMarginPoint, the outline
        /// follows the element's rotation.
        /// </summary>
        public void DrawMargins(Drawing.IDrawingContext context)
        {
            foreach (var element in SelectionService.Selection.OfType<Element>())
            {
                if (HasMargin(element))
                {
                    var pen = new Drawing.Pen(Drawing.FillPattern.Red, 1, Drawing.LinePattern.Dash, 0, Drawing.StrokeCap.Round, Drawing.StrokeJoin.Round);
                    var p1 = ViewModel.ToView(GetMarginPoint(Container, element, new Vector2D(0, 0)));
                    var p2 = ViewModel.ToView(GetMarginPoint(Container, element, new Vector2D(0, 1)));
                    var p3 = ViewModel.ToView(GetMarginPoint(Container, element, new Vector2D(1, 1)));
                    var p4 = ViewModel.ToView(GetMarginPoint(Container, element, new Vector2D(1, 0)));
                    context.DrawPolyline(new Vector2D[] { p1, p2, p3, p4, p1 }, pen);
                }
            }
        }

        public override void SwitchOn()
        {
            // Clearing the cache forces the handles to be rebuilt for whatever is selected when
            // the tool is turned on.
            adornerGroup = null;
            SelectionService.SelectionChanged += SelectionService_SelectionChanged;
            base.SwitchOn();
        }

        public override void SwitchOff()
        {
            // The unsubscription mirrors SwitchOn, so a switched-off tool no longer clears its
            // cache on selection changes.
            SelectionService.SelectionChanged -= SelectionService_SelectionChanged;
            base.SwitchOff();
        }

        private void SelectionService_SelectionChanged(object sender, System.EventArgs e)
        {
            adornerGroup = null;
        }

        /// <summary>
        /// This is left empty, so a base-tool request to move the selection by delta has no effect
        /// while this tool is active.
        /// </summary>
        protected override void MoveSelection(Vector2D delta)
        {     
           
        }
    }

    /// <summary>
    /// A tool active only while a picture block is the primary selection. CropRectangle stays in
    /// normalized image units across the adorners and the drag operation. Ending the session by any
    /// route reactivates PreviousTool.
    /// </summary>
    public class CropImageTool : Drawing.BasicTool
    {
        private Drawing.AdornerGroup adornerGroup;

        public CropImageTool(IContainer container) : base(container)
        {            
            ChangeTracker = container.Resolve<Drawing.ChangeTracker>();
            SelectionService = container.Resolve<Drawing.SelectionService>();
            Processor = container.Resolve<Drawing.IDrawingProcessor>();
            // A new tool starts with the crop covering the whole image.
            CropRectangle = new Rectangle2D(0,0,1,1);
        }        
        public Drawing.ChangeTracker ChangeTracker { get; }
        public Drawing.SelectionService SelectionService { get; }
        public Drawing.IDrawingProcessor Processor { get; }
        public Rectangle2D CropRectangle { get; set; }
        public Drawing.Tool PreviousTool { get; set; }
        /// <summary>
        /// This is read from the primary selection on every access, so it becomes null as soon as
        /// something other than a picture block is selected.
        /// </summary>
        public PictureBlock PictureBlock { get => SelectionService.PrimarySelection as PictureBlock; }

        /// <summary>
        /// This returns the image area in the block's unrotated local frame. In Uniform mode the
        /// image is scaled to fit and centred: a 200 by 100 block showing a 400 by 400 image gives
        /// ratios 0.5 and 0.25, so the scale is 0.25, the size is 100 by 100 and the start is
        /// (100,50) - (50,50) = (50,0). Other scale modes use the whole block. A missing block or
        /// image gives Rectangle2D.Empty.
        /// </summary>
        public Rectangle2D GetImageRectangle()
        {
            var pb = PictureBlock;
            if(pb != null)
                if ( pb.Image != null)
                {
                    if (pb.ScaleMode == Drawing.PictureScaleMode.Uniform)
                    {
                        var location = Vector2D.Empty;
                        var pbSize = pb.Size;
                        var imageSize = Processor.MeasureImage(pb.Image).Size;                        
                        // Near-zero image dimensions give a ratio of 0 instead of dividing by
                        // zero. With a ratio of 0 the rectangle collapses to zero size at the
                        // block centre.
                        var wRatio = System.Math.Abs(imageSize.X) > 0.000000001 ? pbSize.X / imageSize.X :0;
                        var hRatio = System.Math.Abs(imageSize.Y) > 0.000000001 ? pbSize.Y / imageSize.Y : 0;
                        var ratio = System.Math.Min(wRatio, hRatio);
                        var start = location + pbSize / 2 - imageSize * ratio / 2;
                        pbSize = imageSize * ratio;
                        return new Rectangle2D(start, pbSize);
                    }
                    else
                    {
                        return new Rectangle2D(Vector2D.Empty, pb.Size);
                    }
                }
            return Rectangle2D.Empty;
        }

        /// <summary>
        /// This maps a normalized image point to model space. It scales the point into the image
        /// rectangle, rotates it by the block's rotation (converted from degrees to radians) around
        /// the block location, then offsets it by that location. The caller must ensure a picture
        /// block is selected.
        /// </summary>
        public Vector2D GetImagePoint(Vector2D point)
        {
            var pb = PictureBlock;
            var imageRectangle = GetImageRectangle();
            var p = imageRectangle.Location + imageRectangle.Size.MultiplyComponents(point);
            return pb.Location + p.Rotate(GeometryUtilities.ConvertToRadians(pb.Rotation));
        }

        /// <summary>
        /// This maps a point within the crop to a point within the image before converting it. With
        /// a crop at (0.25,0.1) sized 0.5 by 0.5, the crop point (1,1) becomes image point
        /// (0.75,0.6).
        /// </summary>
        public Vector2D GetCropPoint(Vector2D point, Rectangle2D crop)
        {
            return GetImagePoint(point.MultiplyComponents(crop.Size) + crop.Location);
        }

        public Vector2D GetCropPoint(Vector2D point)
        {
            return GetCropPoint(point, CropRectangle);
        }

        /// <summary>
        /// This is the inverse of GetImagePoint: subtract the block location, rotate back by the
        /// negative angle, remove the image-rectangle offset, then divide by the image size to get
        /// normalized units. It also requires a selected picture block.
        /// </summary>
        public Vector2D ToImagePoint(Vector2D point)
        {            
            var pb = PictureBlock;
            var imageRectangle = GetImageRectangle();
            var p = point - pb.Location;
            p = p.Rotate(GeometryUtilities.ConvertToRadians(-pb.Rotation)) - imageRectangle.Location;
            return p.DivideComponents(imageRectangle.Size);
        }

        /// <summary>
        /// This builds nine adorners: eight crop-resize handles (the corners flagged 2D, so drawn
        /// larger) and one apply button attached to the current picture block.
        /// </summary>
        private void CreateAdorners()
        {
            adornerGroup = new Drawing.AdornerGroup(Container);
            adornerGroup.Adorners.Add(new CropImageAdorner(Container, this, Drawing.ResizePoint.TopLeft, true));
            adornerGroup.Adorners.Add(new CropImageAdorner(Container, this, Drawing.ResizePoint.BottomRight, true));
            adornerGroup.Adorners.Add(new CropImageAdorner(Container, this, Drawing.ResizePoint.BottomLeft, true));
            adornerGroup.Adorners.Add(new CropImageAdorner(Container, this, Drawing.ResizePoint.TopRight, true));
            adornerGroup.Adorners.Add(new CropImageAdorner(Container, this, Drawing.ResizePoint.BottomCenter, false));
            adornerGroup.Adorners.Add(new CropImageAdorner(Container, this, Drawing.ResizePoint.TopCenter, false));
            adornerGroup.Adorners.Add(new CropImageAdorner(Container, this, Drawing.ResizePoint.CenterLeft, false));
            adornerGroup.Adorners.Add(new CropImageAdorner(Container, this, Drawing.ResizePoint.CenterRight, false));
            adornerGroup.Adorners.Add(new CropImageApplyAdorner(Container, PictureBlock, this));
        }

        protected override Drawing.Adorner AdornerGroup
        {
            get
            {
                // Without a picture block, none of the crop handles can be positioned, so the base
                // adorners are used instead.
                if (PictureBlock != null)
                {
                    if (adornerGroup == null)
                        CreateAdorners();
                    return adornerGroup;
                }
                return base.AdornerGroup;
            }
        }


        public override void DrawOverlay(Drawing.IDrawingContext context)
        {            
            // DrawGrid depends on the picture block through GetCropPoint, so the grid is drawn
            // only while a picture is selected.
            if (PictureBlock != null)
                DrawGrid(context);
            base.DrawOverlay(context);
        }

        /// <summary>
        /// p1, p2 and p4 are the crop's top-left, (0,1) and (1,0) corners in view space. The loop
        /// steps i by one third, from 0 up to at most 1. Each pass draws one line parallel to the
        /// p1–p2 edge and one parallel to the p1–p4 edge, giving the crop border and thirds lines,
        /// rotated along with the image.
        /// </summary>
        public void DrawGrid(Drawing.IDrawingContext context)
        {
            var p1 = ViewModel.ToView(GetCropPoint(new Vector2D(0, 0)));
            var p2 = ViewModel.ToView(GetCropPoint(new Vector2D(0, 1)));
            var p4 = ViewModel.ToView(GetCropPoint(new Vector2D(1, 0)));
            const double step = 1.0 / 3.0;
            for (double i = 0; i <= 1; i += step)
            {
                context.DrawLine(p1 + (p4 - p1) * i, p2 + (p4 - p1) * i, Drawing.Pen.Black);
                context.DrawLine(p1 + (p2 - p1) * i, p4 + (p2 - p1) * i, Drawing.Pen.Black);
            }
        }

        public override void KeyDown(Drawing.KeyboardData data)
        {
            // Escape leaves the image unchanged and only ends the session. The crop is reset the
            // next time the tool is switched on.
            if (data.Key == Drawing.Key.Escape)
            {
                EndCropSession();
            }

            if (data.Key == Drawing.Key.Return)
            {
                ApplyCrop();
            }
        }

        public override void SwitchOn()
        {
            // Each activation drops the old adorners and starts again from a full-image crop.
            adornerGroup = null;
            CropRectangle = new Rectangle2D(Vector2D.Empty, new Vector2D(1, 1));
            SelectionService.SelectionChanged += SelectionService_SelectionChanged;
            base.SwitchOn();
        }

        public override void SwitchOff()
        {
            SelectionService.SelectionChanged -= SelectionService_SelectionChanged;
            base.SwitchOff();
        }

        /// <summary>
        /// Any selection change ends the session, because the crop rectangle belongs to the picture
        /// that was selected when the session began.
        /// </summary>
        private void SelectionService_SelectionChanged(object sender, System.EventArgs e)
        {
            EndCropSession();
        }

        /// <summary>
        /// The new location is the model position of the crop's top-left corner, which already
        /// includes rotation. The new size is the image-rectangle size scaled by the crop size: a
        /// 100 by 100 image area with a 0.5 by 0.25 crop gives 50 by 25. Both values are taken
        /// before the cropped bytes are awaited. The three property writes are then grouped in one
        /// transaction.
        /// </summary>
        public async void ApplyCrop()
        {
            try
            {
                var pb = PictureBlock;
                if (pb != null)
                {
                    var start = GetCropPoint(new Vector2D(0, 0));
                    var imageSize = GetImageRectangle().Size;
                    var cropSize = imageSize.MultiplyComponents(CropRectangle.Size);
                    var bytes = await Drawing.BitmapUtilities.CropImage(pb.Image, CropRectangle, Processor, Container.Resolve<Drawing.IImageRenderer>());
                    ChangeTracker.BeginTransaction();
                    pb.ImageStream = bytes;
                    pb.Location = start;
                    pb.Size = cropSize;
                    ChangeTracker.CommitTransaction();
                }
            }
            catch(System.Exception ex)
            {
                // A failure in the crop or the update is reported to the user as a message instead
                // of propagating out of this async void method.
                await Container.Resolve<IMessageDialog>().ShowMessageAsync(ex.Message);
            }
            // This runs after both success and failure, so every apply attempt resets the crop and
            // ends the session.
            CropRectangle = new Rectangle2D(Vector2D.Empty, new Vector2D(1,1));
            EndCropSession();
        }

        /// <summary>
        /// Ending a session only reactivates the previous tool; nothing happens when none is set.
        /// </summary>
        private void EndCropSession()
        {
            if(PreviousTool != null)
            {
                PreviousTool.IsActive = true;
            }
        }

        /// <summary>
        /// A fresh operation is created for each press, and it captures the crop rectangle current
        /// at that moment.
        /// </summary>
        protected override Drawing.Handle GetOperationHandle(Drawing.MouseData data)
        {
            return new CropImageOperation(Container, this);
        }
    }
}
