/*
 * Event-argument classes: one carries an activity's saved-state Bundle, and the other carries the
 * request code, result code and Intent delivered with an activity result.
 */
using System;
using Android.OS;
using Android.App;
using Android.Content;

namespace Belrelio.Core
{
    public class BundleEvenArgs: EventArgs
    {
        public BundleEvenArgs(Bundle bundle)
        {
            State = bundle;
        }
        
        public Bundle State { get; private set; }
    }
    
    public class ActivityResultEventArgs: EventArgs
    {
        public ActivityResultEventArgs(int requestCode, Result resultCode, Intent data)
        {
            RequestCode = requestCode;
            ResultCode = resultCode;
            Data = data;
        }
        
        public int RequestCode { get; private set; }
        
        public Result ResultCode { get; private set; }
        
        public Intent Data { get; private set; }
    }
}
