/*
 * Runs the animation timeline view. It owns a container in which it registers itself as the view
 * service, plus the edit and pan tools and the current SceneTimeline. For each timeline it keeps
 * one cached outline model and one drawing view model, and it holds the current time. Setting Time
 * moves all animations to that time with change tracking suspended, then raises notifications and
 * repaints. Setup is the public way to assign the timeline, because Timeline has a private setter.
 * Playback advances only when OnTick is called, adding the milliseconds elapsed since the previous
 * tick and reversing, repeating or stopping at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    /// <summary>
    /// Represents the service for animations.
    /// </summary>
    public class AnimationService : ViewModel, IViewService, INotifyPropertyChanged
    {
        /// <summary>
        /// Caches keyed by timeline, so switching back to an earlier timeline reuses its view and
        /// outline instead of building new ones.
        /// </summary>
        private Dictionary<SceneTimeline, TimelineDrawingViewModel> views = new Dictionary<SceneTimeline, TimelineDrawingViewModel>();
        private Dictionary<SceneTimeline, TimelineOutlineModel> outlineModels = new Dictionary<SceneTimeline, TimelineOutlineModel>();
        private Tool tool;
        private TimelineDrawingViewModel timelineView;
        private TimelineOutlineModel outlineModel;
        private int time;
        private bool isRecordMode = true;
        private SceneTimeline timeline;
        /// <summary>
        /// True only inside Setup; while set, assigning Time skips ApplyTime.
        /// </summary>
        private bool setupMode;
        private bool isPlaying;
        private int startPlayPosition;
        private int endPlayPosition;
        /// <summary>
        /// +1 while playing forward, -1 while playing backward after an auto-reverse.
        /// </summary>
        private int playSpeed;
        /// <summary>
        /// Wall-clock time of the previous tick; OnTick measures elapsed milliseconds from it.
        /// </summary>
        private DateTime frameTime;

        public AnimationService(IContainer container) : base(container)
        {
            ChangeTracker = container.Resolve<ChangeTracker>();           
            // Registering this instance as IViewService in the new container lets tools and view
            // models created from it resolve this service.
            AnimationContainer = new Container(container);
            AnimationContainer.RegisterInstance(typeof(IViewService), this);
            EditTool = new TimelineEditTool(AnimationContainer);
            PanTool = new PanTool(AnimationContainer);
            // Goes through the Tool setter, so the edit tool is already switched on after
            // construction.
            Tool = EditTool;
            SelectionService = Container.Resolve<SelectionService>();
            SelectionService.SelectionChanged += SelectionService_SelectionChanged;

        }

        public void UpdateState()
        {
            // Key-frame commands need a non-empty selection that SelectionService reports as
            // assignable to KeyFrame.
            HasSelectedKeyFrames = !SelectionService.IsEmpty && SelectionService.IsAssignable(typeof(KeyFrame));
            ViewModel?.DrawingView?.InvalidateView();
        }

        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        /// <summary>
        /// Gets the container.
        /// </summary>
        public Container AnimationContainer
        {
            get;
        }

        IContainer IViewService.Container
        {
            get { return AnimationContainer; }
        }

        

        /// <summary>
        /// Gets the edit tool (arrow).
        /// </summary>
        public TimelineEditTool EditTool
        {
            get;
        }

        public PanTool PanTool
        {
            get;
        }
        /// <summary>
        /// Gets or sets active tool.
        /// </summary>
        public Tool Tool
        {
            get
            {
                return tool;
            }
            set
            {
                if (tool != value)
                {
                    // The null check sits inside the inequality test, so assigning null is ignored
                    // while no tool is set and throws once one is.
                    if (value == null)
                    {
                        throw new ArgumentNullException();
                    }
                    if (tool != null)
                    {
                        // The old tool is switched off before the new one is switched on, so the
                        // two are never on together.
                        tool.SwitchOff();
                    }
                    tool = value;
                    tool.SwitchOn();                    
                    RaisePropertyChanged(nameof(Tool));                    
                    ViewModel?.DrawingView?.InvalidateView();
                }
            }
        }

        /// <summary>
        /// Gets timeline view model.
        /// </summary>
        public TimelineDrawingViewModel TimelineViewModel
        {
            get
            {
                return timelineView;
            }
            private set
            {
                if (timelineView != value)
                {
                    timelineView = value;
                    // ViewModel returns this same field, so its change is announced alongside
                    // TimelineViewModel.
                    RaisePropertyChanged(nameof(ViewModel));
                    RaisePropertyChanged(nameof(TimelineViewModel));
                    // Recomputes HasSelectedKeyFrames and repaints the newly assigned view.
                    UpdateState();
                }
            }
        }

        public TimelineOutlineModel OutlineModel
        {
            get
            {
                return outlineModel;
            }
            private set
            {
                if (outlineModel != value)
                {
                    outlineModel = value;
                    RaisePropertyChanged(nameof(OutlineModel));

                }
            }
        }
        public DrawingViewModel ViewModel
        {
            get { return timelineView; }
        }

        public ChangeTracker ChangeTracker
        {
            get;
        }

        public SelectionService SelectionService
        {
            get;
        }


        public int TimeStep
        {
            get;
            set;
        }
        public bool SnapToTime
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets current time.
        /// </summary>
        public int Time
        {
            get
            {
                return time;
            }
            set
            {
                if (time != value)
                {
                    time = value;
                    // During Setup the animations are not moved, so Setup alone leaves element
                    // values as they were; a separate ApplyTime call moves them.
                    if (!setupMode)
                    {
                        ApplyTime();
                    }
                    RaisePropertyChanged(nameof(Time));
                    RaiseTimeChanged();
                    ViewModel?.DrawingView?.InvalidateView();
                    (ViewModel as TimelineDrawingViewModel)?.Ruler.RaiseInvalidate();

                }
            }
        }

        public bool HasSelectedKeyFrames
        {
            get;
            private set;
        }

        /// <summary>
        /// Applies time to all animations.
        /// </summary>
        public void ApplyTime()
        {
            // Suspending tracking keeps the property writes made while moving to the new time out
            // of ChangeTracker.
            ChangeTracker.SupressTracking();
            AnimationUtilities.MoveTo(Timeline, time, Container.Resolve<IDrawingProcessor>());
            ChangeTracker.ResumeTracking();
        }

        /// <summary>
        /// Gets the timeline.
        /// </summary>
        public SceneTimeline Timeline
        {
            get { return timeline; }
            private set
            {
                if (timeline != value)
                {
                    timeline = value;

                    // The outline model is resolved first because the view model factory below
                    // takes the new OutlineModel.
                    OutlineModel = outlineModels.GetOrCreate(timeline, (tm) =>
                    {
                        TimelineOutlineModel model = new TimelineOutlineModel(AnimationContainer);
                        model.SetRoot(tm);
                        return model;
                    });

                    TimelineViewModel = views.GetOrCreate(timeline, (tm) => new TimelineDrawingViewModel(AnimationContainer, tm, OutlineModel)
                    );
                    RaisePropertyChanged(nameof(Timeline));
                }
            }
        }

        public event EventHandler TimeChanged;
        protected void RaiseTimeChanged()
        {
            TimeChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Setup timeline and initial time.
        /// </summary>
        public void Setup(SceneTimeline timeline, int time)
        {
            // Timeline is assigned before Time so the time refers to the new timeline; if time
            // equals the current value, Time raises nothing.
            setupMode = true;
            Timeline = timeline;
            Time = time;
            setupMode = false;
        }

        void IViewService.Update()
        {
            // do nothing
        }

        /// <summary>
        /// Gets time according time step.
        /// </summary>
        /// <param name="time">Time value to snap.</param>
        /// <returns></returns>
        public int Snap(int time)
        {
            if (SnapToTime)
            {
                // Rounds to the nearest multiple of TimeStep: step 40, time 130 gives 3.25,
                // rounded to 3, so 120. Math.Round rounds halves to even, so time 100 (2.5) gives
                // 80. TimeStep must be nonzero while SnapToTime is on.
                return (int)(TimeStep * Math.Round((double)time / TimeStep));
            }
            return time;
        }


        /// <summary>
        /// Starts playing the animation.
        /// </summary>
        [Command]
        public void Play()
        {
            IsPlaying = true;
        }

        /// <summary>
        /// Pauses the animation.
        /// </summary>
        [Command]
        public void Pause()
        {
            IsPlaying = false;
        }

        [Command]
        public void GoToStart()
        {
            IsPlaying = false;
            Time = 0;
            // Resets the horizontal origin to 0 and keeps the vertical one.
            ViewModel.Origin = new Vector2D(0, ViewModel.Origin.Y);
        }

        [Command]
        public void GoToEnd()
        {
            IsPlaying = false;
            Time = Timeline.GetEndTime();
            // Scrolls so the end time sits 50 units left of the right edge: client width 800 and
            // end x 1000 give origin X = 800 - 1000 - 50 = -250.
            double end = TimelineViewModel.GetTimeX(Time);
            ViewModel.Origin = new Vector2D(ViewModel.ClientSize.X - end - 50, ViewModel.Origin.Y);
        }        

        [Command]
        public void ZoomToFit()
        {
            TimelineViewModel.ZoomToFit();
        }

        public bool IsRecordMode
        {
            get
            {
                return isRecordMode;
            }
            set
            {
                if (isRecordMode != value)
                {
                    isRecordMode = value;
                    RaisePropertyChanged(nameof(IsRecordMode));
                }
            }
        }

        /// <summary>
        /// Gets whether animation is playing.
        /// </summary>
        public bool IsPlaying
        {
            get
            {
                return isPlaying;
            }
            set
            {
                if (isPlaying != value)
                {
                    isPlaying = value;                    
                    if (isPlaying)
                    {
                        // Starting play resets the range and direction; pausing keeps the current
                        // time.
                        PlayCore();
                    }
                    else
                    {
                        PauseCore();
                    }
                    RaisePropertyChanged(nameof(IsPlaying));
                }
            }
        }
        
        private void PlayCore()
        {
            // Playback always spans from 0 to the timeline's end time and resumes forward from the
            // current Time.
            startPlayPosition = 0;
            endPlayPosition = Timeline.GetEndTime();
            playSpeed = 1;
            // Starting the clock here makes the first tick measure only the time since Play.
            frameTime = DateTime.Now;
            if (!SelectionService.IsEmpty)
            {
                SelectionService.Clear();
            }
        }

        private void PauseCore()
        {

        }

        public void OnTick()
        {
            if (IsPlaying)
            {
                DateTime now = DateTime.Now;
                double diff = (now - frameTime).TotalMilliseconds;
                // One time unit per elapsed millisecond: 40 ms after a tick at Time 1000 gives
                // 1040 forward, or 960 when playSpeed is -1.
                double newTime = Time + diff * playSpeed;
                if (newTime > endPlayPosition)
                {
                    // AutoReverse wins over AutoRepeat at the end: the time is clamped to the end
                    // and the direction flips.
                    if (Timeline.AutoReverse)
                    {
                        newTime = endPlayPosition;
                        playSpeed = -1;
                    }
                    else if (Timeline.AutoRepeat)
                    {
                        // Wraps by the span length: with start 0 and end 2000, newTime 2030
                        // becomes 30.
                        newTime -= endPlayPosition - startPlayPosition;
                    }
                    else
                    {
                        newTime = endPlayPosition;
                        IsPlaying = false;
                    }
                }
                // Turning forward again at the start needs both AutoReverse and AutoRepeat.
                // AutoReverse alone plays to the end, back to the start and then stops in the
                // branch below.
                if (newTime <= startPlayPosition && Timeline.AutoReverse && Timeline.AutoRepeat && playSpeed == -1)
                {
                    newTime = startPlayPosition;
                    playSpeed = 1;
                }
                else if (newTime < startPlayPosition)
                {
                    newTime = startPlayPosition;
                    IsPlaying = false;
                }

                // The cast drops fractional milliseconds, and frameTime still moves to now, so
                // that fraction is not carried into the next tick.
                Time = (int)newTime;                
                frameTime = now;
            }
        }
    }
}
