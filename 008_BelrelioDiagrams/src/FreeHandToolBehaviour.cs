/*
 * Draws a freehand stroke as a screen-space adorner while the mouse drags, then turns it into a
 * beziergon added to the root element when the drag ends. Prepare must run first, because it sets
 * startPos, adorner and inkService, which Move, End and Cancel all use. When an ink service is
 * registered, the shape comes from its captured stroke. Otherwise the adorner points are converted
 * to model coordinates and smoothed with the tool's SmoothFactor. A drag that never moves more
 * than 7 units from the start adds nothing.
 */
namespace Belrelio.Diagrams
{
    using Belrelio.Drawing;
    using System.Linq;

    /// <summary>
    /// Free hand tool behaviour.
    /// </summary>
    public class FreeHandToolBehaviour : ToolBehaviour<BeziergonFreeHandTool>
    {
        private FreeHandAdorner adorner;
        /// <summary>
        /// Screen position of the press; Move measures distance from it to decide activation.
        /// </summary>
        private Vector2D startPos;
        private IInkService inkService;

        /// <summary>
        /// Initializes a new instance of the <see cref="FreeHandToolBehaviour"/> class.
        /// </summary>
        /// <param name="tool">Tool.</param>
        public FreeHandToolBehaviour(BeziergonFreeHandTool tool)
            : base(tool)
        {
        }

        /// <summary>
        /// Prepare the specified data.
        /// </summary>
        /// <param name="data">Data.</param>
        public override void Prepare(MouseData data)
        {
            startPos = data.Position;
            adorner = new FreeHandAdorner(Tool.Container);
            adorner.Points.Add(startPos);
            Tool.ViewModel.AdornerGroup.Adorners.Add(adorner);

            // initialize ink service.
            inkService = Tool.Container.ResolveOptional<IInkService>();
            if (inkService != null)
            {
                inkService.Start();
            }
        }

        public override void Move(MouseData data)
        {
            // Move only ever sets IsActive, never clears it: after moving from (0,0) to (8,0),
            // returning near the start keeps the drag active.
            if (IsActive == false && (startPos - data.Position).Length > 7)
                IsActive = true;

            // Points stay in screen coordinates here; End converts them to model coordinates.
            adorner.Points.Add(data.Position);
        }

        /// <summary>
        /// Complete the drag operation.
        /// </summary>
        /// <param name="data">Data.</param>
        public override void End(MouseData data)
        {
            // The preview is removed whether or not a shape is created.
            Tool.ViewModel.AdornerGroup.Adorners.Remove(adorner);

            if (IsActive)
            {
                Beziergon b = null;
                if (inkService != null)
                {
                    b = ShapeUtilities.CreateBeziergon(inkService.Stop(), Tool.ViewModel);
                }
                else
                {
                    b = ShapeUtilities.CreateBeziergon(adorner.Points.Select(p => Tool.ViewModel.ToModel(p)), Tool.SmoothFactor);
                }
                // A null result adds nothing.
                if (b != null)
                {
                    // Default values are applied, when that service is registered, before the
                    // shape enters the root element.
                    var dv = Tool.Container.ResolveOptional<IDefaultValuesService>();
                    if (dv != null)
                    {
                        dv.SetDefaultValuesTo(b);
                    }
                    Tool.ViewModel.GetRootElement().Elements.Add(b);
                }
            }
            else
            {
                // The ink capture started in Prepare is stopped even for an inactive drag; its
                // stroke is discarded.
                if (inkService != null)
                {
                    inkService.Stop();
                }
            }
        }

        public override void Cancel(MouseData data)
        {
            Tool.ViewModel.AdornerGroup.Adorners.Remove(adorner);
            if (inkService != null)
            {
                inkService.Stop();
            }
        }
    }
}
