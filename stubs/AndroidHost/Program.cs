// Stands in for the device: the host example that does the device's part for an Android app of this repository on
// the stand-in runtime (stubs/Mono.Android). It creates the app's Application and the launcher activity through
// Android.App.Device, runs their lifecycle, lays the windows out at the screen size (the stand-in has no layout
// engine), and then reads typed commands from stdin: taps, text, touches, drags, long presses, drops, dialog buttons,
// the back key, files handed in or picked, the view tree, and PNGs of what a view draws. `help` lists the commands.
// Start: dotnet run --project stubs/AndroidHost -- <launcher activity> [--open <file>] [--screen WxH]
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Belrelio.Stubs.AndroidHost
{
    public static class Program
    {
        const string Help =
@"Views are named by their id name (FormContent), the k-th view of that id (Name[1]) or their number in `tree` (#12).
Points are in the view's own pixels.
  tree [view]                     the view tree: number, id name, type, text, visibility (dialogs and popups first)
  tap <view>                      tap the view (an item of a list or grid: that item)
  click <view>                    click the view itself (a row whose parts lie over one another here, as a tab and its close button)
  longpress <view> [x y]          press and hold (an item of a list or grid: that item)
  type <view> <text>              focus the view and type text into it (its text becomes <text>)
  touch <view> <x> <y>            touch and lift at a point
  drag <view> <x1> <y1> <x2> <y2> touch at the first point, move to the second, lift
  drop <view> <x> <y>             drop what is being dragged (a long-pressed toolbox item) on the view at a point
  answer <button>                 press a button of the top dialog: positive, negative, neutral or its text
  back                            the back key
  rotate                          turn the device: the top activity is recreated (its state saved and given back)
  png <view> <file> [w h]         save what the view draws as a PNG (laid out at w x h first, if given)
  wait [ms]                       let the app run for a while (1000 ms) before the next command
  open <file>                     hand a file in while the app runs, as a file manager does (to the activity whose
                                  intent filter takes it)
  pick <file>                     answer the outside intent that waits for a result (a picker) with the file
  help, quit";

        static int screenWidth = 1280, screenHeight = 800;
        static readonly DialogButtonType[] Buttons = { DialogButtonType.Positive, DialogButtonType.Negative, DialogButtonType.Neutral };

        public static int Main(string[] args)
        {
            string launcher = null, open = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--open" && i + 1 < args.Length)
                    open = args[++i];
                else if (args[i] == "--screen" && i + 1 < args.Length)
                {
                    string[] wh = args[++i].Split('x');
                    screenWidth = int.Parse(wh[0]);
                    screenHeight = int.Parse(wh[1]);
                }
                else
                    launcher = args[i];
            }
            if (launcher == null)
            {
                Console.Error.WriteLine("usage: AndroidHost <launcher activity> [--open <file>] [--screen WxH]");
                return 2;
            }
            Type launcherType = FindType(launcher);
            if (launcherType == null)
            {
                Console.Error.WriteLine("no activity named " + launcher);
                return 2;
            }
            Type appType = launcherType.Assembly.GetTypes().FirstOrDefault(t => !t.IsAbstract && t.GetCustomAttribute<ApplicationAttribute>(false) != null);
            if (appType == null)
            {
                Console.Error.WriteLine("no [Application] class in " + launcherType.Assembly.GetName().Name);
                return 2;
            }
            Console.WriteLine("application " + appType.FullName + ", launcher " + launcherType.FullName);
            Start(appType, launcherType, open);
            // The main thread keeps running the app's queue (work posted from other threads, timers) while it waits
            // for the next line, as a device's main loop does.
            var lines = new BlockingCollection<string>();
            new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
            while (true)
            {
                // Typed at a terminal: a prompt; read from a file or pipe: the command is echoed, for a readable log.
                Console.Write("> ");
                string line;
                while (!lines.TryTake(out line, 0) && !lines.IsCompleted)
                    Run(() => { });
                if (line == null)
                    break;
                if (Console.IsInputRedirected)
                    Console.WriteLine(line);
                if (line.Trim() == "quit" || line.Trim() == "exit")
                    break;
                Do(line);
            }
            return 0;
        }

        /// <summary>
        /// Creates the app's Application (the [Application] class of the launcher's assembly) and starts the launcher
        /// activity, with a file handed in by an intent when open is given.
        /// </summary>
        static void Start(Type appType, Type launcherType, string open)
        {
            Run(() =>
            {
                Device.CreateApplication(appType);
                // The app's personal folder (.NET's $HOME/Documents) is its own data folder, as on the device.
                string home = Path.Combine(Device.StorageRoot, "data", Device.PackageName);
                Directory.CreateDirectory(Path.Combine(home, "Documents"));
                Environment.SetEnvironmentVariable("HOME", home);
                Device.Launch(launcherType, open == null ? null : new Intent(Intent.ActionView, FileUri(open)));
            });
        }

        static Android.Net.Uri FileUri(string file)
        {
            return Android.Net.Uri.FromFile(new Java.IO.File(Path.GetFullPath(file)));
        }

        /// <summary>Runs one typed command (see Help) and the device's step after it.</summary>
        static void Do(string line)
        {
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length > 0)
                Run(() => Command(w, line));
        }

        /// <summary>
        /// The type named name (full or short) in the first app assembly (by file name) that declares it; only that
        /// assembly is loaded, as a device loads one app.
        /// </summary>
        static Type FindType(string name)
        {
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll").OrderBy(f => f, StringComparer.Ordinal))
            {
                string fullName = null;
                using (var pe = new PEReader(File.OpenRead(file)))
                {
                    if (!pe.HasMetadata)
                        continue;
                    MetadataReader md = pe.GetMetadataReader();
                    if (!md.IsAssembly || md.AssemblyReferences.All(r => md.GetString(md.GetAssemblyReference(r).Name) != "Mono.Android"))
                        continue;
                    foreach (var h in md.TypeDefinitions)
                    {
                        TypeDefinition t = md.GetTypeDefinition(h);
                        string ns = md.GetString(t.Namespace), n = md.GetString(t.Name);
                        if (n == name || ns + "." + n == name)
                            fullName = ns + "." + n;
                    }
                }
                if (fullName != null)
                    return Assembly.Load(AssemblyName.GetAssemblyName(file)).GetType(fullName);
            }
            return null;
        }

        // What the host last reported, so that it tells only what changed.
        static Activity seenActivity;
        static HashSet<Dialog> seenDialogs = new HashSet<Dialog>();
        static HashSet<PopupWindow> seenPopups = new HashSet<PopupWindow>();
        static int seenOutsideIntents;

        /// <summary>Runs one step of the device, then lays new windows out and reports what changed.</summary>
        static void Run(Action step)
        {
            try
            {
                step();
                Device.RunUiQueue();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Console.WriteLine("error: " + e.GetType().FullName + ": " + e.Message);
                // The app's own faults come with where they arose; a mistyped command does not.
                if (e.TargetSite?.DeclaringType != typeof(Program) && !(e is FormatException || e is IndexOutOfRangeException))
                    Console.WriteLine(string.Join(Environment.NewLine, (e.StackTrace ?? "").Split('\n').Take(8)));
            }
            try
            {
                Frame();
            }
            catch (Exception e)
            {
                Console.WriteLine("error while drawing: " + e.GetType().FullName + ": " + e.Message);
            }
            Activity activity = Device.CurrentActivity;
            if (activity != seenActivity)
            {
                seenActivity = activity;
                object form = activity?.GetType().GetProperty("FormModel")?.GetValue(activity);
                Console.WriteLine(activity == null ? "no activity" : "activity " + activity.GetType().FullName
                    + (form == null ? "" : ", form " + form.GetType().FullName) + (activity.Title == null ? "" : ", title \"" + activity.Title + "\""));
            }
            foreach (Dialog d in Device.Dialogs.Where(d => !seenDialogs.Contains(d)))
                Console.WriteLine(Describe(d));
            seenDialogs = new HashSet<Dialog>(Device.Dialogs);
            foreach (PopupWindow p in PopupWindow.Showing.Where(p => !seenPopups.Contains(p)))
                Console.WriteLine("popup shown (see tree)");
            seenPopups = new HashSet<PopupWindow>(PopupWindow.Showing);
            foreach (Intent i in Device.OutsideIntents.Skip(seenOutsideIntents))
                Console.WriteLine("outside intent " + i.Action + (i.Data == null ? "" : " " + i.Data));
            seenOutsideIntents = Device.OutsideIntents.Count;
        }

        static void Command(string[] w, string line)
        {
            switch (w[0])
            {
                case "help":
                    Console.WriteLine(Help);
                    break;
                case "tree":
                    View subtree = w.Length > 1 ? Find(w[1]) : null;
                    foreach (Dialog d in Device.Dialogs.Reverse())
                        Console.WriteLine(Describe(d));
                    int number = 0;
                    foreach (var root in Roots())
                    {
                        Console.WriteLine("[" + root.Key + "]");
                        Walk(root.Value, 0, ref number, (v, depth, n) => Console.WriteLine("#" + n + " " + new string(' ', depth * 2) + Describe(v)),
                            subtree);
                    }
                    break;
                case "tap":
                    Tap(Find(w[1]), false);
                    break;
                case "click":
                    Find(w[1]).PerformClick();
                    break;
                case "longpress":
                    View held = Find(w[1]);
                    if (w.Length > 3)
                        Gesture(held, float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[2]), float.Parse(w[3]), 600);
                    else
                        Tap(held, true);
                    break;
                case "type":
                    View field = Find(w[1]);
                    field.RequestFocus();
                    int at = line.IndexOf(w[1], line.IndexOf("type", StringComparison.Ordinal) + 4, StringComparison.Ordinal) + w[1].Length;
                    ((TextView)field).Text = line.Substring(at).TrimStart();
                    break;
                case "touch":
                    Gesture(Find(w[1]), float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[2]), float.Parse(w[3]), 0);
                    break;
                case "drag":
                    Gesture(Find(w[1]), float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]), float.Parse(w[5]), 0);
                    break;
                case "drop":
                    Console.WriteLine(View.DropCurrentDrag(Find(w[1]), float.Parse(w[2]), float.Parse(w[3])) ? "dropped" : "nothing dropped");
                    break;
                case "answer":
                    var dialog = Device.CurrentDialog as AlertDialog ?? throw new ArgumentException("No dialog with buttons is shown.");
                    string answer = line.Substring(line.IndexOf("answer", StringComparison.Ordinal) + 6).Trim();
                    var pressed = Buttons.Where(b => dialog.GetButtonText(b) != null && (string.Equals(b.ToString(), answer, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(dialog.GetButtonText(b), answer, StringComparison.OrdinalIgnoreCase))).ToList();
                    if (pressed.Count == 0)
                        throw new ArgumentException("The dialog has no button " + answer + ".");
                    dialog.PressButton(pressed[0]);
                    break;
                case "wait":
                    Device.RunUiQueue(w.Length > 1 ? int.Parse(w[1]) : 1000);
                    break;
                case "back":
                    Device.PressBack();
                    break;
                case "rotate":
                    Device.Recreate();
                    break;
                case "open":
                    Device.Launch(null, new Intent(Intent.ActionView, FileUri(line.Trim().Substring(4).Trim())));
                    break;
                case "pick":
                    Device.AnswerOutsideIntent(Result.Ok, new Intent { Data = FileUri(line.Trim().Substring(4).Trim()) });
                    break;
                case "png":
                    View drawn = Find(w[1]);
                    if (w.Length > 4)
                        drawn.Layout(drawn.Left, drawn.Top, drawn.Left + int.Parse(w[3]), drawn.Top + int.Parse(w[4]));
                    drawn.SaveAsPng(w[2]);
                    Console.WriteLine("saved " + Path.GetFullPath(w[2]) + " (" + drawn.Width + "x" + drawn.Height + ")");
                    break;
                default:
                    Console.WriteLine("unknown command; try help");
                    break;
            }
        }

        /// <summary>The windows on screen, top-most first: dialogs, popups, the activity's content.</summary>
        static List<KeyValuePair<string, View>> Roots()
        {
            var roots = new List<KeyValuePair<string, View>>();
            foreach (Dialog d in Device.Dialogs.Reverse())
                if (d.ContentView != null)
                    roots.Add(new KeyValuePair<string, View>("dialog " + d.GetType().Name, d.ContentView));
            foreach (PopupWindow p in PopupWindow.Showing.Reverse())
                if (p.ContentView != null)
                    roots.Add(new KeyValuePair<string, View>("popup", p.ContentView));
            if (Device.CurrentActivity?.ContentView != null)
                roots.Add(new KeyValuePair<string, View>("activity " + Device.CurrentActivity.GetType().Name, Device.CurrentActivity.ContentView));
            return roots;
        }

        /// <summary>
        /// Visits the tree in order, numbering the views; the children of a gone view are skipped. With a subtree,
        /// only its views are shown (numbers stay those of the whole walk).
        /// </summary>
        static void Walk(View v, int depth, ref int number, Action<View, int, int> visit, View subtree, bool inside = false)
        {
            number++;
            inside = inside || subtree == null || v == subtree;
            if (inside)
                visit(v, depth, number);
            if (v is ViewGroup g && v.Visibility != ViewStates.Gone)
                for (int i = 0; i < g.ChildCount; i++)
                    Walk(g.GetChildAt(i), depth + 1, ref number, visit, subtree, inside);
        }

        static string Describe(Dialog d)
        {
            string text = "dialog " + d.GetType().Name + (d.Title == null ? "" : " \"" + d.Title + "\"");
            if (d is AlertDialog a)
            {
                text += a.Message == null ? "" : ": " + a.Message;
                foreach (DialogButtonType b in Buttons)
                    if (a.GetButtonText(b) != null)
                        text += " [" + b.ToString().ToLowerInvariant() + ": " + a.GetButtonText(b) + "]";
            }
            return text;
        }

        static string Describe(View v)
        {
            string text = v is TextView t && t.Text.Length > 0 ? " \"" + t.Text + "\"" : "";
            string state = v.Visibility == ViewStates.Visible ? "" : " " + v.Visibility.ToString().ToLowerInvariant();
            if (v.Visibility == ViewStates.Gone && v is ViewGroup g && g.ChildCount > 0)
                state += " (" + g.ChildCount + " children)";
            return IdName(v) + " " + v.GetType().Name + text + state + (v.Enabled ? "" : " disabled");
        }

        static string IdName(View v)
        {
            if (v.Id == View.NoId)
                return "-";
            try { return v.Resources.GetResourceEntryName(v.Id); }
            catch (Android.Content.Res.Resources.NotFoundException) { return v.Id.ToString(); }
        }

        /// <summary>A view by id name, Name[k] (the k-th of that id, from 0) or #n (its number in `tree`).</summary>
        static View Find(string name)
        {
            var all = new List<View>();
            int number = 0;
            foreach (var root in Roots())
                Walk(root.Value, 0, ref number, (v, depth, n) => all.Add(v), null);
            if (name.StartsWith("#"))
                return all.ElementAtOrDefault(int.Parse(name.Substring(1)) - 1) ?? throw new ArgumentException("No view " + name + ".");
            int k = 0, bracket = name.IndexOf('[');
            if (bracket > 0)
            {
                k = int.Parse(name.Substring(bracket + 1).TrimEnd(']'));
                name = name.Substring(0, bracket);
            }
            var named = all.Where(v => v.Id != View.NoId && IdName(v) == name).ToList();
            if (bracket < 0)
                return named.FirstOrDefault(v => v.IsShown) ?? named.FirstOrDefault() ?? throw new ArgumentException("No view " + name + ".");
            return named.ElementAtOrDefault(k) ?? throw new ArgumentException("No view " + name + "[" + k + "].");
        }

        static int drawnInvalidates = -1;

        /// <summary>
        /// The device's frame: views that have no frame yet are laid out (the stand-in has no layout engine: a window
        /// fills the screen, each view fills its parent), and when a view asked to be drawn again, the windows are drawn.
        /// </summary>
        static void Frame()
        {
            var roots = Roots().Select(r => r.Value).ToList();
            foreach (View root in roots)
                Fill(root, screenWidth, screenHeight);
            if (Invalidates(roots) == drawnInvalidates)
                return;
            foreach (View root in roots)
                root.RenderToBitmap().Dispose();
            drawnInvalidates = Invalidates(roots);
        }

        static void Fill(View v, int width, int height)
        {
            if (v.Visibility == ViewStates.Gone)
                return;
            if (v.Width == 0 && v.Height == 0)
                v.Layout(0, 0, width, height);
            if (v is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++)
                    Fill(g.GetChildAt(i), v.Width, v.Height);
        }

        static int Invalidates(List<View> roots)
        {
            int count = 0, number = 0;
            foreach (View root in roots)
                Walk(root, 0, ref number, (v, depth, n) => count += v.InvalidateCount, null);
            return count;
        }

        /// <summary>A tap (or a long press) at the view's centre; an item of a list or grid: the list acts on it.</summary>
        static void Tap(View v, bool hold)
        {
            if (v.Parent is AdapterView list)
            {
                int position = list.IndexOfChild(v);
                long id = list is AbsListView l && l.Adapter != null ? l.Adapter.GetItemId(position) : position;
                if (hold)
                    list.PerformItemLongClick(v, position, id);
                else
                    list.PerformItemClick(v, position, id);
                return;
            }
            Gesture(v, v.Width / 2f, v.Height / 2f, v.Width / 2f, v.Height / 2f, hold ? 600 : 0);
        }

        /// <summary>
        /// Down at the first point, moves to the second in steps, up there (after holdMillis of holding). The gesture
        /// goes to the view; when the view does not take the Down, it goes on to its parent, as on a device.
        /// </summary>
        static void Gesture(View v, float x1, float y1, float x2, float y2, int holdMillis)
        {
            long down = Environment.TickCount64;
            while (v != null && !v.DispatchTouchEvent(Event(down, MotionEventActions.Down, x1, y1)))
            {
                View parent = v.Parent as View;
                if (parent != null)
                {
                    float dx = v.Left - parent.ScrollX, dy = v.Top - parent.ScrollY;
                    x1 += dx; x2 += dx; y1 += dy; y2 += dy;
                }
                v = parent;
            }
            if (v == null)
                return;
            if (holdMillis > 0)
                Device.RunUiQueue(holdMillis);
            const int steps = 10;
            if (x1 != x2 || y1 != y2)
                for (int i = 1; i <= steps; i++)
                    v.DispatchTouchEvent(Event(down, MotionEventActions.Move, x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps));
            v.DispatchTouchEvent(Event(down, MotionEventActions.Up, x2, y2));
        }

        static MotionEvent Event(long down, MotionEventActions action, float x, float y)
        {
            return MotionEvent.Obtain(down, Environment.TickCount64, action, x, y, MetaKeyStates.None);
        }
    }
}
