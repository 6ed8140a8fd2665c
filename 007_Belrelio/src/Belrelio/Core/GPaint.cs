/*
 * Holds a private list of Android Paint objects and exposes no members.
 */
using System.Collections.Generic;
using Android.Graphics;

namespace Belrelio.Core
{
    public class GPaint
    {
        List<Paint> paints = new List<Paint>();


    }
}
