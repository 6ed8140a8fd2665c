/*
 * Interactive cropping of the primary selected PictureBlock. CropRectangle holds the pending crop
 * in normalized image coordinates, with (0,0,1,1) meaning the whole image. The conversion methods
 * map between that space and model space using the block's location and rotation, and in Zoom mode
 * the letterboxed area the bitmap actually fills. Adorners and CropImageOperation edit
 * CropRectangle and DrawGrid shows it; ApplyCrop renders the cropped bitmap, then moves and
 * resizes the block in one transaction. Esc, a selection change and the end of ApplyCrop all
 * reactivate PreviousTool.
 */
using Belrelio.Drawing;
using System;

namespace Belrelio.Diagrams
{
    public class CropImageTool : BasicTool
    {
        /// <summary>
        /// Built lazily the first time adorners are requested while a picture is selected, and
        /// discarded in SwitchOn.
        /// </summary>
        private AdornerGroup adornerGroup;

        public CropImageTool(IContainer container) : base(container)
        {
            this.ChangeTracker = container.Resolve<ChangeTracker>();
            this.SelectionService = container.Resolve<SelectionService>();
            this.Processor = container.Resolve<IDrawingProcessor>();
            // Starts covering the whole image, which is also what SwitchOn and ApplyCrop reset it
            // to.
            this.CropRectangle = new Rectangle2D(0, 0, 1, 1);
        }

        public ChangeTracker ChangeTracker { get; }
        public SelectionService SelectionService { get; }
        public IDrawingProcessor Processor { get; }

        public Rectangle2D CropRectangle { get; set; }

        public Tool PreviousTool { get; set; }

        /// <summary>
        /// Only a PictureBlock primary selection can be cropped; any other selection gives null.
        /// </summary>
        public PictureBlock PictureBlock => this.SelectionService.PrimarySelection as PictureBlock;

        /// <summary>
        /// Returns the area the image occupies in the block's unrotated local frame, or Empty when
        /// there is no picture or no image.
        /// </summary>
        public Rectangle2D GetImageRectangle()
        {
            var pictureBlock = PictureBlock;
            if (pictureBlock != null && pictureBlock.Image != null)
            {
                if (pictureBlock.ScaleMode == PictureScaleMode.Zoom)
                {
                    var boundingBoxModelLocation = Vector2D.Empty;
                    var boundingBoxModelSize = pictureBlock.Size;

                    var bitmapSize = Processor.MeasureImage(pictureBlock.Image).Size;
                    // A bitmap dimension of about zero yields zoom 0 instead of a division by
                    // zero.
                    var zoomX = Math.Abs(bitmapSize.X) > 1E-9 ? boundingBoxModelSize.X / bitmapSize.X : 0;
                    var zoomY = Math.Abs(bitmapSize.Y) > 1E-9 ? boundingBoxModelSize.Y / bitmapSize.Y : 0;
                    // The smaller zoom fits both axes: a 200x100 block with a 400x100 bitmap gives
                    // zoom 0.5, so the image is 200x50 at (0,25), centred vertically.
                    var zoom = Math.Min(zoomX, zoomY);

                    var newImageLocation = boundingBoxModelLocation + boundingBoxModelSize / 2 - bitmapSize * zoom / 2;
                    boundingBoxModelSize = bitmapSize * zoom;
                    return new Rectangle2D(newImageLocation, boundingBoxModelSize);
                }
                else
                {
                    // In other scale modes the image fills the whole block.
                    return new Rectangle2D(Vector2D.Empty, pictureBlock.Size);
                }
            }
            else
                return Rectangle2D.Empty;
        }

        /// <summary>
        /// Maps a normalized image point to model space by scaling into the image rectangle,
        /// rotating by the block's Rotation converted to radians, and adding the block location; it
        /// needs a selected picture.
        /// </summary>
        public Vector2D GetImagePoint(Vector2D point)
        {
            var block = PictureBlock;
            var imageRectangle = GetImageRectangle();
            var imagePoint = imageRectangle.Location + imageRectangle.Size.MultiplyComponents(point);
            return block.Location + imagePoint.Rotate(GeometryUtilities.ConvertToRadians(block.Rotation));
        }

        public Vector2D GetCropPoint(Vector2D point, Rectangle2D crop)
        {
            return GetImagePoint(point.MultiplyComponents(crop.Size) + crop.Location);
        }

        public Vector2D GetCropPoint(Vector2D point)
        {
            return GetCropPoint(point, this.CropRectangle);
        }

        /// <summary>
        /// Inverse of GetImagePoint: it subtracts the block location, rotates back by the negated
        /// angle, subtracts the image offset and divides by the image size.
        /// </summary>
        public Vector2D ToImagePoint(Vector2D point)
        {
            var block = PictureBlock;
            var imageRectangle = GetImageRectangle();
            var localPoint = point - block.Location;
            localPoint = localPoint.Rotate(GeometryUtilities.ConvertToRadians(-block.Rotation)) - imageRectangle.Location;
            return localPoint.DivideComponents(imageRectangle.Size);
        }

