// Stand-in for the enums of Mono.Android's Android.Views namespace that callers name (android.view constants).
using System;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum FocusSearchDirection
    {
        Down = 130
    }

    public enum LayerType
    {
        Software = 1
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterVertical = 16,
        Top = 48,
        Center = 17,
        Start = 8388611
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Mask = 255
    }

    public enum MotionEventToolType
    {
        Finger = 1,
        Stylus = 2,
        Mouse = 3
    }

    [Flags]
    public enum MetaKeyStates
    {
        None = 0
    }

    public enum DragAction
    {
        Started = 1,
        Drop = 3,
        Ended = 4
    }
}
