/*
 * An abstract activity that adds nothing to ActivityBase: OnCreate only forwards, and the
 * constructors are the default one and the one for JNI handles.
 */
using System;
using Android.Runtime;
using Android.OS;

namespace Belrelio.Core
{
    public abstract class ChildActivity:ActivityBase
    {
        public ChildActivity()
        { }

        public ChildActivity(IntPtr r,JniHandleOwnership t):
            base(r,t)
        { }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
    }
}
