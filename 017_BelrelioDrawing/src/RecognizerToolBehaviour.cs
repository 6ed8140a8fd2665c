/*
 * Turns a freehand stroke into a recognized figure. Prepare starts a trail adorner at the press
 * point and, when one is registered, an ink service; every move then extends the trail. On
 * release, a stroke that went more than 7 view units from its start is passed to
 * HandDrawRecognizer with 10.0 as its second argument. The result is applied together with any
 * captured inks. Short strokes and cancels only remove the trail and stop the ink service.
 */
using System.Collections.Generic;
using Belrelio.Drawing.HandDraw;

namespace Belrelio.Drawing
{
    public class RecognizerToolBehaviour : ToolBehaviour<Tool>
    {
        IApplyRecognizedService RecognizeService;
        IInkService inkService;
        FreeHandAdorner adorner;
        Vector2D startPos;

        public RecognizerToolBehaviour(Tool tool) : base(tool)
        {
            RecognizeService = Tool.Container.Resolve<IApplyRecognizedService>();
        }

        public override void Prepare(MouseData data)
        {
            startPos = data.Position;

            adorner = new FreeHandAdorner(Tool.Container);

            adorner.Points.Add(startPos);

            Tool.ViewModel.AdornerGroup.Adorners.Add(adorner);

            // Resolved on every press and optional, so each later use is null-checked.
            inkService = Tool.Container.ResolveOptional<IInkService>();
            if (inkService != null)
                inkService.Start();
        }
        public override void Move(MouseData data)
        {
            if (!IsActive)
            {
                if ((startPos - data.Position).Length > 7.0)
                {
                    IsActive = true;
                }
            }

            // Points are collected even before the threshold is passed, so the trail starts at the
            // press.
            adorner.Points.Add(data.Position);
        }
        
        public override void End(MouseData data)
        {
            Tool.ViewModel.AdornerGroup.Adorners.Remove(adorner);

            if (IsActive)
            {
                // Stays null when no ink service exists and is passed on as null.
                IEnumerable<InkData> inks = null;
                if (inkService != null)
                    inks = inkService.Stop();
                
                var figure = HandDrawRecognizer.Recognize(adorner.Points, 10.0);
                RecognizeService.Apply(figure, inks);
            }
            else
            {
                if (inkService != null)
                    inkService.Stop();
            }
        }

        /// <summary>
        /// The ink service started in Prepare is stopped here and its inks are discarded.
        /// </summary>
        public override void Cancel(MouseData data)
        {
            Tool.ViewModel.AdornerGroup.Adorners.Remove(adorner);

            if (inkService != null)
                inkService.Stop();
        }
    }
}
