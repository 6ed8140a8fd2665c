/*
 * Forwards WPF's per-frame CompositionTarget.Rendering event as this service's own Rendering
 * event, but only while IsActive is true.
 */
using System;
using System.Windows.Media;

namespace Belrelio.Drawing
{
    public class CompositionTargetService:ICompositionTargetService
    {
        private bool isActive;
        public bool IsActive
        {
            get { return isActive; }
            set
            {
                // The equality check keeps the handler from being attached twice; removal with a
                // new delegate instance works because delegates are matched by target and method.
                if (isActive != value)
                {
                    if (value)
                    {
                        CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);
                    }
                    else
                    {
                        CompositionTarget.Rendering -= new EventHandler(CompositionTarget_Rendering);
                    }

                    isActive = value;
                }
            }
        }


        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (Rendering != null) Rendering(this, EventArgs.Empty);
        }

        public event EventHandler Rendering;
    }
}
