/*
 * Exposes the events of one ISupportEvents source for editing. The source is the single selected
 * element or, when nothing is selected, the root element of the current view. Update runs on each
 * selection change, recomputes IsEnabled and Source, and drops the cached event list. Events
 * rebuilds that list lazily, with one EventModel per supported event name paired with its
 * ElementEvent or null. EventModel adds and removes actions inside ChangeTracker transactions and
 * creates an ElementEvent the first time one is needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    public class EventService : ViewModel
    {
        private bool isEnabled;
        private IList<EventModel> events;
        /// <summary>
        /// Fixed list of scene targets offered to the editor through ReleativeSceneTypes.
        /// </summary>
        private List<RelativeScene> releativeSceneTypes = new List<RelativeScene>()
        {
            RelativeScene.First,
            RelativeScene.Previous,
            RelativeScene.Next,
            RelativeScene.Specific
        };

        public EventService(IContainer container) : base(container)
        {
            SelectionService = Container.Resolve<SelectionService>();
            SelectionService.SelectionChanged += SelectionService_SelectionChanged;
            ChangeTracker = Container.Resolve<ChangeTracker>();
        }

        /// <summary>
        /// Update is not called from the constructor, so Source and Events stay null until the
        /// first selection change or an explicit Update call.
        /// </summary>
        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            Update();
        }

        /// <summary>
        /// Removes directly, outside any ChangeTracker transaction; action.Owner must be an
        /// ElementEvent.
        /// </summary>
        public void DeleteAction(ElementAction action)
        {            
            (action.Owner as ElementEvent).Actions.Remove(action);
        }


        public class EventModel : Observable
        {
            public EventModel(EventService service, string eventName, ElementEvent eventObject)
            {
                EventService = service;
                EventName = eventName;
                Event = eventObject;

                // The commands take the chosen action as parameter and route to the private
                // handlers below.
                AddAction = new DelegateCommand<ElementAction>(AddActionCore);
                DeleteAction = new DelegateCommand<ElementAction>(DeleteActionCore);
            }

            public EventService EventService
            {
                get;
            }
            public string EventName
            {
                get;
            }


            public ElementEvent Event
            {
                get;
                private set;
            }

            public IReadOnlyList<ElementAction> ActionTypes
            {
                get
                {
                    return ElementAction.ActionTypes;
                }
            }

            public DelegateCommand<ElementAction> AddAction
            {
                get;
            }

            public DelegateCommand<ElementAction> DeleteAction
            {
                get;
            }

            private void AddActionCore(ElementAction actionType)
            {
                // One transaction wraps both creating the event and adding the action, so they are
                // recorded as a single change.
                EventService.ChangeTracker.BeginTransaction();


                // An event without actions may have no ElementEvent yet; it is created on first
                // add and attached to the source.
                if (Event == null)
                {
                    ElementEvent eventObject = new ElementEvent();
                    eventObject.Event = EventName;
                    EventService.Source.Events.Add(eventObject);
                    Event = eventObject;
                    RaisePropertyChanged(nameof(Event));
                }
                // actionType is a prototype from ActionTypes; a clone is added, so the shared
                // prototype is never attached to an event.
                ElementAction action = EventService.Container.Resolve<SerializationService>().CreateClone(actionType);
                Event.Actions.Add(action);

                EventService.ChangeTracker.CommitTransaction();
            }

            private void DeleteActionCore(ElementAction action)
            {
                EventService.ChangeTracker.BeginTransaction();

                // Event is non-null here only if an ElementEvent exists for this name.
                Event.Actions.Remove(action);
                EventService.ChangeTracker.CommitTransaction();
            }

            public void Add(ElementAction actionType)
            {
                AddActionCore(actionType);
            }
        }

        public void Update()
        {
            // && binds tighter than ||: enabled with nothing selected, or with exactly one
            // selected item that supports events; two selected items disable it.
            IsEnabled = SelectionService.IsEmpty || SelectionService.Selection.Count == 1 && SelectionService.PrimarySelection is ISupportEvents;
            // Clearing the cache makes the next Events read rebuild the list for the new source.
            events = null;

            if (SelectionService.IsEmpty)
            {
                // If the root element does not support events, Source becomes null and Events
                // returns null.
                Source = Container.Resolve<IViewService>()?.ViewModel?.GetRootElement() as ISupportEvents;
            }
            else
            {
                Source = SelectionService.PrimarySelection as ISupportEvents;
            }
            RaisePropertyChanged(nameof(Source));
            RaisePropertyChanged(nameof(Events));
        }

        public SelectionService SelectionService
        {
            get;
        }
        public ChangeTracker ChangeTracker
        {
            get;
        }

        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            private set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    RaisePropertyChanged(nameof(IsEnabled));
                }
            }
        }

        public ISupportEvents Source
        {
            get;private set;
        }
       

        public IList<EventModel> Events
        {
            get
            {
                if (events == null && Source != null)
                {
                    events = new List<EventModel>();
                    foreach (string eventName in Source.SupportedEvents)
                    {
                        // SingleOrDefault throws if two ElementEvents share the same name, and
                        // gives null if the event has none yet.
                        ElementEvent e = Source.Events.Where(ev => ev.Event == eventName).SingleOrDefault();
                        events.Add(new EventModel(this, eventName, e));

                    }
                }
                return events;
            }
        }

        public IReadOnlyList<ElementAction> ActionTypes
        {
            get
            {
                return ElementAction.ActionTypes;
            }
        }

        public List<RelativeScene> ReleativeSceneTypes
        {
            get
            {
                return releativeSceneTypes;
            }
        }

    }
}
