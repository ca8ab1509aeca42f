// Stand-in for Android's views (Mono.Android's Android.Views): the view tree, layout inflation from
// the app's layout XML, touch events and visibility.
using Android.Content;
using Android.Runtime;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum MotionEventActions { Down = 0, Up = 1 }

    public class View(Context context)
    {
        private IOnTouchListener _touchListener;
        internal int Background;

        public Context Context { get; } = context;
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public event EventHandler Click;

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public void SetOnTouchListener(IOnTouchListener l) => _touchListener = l;

        public void SetBackgroundResource(int resid) =>
            Background = resid == Android.Resource.Color.Transparent ? 0 : Res.Check(resid, "drawable");

        public T FindViewById<T>(int id) where T : View => (T)Find(id);

        internal virtual View Find(int id) => Id == id ? this : null;

        /// <summary>
        /// This always returns true, even with no Click handler; Android returns true only when a
        /// click listener was called.
        /// </summary>
        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// With no touch listener this returns false; Android would go on to the view's own touch
        /// handling.
        /// </summary>
        public bool DispatchTouchEvent(MotionEvent e) => _touchListener != null && _touchListener.OnTouch(this, e);
    }

    public class ViewGroup(Context context) : View(context)
    {
        internal readonly List<View> Children = new List<View>();

        /// <summary>The children on the screen.</summary>
        internal virtual IEnumerable<View> Shown => Children;

        public virtual void AddView(View child) => Children.Add(child);

        internal override View Find(int id) => base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
    }

    public class MotionEvent
    {
        public MotionEventActions Action { get; private set; }
        private float _x;

        /// <summary>
        /// Only the action and x are kept; unlike Android, the times, y and meta state are dropped.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) =>
            new MotionEvent { Action = action, _x = x };

        public float GetX() => _x;
    }

    /// <summary>Makes views from the app's layout XML, one a element, found by its class name.</summary>
    public class LayoutInflater
    {
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private readonly Context _context;

        internal LayoutInflater(Context context) { _context = context; }

        /// <summary>
        /// The root argument is ignored here, while Android attaches the inflated view to a given
        /// root.
        /// </summary>
        public View Inflate(int resource, ViewGroup root)
        {
            return Build(XElement.Load(Res.File(resource, "layout")));
        }

        private View Build(XElement element)
        {
            string name = element.Name.LocalName.Split('.').Last();
            var type = typeof(View).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(View).IsAssignableFrom(t))
                ?? throw new InvalidOperationException("Error inflating class " + element.Name);
            var view = (View)Activator.CreateInstance(type, _context);
            foreach (var a in element.Attributes().Where(a => a.Name.Namespace == AndroidNs))
            {
                switch (a.Name.LocalName)
                {
                    case "id": view.Id = Res.Id("id", a.Value.Split('/').Last()); break;
                    case "text": ((TextView)view).Text = Res.Text(a.Value); break;
                    case "src": ((ImageView)view).SetImageResource(Res.Id("drawable", a.Value.Split('/').Last())); break;
                }
            }
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Build(child));
            return view;
        }
    }
}

namespace Android.Views.InputMethods
{
    /// <summary>Present so that the app's using of this namespace resolves; the app calls nothing here.</summary>
    public class InputMethodManager { }
}
