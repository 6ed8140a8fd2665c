/*
 * Implements a freehand drawing tool on top of the shared selection tool. It keeps four settings
 * and passes them into each DrawOperation it creates. Touch input can instead pan when touch
 * drawing is off.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Design;

namespace Belrelio.Diagrams
{
    public class RecognizeTool : SelectToolBase
    {
        public RecognizeTool(IContainer container) :
            base(container)
        {
        }

        /// <summary>
        /// When false, touch pointers pan instead of draw; mouse and pen input are unaffected.
        /// </summary>
        bool drawWithTouch = true;

        public bool DrawWithTouch
        {
            get { return drawWithTouch; }
            set
            {
                SetProperty(ref drawWithTouch, value, "DrawWithTouch");
            }
        }

        /// <summary>
        /// This value is passed inverted to DrawOperation.
        /// </summary>
        bool recognizeShapes = true;

        public bool RecognizeShapes
        {
            get { return recognizeShapes; }
            set
            {
                SetProperty(ref recognizeShapes, value, "RecognizeShapes");
            }
        }

        bool autoClose = true;

        public bool AutoClose
        {
            get { return autoClose; }
            set
            {
                SetProperty(ref autoClose, value, "AutoClose");
            }
        }

        /// <summary>
        /// Defaults to 0.5 and is forwarded to DrawOperation as given, without range checks here.
        /// </summary>
        double smoothness = 0.5;

        public double Smoothness
        {
            get { return smoothness; }
            set
            {
                SetProperty(ref smoothness, value, "Smoothness");
            }
        }

        protected override Handle GetSpecialOperationHandle(MouseData data)
        {
            // The fields are read at the moment each operation starts, so later setting changes
            // affect only new strokes.
            if (!drawWithTouch && data.PointerType == MousePointerType.Touch)
                return new PanOperation(Container);
            else
                return new DrawOperation(Container, !RecognizeShapes, AutoClose, Smoothness);
        }
    }
}
