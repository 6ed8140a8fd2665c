/*
 * Freehand drawing tool whose options configure each DrawOperation. With DrawWithTouch off, mouse
 * input pans instead of drawing; every other pointer input draws. Shape recognition, auto-closing
 * and smoothness are read from the properties when each gesture starts.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class RecognizeTool : SelectToolBase
    {
        public RecognizeTool(IContainer container) : base(container)
        {
        }

        private bool drawWithTouch = true;
        public bool DrawWithTouch
        {
            get => this.drawWithTouch;
            // SetProperty stores the value and raises the change notification for the named
            // property; the other options use the same pattern.
            set => SetProperty(ref this.drawWithTouch, value, nameof(DrawWithTouch));
        }

        private bool recognizeShapes = true;
        public bool RecognizeShapes
        {
            get => this.recognizeShapes;
            set => SetProperty(ref this.recognizeShapes, value, nameof(RecognizeShapes));
        }

        private bool autoClose = true;
        public bool AutoClose
        {
            get => this.autoClose;
            set => SetProperty(ref this.autoClose, value, nameof(AutoClose));
        }

        private double smoothness = 0.5;
        public double Smoothness
        {
            get => this.smoothness;
            set => SetProperty(ref this.smoothness, value, nameof(Smoothness));
        }

        protected override Handle GetSpecialOperationHandle(MouseData data)
        {
            // Only mouse input is redirected to panning; pen and touch always draw.
            if (!drawWithTouch && data.PointerType == MousePointerType.Mouse)
                return new PanOperation(Container);
            // DrawOperation's first argument is the negation of RecognizeShapes, true when
            // recognition is off.
            return new DrawOperation(Container, !RecognizeShapes, AutoClose, Smoothness);
        }
    }
}
