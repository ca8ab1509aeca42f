/*
 * Supplies a preview grid of face-down tiles for one GameLevelSelection: Count is Columns times
 * Rows, and every item is the card_back drawable.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Quavivel.AlphabetMatch.Model;

namespace Quavivel.AlphabetMatch
{
    /// <summary>
    /// A level's board in small: Columns x Rows face-down tiles; an item is the tile's drawable.
    /// </summary>
    class GridViewTilesAdapter : BaseAdapter<int>
    {
        private Activity context;
        private GameLevelSelection level;

        public GridViewTilesAdapter(Activity context, GameLevelSelection level)
        {
            this.context = context;
            this.level = level;
        }

        public override int this[int position] => Resource.Drawable.card_back;

        /// <summary>
        /// For example, 4 columns by 3 rows give 12 tiles; zero in either gives an empty grid.
        /// </summary>
        public override int Count => level.Columns * level.Rows;

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reuses a recycled ImageView when the grid offers one.
            var view = convertView as ImageView ?? new ImageView(context);
            view.SetImageResource(this[position]);
            return view;
        }
    }
}
