// Stand-in for the Android system that runs the app: it loads the app, drives its activities'
// lifecycle, takes the device's input and prints the screen as text. The device (stubs/Device) and
// the tests use it alike.
using Android.App;
using Android.Content;
using Android.Gms.Ads;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Android.Runtime
{
    public static class Host
    {
        /// <summary>The UI thread: input, RunOnUiThread and timers take turns on it.</summary>
        private static readonly object UiLock = new object();
        private static readonly Queue<Action> Pending = new Queue<Action>();
        private static readonly List<Activity> Stack = new List<Activity>();
        private static readonly List<string> Events = new List<string>();
        /// <summary>
        /// Only one dialog is held, and showing another replaces it, whereas Android can show
        /// several at once.
        /// </summary>
        internal static AlertDialog Dialog;
        internal static string PackageName;

        /// <summary>The app's private folder (Context.FilesDir).</summary>
        public static string DataDir { get; set; }

        public static bool Running => Stack.Count > 0;
        private static Activity Top => Stack.LastOrDefault();

        /// <summary>Starts the app as a new process would: loaded afresh, at its MainLauncher activity.</summary>
        public static string Start(string appPath, string dataDir)
        {
            lock (UiLock)
            {
                // A running app is left (paused) before its process ends.
                Top?.OnPause();
                Stack.Clear();
                Pending.Clear();
                Events.Clear();
                Dialog = null;
                Directory.CreateDirectory(DataDir = Path.GetFullPath(dataDir));
                string folder = Path.GetDirectoryName(Path.GetFullPath(appPath));
                var app = new AssemblyLoadContext(null).LoadFromAssemblyPath(Path.GetFullPath(appPath));
                Res.Load(app, Path.Combine(folder, "Resources"));
                PackageName = (string)XElement.Load(Path.Combine(folder, "Properties", "AndroidManifest.xml")).Attribute("package");
                var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                Launch(new Intent(null, launcher));
                Drain();
                return Screen();
            }
        }

        /// <summary>Carries out one command of the device and returns the screen after it.</summary>
        public static string Run(string command)
        {
            var words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string arg = words.ElementAtOrDefault(1);
            if (words[0] == "wait")
                Thread.Sleep(int.Parse(arg));
            lock (UiLock)
            {
                switch (words[0])
                {
                    case "wait":
                    case "show":
                        break;
                    case "click":
                        Find(arg).PerformClick();
                        break;
                    case "tap":
                        var list = ListIn(Find(arg)) ?? throw new ArgumentException("no list or grid in " + arg);
                        int n = int.Parse(words[2]);
                        list.PerformItemClick(n >= 0 && n < list.Adapter.Count ? list.Row(n) : throw new ArgumentException("no item " + n), n, n);
                        break;
                    case "swipe":
                        float from = words[2] == "left" ? 300 : 100;
                        Find(arg).DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, from, 0, 0));
                        Find(arg).DispatchTouchEvent(MotionEvent.Obtain(0, 100, MotionEventActions.Up, 400 - from, 0, 0));
                        break;
                    case "press":
                        var dialog = Dialog?.Owner == Top ? Dialog : null;
                        string text = command.Trim().Substring(6);
                        if (dialog == null || !dialog.Buttons.TryGetValue(text, out var handler))
                            throw new ArgumentException("no button " + text);
                        Dialog = null;
                        handler(dialog, new DialogClickEventArgs());
                        break;
                    case "rotate":
                        var old = Top;
                        var state = new Bundle();
                        old.OnPause();
                        old.OnSaveInstanceState(state);
                        Destroy(old);
                        Create(old.GetType(), old.Intent, state);
                        break;
                    // With no dialog open, back finishes the top activity directly and skips
                    // OnBackPressed, which Android calls first and an activity may override.
                    case "back":
                        if (Dialog?.Owner == Top)
                            Dialog = null;
                        else
                            Top.Finish();
                        break;
                    default:
                        throw new ArgumentException("unknown command: " + command);
                }
                Drain();
                return Screen();
            }
        }

        internal static void Post(Action action) => Pending.Enqueue(action);

        internal static void Event(string text) => Events.Add(text);

        internal static void OnUiThread(Action action)
        {
            lock (UiLock)
            {
                action();
                Drain();
            }
        }

        internal static void Launch(Intent intent)
        {
            // An intent with no activity class, such as a store link, is only recorded as an
            // event; Android would resolve it to another app's activity.
            if (intent.Activity == null)
            {
                Event("link opened: " + intent.Data);
                return;
            }
            var old = Top;
            old?.OnPause();
            Create(intent.Activity, intent, null);
            if (old != null && (old.Finishing || old.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true))
                Destroy(old);
        }

        internal static void Close(Activity activity)
        {
            if (!Stack.Contains(activity))
                return;
            bool top = activity == Top;
            if (top)
                activity.OnPause();
            // The finished activity is destroyed before the one beneath resumes, with no OnStop;
            // Android resumes the one beneath first and then stops and destroys the finished one.
            Destroy(activity);
            if (top)
                Top?.OnResume();
        }

        private static void Create(Type type, Intent intent, Bundle state)
        {
            // Goes from OnCreate to OnResume without OnStart, and this host calls no OnStop
            // either; Android calls OnStart before OnRestoreInstanceState and OnResume.
            var activity = (Activity)Activator.CreateInstance(type, true);
            activity.Intent = intent;
            Stack.Add(activity);
            activity.OnCreate(state);
            if (state != null)
                activity.OnRestoreInstanceState(state);
            activity.OnResume();
        }

        private static void Destroy(Activity activity)
        {
            Stack.Remove(activity);
            if (Dialog?.Owner == activity)
                Dialog = null;
            activity.OnDestroy();
        }

        private static void Drain()
        {
            // Posted work, including work it posts in turn, runs to the end before the command's
            // screen is printed; on Android it runs later on the looper, between input events.
            while (Pending.TryDequeue(out var action))
                action();
        }

        private static View Find(string name) =>
            Top?.FindViewById(Res.Id("id", name)) ?? throw new ArgumentException("no view " + name + " on the screen");

        private static AdapterView ListIn(View view) =>
            view as AdapterView ?? (view as ViewGroup)?.Shown.Select(ListIn).FirstOrDefault(v => v != null);

        private static string Screen()
        {
            var sb = new StringBuilder();
            if (Top == null)
                sb.AppendLine("(the app has ended)");
            else
            {
                sb.AppendLine("[" + Top.GetType().Name + "]");
                if (Top.Content != null)
                    Print(Top.Content, "", sb);
                if (Dialog?.Owner == Top)
                    sb.AppendLine($"dialog: {Dialog.Title} / {Dialog.Message} [{string.Join("] [", Dialog.Buttons.Keys)}]");
            }
            foreach (var e in Events)
                sb.AppendLine("> " + e);
            Events.Clear();
            return sb.ToString();
        }

        /// <summary>Each visible view by its id's name, with its text or drawable; a grid a line a row.</summary>
        private static void Print(View view, string indent, StringBuilder sb)
        {
            if (view.Visibility != ViewStates.Visible)
                return;
            string name = view.Id != 0 ? Res.Name(view.Id, "id") + ":" : null;
            var group = view as ViewGroup;
            if (group == null)
                sb.AppendLine(indent + (name == null ? "" : name + " ") + Describe(view));
            else if (name != null)
                sb.AppendLine(indent + name);
            indent += name != null ? "  " : "";
            if (view is AdapterView list)
                foreach (var row in list.Shown.Select(Describe).Chunk(Math.Max(1, (list as GridView)?.NumColumns ?? 1)))
                    sb.AppendLine(indent + string.Join(" ", row));
            else if (group != null)
                foreach (var child in group.Shown)
                    Print(child, indent, sb);
        }

        private static string Describe(View view)
        {
            string text = view.Visibility != ViewStates.Visible ? "_" : view switch
            {
                TextView t => t.Text,
                ImageView i => i.Image == 0 ? "" : "@drawable/" + Res.Name(i.Image, "drawable"),
                AdView => "[ad banner]",
                ViewGroup g => string.Join(" ", g.Shown.Where(c => c.Visibility == ViewStates.Visible).Select(Describe)),
                _ => "",
            };
            return view.Background != 0 ? text + " @drawable/" + Res.Name(view.Background, "drawable") : text;
        }
    }

    /// <summary>The app's resources: ids from its Resource class, files from its Resources folder.</summary>
    internal static class Res
    {
        private static Dictionary<int, (string Kind, string Name)> _names;
        private static Dictionary<string, string> _strings;
        private static string _root;

        internal static void Load(Assembly app, string root)
        {
            _root = root;
            var resource = app.GetTypes().Single(t => t.Name == "Resource" && !t.IsNested);
            _names = resource.GetNestedTypes()
                .SelectMany(k => k.GetFields().Select(f => (Id: (int)f.GetRawConstantValue(), Kind: k.Name == "Animation" ? "anim" : k.Name.ToLowerInvariant(), f.Name)))
                .ToDictionary(r => r.Id, r => (r.Kind, r.Name));
            _strings = XElement.Load(Path.Combine(root, "values", "strings.xml")).Elements("string")
                .ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
        }

        /// <summary>The name of a resource of that kind; its file or string must exist, as on Android.</summary>
        internal static string Name(int id, string kind)
        {
            if (_names.TryGetValue(id, out var r) && r.Kind == kind && kind switch
            {
                "id" => true,
                "string" => _strings.ContainsKey(r.Name),
                _ => Directory.EnumerateFiles(Path.Combine(_root, kind), r.Name + ".*").Any(),
            })
                return r.Name;
            throw new InvalidOperationException($"Resource ID #0x{id:x} ({kind}) not found");
        }

        internal static int Check(int id, string kind)
        {
            Name(id, kind);
            return id;
        }

        internal static string File(int id, string kind) => Path.Combine(_root, kind, Name(id, kind) + ".xml");

        internal static int Id(string kind, string name) =>
            _names.FirstOrDefault(p => p.Value == (kind, name)).Key is int id && id != 0 ? id : throw new InvalidOperationException($"no {kind} {name}");

        internal static string Text(int id) => Android.Resource.Texts.TryGetValue(id, out var text) ? text : _strings[Name(id, "string")];

        internal static string Text(string value) => value.StartsWith("@string/") ? Text(Id("string", value.Substring(8))) : value;
    }
}