        /// <summary>
        /// Creates eight resize handles, large at the four corners and smaller at the four edge
        /// midpoints, plus the apply button tied to the picture selected at this moment.
        /// </summary>
        private void CreateAdorners()
        {
            this.adornerGroup = new AdornerGroup(Container);
            this.adornerGroup.Adorners.Add(new CropImageAdorner(Container, this, ResizePoint.TopLeft, true));
            this.adornerGroup.Adorners.Add(new CropImageAdorner(Container, this, ResizePoint.BottomRight, true));
            this.adornerGroup.Adorners.Add(new CropImageAdorner(Container, this, ResizePoint.BottomLeft, true));
            this.adornerGroup.Adorners.Add(new CropImageAdorner(Container, this, ResizePoint.TopRight, true));

            this.adornerGroup.Adorners.Add(new CropImageAdorner(Container, this, ResizePoint.BottomCenter, false));
            this.adornerGroup.Adorners.Add(new CropImageAdorner(Container, this, ResizePoint.TopCenter, false));
            this.adornerGroup.Adorners.Add(new CropImageAdorner(Container, this, ResizePoint.CenterLeft, false));
            this.adornerGroup.Adorners.Add(new CropImageAdorner(Container, this, ResizePoint.CenterRight, false));

            this.adornerGroup.Adorners.Add(new CropImageApplyAdorner(Container, this.PictureBlock, this));
        }

        protected override Adorner AdornerGroup
        {
            get
            {
                // With no picture selected, the tool falls back to the base adorners and never
                // builds the crop handles.
                if (this.PictureBlock != null)
                {
                    if (this.adornerGroup == null)
                        this.CreateAdorners();
                    return this.adornerGroup;
                }
                else
                {
                    return base.AdornerGroup;
                }
            }
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if (this.PictureBlock != null)
                this.DrawGrid(context);
            base.DrawOverlay(context);
        }

        /// <summary>
        /// Draws a grid over the crop area in view space, using the crop's corner at (0,0) and the
        /// two edge vectors toward (0,1) and (1,0), so the grid follows the block's rotation.
        /// </summary>
        public void DrawGrid(IDrawingContext context)
        {
            var left = ViewModel.ToView(this.GetCropPoint(new Vector2D(0, 0)));
            var bottom = ViewModel.ToView(this.GetCropPoint(new Vector2D(0, 1)));
            var right = ViewModel.ToView(this.GetCropPoint(new Vector2D(1, 0)));
            // Steps in thirds, drawing lines parallel to each crop edge at each step.
            for (double i = 0; i <= 1; i += 1.0/3)
            {
                context.DrawLine(left + (right - left) * i, bottom + (right - left) * i, Pen.Black);
                context.DrawLine(left + (bottom - left) * i, right + (bottom - left) * i, Pen.Black);
            }
        }

        public override void KeyDown(KeyboardData data)
        {
            // Esc leaves without applying and Enter applies; other keys are ignored.
            if (data.Key == Key.Esc)
            {
                EndCropSession();
            }
            if (data.Key == Key.Enter)
            {
                ApplyCrop();
            }
        }

        public override void SwitchOn()
        {
            // Each activation starts with fresh adorners and a full-image crop, because the
            // previous session may have targeted another picture.
            this.adornerGroup = null;
            this.CropRectangle = new Rectangle2D(Vector2D.Empty, new Vector2D(1, 1));
            // The handler is detached in SwitchOff, so only an active tool reacts to selection
            // changes.
            this.SelectionService.SelectionChanged += this.SelectionService_SelectionChanged;

            base.SwitchOn();
        }

        public override void SwitchOff()
        {
            this.SelectionService.SelectionChanged -= this.SelectionService_SelectionChanged;
            base.SwitchOff();
        }

        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            // The pending crop refers to the previous picture, so any selection change ends the
            // session.
            EndCropSession();
        }

        /// <summary>
        /// async void, so failures are caught here and reported through IMessageDialog rather than
        /// propagating to the caller.
        /// </summary>
        public async void ApplyCrop()
        {
            var picture = this.PictureBlock;
            if (picture != null)
            {
                try
                {
                    // Computed before the await from the current crop: the block moves to the
                    // model position of the crop's (0,0) corner.
                    var newLocation = GetCropPoint(new Vector2D(0, 0));
                    var imageRectangle = GetImageRectangle();
                    // E.g. a 200x50 image area cropped to size (0.5,0.5) makes the block 100x25.
                    var newSize = imageRectangle.Size.MultiplyComponents(CropRectangle.Size);
                    var buffer = await BitmapUtilities.CropImage(picture.Image, CropRectangle, this.Processor, this.Container.Resolve<IImageRenderer>());


                    // The image, location and size change in one transaction, so a single undo
                    // restores all three.
                    this.ChangeTracker.BeginTransaction();
                    picture.ImageStream = buffer;
                    picture.Location = newLocation;
                    picture.Size = newSize;
                    this.ChangeTracker.CommitTransaction();
                }
                catch (Exception ex)
                {
                    await this.Container.Resolve<IMessageDialog>().ShowMessageAsync(ex.Message);
                }
            }

            // Reset on every path, including failure and the case with no picture.
            this.CropRectangle = new Rectangle2D(Vector2D.Empty, new Vector2D(1, 1));

            EndCropSession();
        }

        private void EndCropSession()
        {
            if (PreviousTool != null)
                PreviousTool.IsActive = true;
        }

        /// <summary>
        /// Each gesture on the tool's own surface starts a CropImageOperation, which moves the crop
        /// or applies it on click.
        /// </summary>
        protected override Handle GetOperationHandle(MouseData data)
        {
            return new CropImageOperation(Container, this);
        }
    }
}
