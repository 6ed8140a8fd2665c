/*
 * Binding links one view property or event (the target) to a dotted path on its DataContext's
 * Model (the source). Rebind walks the path from the Model, hooking PropertyChanged on each
 * INotifyPropertyChanged object it passes so that any change along the path repeats the walk. It
 * then writes the end value to the target through the converter and ConvertTo. In the other
 * direction, the target's PropertyChanged for TargetPath either writes the value back (TwoWay) or,
 * for Action, calls the method named by the last segment. An Action whose target has an event of
 * that name runs from the event instead. The flags updatingTarget and updatingSource stop each
 * write from echoing back through the other side's notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Belrelio.Core
{
    public enum BindingType
    {
        /// <summary>
        /// As OneWay.
        /// </summary>
        Default,
        /// <summary>
        /// The model's value goes to the view.
        /// </summary>
        OneWay,
        /// <summary>
        /// As OneWay, and the view's change notification of the property writes it back to the model.
        /// </summary>
        TwoWay,
        /// <summary>
        /// The view's event (Click, ItemClick, ...), or else its change notification, of that name
        /// runs the model's method.
        /// </summary>
        Action
    }

    /// <summary>
    /// action is the binding's ActionName, e.g. the enum member that a radio button stands for.
    /// </summary>
    public interface IBindingConverter
    {
        /// <summary>
        /// Binding calls its Converter factory on each update and uses what it returns: FromModel
        /// before setting the target, ToModel before writing the source.
        /// </summary>
        object FromModel(object value, string action);

        object ToModel(object value, string action);
    }

    /// <summary>
    /// One binding of a DataContext. The source path is read from the context's Model segment by
    /// segment ("Name" or "Name[key]"); a null or missing segment leaves the target as it is. An
    /// action calls the method named by the path's last segment with the view and/or ActionName for
    /// its parameters (by type: string gets ActionName).
    /// </summary>
    public class Binding
    {
        private DataContext context;
        private bool active;
        /// <summary>
        /// Set while UpdateTarget writes the target, so the target's own PropertyChanged from that
        /// write is not sent back to the source.
        /// </summary>
        private bool updatingTarget;
        /// <summary>
        /// Set while UpdateSource writes the model, so the source hooks skip that change instead of
        /// rebinding and writing the same value back to the target.
        /// </summary>
        private bool updatingSource;
        /// <summary>
        /// Each notifying object on the current path, paired with the handler hooked on it, so
        /// UnbindSources can remove exactly those handlers.
        /// </summary>
        private List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>> sources = new List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>>();
        /// <summary>
        /// Set only for Action bindings whose target has an event named TargetPath; Unbind needs it
        /// and the handler to detach.
        /// </summary>
        private EventInfo targetEvent;
        private Delegate targetEventHandler;

        internal Binding(DataContext context, object target, string targetPath, string sourcePath, BindingType bindingType, Func<IBindingConverter> converter, string actionName, bool active)
        {
            this.context = context;
            this.active = active;
            Target = target;
            TargetPath = targetPath;
            SourcePath = sourcePath;
            BindingType = bindingType;
            Converter = converter;
            ActionName = actionName;

            if (bindingType == BindingType.Action)
            {
                // GetEvent finds a public event by name, such as Click. The event's delegate type
                // must accept a method shaped like Target_Event (object, EventArgs), as
                // EventHandler does; otherwise CreateDelegate throws.
                targetEvent = target.GetType().GetEvent(targetPath);
                if (targetEvent != null)
                {
                    targetEventHandler = Delegate.CreateDelegate(targetEvent.EventHandlerType, this, typeof(Binding).GetMethod("Target_Event", BindingFlags.NonPublic | BindingFlags.Instance));
                    targetEvent.AddEventHandler(target, targetEventHandler);
                    // Returning here means an event-driven action never listens to the target's
                    // PropertyChanged, so it does not also run on a property change of that name.
                    return;
                }
            }
            // Non-action bindings, and actions whose target has no such event, use the target's
            // change notification; a target without INotifyPropertyChanged never sends anything
            // back.
            INotifyPropertyChanged npc = target as INotifyPropertyChanged;
            if (npc != null)
            {
                npc.PropertyChanged += Target_PropertyChanged;
            }
        }

        public object Target { get; private set; }
        public string TargetPath { get; private set; }
        public string SourcePath { get; private set; }
        public BindingType BindingType { get; private set; }
        public Func<IBindingConverter> Converter { get; set; }
        public string ActionName { get; set; }

        /// <summary>
        /// An inactive binding neither updates nor acts; turning it on pushes the model's value.
        /// </summary>
        public bool Active
        {
            get { return active; }
            set
            {
                if (active != value)
                {
                    active = value;
                    // Rebind runs on both changes. When switching off, the path is still
                    // re-hooked, but Live is false, so the target is left alone.
                    Rebind();
                }
            }
        }

        private bool Live
        {
            // This binding's flag, the context's flag and a Model must all hold; clearing the
            // context's flag silences every one of its bindings at once.
            get { return active && context.Active && context.Model != null; }
        }

        /// <summary>
        /// Follows the path again from the model and, unless this is an action, sets the target.
        /// </summary>
        internal void Rebind()
        {
            // Old handlers go first, since a segment may now hold a different object; without
            // this, each walk would add another handler.
            UnbindSources();
            // Actions keep no source hooks: GetOwner resolves their path afresh each time they
            // run.
            if (context.Model == null || BindingType == BindingType.Action)
            {
                return;
            }
            object value = context.Model;
            // For "Document.Commands[Undo]", the walk hooks Model for "Document", reads
            // Model.Document, then hooks it for "Commands" and reads Commands through its indexer
            // with "Undo".
            foreach (string segment in SourcePath.Split('.'))
            {
                // The owner of the null segment was hooked in the previous step, so a later
                // assignment to that segment triggers a rebind.
                if (value == null)
                {
                    return;
                }
                INotifyPropertyChanged npc = value as INotifyPropertyChanged;
                if (npc != null)
                {
                    string name = segment.Split('[')[0];
                    PropertyChangedEventHandler h = (s, e) =>
                    {
                        // An empty or null PropertyName, meaning all properties changed, also
                        // triggers a rebind.
                        if (!updatingSource && (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name))
                        {
                            Rebind();
                        }
                    };
                    npc.PropertyChanged += h;
                    sources.Add(new KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>(npc, h));
                }
                bool found;
                value = GetValue(value, segment, out found);
                if (!found)
                {
                    return;
                }
            }
            // Hooks are made even when not Live; only the write to the target waits.
            if (Live)
            {
                UpdateTarget(value);
            }
        }

        private void UpdateTarget(object value)
        {
            if (Converter != null)
            {
                value = Converter().FromModel(value, ActionName);
            }
            PropertyInfo p = ReflectionHelper.GetProperty(Target, TargetPath);
            // The try/finally clears the flag even if ConvertTo or SetValue throws, so a failed
            // write does not block later write-backs.
            updatingTarget = true;
            try
            {
                p.SetValue(Target, ConvertTo(value, p.PropertyType));
            }
            finally
            {
                updatingTarget = false;
            }
        }

        private void UpdateSource()
        {
            // Reads the target's current value through the same TargetPath that UpdateTarget
            // writes.
            object value = ReflectionHelper.GetProperty(Target, TargetPath).GetValue(Target);
            if (Converter != null)
            {
                value = Converter().ToModel(value, ActionName);
            }
            string member;
            object owner = GetOwner(out member);
            PropertyInfo p = owner == null ? null : ReflectionHelper.GetProperty(owner, member);
            // If the path ends in a missing or read-only property, the view's change is dropped
            // without error.
            if (p != null && p.CanWrite)
            {
                updatingSource = true;
                try
                {
                    p.SetValue(owner, ConvertTo(value, p.PropertyType));
                }
                finally
                {
                    updatingSource = false;
                }
            }
        }

        private void Execute()
        {
            string member;
            object owner = GetOwner(out member);
            if (owner == null)
            {
                return;
            }
            // GetMethods returns public methods; the first with that name is used, without looking
            // at its parameters.
            MethodInfo method = owner.GetType().GetMethods().FirstOrDefault(m => m.Name == member);
            if (method != null)
            {
                // For Select(object sender, string action), the arguments are (Target,
                // ActionName). Every non-string parameter gets the target view, so its type must
                // accept the view or Invoke throws; a parameterless method gets an empty array.
                object[] args = method.GetParameters().Select(p => p.ParameterType == typeof(string) ? ActionName : Target).ToArray();
                method.Invoke(owner, args);
            }
        }

        /// <summary>
        /// The object that holds the path's last segment, or null where the path breaks before it.
        /// </summary>
        private object GetOwner(out string member)
        {
            string[] segments = SourcePath.Split('.');
            // Only the segments before the last are read: for "Document.Save", owner is
            // Model.Document and member is "Save".
            member = segments[segments.Length - 1];
            object owner = context.Model;
            bool found = true;
            for (int i = 0; i < segments.Length - 1 && owner != null && found; i++)
            {
                owner = GetValue(owner, segments[i], out found);
            }
            // found is false only when a segment names no property; a null part way ends the loop
            // with owner null, which callers also treat as no owner.
            return found ? owner : null;
        }

        private static object GetValue(object obj, string segment, out bool found)
        {
            // "Commands[Undo]" trims to "Commands[Undo" and splits into "Commands" and "Undo"; a
            // plain "Name" gives one part.
            string[] parts = segment.TrimEnd(']').Split('[');
            PropertyInfo p = ReflectionHelper.GetProperty(obj, parts[0]);
            found = p != null;
            if (!found)
            {
                return null;
            }
            object value = p.GetValue(obj);
            // A null collection yields null instead of an indexer call.
            if (parts.Length > 1 && value != null)
            {
                // "Commands[Undo]": the value's string indexer.
                return ReflectionHelper.GetProperty(value, "Item").GetValue(value, new object[] { parts[1] });
            }
            return value;
        }

        private static object ConvertTo(object value, Type type)
        {
            // Null becomes the type's default, such as 0 for int or false for bool, so a
            // value-type property never receives null.
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            // For a string target, any value becomes text by ToString before ChangeType is tried.
            if (type == typeof(string))
            {
                return value.ToString();
            }
            // The invariant culture keeps conversions such as "1.5" to double the same in every
            // device language; a value that cannot be converted throws.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private void Target_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to the bound property count, and nothing runs while the binding is not
            // Live.
            if (e.PropertyName != TargetPath || !Live)
            {
                return;
            }
            if (BindingType == BindingType.Action)
            {
                Execute();
            }
            else if (BindingType == BindingType.TwoWay && !updatingTarget)
            {
                UpdateSource();
            }
        }

        private void Target_Event(object sender, EventArgs e)
        {
            if (Live)
            {
                Execute();
            }
        }

        /// <summary>
        /// Detaches every handler Rebind hooked and forgets them, so objects no longer on the path
        /// stop triggering rebinds.
        /// </summary>
        private void UnbindSources()
        {
            foreach (var s in sources)
            {
                s.Key.PropertyChanged -= s.Value;
            }
            sources.Clear();
        }

        /// <summary>
        /// Undoes both the constructor and Rebind. Removing Target_PropertyChanged from an
        /// event-driven action that never added it does nothing.
        /// </summary>
        internal void Unbind()
        {
            UnbindSources();
            if (targetEvent != null)
            {
                targetEvent.RemoveEventHandler(Target, targetEventHandler);
            }
            INotifyPropertyChanged npc = Target as INotifyPropertyChanged;
            if (npc != null)
            {
                npc.PropertyChanged -= Target_PropertyChanged;
            }
        }
    }
}
