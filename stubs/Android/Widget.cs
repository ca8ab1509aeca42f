// Stand-in for Android's widgets (Mono.Android's Android.Widget): texts, images, lists and grids fed
// by adapters, and the view flipper.
using Android.Content;
using Android.Runtime;
using Android.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Widget
{
    public class LinearLayout(Context context) : ViewGroup(context);

    public class FrameLayout(Context context) : ViewGroup(context);

    public class TextView(Context context) : View(context)
    {
        public string Text { get; set; }
        public void SetText(int resid) => Text = Res.Text(resid);
    }

    public class Button(Context context) : TextView(context);

    public class ImageView(Context context) : View(context)
    {
        internal int Image;
        public void SetImageResource(int resId) => Image = Res.Check(resId, "drawable");
    }

    public abstract class BaseAdapter
    {
        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        /// <summary>
        /// This has an empty body, while Android notifies the adapter's observers. Here AdapterView
        /// asks the adapter again each time its rows are shown.
        /// </summary>
        public void NotifyDataSetChanged() { }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    /// <summary>Its rows come from the adapter each time they are shown; a row's old view is handed back for reuse.</summary>
    public class AdapterView(Context context) : ViewGroup(context)
    {
        private BaseAdapter _adapter;
        private readonly Dictionary<int, View> _rows = new Dictionary<int, View>();

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public BaseAdapter Adapter
        {
            get => _adapter;
            set { _adapter = value; _rows.Clear(); }
        }

        internal View Row(int position) => _rows[position] = _adapter.GetView(position, _rows.GetValueOrDefault(position), this);

        internal override IEnumerable<View> Shown => Enumerable.Range(0, _adapter?.Count ?? 0).Select(Row).ToList();

        /// <summary>
        /// This always returns true and ignores view and id; Android returns true only when an item
        /// click listener was called.
        /// </summary>
        public bool PerformItemClick(View view, int position, long id)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs { Position = position });
            return true;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public int Position { get; internal set; }
        }
    }

    public class ListView(Context context) : AdapterView(context);

    public class GridView(Context context) : AdapterView(context)
    {
        public int NumColumns { get; set; } = 1;
    }

    /// <summary>Shows one child; moving past either end wraps round.</summary>
    public class ViewFlipper(Context context) : ViewGroup(context)
    {
        private int _displayed;

        public int DisplayedChild
        {
            get => _displayed;
            set => _displayed = value >= Children.Count ? 0 : value < 0 ? Children.Count - 1 : value;
        }

        internal override IEnumerable<View> Shown => Children.Skip(_displayed).Take(1);

        public void ShowNext() => DisplayedChild++;
        public void ShowPrevious() => DisplayedChild--;
        /// <summary>
        /// This only checks that the resource exists; no animation is set or played.
        /// </summary>
        public void SetInAnimation(Context context, int resourceID) => Res.Check(resourceID, "anim");
        public void SetOutAnimation(Context context, int resourceID) => Res.Check(resourceID, "anim");
    }
}
