using Android.Content;
using Android.Widget;

namespace Quavivel.AlphabetMatch
{
    /// <summary>
    /// A grid of card tiles that knows the board size it stands for.
    /// </summary>
    class GridViewTiles : GridView
    {
        public GridViewTiles(Context context) : base(context)
        {
        }

        public int DefaultColumns { get; set; }
        public int DefaultRows { get; set; }
    }
}
