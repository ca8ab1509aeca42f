/*
 * Binds a list of Score items to rows of the ScoreItem layout, showing tries, the time as
 * minutes:seconds, and the date. The row whose score is the static GameVM.LastScore gets a green
 * border so the game just played stands out.
 */
using Android.Views;
using Android.Widget;
using Quavivel.AlphabetMatch.Model;
using Quavivel.AlphabetMatch.ViewModel;
using System.Collections.Generic;

namespace Quavivel.AlphabetMatch
{
    class ScoreListAdapter : BaseAdapter<Score>
    {
        private List<Score> items;
        private Android.App.Activity context;
        public ScoreListAdapter(Android.App.Activity context, List<Score> items)
        {
            this.context = context;
            this.items = items;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override Score this[int position] => items[position];

        public override int Count => items.Count;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            Score item = items[position];

            View view = convertView;
            if (view == null)
            {

                // A new row is inflated only when the list has no recycled view to reuse. Every
                // field is rewritten below, so reused rows show no stale data.
                view = context.LayoutInflater.Inflate(Resource.Layout.ScoreItem, null);
            }

            view.FindViewById<TextView>(Resource.Id.ScoreNumberOfTries).Text = item.NumberOfTries.ToString();
            // Seconds are split into minutes and seconds with two digits each, so 125 seconds
            // becomes "02:05".
            view.FindViewById<TextView>(Resource.Id.ScoreTime).Text = string.Format("{0:D2}:{1:D2}", item.SecondsPlayed / 60, item.SecondsPlayed % 60);
            view.FindViewById<TextView>(Resource.Id.ScoreDate).Text = item.DatePlayed.ToString("d");
            // The background is set in both branches, so a recycled row that once held the
            // highlight is reset to transparent.
            if (item == GameVM.LastScore)
                view.SetBackgroundResource(Resource.Drawable.green_border_bg);
            else
                view.SetBackgroundResource(Android.Resource.Color.Transparent);

            return view;
        }

    }
}
