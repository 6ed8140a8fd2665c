/*
 * Each Invalidate call raises Rendering synchronously. IsActive is only stored here and is not
 * read by Invalidate.
 */
using System;

namespace Belrelio.Drawing.DesignTime
{
    public class CompositionTargetService : ICompositionTargetService
    {
        #region ICompositionTargetService Members

        public bool IsActive { get; set; }



        public event EventHandler Rendering;


        public void Invalidate()
        {
            if (Rendering != null)
                Rendering(this, EventArgs.Empty);
        }

        #endregion
    }
}
